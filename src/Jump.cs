/*
 * Runs a timed hopping game over a column of up to five stumps held in the stumps array, from slot
 * 0 (nearest, the one stood on) to slot 4 (farthest), each drawn from the position and scale
 * tables. A press calls ClickOneBtn or ClickDoubleBtn, which tween every stump one step closer
 * with MoveHead and bounce the hero with BoyJump and BoyDown. If the press matches the kind of
 * stump in slot 1, isOk stays set and ChangeArray, called when the far tweens finish, drops slot 0
 * and shifts the rest down. On a mismatch MoveBack tweens the stumps out again after half a
 * second. The countdown runs only after GameStart and the first press, and reaching the win stump
 * saves the remaining time as the score.
 */
using UnityEngine;
using System.Collections;

public class Jump : MonoBehaviour
{
	/// <summary>
	/// Cached singleton, filled by Awake or lazily by Instance.
	/// </summary>
	private static Jump instance;
	public GameObject station;
	public GameObject stumpOne;
	public GameObject stumpDouble;
	public Transform stumpParent;
	public GameObject tumpWin;
	public AudioClip JumpSound;
	public AudioClip DropSound;

	public Vector3 pos;

	public tk2dTextMesh timeTextMesh;

	/// <summary>
	/// Five slots, nearest first. At rest slot i sits at position[i+1] and scale[i+1], and MoveHead
	/// pulls it to position[i].
	/// </summary>
	private GameObject[] stumps;

	/// <summary>
	/// Seconds left. It counts down from 20 and is saved as the score on finish.
	/// </summary>
	private float time =20f;

	/// <summary>
	/// True while the current press matches slot 1. ChangeArray shifts the slots only when it is
	/// set.
	/// </summary>
	private bool isOk;

	/// <summary>
	/// Successful shifts so far. Once it reaches 27, new far stumps stop being random and the win
	/// stump is spawned instead.
	/// </summary>
	private int stumpNumber;

	/// <summary>
	/// Set by the first press so the clock does not run while the player has not moved yet.
	/// </summary>
	private bool isTimeClick;

	/// <summary>
	/// Set by GameStart and cleared on win or time out. JumpBtn reads it to gate input.
	/// </summary>
	public bool isStart;

	/// <summary>
	/// Index 0 is the largest, nearest size and index 5 the smallest, farthest one, giving a
	/// receding column.
	/// </summary>
	private Vector3[] scale = new Vector3[]{
		new Vector3 (1.5f,1.5f,1f),
		new Vector3 (1.2f, 1.2f, 1f),
		new Vector3(1f,1f,1f),
		new Vector3(0.7f,0.7f,1f),
		new Vector3(0.45f,0.45f,1f),
		new Vector3(0.3f,0.3f,1f),
	};

	/// <summary>
	/// Higher indices sit higher on screen and at a z closer to zero, so each stump is layered by
	/// its depth in the column.
	/// </summary>
	private Vector3[] position = new Vector3[]{
		new Vector3(0f,-4.05f,-0.06f),
		new Vector3(0f,-1.8f,-0.05f),
		new Vector3(0f,0.2f,-0.04f),
		new Vector3(0f,1f,-0.03f),
		new Vector3(0f,1.8f,-0.02f),
		new Vector3(0f,2.2f,-0.01f),
	};

	public GameObject Clock;

	public GameObject hero;

	/// <summary>
	/// Blocks presses while a failed hop plays out and the stumps return.
	/// </summary>
	private bool isOnJump;

	/// <summary>
	/// Blocks presses once the win stump has been reached.
	/// </summary>
	private bool isWin;

	/// <summary>
	/// Returns the cached instance, else finds one in the scene, else creates a new GameObject
	/// carrying this component.
	/// </summary>
	public static Jump Instance
	{
		get{
			if (instance == null) {
				instance = FindObjectOfType (typeof(Jump)) as Jump;
				if (instance == null) {
					instance = new GameObject ("Jump").AddComponent<Jump> ();
				}
			}
			return instance;
		}
	}
	
