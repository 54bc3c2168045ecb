/*
 * Runs the stepping game: it keeps a row of buoys spaced 1.35 apart starting at the player's spot,
 * and spawns replacements at the right edge on each button press. It then raises a static event
 * that makes every buoy slide left. Buoy type follows a 13-slot repeating pattern indexed by
 * buoyNums, which also advances on each spawn. A 15-second countdown runs only while isStart is
 * true. Either the countdown ends the game through the clock sequence, or a buoy triggers
 * DropWater; both clear isStart and disable the buttons before raising the game's finish or
 * game-over event.
 */
using UnityEngine;
using System.Collections;

public class BuoyManager : MonoBehaviour
{
    public Buoy buoy1;
    public Buoy buoy0;//沼泽
    private Buoy buoy;
    public int buoyNums;
    public tk2dSpriteAnimator Player;
    /// <summary>
    /// Pattern of buoy kinds, where 1 means a normal buoy and 0 a swamp: after Awake, slots 1, 4, 8
    /// and 11 are swamps and the rest are normal.
    /// </summary>
    private int[] BuoyNum = new int[13];
    public tk2dSprite Water;
    private Vector3 initPos;
    private Vector3 offset;
    public int BuoyTotaleNum;
    public tk2dTextMesh ScoreText;
    public int Score;
    private Vector3 PlayInitPos;
    public tk2dUIItem OneStep;
    public tk2dUIItem TwoStep;
    private float TotalTime = 15;
    public delegate void StepEvent();
    public static event StepEvent OneStepClick;
    public static event StepEvent TwoStepClick;
    public tk2dTextMesh TimeText;
    public bool isStart;
    public GameObject Clock;
    public tk2dSpriteAnimator water;
    public AudioClip walkSound;
    public AudioClip jumpSound;
    public AudioClip dropSound;
    public static BuoyManager instance;
    public static void TriggerOneStepClick()
    {
        if (OneStepClick != null)
        {
            OneStepClick();
        }
    }

    public static void TriggerTwoStepClick()
    {
        if (TwoStepClick != null)
        {
            TwoStepClick();
        }
    }

    void Awake()
    {
        instance = this;
        // Buttons stay disabled until the GameStart event, so presses before the game begins do
        // nothing.
        OneStep.enabled = false;
        TwoStep.enabled = false;
        // Starting at -1 means the first swamp passed shows a score of 0.
        Score = -1;
        for(int i=0;i<BuoyNum.Length;i++)
        {
            BuoyNum[i] = 1;
        }
        BuoyNum[1] = 0;
        BuoyNum[4] = 0;
        BuoyNum[8] = 0;
        BuoyNum[11] = 0;
        // initPos is where the player stands; offset is the gap between buoys and also the
        // distance of one step.
        initPos = new Vector3(-2.0f, -1.3f, -0.01f);
        offset = new Vector3(1.35f, 0.0f, 0.0f);
        PlayInitPos = Player.transform.position;
    }

    void OnEnable()
    {
        OneStep.OnDown += CreateSingleBuoy;
        TwoStep.OnDown += CreateDoubleBuoy;
        GameEventManager.GameStart += GameStart;    
        GameEventManager.GameFinish += GameFinish;   
    }

    void OnDisable()
    {
        OneStep.OnDown -= CreateSingleBuoy;
        TwoStep.OnDown -= CreateDoubleBuoy;
        GameEventManager.GameStart -= GameStart;       
        GameEventManager.GameFinish -= GameFinish;   

    }

    void Start()
    {
        // Lays out slots 0 to 5 at x = -2, -0.65, 0.7, 2.05, 3.4 and 4.75, so pattern slots 1 and
        // 4 (x -0.65 and 3.4) are swamps; buoyNums ends at 6.
        for (int i = 0; i < 6; i++)
        {
            Buoy buoy = JudgeBuoy(BuoyNum[i]).Spawn(initPos + i * offset);
            buoy.transform.parent = transform;
            buoyNums++;
        }
    }
    Buoy JudgeBuoy(int buoyNum)
    {
        // Any value other than 1 yields the swamp prefab; the choice is also stored in the buoy
        // field.
        if (buoyNum == 1)
        {
            buoy = buoy1;
        }
        else
        {
            buoy = buoy0;
        }
        return buoy;
    }
    void Update()
    {
        if (isStart)
        {
            TotalTime -= Time.deltaTime;
            TimeText.text = TotalTime.ToString("0.00");
            if (TotalTime <= 0)
            {
                // CreateClock clears isStart before its first yield, so this starts only once.
                StartCoroutine(CreateClock());
            }
        }

    }

