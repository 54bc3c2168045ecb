/*
 * Runs a reaction game with five skeleton-animated figures. GameStart calls Init, which shuffles a
 * run order, scatters and flips the figures, and starts the first round. Run waits 3 to 6 seconds
 * and then makes the next figure in that order run and starts a timer. The player must press the
 * button whose name equals that figure's object name. A correct press scores the time taken and
 * starts the next round, and five such presses finish the game. A wrong or early press, or more
 * than 2 seconds without one, ends the game.
 */
using UnityEngine;
using System.Collections;

public class Penguin : MonoBehaviour
{

	private static Penguin instance;
	
	public SkeletonAnimation[] penguin;

	private SkeletonAnimation footprint;

	/// <summary>
	/// A shuffle of 0 to 4 giving which figure runs in each round. -1 marks an unfilled slot.
	/// </summary>
	private int[] RandomNumber;

	private int indexPenguin;

	private bool isRunning;

	private Vector3 defaultPosition;

	private Vector3 endPosition;

	private int iceNumber;

	/// <summary>
	/// Seconds since the current figure started running.
	/// </summary>
	private float time;

	private bool isTimeController;

	public string loseFont;

	private int walkNumber;

	private int totalWalkNumber;

	/// <summary>
	/// Makes sure the time out triggers game over only once.
	/// </summary>
	private bool isLose;

	private Vector3[] position = new Vector3[]{
		new Vector3(0f,1.56f,-0.01f),
		new Vector3(0f,1f,-0.02f),
		new Vector3(0f,0.43f,-0.03f),
		new Vector3(0f,0f,-0.04f),
		new Vector3(0f,-0.7f,-0.05f),
	};

	public tk2dUIItem LeftButton;

	public tk2dUIItem RightButton;

	/// <summary>
	/// Starts at -1 so the first Run increments it to round 0.
	/// </summary>
	private int index=-1;

	public static Penguin Instance
	{
		get{
			if(instance == null){
				instance = FindObjectOfType(typeof(Penguin)) as Penguin;
				if(instance == null){
					instance = new GameObject("Penguin").AddComponent<Penguin>();
				}
			}
			return instance;
		}
	}
	
	void Awake ()
	{
		if(instance == null){
			instance = this;
		}else if(instance != this){
			Destroy (gameObject);
			return;
		}
	}
	
	void OnEnable()
	{
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameFinish += GameFinish;
		LeftButton.OnDown += LeftButtonClick;
		RightButton.OnDown += RightButtonClick;
	}
	
	void OnDisable()
	{    
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameFinish -= GameFinish;
		LeftButton.OnDown -= LeftButtonClick;
		RightButton.OnDown -= RightButtonClick;
	}

	void LeftButtonClick(){
		ClickBtnEvent (LeftButton.name);
	}

	void RightButtonClick(){
		ClickBtnEvent (RightButton.name);
	}

	// Use this for initialization
	void Start ()
	{
		// Each slot is replaced by its own SkeletonAnimation, and the buttons stay off until a
		// round begins.
		penguin[0] = penguin[0].GetComponent<SkeletonAnimation>();
		penguin[1] = penguin[1].GetComponent<SkeletonAnimation>();
		penguin[2] = penguin[2].GetComponent<SkeletonAnimation>();
		penguin[3] = penguin[3].GetComponent<SkeletonAnimation>();
		penguin[4] = penguin[4].GetComponent<SkeletonAnimation>();
		LeftButton.enabled = false;
		RightButton.enabled = false;
	}

	// Update is called once per frame
	void Update ()
	{
		if (isTimeController) {
			CountTime();	
		}
		// Once a figure has run for more than 2 seconds without a press, the buttons are disabled
		// and the game is over.
		if (time > 2.0f && !isLose) {
			isLose = true;
			LeftButton.enabled = false;
			RightButton.enabled = false;
			isRunning = false;
			GameEventManager.TriggerGameOver ();
			DataManager.Instance.FailIntroduce = "把牛牛看丢了";
		}
	}

	private void Init(){
		LeftButton.enabled = false;
		RightButton.enabled = false;
		// The -1 sentinels keep real draws from matching unfilled slots.
		RandomNumber = new int[]{-1,-1,-1,-1,-1};
		loseFont = null;
		isLose = false;
		isRunning = false;
		index = -1;
		iceNumber = 0;
		time = 0;
		totalWalkNumber = 0;
		walkNumber = 0;
		isTimeController = false;
		RandomNumberArray ();
		for (int i = 0; i < 5; i++) {
			penguin[i].gameObject.transform.position = position[i];
			penguin [i].gameObject.transform.position = new Vector3 (RandomPositionX (), 
			                                                         penguin [i].gameObject.transform.position.y, 
			                                                         penguin [i].gameObject.transform.position.z);
		}
		PenguinDirection ();
		penguin [0].state.SetAnimation (0, "stand1", false);
		penguin [1].state.SetAnimation (0, "stand2", false);
		penguin [2].state.SetAnimation (0, "stand1", false);
		penguin [3].state.SetAnimation (0, "stand2", false);
		penguin [4].state.SetAnimation (0, "stand3", false);
		BeginGame ();
	}

