/*
 * Generates and times the levels of a tap-in-order counting game. GameStart spawns three Num
 * objects. Each level draws distinct random numbers from 1 to 99, sorts them ascending, and spawns
 * one Num per number at distinct preset positions. Each Num reads NumOfNum and num during its
 * Awake to learn its rank and label. When a level is finished, Num calls AddTime and then
 * NextLevel, which adds one more number. Update shows the elapsed time while both isStart and
 * isCountTime are set.
 */
using UnityEngine;
using System.Collections.Generic;

public class CountNumControl : MonoBehaviour
{
    public Num numPre;
	
	/// <summary>
	/// Only the first NumOfCreate entries belong to the current level, sorted ascending.
	/// </summary>
	public int[] num = new int[8];  //每次产生的随机数;
  
	/// <summary>
	/// Rank of the Num being spawned, read by Num.Awake. AddNum is the rank of the next expected
	/// tap.
	/// </summary>
	public int NumOfNum;
	public int AddNum = 0;
    public tk2dTextMesh TimeText;


    /// <summary>
    /// Ten positions, so a level can hold at most ten numbers.
    /// </summary>
    Vector3[] NumPos = new Vector3[10];
    float time;
    bool isCountTime = false;
    public bool isStart = false;
    float TotalTime;

    public int NumOfCreate;
    public static CountNumControl instance;

    void Awake()
    {
        instance = this;
        numPre.CreatePool();
        NumPos[0] = new Vector3(-1.30f, -3.10f, -0.03f);
        NumPos[1] = new Vector3(1.57f, -3f ,-0.03f);
        NumPos[2] = new Vector3(0, -1.79f, -0.03f);
        NumPos[3] = new Vector3(1.76f, -1.4f, -0.03f);
        NumPos[4] = new Vector3(-1.77f, 0.6f, -0.03f);
        NumPos[5] = new Vector3(-1.71f, -1.20f, -0.03f);
        NumPos[6] = new Vector3(-0.67f, 2f, -0.03f);
        NumPos[7] = new Vector3(1.76f, 0.36f, -0.03f);
        NumPos[8] = new Vector3(1.19f, 2.1f, -0.03f);
        NumPos[9] = new Vector3(0, 0, -0.03f);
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


    // Update is called once per frame
    void Update()
    {
        if (isStart&&isCountTime)
        {
            time += Time.deltaTime;
            TimeText.text = time.ToString("0.00");
        }
    }

    void CreateNum(int index)
    {
        isCountTime = true;
        List<int> list = new List<int>(); 
        List<int> listPos = new List<int>();
        for (int i = 1; i < 100; i++)
        {
            list.Add(i);
        }
        for (int i = 0; i < NumPos.Length; i++)
        {
            listPos.Add(i);
        }
        int a = 0;
        int b = 0;
        int c = 0;
        for (int i = 0; i < index; i++)  //产生随机数
        {
            // Random.Range with ints excludes the upper bound, so draws span 1 to 99, matching the
            // pool. Redraws repeat until an unused number comes up.
            a = Random.Range(1, 100);

            while (!list.Contains(a))
            {
                a = Random.Range(1, 100);
            }
            num[i] = a;
            list.Remove(a);
        }

        // Example: draws of 42, 7 and 88 become 7, 42 and 88, so rank 0 shows the smallest number.
        for (int i = 0; i < index - 1; i++)  //冒泡,从小到大
        {
            for (int j = 0; j < index - i - 1; j++)
            {
                if (num[j] > num[j + 1])
                {
                    c = num[j];
                    num[j] = num[j + 1];
                    num[j + 1] = c;
                }
            }

        }
        for (int i = 0; i < index; i++)
        {
            // Set before each Spawn because the new Num reads it in its Awake.
            NumOfNum = i;
            b = Random.Range(0, NumPos.Length);
            // listPos drops each used slot, so no two numbers share a position.
            while (!listPos.Contains(b))
            {
                b = Random.Range(0, NumPos.Length);
            }
            listPos.Remove(b);
            numPre.Spawn(NumPos[b]).transform.parent = this.transform;
        }
    }

    public void AddTime()
    {
        TotalTime += time;
        isCountTime = false;
        // Example: a level taking 2.5 seconds passes 17.5 to Grade.
        Grade.Instance.ShowGrade(time * 7);
        time = 0;
    }

    public void NextLevel()
    {
        NumOfCreate++;
        AddNum = 0;
        // Levels grow 3, 4, 5 and so on; Num ends the game once seven numbers are counted.
        CreateNum(NumOfCreate);
    }

    void GameStart()
    {
        isStart = true;
        NumOfCreate = 3;
        CreateNum(NumOfCreate);

    }

    void GameFinish()
    {
        DataManager.Instance.SaveScore(TotalTime);
    }

    void GameOver()
    {
        // Clearing isStart also stops Num rotation and makes Num ignore taps.
        isStart = false;
        isCountTime = false;
        DataManager.Instance.FailIntroduce = "这都能数错？";

    }

}
