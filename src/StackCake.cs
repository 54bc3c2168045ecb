/*
 * Runs the cake-stacking round. Start places a fixed base cake marked 100%; each GameStart or
 * successful stack spawns the next cake at 30% above the stack and slides it in, then sets isRun
 * so that cake's stackClick can grow it. When stackClick commits, Move drops the cake onto the one
 * below. After 0.2 s the whole stack either bounces and the next cake spawns, or it tilts and game
 * over is raised. Cakes fill cakeTemp slots 0 to 5, and scale[] holds their percentages, with
 * scale[5] saved as the score.
 */
using UnityEngine;
using System.Collections;

public class StackCake : MonoBehaviour {
	
	private static StackCake instance;
	public static StackCake Instance
	{
		get
		{
			if(instance==null)
			{
				instance=FindObjectOfType(typeof(StackCake)) as StackCake;
				if(instance==null)
				{
					instance=new GameObject("StackCake").AddComponent<StackCake>();
				}
			}
			return instance;
		}
	}
	private int randomNumber;
	public float[] randomNum;
	public int[] scale;
	public GameObject cake;
	public GameObject scole;
	private GameObject temp;
	private GameObject[] cakeTemp=new GameObject[6];
	public Transform cakeParent;
	public Transform Pos;

	public static int num;
	public AudioClip failDownSound;
	
	/// <summary>
	/// Unlike EasySDK, this singleton does not call DontDestroyOnLoad, so it lives and dies with
	/// its scene.
	/// </summary>
	void Awake()
	{
		if(instance==null)
		{
			instance=this;
		}
		else if(instance!=this)
		{	
			Destroy(gameObject);
			return;
		}
	}
	
	void OnEnable()
	{
		GameEventManager.GameStart+=GameStart;
		GameEventManager.GameFinish+=GameFinish;
	}
	
	void OnDisable()
	{
		GameEventManager.GameStart-=GameStart;
		GameEventManager.GameFinish-=GameFinish;
	}
	
	void Start()
	{
		// num is shared with stackClick as the slot being sized. It starts at 1, and only
		// stackClick.Commit advances it.
		num=1;
		scale[0]=100;
		// The integer Random.Range excludes its upper bound, so randomNumber is 0, 1 or 2, which
		// map to sprite ids 0, 1 and 5.
		randomNumber=Random.Range(0,3);
		cakeTemp[0]=Instantiate(cake,Pos.position,Quaternion.identity) as GameObject;
		if(randomNumber==0)
		{
			cakeTemp[0].GetComponent<tk2dSprite>().SetSprite(0);
		}
		else if(randomNumber==1)
		{
			cakeTemp[0].GetComponent<tk2dSprite>().SetSprite(1);
		}
		else
		{
			cakeTemp[0].GetComponent<tk2dSprite>().SetSprite(5);
		}
		cakeTemp[0].transform.FindChild("scale").gameObject.GetComponent<tk2dTextMesh>().text=scale[0].ToString()+"%";
		cakeTemp[0].transform.parent=cakeParent.transform;
		// The base cake is not sized by the player, so its stackClick is switched off immediately.
		CancelScript(0);
	}
	public void GameStart()
	{
		Init(1);
	}
	public void Init(int i)
	{
		// Every new cake starts at size 0.3, labelled 30%, and stackClick grows it from there.
		randomNum[i]=0.3f;
		randomNumber=Random.Range(0,3);
		scale[i]=Mathf.FloorToInt(randomNum[i]*100f);
		// The cake spawns at y 5, and GotoStart slides it to y 3.
		cakeTemp[i]=Instantiate(cake,new Vector3(0,5f,-0.01f),Quaternion.identity) as GameObject;
		if(randomNumber==0)
		{
			cakeTemp[i].GetComponent<tk2dSprite>().SetSprite(0);
		}
		else if(randomNumber==1)
		{
			cakeTemp[i].GetComponent<tk2dSprite>().SetSprite(1);
		}
		else
		{
			cakeTemp[i].GetComponent<tk2dSprite>().SetSprite(5);
		}
		cakeTemp[i].gameObject.GetComponent<tk2dSprite>().scale=new Vector3(randomNum[i],randomNum[i],1);
		cakeTemp[i].transform.FindChild("scale").gameObject.GetComponent<tk2dTextMesh>().text=scale[i].ToString()+"%";
		cakeTemp[i].transform.FindChild("scale").gameObject.GetComponent<tk2dTextMesh>().scale=new Vector3(randomNum[i],randomNum[i],1);
		cakeTemp[i].transform.parent=cakeParent.transform;
		GotoStart(i);
	}
	
