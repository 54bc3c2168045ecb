/*
 * Keeps one scene-wide instance that plays named skeleton animations once on track 0 and shows or
 * hides its renderer. Instance finds or creates it; the play methods need Start to have run first.
 */
using UnityEngine;

public class BoyAnimation : MonoBehaviour {
	private static BoyAnimation instance;
	private SkeletonAnimation boy;
	
	public static BoyAnimation Instance {
		get {
			if(instance == null) {
				instance = FindObjectOfType(typeof(BoyAnimation))
					as BoyAnimation;
				// With none in the scene, a new object is created; AddComponent runs Awake, which
				// sets instance to it.
				if(instance == null) {
					instance = new GameObject(
						"BoyAnimation").AddComponent<BoyAnimation>();
				}
			}
			
			return instance;
		}
	} 

	// Use this for initialization
	void Awake() {
		if(instance == null) {
			instance = this;
		}	
		else if(instance != this) {
			// A duplicate destroys its whole GameObject so Instance keeps the first.
			Destroy(gameObject);
			
			return;

		}
	}
	
	void Start () {
		boy = GetComponent<SkeletonAnimation> ();
	}
	
	public void DefaultStand() {
		// Replaces whatever plays on track 0, without looping.
		boy.state.SetAnimation (0, "defaule_stand", false);
	}
	
	public void OneStand() {
		boy.state.SetAnimation (0, "one_stand", false);
	}
	
	public void DoubleStand() {
		boy.state.SetAnimation (0, "double_stand", false);
	}
	
	public void OneLose() {
		boy.state.SetAnimation (0, "one_lose", false);
	}
	
	public void DoubleLose() {
		boy.state.SetAnimation (0, "double_lose", false);
	}
	
	public void RendererTrue() {
		gameObject.renderer.enabled = true;
	}
	
	public void RenderFalse() {
		gameObject.renderer.enabled = false;
	}
}
