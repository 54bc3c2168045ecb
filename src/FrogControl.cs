/*
 * Controls the player's lane and the 20-second run of a scrolling lane game. Three fixed lane
 * positions are indexed by PositionNum, with 0 the bottom, 1 the middle and 2 the top; buttons or
 * arrow keys step it one lane with a 0.1 s tween. GameStart sets the speed and the time. Update
 * counts the time down, and at zero waitForFinish stops prop creation, saves Score and triggers
 * GameFinish a second later. Speed is shared state: props and PropManage read it, and timed boosts
 * and slowdowns here change it.
 */
using UnityEngine;
using System.Collections;

public class FrogControl : MonoBehaviour
{

	public tk2dUIItem UpButton;
	public tk2dUIItem DownButton;
	Vector3 UpPosition;
	Vector3 MidPosition;
	Vector3 DownPosition;
	int PositionNum;
	public float Speed;
	public float InitSpeed;
	public int Score;
	public float time;
	
	public bool isAddSpeed;
	public bool isSubtract;
	public bool isStart;

	public tk2dTextMesh ScoreText;
	public tk2dTextMesh TimeText;
	public GameObject Clock;
	private tk2dSpriteAnimator drive;
	public AudioClip ButtonSound;

	public static FrogControl instance;
	void Awake()
	{
		instance = this;
		// The lanes are 1.3 units apart on y, each with its own z depth; PositionNum starts at 1,
		// the middle lane.
		UpPosition = new Vector3(-1.4f ,1.4f,-0.031f);
		MidPosition = new Vector3(-1.4f ,0.1f,-0.041f);
		DownPosition = new Vector3(-1.4f ,-1.2f,-0.051f);
		PositionNum = 1;
		// The buttons stay disabled until GameStart enables them.
		UpButton.enabled = false;
		DownButton.enabled = false;
		drive = GetComponent<tk2dSpriteAnimator>();
	}

	void OnEnable()
	{
		UpButton.OnDown += UpButtonClick;
		DownButton.OnDown += DownButtonClick;
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameFinish += GameFinish;
	}
	void OnDisable()
	{
		UpButton.OnDown -= UpButtonClick;
		DownButton.OnDown -= DownButtonClick;
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameFinish -= GameFinish;
	}
	void Update ()
	{	
		if(isStart)
		{
			time -= Time.deltaTime;
			// waitForFinish clears isStart in its first step, so this branch starts it only once.
			if(time <= 0)
			{
				StartCoroutine(waitForFinish());		
			}
			TimeText.text = time.ToString("0.00");
		}

		// The arrow keys call the handlers directly, whatever the value of isStart or the buttons'
		// enabled state.
		if(Input.GetKeyDown(KeyCode.UpArrow))
			UpButtonClick();
		if(Input.GetKeyDown(KeyCode.DownArrow))
			DownButtonClick();	
	}
	/// <summary>
	/// The sound plays on every press, but the frog moves only from lane 0 or 1; in the top lane
	/// nothing moves.
	/// </summary>
	void UpButtonClick()
	{
		SoundManager.instance.PlayAudioClip(ButtonSound);
		switch(PositionNum)
		{
			case 0: Move(MidPosition);
					PositionNum ++;
					break;
			case 1: Move(UpPosition);
					PositionNum ++;
					break;
			default:
					break;
		}			
	}
	/// <summary>
	/// The sound plays on every press, but the frog moves only from lane 1 or 2; in the bottom lane
	/// nothing moves.
	/// </summary>
	void DownButtonClick()
	{
		SoundManager.instance.PlayAudioClip(ButtonSound);
		switch(PositionNum)
		{
			case 1: Move(DownPosition);
					PositionNum --;
					break;
			case 2: Move(MidPosition);
					PositionNum --;
					break;
			default:
					break;
		}			
	}

	void Move(Vector3 targetPosition)
	{
		Hashtable moveHash = new Hashtable();
		moveHash.Add("easetype", iTween.EaseType.linear);
		moveHash.Add("time", 0.1f);
		moveHash.Add("position", targetPosition);
		iTween.MoveTo(gameObject,moveHash);
	}

	public void AddSpeed()
	{
		StartCoroutine(waitAddSpeed());
	}
	IEnumerator waitAddSpeed()
	{
		isAddSpeed = true;
		// A boost lasts 2 seconds; afterward Speed is held at or above InitSpeed, since PropManage
		// may have raised it meanwhile, unless the run has finished and left it at zero.
		Speed += 2;
		yield return new WaitForSeconds(2f);
		if(isStart)
		{
			Speed -= 2;
			if(Speed < InitSpeed)
			{
				Speed = InitSpeed;
			}
		}
		isAddSpeed = false;
	}
	public void SubtractSpeed()
	{
		StartCoroutine(waitSubtractSpeed());
	}
	IEnumerator waitSubtractSpeed()
	{
		isSubtract = true;
		// The slowdown undoes itself after 2 seconds, unless the run has finished meanwhile,
		// without the InitSpeed floor used by the boost.
		Speed -= 1;
		yield return new WaitForSeconds(2f);
		if(isStart)
			Speed += 1;
		isSubtract = false;
		Debug.Log("isSubtract");
	}
	
	/// <summary>
	/// The run starts at speed 3 with 20 s on the clock.
	/// </summary>
	void GameStart()
	{
		InitSpeed = 3;
		Speed = InitSpeed;
		isStart = true;
		time = 20;
		UpButton.enabled = true;
		DownButton.enabled = true;
		drive.Play("Level_Drive");
	}

	/// <summary>
	/// PropManage.create is cleared first so that no new props spawn. Score is saved, the clock
	/// appears, and GameFinish fires 1 s later.
	/// </summary>
	IEnumerator waitForFinish()
	{
		PropManage.instance.create = false;	
		UpButton.enabled = false;
		DownButton.enabled = false;
		isStart = false;
		Speed =0;
		time = 0;
		TimeText.text = time.ToString("0.00");
		DataManager.Instance.SaveScore(Score);
		drive.Stop();
		GameObject clock = Instantiate(Clock,new Vector3(0,-1,-0.1f), Quaternion.identity) as GameObject;
		clock.transform.parent = transform;
		yield return new WaitForSeconds(1f);
		GameEventManager.TriggerGameFinish();
	}
	void GameFinish()
	{

	}
	
}