	private void GotoStart(int i)
	{
		// isRun turns true only after this 0.3 s slide, so stackClick ignores input until the cake
		// arrives.
		iTween.MoveTo(cakeTemp[i].gameObject,iTween.Hash("position",new Vector3(0f,3f,-0.01f),"time",0.3f,"easetype",iTween.EaseType.linear));
		StartCoroutine(WaitForStart());
	}
	public void Move(int i)
	{
		// count keeps i for WaitTime. The target sits 0.7 × the sum of both scales above the lower
		// cake and 0.01 nearer in z, so it draws in front; for example, lower scale 1 and new
		// scale 0.3 place it 0.91 higher.
		count=i;
		iTween.MoveTo(cakeTemp[i].gameObject,iTween.Hash("position",new Vector3(cakeTemp[i-1].transform.position.x,
		                                                                       cakeTemp[i-1].transform.position.y+0.7f*(cakeTemp[i].GetComponent<tk2dSprite>().scale.y+cakeTemp[i-1].GetComponent<tk2dSprite>().scale.y),
		                                                                       cakeTemp[i-1].transform.position.z-0.01f),"time",0.2f,"easetype",iTween.EaseType.linear));
		StartCoroutine(WaitTime());
	}
	public void StackSuccess(int i)
	{
		for(int a=0;a<=i;a++)
		{
			// Every cake from 0 to i punches down and back, but only the first pass starts Wait,
			// so exactly one next cake is spawned.
			iTween.PunchPosition(cakeTemp[a],iTween.Hash("amount",new Vector3(0f,-0.5f,0f),"time",0.5f,"easetype",iTween.EaseType.easeOutQuart,"looptype",iTween.LoopType.none));
			if(a==0)
			{
				StartCoroutine(Wait());
			}
		}
	}
	public void StackFailed(int i)
	{
		// Each cake tilts by an alternating, growing angle (-2, 2, -6, 6, -10, and 10 for any
		// higher index) and drops 0.5; game over follows after 1 s.
		for(int a=0;a<=i;a++)
		{
			if(a==0)
			{
				cakeTemp[a].transform.Rotate(0f,0f,-2);
			}
			else if(a==1)
			{
				cakeTemp[a].transform.Rotate(0f,0f,2);
			}
			else if(a==2)
			{
				cakeTemp[a].transform.Rotate(0f,0f,-6);
			}
			else if(a==3)
			{
				cakeTemp[a].transform.Rotate(0f,0f,6);
			}
			else if(a==4)
			{
				cakeTemp[a].transform.Rotate(0f,0f,-10);
			}
			else
			{
				cakeTemp[a].transform.Rotate(0f,0f,10);
			}
			iTween.MoveBy(cakeTemp[a].gameObject,iTween.Hash("amount",new Vector3(0f,-0.5f,0f),"time",0.1f,"easetype",iTween.EaseType.linear));
		}
		StartCoroutine(WaitForFailed());
	}
	public void CancelScript(int i)
	{
		cakeTemp[i].gameObject.GetComponent<stackClick>().enabled=false;
	}
	
	IEnumerator WaitTime()
	{
		yield return new WaitForSeconds(0.2f);
		SoundManager.instance.PlayAudioClip(failDownSound);
		// stackClick clears isRun when the new cake's percentage exceeds the one below, which
		// sends this branch to failure.
		if(isRun)
		{
			StackSuccess(count);
		}
		else
		{
			StackFailed(count);
		}
	}
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.5f);
		// Spawning stops after slot 5; the round then ends through GetScole, which stackClick
		// calls on the last cake.
		if(isRun&&count<=4)
		{
			Init(count+1);
		}
	}
	IEnumerator WaitForStart()
	{
		yield return new WaitForSeconds(0.3f);
		isRun=true;
	}
	IEnumerator WaitForFailed()
	{
		yield return new WaitForSeconds(1f);
		GameEventManager.TriggerGameOver();
		DataManager.Instance.FailIntroduce="箱子太大了";
	}
	IEnumerator WaitForSuccess()
	{
		yield return new WaitForSeconds(1f);
		GameEventManager.TriggerGameFinish();
	}
	public void GetScole()
	{
		temp=Instantiate(scole) as GameObject;
		temp.transform.parent=cakeParent.transform;
		temp.transform.position=new Vector3(0,2f,-0.1f);
		// The final cake's percentage, scale[5], is shown on the score object; GameFinish later
		// saves the same value.
		temp.transform.FindChild("scale").GetComponent<tk2dTextMesh>().text=scale[5].ToString()+"%";
		StartCoroutine(WaitForSuccess());
	}
	public void GameFinish()
	{
		DataManager.Instance.SaveScore(scale[5]);
	}
	public bool isRun;
	private int count;
}
