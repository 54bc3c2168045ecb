/*
 * Runs the finger-gap game's state. GameStart resets the round, the count and the clock, and opens
 * all five gaps. Update then adds frame time to the clock while isTimeController is set.
 * Gapchange1 and Gapchange2 each move the pencil to a gap and mark it: the first starts round 1
 * once count reaches 5, and the second stops the clock, saves the time as the score and fires
 * GameFinish. pencilAppear fires GameOver half a second after the pencil lands on a finger.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Finger-gap game: tap the five gaps between the fingers, twice round, on the clock; a tap on a
/// finger ends the game.
/// </summary>
public class GoldenFingers : MonoBehaviour {

	private static GoldenFingers instance;
	public GameObject pencil;
	public tk2dSprite[] gaps = new tk2dSprite[5];
	public tk2dTextMesh timeTextMesh;
	public bool isRun = true;
	public bool isTimeController;
	public bool[] isCanClick = new bool[5];
	/// <summary>
	/// Static, so the value is shared across instances; this class only resets count and compares
	/// it with 5.
	/// </summary>
	public static int count;
	public static int round;
	private float time;

	public static GoldenFingers Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(GoldenFingers)) as GoldenFingers;
				if(instance == null)
				{
					instance = new GameObject("GoldenFingers").AddComponent<GoldenFingers>();
				}
			}
			return instance;
		}
	}

	void OnEnable()
	{
		GameEventManager.GameStart += GameStart;
	}
	void OnDisable()
	{
		GameEventManager.GameStart -= GameStart;
	}
	void Update()
	{
		if(isTimeController)
		{
			time += Time.deltaTime;
			timeTextMesh.text = time.ToString("0.00");
			timeTextMesh.Commit();
		}
	}
	void GameStart()
	{
		round = 0;
		OpenGaps();
		time = 0;
		timeTextMesh.text = time.ToString("0.00");
		timeTextMesh.Commit();
		isRun = false;
	}
	/// <summary>
	/// Opens all five gaps for a new round: none hit, none marked.
	/// </summary>
	void OpenGaps()
	{
		count = 0;
		for(int i = 0 ; i < 5 ; i ++)
		{
			isCanClick[i] = true;
			gaps[i].gameObject.renderer.enabled = false;
		}
	}
	/// <summary>
	/// n counts from 1, so n = 3 marks gaps[2].
	/// </summary>
	void HitGap(int n)
	{
		pencil.transform.position = gaps[n - 1].transform.position;
		gaps[n - 1].gameObject.renderer.enabled = true;
	}
	public void Gapchange1(int n)
	{
		HitGap(n);
		if(count == 5)
		{
			round = 1;
			OpenGaps();
		}
	}
	public void Gapchange2(int n)
	{
		HitGap(n);
		if(count == 5)
		{
			isTimeController = false;
			isRun = true;
			DataManager.Instance.SaveScore(time);
			GameEventManager.TriggerGameFinish();
		}
	}
	public void pencilAppear()
	{
		pencil.transform.position = fingerClick.pos;
		StartCoroutine(waitForOver());
	}
	IEnumerator waitForOver()
	{
		yield return new WaitForSeconds(0.5f);
		DataManager.Instance.FailIntroduce = "哎呀，扎到手指了！";
		GameEventManager.TriggerGameOver();
	}
}
