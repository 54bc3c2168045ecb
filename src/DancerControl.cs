/*
 * Runs a rounds-based dance game with three dancers. On the GameStart event it spawns the dancers
 * and starts CreateDancer. CreateDancer shuffles random poses with sounds, then settles on a final
 * pose in which one dancer moves differently, and starts a timer. Update advances that timer and
 * ends the game once it passes 5 s. Callers start ButtonClickRight, ButtonClickWrong or
 * ButtonClickEarly to resolve a round. A right answer adds the elapsed time to TotalTime and
 * starts the next round, until the seventh round ends the game and TotalTime is saved as the
 * score.
 */
using UnityEngine;
using System.Collections;

public class DancerControl : MonoBehaviour
{
	public bool isChange;
	public bool isStart;
	float Score;

	public GameObject Shoes;
	GameObject shoe;

	public GameObject mengban;
	public float countTime;
	public tk2dTextMesh timeText;
	public bool StartCountTime;

	private float TotalTime;
	private float AvgTime;
	
	public GameObject Dancer;

	private int DanceCount;
	private int color0;
	private int color1;

	/// <summary>
	/// Index 0, 1 and 2 are the left, centre and right dancer, and SpriteIndex and nameStr use the
	/// same indexing.
	/// </summary>
	private GameObject[] dancer = new GameObject[3];
	private int[] SpriteIndex = new int[3];
	private NameStr[] nameStr = new NameStr[3];

	public int ButtonNum;
	public int DifferentActDancer;
	private int DifferentColorDancer;

	public AudioClip[] DancerSound;
	public static DancerControl instance;
	// Use this for initialization
	private void Awake()
	{
		instance = this;
	}
	IEnumerator waitForStart()
	{
		yield return new WaitForSeconds(0f);
	}
	void OnEnable()
	{
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameFinish += GameFinish;
	}
	void OnDisable()
	{
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameFinish -= GameFinish;
	}
	/// <summary>
	/// The 5-second limit reads countTime, which grows only while StartCountTime is on and is set
	/// back to 0 by StopCountTime.
	/// </summary>
	void Update()
	{
		if(isStart && StartCountTime)
		{
			countTime += Time.deltaTime;
			timeText.text = countTime.ToString("0.00");
		}
		if(isStart && countTime > 5f)
		{
			DataManager.Instance.FailIntroduce = "要看准时机哦！";
			GameEventManager.TriggerGameOver();
		}
	}