	public void BeginGame ()
	{
		penguin [0].state.SetAnimation (0, "dance", true);
		penguin [1].state.SetAnimation (0, "dance", true);
		penguin [2].state.SetAnimation (0, "dance", true);
		penguin [3].state.SetAnimation (0, "dance", true);
		penguin [4].state.SetAnimation (0, "dance", true);
		PenguinRun();
	}
		
	public float RandomPositionX(){
		// The integer overload excludes 6, so x falls between -0.6 and 0.5 in steps of 0.1.
		return Random.Range(-6,6) / 10.0f;
		}
	
	/// <summary>
	/// Draws 0 to 4, rescans all five slots, and redraws on any clash until the number is unused.
	/// For example, with [2,0,-1,-1,-1], drawing 2 or 0 forces a redraw.
	/// </summary>
	public void RandomNumberArray(){
		bool isCantrol = false;
		int number;
		for(int i=0;i<5;i++){
			isCantrol=true;
			number=Random.Range(0,5);
			while(isCantrol){
				bool ok=true;
				for(int j=0;j<5;j++){
				if (RandomNumber [j] == number) {
					number = Random.Range (0, 5);
					ok = false;
					break;
				}else{
					ok = true;
				}
			}
				if(ok){
					break;
				}
			}
			RandomNumber[i]=number;
		}
	}

	public int RandomDirection(){
		if (Random.Range(0,2) == 0) {
			return -1;
		}else{
			return 1;
		}
	}

	public void PenguinDirection(){
		for(int i=0;i<5;i++){
			
				// A scale of -1 mirrors the figure horizontally.
				penguin [i].gameObject.transform.localScale = new Vector3(RandomDirection(),1,1);
			}
		}

	public void PenguinRun(){
		LeftButton.enabled = true;
		RightButton.enabled = true;
		// Started by name so waitFinish and waitOver can stop a pending round. The buttons are
		// already live during the wait, so a press then fails.
		StartCoroutine ("Run");
	}

	IEnumerator Run(){
		index++;
		// The integer overload gives a whole number of seconds from 3 to 6.
		yield return new WaitForSeconds (Random.Range (3, 7));
		indexPenguin = RandomNumber[index];
		isRunning = true;
		isTimeController = true;
		penguin[indexPenguin].state.SetAnimation(0,"run",false);
	}

	public void ClickBtnEvent(string name){
		// The buttons and the timer stop first, so only one press counts per round.
		LeftButton.enabled = false;
		RightButton.enabled = false;
		isTimeController = false;
		Debug.Log (name);
		Debug.Log (penguin [indexPenguin].gameObject.name);
		// Button names must match the figure object names for a correct press to count. A press
		// before any figure runs fails because isRunning is false.
		if (isRunning && name == penguin[indexPenguin].gameObject.name) {
			isRunning=false;
			iceNumber++;
			CountWalkNumber();
			penguin[indexPenguin].state.SetAnimation(0,"ice",false);
			if(iceNumber < 5){
				PenguinRun ();
			}else{
				StartCoroutine(waitFinish());
			}
			}else {
			if(name == "girlPenguin"){
				loseFont = "不是蓝牛牛哦！";
			}else{
				loseFont = "不是红牛牛哦！";
			}
			// An early press overrides the other message.
			if(!isRunning){
				loseFont = "滑板鞋还在准备中……";
			}
			StartCoroutine(waitOver());
			DataManager.Instance.FailIntroduce = loseFont;
		}
	}

	public void CountTime(){
		time += Time.deltaTime;
	}

	public void CountWalkNumber(){
		// Converts seconds to a count at 60 per second, truncated. For example, 0.75 s gives 45.
		// The timer is then reset for the next round.
		walkNumber = (int)(time*30*2);
		totalWalkNumber += walkNumber;
		time = 0;
		Grade.Instance.ShowGrade (walkNumber);
	}

	public int AverageWalkNumber(){
		// Integer division, so a total of 203 gives 40.
		return totalWalkNumber/5;
	}

	IEnumerator waitFinish(){
		StopCoroutine ("Run");
		yield return new WaitForSeconds (1.0f);
		GameEventManager.TriggerGameFinish ();
	}

	IEnumerator waitOver(){
		// Stops a pending round so no figure runs after the game is over.
		StopCoroutine ("Run");
		yield return new WaitForSeconds (0.2f);
		GameEventManager.TriggerGameOver ();
	}

	void GameStart ()
	{
		Init ();
	}
	
	void GameFinish ()
	{
		// The saved score is the average count over the five rounds.
		DataManager.Instance.SaveScore (AverageWalkNumber());
	}
}
