/*
 * Each buoy is a stepping platform that slides left whenever the manager raises its one-step or
 * two-step event. After every move it checks its own position against the player's fixed spot at
 * (-2, -1.3). A swamp buoy (buoy0) that stops on that spot starts the drowning sequence. A swamp
 * buoy that has been carried past it adds one point to the score.
 */
using UnityEngine;
using System.Collections;

public class Buoy : MonoBehaviour
{
    public BuoyType buoyType;
    private bool isAdd;

    public tk2dTextMesh NumText;
    private int step;
    void Awake()
    {
        if (buoyType == BuoyType.buoy0)
        {
            // Swamp buoys read the manager's shared running counter for their label and then
            // advance it, so successive swamp buoys show successive numbers.
            NumText.text = BuoyManager.instance.BuoyTotaleNum.ToString();
            BuoyManager.instance.BuoyTotaleNum++;
            if (BuoyManager.instance.buoyNums == 3 || BuoyManager.instance.buoyNums == 9)
            {
                GetComponent<tk2dSprite>().SetSprite("shuzhuang");
            }  
        }
    }
    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps buoys that are disabled or
        // destroyed from being called by the static events.
        BuoyManager.OneStepClick += OneStep;
        BuoyManager.TwoStepClick += TwoStep;
    }
    void OnDisable()
    {
        BuoyManager.OneStepClick -= OneStep;
        BuoyManager.TwoStepClick -= TwoStep;
    }
    void Update()
    {
        if (transform.position.x < -5)
        {
            Destroy(gameObject);
        }
    }
    void OneStep()
    {
        // 1.35 equals the manager's buoy spacing, so one step moves every buoy one slot left; step
        // is kept so the scoring check can tell a jump.
        step = 1;
        StartCoroutine(JudgePosition());
        Hashtable iTweenArgs = new Hashtable();
        iTweenArgs.Add("easeType", iTween.EaseType.linear);
        iTweenArgs.Add("time", 0.1f);
        iTweenArgs.Add("amount", new Vector3(-1.35f, 0, 0));
        iTween.MoveAdd(gameObject, iTweenArgs);
    }

    void TwoStep()
    {
        step = 2;
        StartCoroutine(JudgePosition());
        Hashtable iTweenArgs = new Hashtable();
        iTweenArgs.Add("easeType", iTween.EaseType.linear);
        iTweenArgs.Add("time", 0.1f);
        iTweenArgs.Add("amount", new Vector3(-2.7f, 0, 0));
        iTween.MoveAdd(gameObject, iTweenArgs);

    }

    IEnumerator JudgePosition()
    {
        // Every moving buoy runs this and disables both buttons; the 0.13 s wait outlasts the 0.1
        // s tween, so the position is read after the move ends.
        BuoyManager.instance.OneStep.enabled = false;
        BuoyManager.instance.TwoStep.enabled = false;
        yield return new WaitForSeconds(0.13f);
        BuoyManager.instance.OneStep.enabled = true;
        BuoyManager.instance.TwoStep.enabled = true;
        if (buoyType == BuoyType.buoy0 && BuoyManager.instance.isStart && Vector3.Distance(transform.position, new Vector3(-2f,-1.3f,-0.01f))<0.1f)
        {
            // DropWater sets isStart to false before its first yield, so the scoring check below
            // then fails for the buoy that sank the player.
            yield return new WaitForSeconds(0.01f);
            StartCoroutine(BuoyManager.instance.DropWater());
        }
        if (buoyType == BuoyType.buoy0 && BuoyManager.instance.isStart)
        {
            // x < -1.9 means the buoy has reached or passed the player's spot at -2; isAdd limits
            // this to one point per buoy even across later steps.
            if (transform.position.x < -1.9f && !isAdd)
            {
                isAdd = true;
                BuoyManager.instance.Score++;
                if (step == 2)
                {
                    iTween.PunchPosition(gameObject, new Vector3(0, -0.2f, 0), 0.5f);
                }
                BuoyManager.instance.ScoreText.text = BuoyManager.instance.Score.ToString();
            }
        }
    }
}
