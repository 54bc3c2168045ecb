/*
 * Lets the player size the current cake by holding the mouse button. While StackCake.isRun is set,
 * each held frame writes the size to the sprite, its label and StackCake.scale[num], and releasing
 * the button commits the cake. If the percentage exceeds the cake below, isRun is cleared and the
 * cake is committed after 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class stackClick : MonoBehaviour {

	private bool isclick;
	private bool isWait;
	private int scale;
	private float size;
	
	public AudioClip energySound;

	private void OnDisable()
	{
		SoundManager.instance.StopGameSound ();
	}

	void Start()
	{
		isclick=false;
		// Init(num) spawned this cake, so num is still its own slot here and randomNum holds its
		// start size.
		size=StackCake.Instance.randomNum[StackCake.num];
	}
	
	void Update()
	{
		if(StackCake.Instance.isRun)
		{
			Operate();
		}
	}
	
	private void Operate()
	{
		scale=Mathf.FloorToInt(size*100f);
		if(Input.GetMouseButton(0)&&!isclick)
		{
			gameObject.GetComponent<tk2dSprite>().scale=new Vector3(size,size,1);
			transform.FindChild("scale").gameObject.GetComponent<tk2dTextMesh>().text=scale.ToString()+"%";
			transform.FindChild("scale").gameObject.GetComponent<tk2dTextMesh>().scale=new Vector3(size,size,1);
			StackCake.Instance.scale[StackCake.num]=scale;
			// The box grows one step each 0.2 seconds it is held, whatever the frame rate.
			if(!isWait)
				StartCoroutine("Wait");
		}
		if(Input.GetMouseButtonDown(0)&&!isclick)
		{
			SoundManager.instance.PlayGameSound(energySound);
		}
		if(Input.GetMouseButtonUp(0))
		{
			// isclick stays true, so Commit would repeat every frame. CancelScript inside Commit
			// disables this component, which stops Update and, through OnDisable, the sound.
			isclick=true;
			SoundManager.instance.StopGameSound();
		}
		if(isclick)
		{
			Commit();
		}
		// For example, if the lower cake shows 45%, this cake fails as soon as its percentage
		// passes 45. Clearing isRun stops Operate, so stackError's Commit moves the cake.
		if(StackCake.Instance.scale[StackCake.num-1]<StackCake.Instance.scale[StackCake.num])
		{
			StartCoroutine(stackError());
			StackCake.Instance.isRun=false;
		}
	}
	
	IEnumerator stackError()
	{
		yield return new WaitForSeconds(0.5f);
		Commit();
	}
	
	IEnumerator Wait()
	{
		isWait=true;
		yield return new WaitForSeconds(0.2f);
		size+=0.01f;
		isWait=false;
	}
	
	private void Commit()
	{
		// For slots 1 to 4, num advances after the move. At slot 5 num stays put; GetScole runs
		// only if the stack has not failed, and the last cake is dropped either way.
		if(StackCake.num<=4)
		{
			StackCake.Instance.Move(StackCake.num);
			StackCake.Instance.CancelScript(StackCake.num);
			StackCake.num++;
		}
		else
		{
			if(StackCake.Instance.isRun)
			{
				StackCake.Instance.GetScole();
			}
			StackCake.Instance.Move(5);
			StackCake.Instance.CancelScript(5);
		}
	}
}
