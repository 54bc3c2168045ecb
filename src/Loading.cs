/*
 * Runs the loading screen. Start begins the async load of the "Game" scene and an endless ellipsis
 * animation, and Update converts the load progress each frame into a percentage label, a bar width
 * and a marker position along the bar background.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	public tk2dTiledSprite LoadingBar;
	public tk2dTiledSprite Omit;
	public GameObject LoadingBarBG;
	AsyncOperation async; 
	int progress;
	public tk2dTextMesh progressPercent;
	public tk2dTextMesh Tips;
	Vector2 Dimensions = new Vector2(0,20);
	Vector2 Offset = new Vector2(3,0);
	
	public tk2dSprite ProgressPoint;
	Vector3 ProgressPointPos;
	Vector3 offset2;

	void Start () {
		// StartCoroutine runs loadScene up to its first yield at once, so async is already set
		// when the first Update reads it.
		StartCoroutine(loadScene());
		StartCoroutine(ShowOmit());
		offset2 = new Vector3(LoadingBarBG.renderer.bounds.size.x, 0, 0);
		ProgressPointPos = ProgressPoint.transform.position;
	}
	IEnumerator ShowOmit()
	{
		Vector2 offset = new Vector2(9.67f,0);
		Vector2 Init = new Vector2(0,8);
		for(;;)
		{
			for(int i=0;i<7;i++)
			{
				// The strip width steps through seven values, from 0 to 6 × 9.67 = 58.02, one
				// every 0.2 s, then restarts from 0.
				Omit.dimensions = Init+i*offset;
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
	IEnumerator loadScene()
	{
		async = Application.LoadLevelAsync("Game");  
		yield return async;  
	}
	void Update () {
		// Progress is scaled by 112. For example, async.progress 0.5 gives 56, so the label shows
		// "56%", the bar becomes 20 + 56 × 3 = 168 wide, and the marker moves 0.06 of the
		// background width right of its start.
		progress = (int)(async.progress * 112);
		progressPercent.text = progress + "%";
		LoadingBar.dimensions = Dimensions + progress * Offset;
		//传入 进度/100并计算出偏移量
		ProgressPoint.transform.position = ProgressPointPos+(progress-50f)/100f * offset2;
	}

}