	/// <summary>
	/// countTime is graded and added to TotalTime before StopCountTime zeroes it; for example, 1.5
	/// s is shown as a grade of 10.5. Moving either step after StopCountTime would record 0. While
	/// DanceCount is below 7, another round starts after 2 s; otherwise the game finishes.
	/// </summary>
	public IEnumerator ButtonClickRight()
	{
		ButtonControl.Instance.RedButton.enabled = false;
		ButtonControl.Instance.GreenButton.enabled = false;
		ButtonControl.Instance.BlueButton.enabled = false;
		Grade.Instance.ShowGrade(countTime*7);
		mengban.SetActive(true);
		TotalTime += countTime;
		StopCountTime();
		if(DanceCount < 7)
		{
			ShowNiceAct();
			yield return new WaitForSeconds(2f);
			mengban.SetActive(false);
			StartCoroutine(CreateDancer());
		}
		else
		{
			yield return new WaitForSeconds(2f);
			mengban.SetActive(false);
			GameEventManager.TriggerGameFinish();
		}
	}
	/// <summary>
	/// Disables the three buttons, sets the failure text, plays the chosen dancer's reaction and
	/// ends the game 1 s later. ButtonClickEarly follows the same path with a different failure
	/// text.
	/// </summary>
	public IEnumerator ButtonClickWrong()
	{
		ButtonControl.Instance.RedButton.enabled = false;
		ButtonControl.Instance.GreenButton.enabled = false;
		ButtonControl.Instance.BlueButton.enabled = false;
		DataManager.Instance.FailIntroduce = "人家跳的是对的";
		StopCountTime();
		StartCoroutine(ShowWrongAct());
		yield return new WaitForSeconds(1f);
		GameEventManager.TriggerGameOver();
	}	
	public IEnumerator ButtonClickEarly()
	{
		ButtonControl.Instance.RedButton.enabled = false;
		ButtonControl.Instance.GreenButton.enabled = false;
		ButtonControl.Instance.BlueButton.enabled = false;
		DataManager.Instance.FailIntroduce = "还没跳完哦！";
		StopCountTime();
		StartCoroutine(ShowWrongAct());
		yield return new WaitForSeconds(1f);
		GameEventManager.TriggerGameOver();
	}
	void StopCountTime()
	{
		StartCountTime = false;
		timeText.gameObject.SetActive(false);
		countTime = 0f;
	}
#region dance
	/// <summary>
	/// Rounds 1 to 3 shuffle 8 poses in one colour, 0.15 s apart, about 1.2 s in all. From round 4,
	/// one random dancer wears a second, different colour, and each of the 8 steps takes 0.1 s.
	/// DancerSound must hold at least 8 clips, because DancerSound[i] is read for i from 0 to 7.
	/// </summary>
	IEnumerator CreateDancer()
	{
		ButtonControl.Instance.RedButton.enabled = true;
		ButtonControl.Instance.GreenButton.enabled = true;
		ButtonControl.Instance.BlueButton.enabled = true;
		isChange = true;
		DanceCount ++;
		if(DanceCount < 4)
		{
			color0 = Random.Range(0,3);
			for(int i = 0 ; i < 8 ; i++)
			{
				ChangeSameColorSprite();
				SoundManager.instance.PlayAudioClip(DancerSound[i]);
				yield return new WaitForSeconds(0.15f);
			}
		}
		else
		{
			DifferentColorDancer = Random.Range(0,3);
			color0 = Random.Range(0,3);
			color1 = Random.Range(0,3);
			while(color0 == color1)
			{
				color1 = Random.Range(0,3);
			}
			for(int i = 0 ; i < 8 ; i++)
			{
				SoundManager.instance.PlayAudioClip(DancerSound[i]);
				yield return new WaitForSeconds(0.1f);
				ChangeDifferentColorSprite();
			}
		}
		// The timer starts only after the final pose is shown, so the shuffle is not counted in
		// the reaction time.
		ConfirmSprite();
		timeText.gameObject.SetActive(true);
		StartCountTime = true;
		isChange = false;
	}
	void ChangeSameColorSprite()
	{
		// Integer Random.Range excludes its upper bound, so poses run from 1 to 8; the reroll
		// loops keep all three poses distinct.
		SpriteIndex[0] = Random.Range(1,9);
		SpriteIndex[1] = Random.Range(1,9);
		SpriteIndex[2] = Random.Range(1,9);
		while(SpriteIndex[0] == SpriteIndex[1])
		{
			SpriteIndex[1] = Random.Range(1,9);
		}
		while(SpriteIndex[2] == SpriteIndex[0] || SpriteIndex[2] == SpriteIndex[1])
		{
			SpriteIndex[2] = Random.Range(1,9);
		}
		for(int k = 0 ; k < 3 ; k++)
		{
			nameStr[k].ColorNameStr = colorSwitch(color0);
			nameStr[k].NumNameStr = SpriteIndex[k].ToString();
		}
		for(int i = 0 ; i < 3 ; i++)
		{
			// Builds names such as stage33_dance03_red-hdpi from the parts that GameStart sets.
			dancer[i].GetComponent<tk2dSprite>().SetSprite(nameStr[i].FrontNameStr + nameStr[i].NumNameStr + nameStr[i].MidNameStr + nameStr[i].ColorNameStr + nameStr[i].LastNameStr);
		}
	}
	void ChangeDifferentColorSprite()
	{
		SpriteIndex[0] = Random.Range(1,9);
		SpriteIndex[1] = Random.Range(1,9);
		SpriteIndex[2] = Random.Range(1,9);
		while(SpriteIndex[0] == SpriteIndex[1])
		{
			SpriteIndex[1] = Random.Range(1,9);
		}
		while(SpriteIndex[2] == SpriteIndex[0] || SpriteIndex[2] == SpriteIndex[1])
		{
			SpriteIndex[2] = Random.Range(1,9);
		}
		for(int k = 0 ; k < 3 ; k++)
		{
			nameStr[k].ColorNameStr = colorSwitch(color0);
			nameStr[k].NumNameStr = SpriteIndex[k].ToString();
		}
		// CreateDancer picks color1 so that it differs from color0, so this one dancer always
		// shows a different colour.
		nameStr[DifferentColorDancer].ColorNameStr = colorSwitch(color1);
		for(int i = 0 ; i < 3 ; i++)
		{
			dancer[i].GetComponent<tk2dSprite>().SetSprite(nameStr[i].FrontNameStr + nameStr[i].NumNameStr + nameStr[i].MidNameStr + nameStr[i].ColorNameStr + nameStr[i].LastNameStr);
		}
	}
	/// <summary>
	/// All three dancers get pose SpriteIndex[0] except DifferentActDancer, which gets the
	/// different pose SpriteIndex[1]. Colours stay as the last shuffle left them, so from round 4
	/// one dancer also still has a different colour.
	/// </summary>
	void ConfirmSprite()
	{
		DifferentActDancer = Random.Range(0,3);
		SpriteIndex[0] = Random.Range(1,9);
		SpriteIndex[1] = Random.Range(1,9);
		while(SpriteIndex[0] == SpriteIndex[1])
		{
			SpriteIndex[1] = Random.Range(1,9);
		}
		for(int k = 0 ; k < 3 ; k++)
		{
			nameStr[k].NumNameStr = SpriteIndex[0].ToString();
		}
		nameStr[DifferentActDancer].NumNameStr = SpriteIndex[1].ToString();
		for(int i = 0 ; i < 3 ; i++)
		{
			dancer[i].GetComponent<tk2dSprite>().SetSprite(nameStr[i].FrontNameStr + nameStr[i].NumNameStr + nameStr[i].MidNameStr + nameStr[i].ColorNameStr + nameStr[i].LastNameStr);
		}
	}
	/// <summary>
	/// Makes two hops of 0.2 units, each half taking 0.15 s, about 0.6 s in all; each MoveTo target
	/// is taken from the position at the moment its wait ends.
	/// </summary>
	IEnumerator Jump(GameObject obj)
	{
		Vector3 offset = new Vector3(0,0.2f,0);
		float time = 0.15f;
		for(int i = 0 ; i < 2 ; i ++)
		{
			yield return new WaitForSeconds(time);	
			iTween.MoveTo(obj,obj.transform.position + offset,time);
			yield return new WaitForSeconds(time);	
			iTween.MoveTo(obj,obj.transform.position - offset,time);
		}
	}
	/// <summary>
	/// The dancers that matched switch to a nice sprite and jump, while a shoe is thrown from
	/// DifferentActDancer.
	/// </summary>
	void ShowNiceAct()
	{
		for(int i = 0 ; i < 3 ; i ++)
		{
			if(i!=DifferentActDancer)
			{
				dancer[i].GetComponent<tk2dSprite>().SetSprite("stage33_nice_" + nameStr[i].ColorNameStr + nameStr[i].LastNameStr);
				StartCoroutine(Jump(dancer[i]));
			}
		}
		StartCoroutine(throwShoe());
	}
	/// <summary>
	/// ButtonNum picks which dancer reacts, and this class never assigns it. The z nudge draws that
	/// dancer in front, and its scale pulses to 1.3, then 1, then 1.5, with the tweens started 0.1
	/// s apart.
	/// </summary>
	IEnumerator ShowWrongAct()
	{
		dancer[ButtonNum].GetComponent<tk2dSprite>().SetSprite("stage33_cry_" + nameStr[ButtonNum].ColorNameStr + nameStr[ButtonNum].LastNameStr);
		dancer[ButtonNum].transform.position += new Vector3(0,0,-0.01f);
		iTween.ScaleTo(dancer[ButtonNum],new Vector3(1.3f,1.3f,1),0.3f);
		yield return new WaitForSeconds(0.1f);
		iTween.ScaleTo(dancer[ButtonNum],new Vector3(1f,1f,1),0.3f);
		yield return new WaitForSeconds(0.1f);
		iTween.ScaleTo(dancer[ButtonNum],new Vector3(1.5f,1.5f,1),0.3f);
	}
	/// <summary>
	/// The shoe starts 0.5 units above the dancer and tweens down 7 units over 2.5 s, but it is
	/// destroyed after 2 s.
	/// </summary>
	IEnumerator throwShoe()
	{
		shoe = Instantiate(Shoes, dancer[DifferentActDancer].transform.position + new Vector3(0,0.5f,-0.01f), Quaternion.identity)as GameObject;
		Hashtable args = new Hashtable();
        args.Add("time", 2.5f);
        args.Add("amount", new Vector3(0, -7, 0));
        iTween.MoveAdd(shoe, args);
        yield return new WaitForSeconds(2f);
        Destroy(shoe);
	}
	/// <summary>
	/// Maps 0 to red, 1 to blue and 2 to green; any other value returns null.
	/// </summary>
	string colorSwitch(int color)
	{
		string colorStr = null;
		switch(color)
		{
			case 0:	colorStr = "red";
					break;
			case 1:	colorStr = "blue";
					break;
			case 2: colorStr = "green";
					break;
			default:break;
		}
		return colorStr;

	}
#endregion
	/// <summary>
	/// Sets the sprite-name parts, creates the dancers at x −1.8, 0 and 1.8 as children of this
	/// object, and starts the first round.
	/// </summary>
	void GameStart()
	{
		for(int i = 0 ; i < 3 ; i ++)
		{
			nameStr[i].FrontNameStr = "stage33_dance0";
			nameStr[i].NumNameStr = null;
			nameStr[i].MidNameStr = "_";
			nameStr[i].ColorNameStr = null;
			nameStr[i].LastNameStr = "-hdpi";
		}	
		dancer[0] = Instantiate(Dancer,new Vector3 (-1.8f,-0.45f,-0.01f),Quaternion.identity) as GameObject;
		dancer[1] = Instantiate(Dancer,new Vector3(0,-0.45f,-0.01f),Quaternion.identity) as GameObject;
		dancer[2] = Instantiate(Dancer,new Vector3(1.8f,-0.45f,-0.01f),Quaternion.identity) as GameObject;
		for(int i = 0 ; i < 3 ; i ++)
		{	
			dancer[i].transform.parent = transform;
		}
		StartCoroutine(CreateDancer());
		isStart = true;
	}
	/// <summary>
	/// Saves TotalTime, the sum of the reaction times of the rounds answered correctly.
	/// </summary>
	void GameFinish()
	{
		isStart = false;
		DataManager.Instance.SaveScore(TotalTime);
	}
	void GameOver()
	{
		isStart = false;	
	}
}