	void Awake ()
	{
		// The first instance is kept and any later duplicate destroys its own GameObject.
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
			return;
		}
	}
	
	void OnEnable ()
	{
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameFinish += GameFinish;
	}
	
	void OnDisable ()
	{    
		// Unsubscribing on disable stops the static events from calling into a disabled or
		// destroyed object.
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameFinish -= GameFinish;
	}

	// Use this for initialization
	void Start ()
	{
		// The hero must be found before Init, which moves it onto the station.
		hero = GameObject.FindGameObjectWithTag("boy");
		timeTextMesh.text = time.ToString("0.00");
		Init ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Once time reaches zero, waitForOver clears isStart before its first yield, so it is
		// started only once.
		if (isTimeClick && isStart) {
			if(time>0){
				CountTime ();
				timeTextMesh.text = time.ToString("0.00");
				timeTextMesh.Commit(); 	
			}else{
				StartCoroutine(waitForOver());
			}
		}
	}
	
	IEnumerator waitForOver ()
	{
		isStart = false;
		// The last frame can push time below zero, so it is clamped for display.
		time = 0;
		timeTextMesh.text = time.ToString("0.00");
		GameObject clock = Instantiate (Clock, new Vector3 (0, -1.0f, -0.1f), Quaternion.identity) as GameObject;
		clock.transform.parent = transform;
		yield return new WaitForSeconds (1.0f);
		GameEventManager.TriggerGameOver ();
		DataManager.Instance.FailIntroduce = "你的臀太肥了！";
	}

	private void Init ()
	{
		// Resets the round: full time, no shifts, clock stopped, and four stumps built with slot 4
		// empty. The first MoveHead fills slot 4.
		BoyAnimation.Instance.RendererTrue ();
		time = 20f;
		isOk = false;
		stumpNumber = 0;
		isTimeClick = false;
		stumps = new GameObject[5];
		stumps [0] = Instantiate (station, new Vector3 (0, -4, -0.04f), Quaternion.identity) as GameObject;
		stumps [0].transform.parent = stumpParent.transform;
		// Slot 1 is always a single stump at the start, placed one step further out at
		// position[2].
		stumps [1] =Instantiate( stumpOne, position[2] , Quaternion.identity) as GameObject;
		stumps [1].transform.localScale = scale[2];
		stumps [1].transform.parent = stumpParent.transform;
		stumps [2] = Instantiate (stumpDouble, position[3], Quaternion.identity) as GameObject;
		stumps [2].transform.localScale = scale[3];
		stumps [2].transform.parent = stumpParent.transform;
		stumps [3] = Instantiate (stumpDouble, position[4], Quaternion.identity) as GameObject;
		stumps[3].transform.localScale = scale[4];
		stumps [3].transform.parent = stumpParent.transform;
		// The hero stands 1.9 above the station, and pos records this height as the landing spot
		// that BoyDown returns to.
		hero.gameObject.transform.position=new Vector3(hero.gameObject.transform.position.x,stumps[0].gameObject.transform.position.y+1.9f,hero.gameObject.transform.position.z);
		pos=hero.transform.position;
	}

	/// <summary>
	/// The stumps are tweened before the check, so a wrong press is undone by MoveBack. On the win
	/// stump isOk stays set and ChangeArray still shifts once.
	/// </summary>
	public void ClickOneBtn(){
		if (!isWin && !isOnJump) {
			isTimeClick = true;
			isOk = true;
			MoveHead ();
			BoyJump ();
			BoyAnimation.Instance.OneStand();
			// Slot 1 is the stump being landed on. Instantiated objects carry the prefab name plus
			// "(Clone)".
			if (stumps [1].gameObject.name != "Stump_win(Clone)") {
				if(stumps [1].gameObject.name !="Stump_one(Clone)"){
					// Clearing isOk stops ChangeArray from shifting the slots, so the failed hop
					// does not advance the stumps.
					isOk = false;
					// Stays set until DelayTime finishes or ChangeBoyAnimation runs.
					isOnJump = true;
					BoyAnimation.Instance.OneLose ();
					JudgeIsCorrect ();
				}
	
			} else {
				BoyAnimation.Instance.OneStand();
				StartCoroutine (waitForFinish ());
			}
		}
	}

	IEnumerator waitForFinish ()
	{
		// Clearing isStart stops the countdown and the input, and the 1-second delay lets the last
		// hop finish before GameFinish saves the time.
		isStart = false;
		isWin = true;
		yield return new WaitForSeconds (1.0f);
		GameEventManager.TriggerGameFinish ();
	}

	public void ClickDoubleBtn(){
		if (!isWin && !isOnJump) {
			isTimeClick = true;
			isOk = true;
			MoveHead ();
			BoyJump ();
			BoyAnimation.Instance.DoubleStand();
			// Any other slot-1 stump, including the win stump, counts as a miss for this button.
			if (stumps [1].gameObject.name != "Stump_double(Clone)") {
				isOk = false;
				isOnJump = true;
				BoyAnimation.Instance.DoubleLose ();
				JudgeIsCorrect ();
			}
		}
	}

	/// <summary>
	/// Every tween lasts 0.05 s. Existing slots move in one step, and the far slots 3 and 4 are
	/// refilled when empty.
	/// </summary>
	public void MoveHead ()
	{
		SoundManager.instance.PlayAudioClip (JumpSound);
		if (stumps [0] != null) {
				iTween.MoveTo (stumps [0].gameObject, 
						iTween.Hash ("position",
				position [0],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
				iTween.ScaleTo (stumps [0].gameObject,
						iTween.Hash ("scale",
				scale [0],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
			}

		if (stumps [1] != null) {
			iTween.MoveTo (stumps [1].gameObject, 
						iTween.Hash ("position",
				position [1],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
			iTween.ScaleTo (stumps [1].gameObject, 
						iTween.Hash ("scale",
				scale [1],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
			}
		if (stumps [2] != null) {
			iTween.MoveTo (stumps [2].gameObject,
						iTween.Hash ("position",
				position [2],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
			iTween.ScaleTo (stumps [2].gameObject, 
						iTween.Hash ("scale",
				scale [2],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
		}
				
		if (stumps [3] != null) {
			iTween.MoveTo (stumps [3].gameObject, 
						iTween.Hash ("position",
				position [3],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
			iTween.ScaleTo (stumps [3].gameObject, 
						iTween.Hash ("scale",
				scale [3],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
		} else {
			// Random.Range with ints excludes the upper bound, so it returns 1 or 2, a 50/50
			// choice between the single and double stump.
			if(stumpNumber < 27){
					if (Random.Range(1,3) == 1) {
						stumps [3] = Instantiate (stumpOne, position [4], Quaternion.identity) as GameObject;
					} else {
						stumps [3] = Instantiate (stumpDouble, position [4], Quaternion.identity) as GameObject;
					}
				}
				stumps [3].transform.localScale = scale[4];
				stumps [3].transform.parent = stumpParent.transform;
				iTween.MoveTo (stumps [3].gameObject, 
						iTween.Hash ("position",
					position[3],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear,
				"oncomplete",
				"ChangeArray", 
				"oncompletetarget",
				gameObject));
				iTween.ScaleTo (stumps [3].gameObject, 
						iTween.Hash ("scale",
				scale [3],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear,
				"oncompletetarget",
				gameObject));
		}

		// After a successful shift ChangeArray leaves slot 4 null, so a new far stump appears at
		// position[5]. After a miss the old one is just tweened again.
		if (stumps [4] == null) {
				if(stumpNumber < 27){
					if (Random.Range(1,3) == 1) {
						stumps [4] = Instantiate (stumpOne, position[5], Quaternion.identity) as GameObject;
				} else {
						stumps [4] = Instantiate (stumpDouble, position[5], Quaternion.identity) as GameObject;
					}
				}
				else {
					stumps[4]=Instantiate (tumpWin,position[5], Quaternion.identity) as GameObject;
						// Once more than 27 shifts have been made, the first two tk2dSprite
						// children of the spawned win stump are hidden.
						if(stumpNumber > 27){
					stumps[4].gameObject.GetComponentsInChildren<tk2dSprite>()[0].gameObject.renderer.enabled = false;
					stumps[4].gameObject.GetComponentsInChildren<tk2dSprite>()[1].gameObject.renderer.enabled = false;
						}
				}
				stumps [4].transform.localScale = scale[5];
				stumps [4].transform.parent = stumpParent.transform;
				// ChangeArray runs on completion and shifts the slots only when isOk is set.
				iTween.MoveTo (stumps [4].gameObject,
						iTween.Hash ("position",
						position[4],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear,
				"oncomplete",
				"ChangeArray", 
				"oncompletetarget",
				gameObject));
				iTween.ScaleTo (stumps [4].gameObject, 
						iTween.Hash ("scale",
				scale [4],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear,
				"oncompletetarget",
				gameObject));
		} else {
			iTween.MoveTo (stumps [4].gameObject, 
						iTween.Hash ("position",
						position[4],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear,
				"oncomplete",
				"ChangeArray", 
				"oncompletetarget",
				gameObject));
				iTween.ScaleTo (stumps [4].gameObject, 
						iTween.Hash ("scale",
				scale [4],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear,
				"oncompletetarget",
				gameObject));
		}
	}
	
	/// <summary>
	/// Reverses MoveHead, sending slot i back to position[i+1] and scale[i+1]. The slot 0 tween
	/// calls ChangeBoyAnimation when it ends.
	/// </summary>
	public void MoveBack ()
	{
		if (stumps [4] != null) {
			iTween.MoveTo (stumps [4].gameObject, 
						iTween.Hash ("position",
							position[5],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
				iTween.ScaleTo (stumps [4].gameObject,
						iTween.Hash ("scale",
				scale [5],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
		}
		if (stumps [3] != null) {
				iTween.MoveTo (stumps [3].gameObject,
						iTween.Hash ("position",
							position[4],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
				iTween.ScaleTo (stumps [3].gameObject, 
						iTween.Hash ("scale",
				scale [4],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
		}
		
		if (stumps [2] != null) {
			iTween.MoveTo (stumps [2].gameObject,
						iTween.Hash ("position",
							position[3],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
				iTween.ScaleTo (stumps [2].gameObject,
						iTween.Hash ("scale",
				scale [3],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
		}
		
		if (stumps [1] != null) {
				iTween.MoveTo (stumps [1].gameObject, 
						iTween.Hash ("position",
							position[2],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
				iTween.ScaleTo (stumps [1].gameObject,
						iTween.Hash ("scale",
				scale [2],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
		}
		
		if (stumps [0] != null) {
			// The station goes to a fixed spot and keeps its scale, while other stumps use the
			// table.
			if(stumps[0].gameObject.name == "station(Clone)"){
				iTween.MoveTo (stumps [0].gameObject,
						iTween.Hash ("position",
						new Vector3(0f,-5.1f,-0.05f),
				"time",
				0.1f, "easetype", 
				iTween.EaseType.linear,
				"oncomplete",
				"ChangeBoyAnimation", 
				"oncompletetarget",
				gameObject));
			}else{
				iTween.MoveTo (stumps [0].gameObject, 
						iTween.Hash ("position",
							position[1],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear,
				"oncomplete",
				"ChangeBoyAnimation", 
				"oncompletetarget",
				gameObject));
				iTween.ScaleTo (stumps [0].gameObject,
						iTween.Hash ("scale",
				scale [1],
				"time",
				0.05f, "easetype", 
				iTween.EaseType.linear));
			}
		}
	}

	/// <summary>
	/// Raises the hero 0.5 units in 0.025 s, then BoyDown brings it back.
	/// </summary>
	public void BoyJump(){
		iTween.MoveBy(hero.gameObject,
			     iTween.Hash("amount", new Vector3(0,0.5f,0),
			     "time", 0.025f,

			     "easetype",iTween.EaseType.easeOutQuart,
			     "looptype", iTween.LoopType.none,
			     "oncomplete", "BoyDown",
			     "oncompletetarget", gameObject));
	}

	public void BoyDown(){
		// Returns to the saved pos rather than moving back by 0.5, so the hero always lands at the
		// same height.
		iTween.MoveTo(hero.gameObject, iTween.Hash(
		               "position",pos,
		               "time",0.025f,"easetype",iTween.EaseType.easeInQuart,
		               "looptype", iTween.LoopType.none));
	}

	public void JudgeIsCorrect ()
	{
		// Started by name so it can be stopped by name.
		StartCoroutine ("DelayTime");
	}

	/// <summary>
	/// Plays the drop sound, waits half a second, then undoes the hop and unlocks input.
	/// </summary>
	IEnumerator DelayTime ()
	{
		SoundManager.instance.PlayAudioClip (DropSound);
		yield return new WaitForSeconds (0.5f);
		MoveBack ();
		isOnJump = false;
	}

	/// <summary>
	/// With isOk set, [A,B,C,D,E] becomes [B,C,D,E,null], A is destroyed and stumpNumber goes up by
	/// one. With isOk clear nothing changes.
	/// </summary>
	public void ChangeArray ()
	{
		if (isOk) {
			stumpNumber++;
			Destroy (stumps [0]);
			for (int i = 0; i < stumps.Length-1; i++) {
				stumps [i] = stumps [i + 1];
			}
			stumps[4] = null;
		}
	}

	/// <summary>
	/// Picks the standing pose from the stump now in slot 0, or the default pose on the station.
	/// </summary>
	public void ChangeBoyAnimation(){
		isOnJump = false;
		if(stumps [0].gameObject.name == "station(Clone)"){
				BoyAnimation.Instance.DefaultStand ();
		}else if(stumps [0].gameObject.name == "Stump_double(Clone)"){
				BoyAnimation.Instance.DoubleStand();
			}else{
				BoyAnimation.Instance.OneStand();
		}
	}
	
	private void CountTime ()
	{
		// Subtracts the frame time, so time falls in real seconds.
		time -= Time.deltaTime;
	}

	IEnumerator BoyRenderFalse(){
		yield return new WaitForSeconds(0.5f);
		BoyAnimation.Instance.RenderFalse ();
	}

	void GameStart ()
	{
		// Only arms the game, and the clock still waits for the first press.
		isStart = true;
	}
	
	void GameFinish ()
	{
		// The seconds left are the score.
		DataManager.Instance.SaveScore (time);
	}

	public void ReStartGame ()
	{
		// Every slot is destroyed before Init builds a fresh column.
		for (int i = 0; i < stumps.Length; i++) {
				Destroy (stumps [i]);
		}
		Init ();
	}
}
