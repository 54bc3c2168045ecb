/*
 * Spawns lane props from pools while a run is active. GameStart sets create and starts CreateProp.
 * On each tick, CreateProp raises FrogControl's Speed, Score and InitSpeed, and spawns a block in
 * a random lane, sometimes with a timer or speed prop in another lane. FrogControl ends the loop
 * by clearing create.
 */
using UnityEngine;
using System.Collections;

public class PropManage : MonoBehaviour
{
	public FrogProp timer;
	public FrogProp block;
	public FrogProp addSpeed;
	Vector3 UpPosition;
	Vector3 MidPosition;
	Vector3 DownPosition;
	public bool create = false;
	public AddTime addTime;
	public static PropManage instance;
	// Use this for initialization
	void Awake()
	{
		instance = this;
		UpPosition = new Vector3(4.5f ,1.5f,-0.03f);
		MidPosition = new Vector3(4.5f ,0.2f,-0.04f);
		DownPosition = new Vector3(4.5f ,-1.1f,-0.05f);
		timer.CreatePool();
		block.CreatePool();
		addSpeed.CreatePool();
		addTime.CreatePool();
	}

	void OnEnable()
	{
		GameEventManager.GameStart += GameStart;
	}
	void OnDisable()
	{
		GameEventManager.GameStart -= GameStart;
	}
	IEnumerator CreateProp()
	{
		yield return new WaitForSeconds(0.1f);

		int blockPosNum = 0;
		int timerPosNum = 0;
		int addSpeedPosNum = 0;
		int propTypeNum = 0;
		while(create)
		{
			// The wait shrinks as speed rises: speed 3 gives 2 s and speed 6 gives 1 s, so props
			// spawn roughly 6 units apart.
			yield return new WaitForSeconds(6 * (1f/FrogControl.instance.Speed));
			// create is checked again because it may have been cleared during the wait.
			if(create)
			{
				FrogControl.instance.Speed +=0.2f;
				FrogControl.instance.Score++;
				// Starting from 3, InitSpeed reaches this cap after about 45 steps of 0.08.
				if(FrogControl.instance.InitSpeed < 6.6f)
				{
					FrogControl.instance.InitSpeed +=0.08f;
				}
				FrogControl.instance.ScoreText.text = FrogControl.instance.Score.ToString();
				blockPosNum = Random.Range(0,3);
				block.Spawn(targetPos(blockPosNum)).transform.parent = transform;
				// The roll gives 0 to 4: 0 adds a timer, 1 adds an addSpeed prop, and 2 to 4 add
				// nothing more, so each extra has a 1-in-5 chance. The reroll keeps the extra out
				// of the block's lane.
				propTypeNum = Random.Range(0,5);
				if(propTypeNum == 0)
				{
					timerPosNum = Random.Range(0,3);
					while(timerPosNum == blockPosNum)
					{
						timerPosNum = Random.Range(0,3);
					}
					timer.Spawn(targetPos(timerPosNum)).transform.parent = transform;
				}
				else if(propTypeNum == 1)
				{
					addSpeedPosNum = Random.Range(0,3);
					while(addSpeedPosNum == blockPosNum)
					{
						addSpeedPosNum = Random.Range(0,3);
					}
					addSpeed.Spawn(targetPos(addSpeedPosNum)).transform.parent = transform;
				}
			}
		}
	}

	/// <summary>
	/// Maps 0 to the bottom lane, 1 to the middle and 2 to the top; other values give Vector3.zero.
	/// </summary>
	Vector3 targetPos(int Num)
	{
		Vector3 pos = Vector3.zero;
		switch(Num)
		{
			case 0:pos =  DownPosition;   
					break;
			case 1:pos =  MidPosition;
					break;
			case 2:pos =  UpPosition;   
					break; 
			default:
				break;
					 
		}
		return pos;
	}
	void GameStart()
	{	
		create = true;
		StartCoroutine(CreateProp());
	}
}
