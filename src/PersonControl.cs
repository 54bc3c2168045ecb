/*
 * Runs each stair round. Every press calls Walk, which lifts the person for the first two steps;
 * from the third step on it lowers the door instead, while the Upstair event lowers the stairs.
 * Reaching one step past the stair count wins the round, and Next builds another; going further
 * ends in a shock and GameOver. The static events, floor position and stair height are shared with
 * the stairs and StairControl_4.
 */
using UnityEngine;
using System.Collections;

public class PersonControl : MonoBehaviour {
	public tk2dTextMesh TimeText;
	private float TotalTime;
	private float countTime;
	private bool isCountTime;
	private int CountNextTimes;
    public tk2dSpriteAnimator Person;
	public int StepCount;
	public tk2dSprite door, floor, person;
	public GameObject bag;
	public AudioClip ElectricSound;
	public static float stairWidth;
	public static float stairHeight;
	public static Vector3 floorPosition;
	public static PersonControl instance;

	public delegate void UpStairEvent();
	public static event UpStairEvent DropMan;
	public static void TriggerDropMan(){
		if(DropMan!=null)
			DropMan();
	}
	public static event UpStairEvent Upstair;
	public static void TriggerUpstair(){
		if(Upstair!=null)
			Upstair();
	}
	public static event UpStairEvent StairRecycle;
	public static void TriggerStairRecycle(){
		if(StairRecycle!=null)
			StairRecycle();
	}
	void Awake(){
		instance = this;
		stairHeight = 0.5f;
		// With a width of 0, every step moves straight up.
		stairWidth = 0f;
	}
	void OnEnable(){
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameFinish += GameFinish;
	}
	void OnDisable(){
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameFinish -= GameFinish;
	}
	
	void Start(){
		floorPosition = floor.transform.position;
	}
	
	void Update () {
		if(isCountTime){
			countTime += Time.deltaTime;
			TimeText.text = countTime.ToString("0.00");
		}
	
	}
	public IEnumerator Walk(){
		// Example with index 1: step 1 moves the person up, and step 2 equals index + 1, so it
		// moves up again and wins the round.
		if(StepCount < 3 && StepCount <= StairControl_4.index)
			transform.position += new Vector3(stairWidth, stairHeight);
		if(StepCount >= 3 && StepCount <= StairControl_4.index + 1){
			floor.gameObject.SetActive(false);
			door.transform.position -= new Vector3(stairWidth, stairHeight);
		}
		if(StepCount == StairControl_4.index + 1)
		{
			if(StepCount < 3)
				transform.position += new Vector3(stairWidth, stairHeight);
			yield return new WaitForSeconds(0.4f);
			ButtonControl_4.instance.LeftButton.enabled = false;
			ButtonControl_4.instance.RightButton.enabled = false;
			// StepCount is checked again because the other button can still be pressed during the
			// 0.4 s wait; a press that takes the count past index + 1 leads to the shock branch.
			if(StepCount == StairControl_4.index + 1){
				person.SetSprite("boySuccess1");
				isCountTime = false;
				TotalTime += countTime;
				// The round time, scaled by 7, goes to Grade; TotalTime keeps the unscaled sum
				// that GameFinish saves.
				Grade.Instance.ShowGrade(countTime * 7);
				countTime = 0;
				yield return new WaitForSeconds(0.2f);
				person.SetSprite("boySuccess2");
				transform.position += new Vector3(0, 0.38f, 0);
				yield return new WaitForSeconds(1f);
				Next();
			}else{
				SoundManager.instance.PlayAudioClip(ElectricSound);
				person.SetSprite("boyFail");
				animation.Play();
				yield return new WaitForSeconds(0.1f);
				TriggerDropMan();
				GameObject Bag = Instantiate(bag, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				Bag.transform.parent = transform.parent.parent;
				yield return new WaitForSeconds(0.2f);
				yield return new WaitForSeconds(0.6f);
				GameEventManager.TriggerGameOver();
			}
		}
	}
	void Next(){
		CountNextTimes ++;
		// Counting from zero, the first call from GameStart sets this to 1; calls 1 to 7 each
		// build a round, and the eighth finishes the game.
		if(CountNextTimes < 8)
		{
			isCountTime = true;
			// Old stairs are recycled before CreateStair spawns the new set, and StepCount is
			// reset so Walk's checks start over.
			TriggerStairRecycle();
			floor.gameObject.SetActive(true);
			floor.transform.position = floorPosition;
			transform.position = new Vector3(0, floor.transform.position.y + 0.58f , -0.02f);
			person.SetSprite("boy_stand");
			StepCount = 0;
			StairControl_4.Instance.CreateStair();
			ButtonControl_4.instance.LeftButton.enabled = true;
			ButtonControl_4.instance.RightButton.enabled = true;
			ButtonControl_4.instance.LeftMengban.gameObject.renderer.enabled = false;
			ButtonControl_4.instance.RightMengban.gameObject.renderer.enabled = false;
		}
		else{
			GameEventManager.TriggerGameFinish();
		}
	}
	void GameStart(){
		TotalTime = 0;
		isCountTime = false;
		Next();
	}
	void GameOver(){
		isCountTime = false;
		DataManager.Instance.FailIntroduce = "触电的感觉真不一般啊";
	}
	void GameFinish(){
		DataManager.Instance.SaveScore(TotalTime);
		isCountTime = false;
	}
}
