/*
 * Runs the arithmetic quiz: each round shows two random digits joined by plus or minus. The
 * correct result is placed on one of three shuffled buttons and two distinct wrong values on the
 * others. The formula slides in, and its iTween oncomplete turns the clock on. A button click
 * stops the clock. Ten correct answers finish the game with the accumulated time as the score. One
 * wrong answer blinks the chosen value and raises game over. Coroutines and the oncomplete
 * callback are referred to by name strings, so renaming those methods breaks them silently.
 */
using UnityEngine;
using System.Collections;

public class GassNumber : MonoBehaviour
{
    private static GassNumber instance;
    public static GassNumber Instance
    {
        get
        {
            // Lazily finds an existing instance in the scene, or creates one on a new object if
            // none exists.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(GassNumber)) as GassNumber;
                if (instance == null)
                {
                    GameObject obj = new GameObject("GassNumber");
                    instance = obj.AddComponent<GassNumber>();
                }
            }
            return instance;
        }
    }
    public Transform formula;
    public tk2dTextMesh[] para = new tk2dTextMesh[4];
    public tk2dTextMesh[] Btn = new tk2dTextMesh[3];
    private string[] symbol = new string[] { "+", "-" };
    private int[] number = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
    private int[] answerArray = new int[] { 0, 1, 2 };
    private int total;//计算结果
    public bool isRun;
    private float time;
    private float ClipTime;//每题单独计时 用来计算扣分
    private int playCount;
    public bool isTimeController;
    public tk2dTextMesh timeTextMesh;
    private Vector3 timePos;
    void Awake()
    {
        // The first instance to wake keeps the slot; any later duplicate destroys its own
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
    void OnEnable()
    {
        GameEventManager.GameStart += GameStart;
        GameEventManager.GameFinish += GameFinish;
    }
    void OnDisable()
    {
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GameFinish -= GameFinish;
    }
    void Start()
    {
        // Remembers the time label's place and parks it 1.5 units higher; GameStart slides it back
        // down.
        timePos = timeTextMesh.transform.position;
        timeTextMesh.transform.position += new Vector3(0, 1.5f, 0);
        para[0] = para[0].GetComponent<tk2dTextMesh>();
        para[1] = para[1].GetComponent<tk2dTextMesh>();
        para[2] = para[2].GetComponent<tk2dTextMesh>();
        para[3] = para[3].GetComponent<tk2dTextMesh>();

        Btn[0] = Btn[0].GetComponent<tk2dTextMesh>();
        Btn[1] = Btn[1].GetComponent<tk2dTextMesh>();
        Btn[2] = Btn[2].GetComponent<tk2dTextMesh>();
        CowAnimation.Instance.PlayEarAnimation();
        CowAnimation.Instance.PlayEyeAnimation();
        CowAnimation.Instance.PlayHeadAnimation();
    }
    void Update()
    {
        // The clock runs only from the formula's arrival (TimeController) until a button click
        // clears isTimeController.
        if (isTimeController)
        {
            CountTime();
            timeTextMesh.text = time.ToString("#0.00");
            timeTextMesh.Commit();
        }
    }
    public void GameStart()
    {
        iTween.MoveTo(timeTextMesh.gameObject, timePos, 0.3f);
        init();
        CowAnimation.Instance.ArmUp();
        // "TimeController" is called by name on this object when the 0.1 s move to y = 2
        // completes.
        iTween.MoveTo(formula.gameObject, iTween.Hash("position", new Vector3(formula.gameObject.transform.position.x, 2, formula.gameObject.transform.position.z), "time", 0.1f, "easetype", iTween.EaseType.linear,
            "oncomplete", "TimeController", "oncompletetarget", gameObject));
    }
    public void init()
    {
        // Shuffling first decides which button gets the correct answer: Btn[answerArray[0]].
        RandomArray();
        // Integer Random.Range excludes its upper bound, so each operand is 0 to 9 and the sign
        // index is 0 or 1.
        int v0 = number[Random.Range(0, 10)];
        para[0].text = v0.ToString();
        para[0].Commit();
        int v1 = number[Random.Range(0, 10)];
        para[1].text = v1.ToString();
        para[1].Commit();
        int s = Random.Range(0, 2);
        para[2].text = symbol[s];
        para[2].Commit();
        // total ranges from -9 to 18; for example, 3 and 7 with the sign index 1 give 3 - 7 = -4.
        if (s == 0) total = v0 + v1;
        else total = v0 - v1;
        Btn[answerArray[0]].text = total.ToString();
        Btn[answerArray[0]].Commit();
        int v;
        while (true)
        {
            // Wrong answers are drawn from -9 to 17 and retried until they differ from total and
            // from each other.
            v = Random.Range(-9, 18);
            if (v != total)
                break;
        }
        Btn[answerArray[1]].text = v.ToString();
        Btn[answerArray[1]].Commit();
        int v2;
        while (true)
        {
            v2 = Random.Range(-9, 18);
            if (v2 != total && v2 != v)
                break;
        }
        Btn[answerArray[2]].text = v2.ToString();
        Btn[answerArray[2]].Commit();
    }
    //将答案按钮随机排序
    public void RandomArray()
    {
        // Each pass swaps two entries, so the array always stays a permutation of 0, 1 and 2.
        for (int i = 0; i < answerArray.Length; i++)
        {
            int randomIndex = Random.Range(0, answerArray.Length);
            if (i != randomIndex)
            {
                int tmpValue = answerArray[i];
                answerArray[i] = answerArray[randomIndex];
                answerArray[randomIndex] = tmpValue;
            }
        }
    }
    public void ClickBtnMethod(string number)
    {
        CowAnimation.Instance.ArmDown();
        // The clock stops on any click; it restarts only when the next formula finishes sliding
        // in.
        isTimeController = false;
        if (!isRun)
        {
            para[3].text = number;
            para[3].Commit();
            // The answer is compared as text, so the button label must match total.ToString()
            // exactly.
            if (number == total.ToString())
            {
                playCount++;
                // After the tenth correct answer the game finishes instead of showing another
                // question.
                if (playCount >= 10) StartCoroutine("WaitTime");
                else { StartCoroutine("FormulaSeconeMoveUp"); }
                // Passes ten times the seconds spent on this question, then resets that
                // per-question timer.
                Grade.Instance.ShowGrade(ClipTime * 10);
                ClipTime = 0;
            }
            else
            {
                // isRun blocks any further clicks while the error blink and game over play out.
                isRun = true;
                StartCoroutine("GassError");
            }
        }
    }
    IEnumerator FormulaSeconeMoveUp()
    {
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(formula.gameObject, iTween.Hash("position", new Vector3(formula.gameObject.transform.position.x, 6.5f, formula.gameObject.transform.position.z), "time", 0.1f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        // After leaving the top at y 6.5, the formula jumps to y -6.5 so that its next move to y 2
        // enters from below.
        formula.gameObject.transform.position = new Vector3(formula.gameObject.transform.position.x, -6.5f, formula.gameObject.transform.position.z);
        SetParameter();
        init();

        yield return new WaitForSeconds(0.05f);
        CowAnimation.Instance.ArmUp();
        iTween.MoveTo(formula.gameObject, iTween.Hash("position", new Vector3(formula.gameObject.transform.position.x, 2, formula.gameObject.transform.position.z), "time", 0.1f, "easetype", iTween.EaseType.linear,
            "oncomplete", "TimeController", "oncompletetarget", gameObject));
    }
    void SetParameter()
    {
        for (int i = 0; i < 4; i++)
        {
            para[i].text = "?";
        }
    }
    void CountTime()
    {
        time += Time.deltaTime;
        ClipTime += Time.deltaTime;
    }
    IEnumerator GassError()
    {
        // Blinks the chosen answer three times at 0.2 s intervals, 1.2 s in total, before game
        // over.
        para[3].gameObject.renderer.enabled = false;
        yield return new WaitForSeconds(0.2f);
        para[3].gameObject.renderer.enabled = true;
        yield return new WaitForSeconds(0.2f);
        para[3].gameObject.renderer.enabled = false;
        yield return new WaitForSeconds(0.2f);
        para[3].gameObject.renderer.enabled = true;
        yield return new WaitForSeconds(0.2f);
        para[3].gameObject.renderer.enabled = false;
        yield return new WaitForSeconds(0.2f);
        para[3].gameObject.renderer.enabled = true;
        yield return new WaitForSeconds(0.2f);
        GameEventManager.TriggerGameOver();
        DataManager.Instance.FailIntroduce = "数学老师，你在哪里？";
    }
    void TimeController()
    {
        isTimeController = true;
    }
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.9f);
        GameEventManager.TriggerGameFinish();
    }
    public void GameFinish()
    {
        // The saved score is the total time spent answering, summed only while the clock was
        // running.
        DataManager.Instance.SaveScore(time);
    }
}