    void CreateSingleBuoy()
    {
        if (isStart)
        {
            SoundManager.instance.PlayAudioClip(walkSound);
            // Spawns at slot 6 (x 6.1), before the event is raised; after the one-slot shift it
            // fills slot 5, keeping six buoys in view.
            Buoy buoy = JudgeBuoy(BuoyNum[buoyNums]).Spawn(initPos + 6 * offset);
            buoy.transform.parent = transform;
            NextBuoyNum();
            TriggerOneStepClick();

            Player.Play("Level_JumpWalk");
        }
    }

    void CreateDoubleBuoy()
    {
        if (isStart)
        {
            SoundManager.instance.PlayAudioClip(jumpSound);
            Buoy buoy = JudgeBuoy(BuoyNum[buoyNums]).Spawn(initPos + 6 * offset);
            buoy.transform.parent = transform;
            NextBuoyNum();
            // Two spawns at slots 6 and 7 (x 6.1 and 7.45) land in slots 4 and 5 after the
            // two-slot shift of 2.7.
            Buoy buoy2 = JudgeBuoy(BuoyNum[buoyNums]).Spawn(initPos + 7 * offset);
            buoy2.transform.parent = transform;
            NextBuoyNum();
            TriggerTwoStepClick();
            StartCoroutine(stepTwo());
        }
    }

    IEnumerator stepTwo()
    {
        // The player hops 0.7 up for 0.07 s and returns after 0.08 s; the buttons come back when
        // each buoy's JudgePosition finishes its 0.13 s wait.
        OneStep.enabled = false;
        TwoStep.enabled = false;
        Vector3 offset = new Vector3(0, 0.7f, 0);
        Hashtable iTweenArgs2 = new Hashtable();
        iTweenArgs2.Add("easeType", iTween.EaseType.linear);
        iTweenArgs2.Add("time", 0.07f);
        iTweenArgs2.Add("position", PlayInitPos + offset);
        iTween.MoveTo(Player.gameObject, iTweenArgs2);
        Player.Play("Level_JumpJump");
        yield return new WaitForSeconds(0.08f);
        Hashtable iTweenArgs = new Hashtable();
        iTweenArgs.Add("easeType", iTween.EaseType.linear);
        iTweenArgs.Add("time", 0.1f);
        iTweenArgs.Add("position", PlayInitPos);
        iTween.MoveTo(Player.gameObject, iTweenArgs);

    }

    void NextBuoyNum()
    {
        buoyNums++;
        // Wraps at 13, so the pattern repeats: after slot 12 comes slot 0.
        if (buoyNums == BuoyNum.Length)
        {
            buoyNums = 0;
        }
    }

    public IEnumerator DropWater()
    {
        // Clearing isStart stops the countdown and makes further button presses do nothing.
        isStart = false;
        SoundManager.instance.PlayAudioClip(dropSound);
        OneStep.enabled = false;
        TwoStep.enabled = false;
        Vector3 offset = new Vector3(0f, -5, 0);
        Hashtable iTweenArgs2 = new Hashtable();
        iTweenArgs2.Add("easeType", iTween.EaseType.linear);
        iTweenArgs2.Add("time", 0.2f);
        iTweenArgs2.Add("position", PlayInitPos + offset);
        iTween.MoveTo(Player.gameObject, iTweenArgs2);
        yield return new WaitForSeconds(0.1f);
        // The splash shows 0.1 s into the 0.2 s sink and stays for 0.4 s before game over.
        water.gameObject.SetActive(true);
        water.Play("Level_JumpWater");
        yield return new WaitForSeconds(0.4f);
        water.gameObject.SetActive(false);
        GameEventManager.TriggerGameOver();
        DataManager.Instance.FailIntroduce = "一不小心掉进了沼泽！";
    }
    IEnumerator CreateClock()
    {
        isStart = false;
        OneStep.enabled = false;
        TwoStep.enabled = false;
        // Clamps the display to exactly 0.00 instead of a small negative remainder.
        TotalTime = 0;
        TimeText.text = TotalTime.ToString("0.00");
        GameObject clock = Instantiate(Clock, new Vector3(0, -1.0f, -0.1f), Quaternion.identity) as GameObject;
        clock.transform.parent = transform;
        yield return new WaitForSeconds(1.5f);       
        GameEventManager.TriggerGameFinish();
    }
    void GameStart()
    {
        isStart = true;
        OneStep.enabled = true;
        TwoStep.enabled = true;

    }
    void GameFinish()
    {
        // A score still at -1 means no swamp was passed; it is saved as 0, not -1.
        if (Score == -1)
        {
            Score = 0;
        }
        DataManager.Instance.SaveScore(Score);

    }
}
