/*
 * Runs a six-round stop-the-pointer game. The GameStart event slides the energy bar in. StartGame
 * then plays the cut animation and, 1.5 seconds later, sends EnergyPointer upward and enables
 * FlyButton. A press (ClickButton) or the pointer finishing its climb (ShowLose) scores the round
 * through ShowScore. Win or Lose then calls ShowCaptionLevel, which lowers the pointer and calls
 * StartGame again. GameCount counts the rounds down, and the GameFinish event saves the summed
 * totalScore through DataManager.
 */
using UnityEngine;
using System.Collections;

public class CayManControl : MonoBehaviour
{
    public tk2dSpriteAnimator cut;
    public tk2dSprite cow;
    public GameObject EnergyBar;
    public tk2dSprite EnergyRed;
    public GameObject EnergyPointer;
    public GameObject Max;
    Vector3 EnergyInitPos;
    Vector3 EnergyPointerInitPos;
    /// <summary>
    /// StartGame decrements before checking, so rounds run at 5, 4, 3, 2, 1 and 0, and the seventh
    /// call, reaching -1, triggers the finish.
    /// </summary>
    int GameCount = 6;
    int totalScore ;
    public tk2dTextMesh scoreText;
    public tk2dUIItem FlyButton;
    public AudioSource cutsound;
    public AudioSource energySound;


    void Awake()
    {
        GameCount = 6;
        FlyButton.enabled = false;
    }

    void OnEnable()
    {
        GameEventManager.GameStart += GameStart;
        GameEventManager.GameFinish += GameFinish;
        FlyButton.OnDown += ClickButton;
    }

    void OnDisable()
    {
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GameFinish -= GameFinish;
        FlyButton.OnDown -= ClickButton;
    }

    void Start()
    {
        // Cached because ShowEnergyBar and the downward EnergyPointerMove both measure from these
        // starting positions.
        EnergyInitPos = EnergyBar.transform.position;
        EnergyPointerInitPos = EnergyPointer.transform.position;
    }

    IEnumerator ReadyToStart()
    {
        ShowEnergyBar();
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(StartGame());
    }

    IEnumerator StartGame()
    {
        GameCount--;
        if (GameCount < 0)
        {
            GameEventManager.TriggerGameFinish();
            yield break;
        }
        
        // Every round after the first shrinks the red zone's y scale by 0.16: five times, 0.8 in
        // total. Max is hidden from the fourth round (GameCount 3) on.
        if (GameCount < 5)
        {
             EnergyRed.scale -= new Vector3(0, 0.16f, 0);
        }
        if (GameCount == 3)
        {
            Max.SetActive(false);
        }
        cut.animation.Play("cut");
        cut.Play("Level_Cayman_cut");
        cow.SetSprite("noCut");
        cutsound.Play();
        yield return new WaitForSeconds(1.5f);
        EnergyPointerMove(true);
        // The button becomes pressable only after the pointer has started moving.
        FlyButton.enabled = true;

    }

    void ClickButton()
    {
        SoundManager.instance.PlayButtonSound();
        // Stopping the tween freezes the pointer where it is measured below, and keeps its
        // oncomplete ShowLose from scoring the same round again.
        iTween.Stop(EnergyPointer);
        cutsound.Stop();
        energySound.Stop();
        cut.Play("Level_Cayman_cut");
        cut.animation.Play("cutStop");
        cut.Stop();
        // Positive dis means the pointer is below the red zone's center. A tolerance of 0.6 times
        // half the zone's bound height is subtracted on either side. When dis is exactly 0,
        // neither branch runs.
        float dis = EnergyRed.transform.position.y - EnergyPointer.transform.position.y;
        if (dis > 0)
        {
            // Example with a red height of 2, so the tolerance is 0.6: dis 0.5 becomes -0.1 and
            // scores 100 as a Win, dis 1.0 becomes 0.4 and scores 60 as a Lose, and dis 1.9
            // becomes 1.3 and scores 0.
            dis -= 0.6f * EnergyRed.GetBounds().size.y / 2;
            if (dis > 1.0f)
            {
                ShowScore(0);
                StartCoroutine(Lose());
            }
            else if(dis < 0)
            {
                ShowScore(100);
                StartCoroutine(Win());
            }
            else
            {
                ShowScore(100 - (int)(dis * 100));
                StartCoroutine(Lose());
            }
        }
        else if (dis < 0)
        {
            // Above the center, only a stop within the tolerance counts; this side gives no
            // partial score.
            dis = -dis - 0.6f * EnergyRed.GetBounds().size.y / 2;
            if (dis < 0)
            {
                ShowScore(100);
                StartCoroutine(Win());
            }
            else
            {
                ShowScore(0);
                StartCoroutine(Lose());
            }

        }
    }
    void ShowScore(int score)
    {
        // Bands map to Grade keys: 100 is "prefect", 50 to 99 "good", 1 to 49 "common" and 0
        // "bad". ClickButton's scores stay within 0 to 100, so exactly one band matches.
        if (score == 100)
        {
            Grade.Instance.ScaleChange("prefect", true, score.ToString() + "分");
        }else if(score >= 50 && score < 100)
        {
            Grade.Instance.ScaleChange("good", true, score.ToString() + "分");
        }else if(score > 0 && score < 50)
        {
            Grade.Instance.ScaleChange("common", true, score.ToString() + "分");
        }else if(score == 0)
        {
            Grade.Instance.ScaleChange("bad", true, score.ToString() + "分");
        }
        

        // The running total is shown after every round; six rounds give at most 600.
        totalScore = totalScore + score;
        scoreText.text = totalScore.ToString();
    }
    IEnumerator Win()
    {
        cow.SetSprite("cutSuccess");
        cut.Stop();
        cutsound.Stop();
        cut.animation.Play("cutStop");
        // Disabled again so a second press cannot score the same round.
        FlyButton.enabled = false;
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(ShowCaptionLevel());
    }

    IEnumerator Lose()
    {
        cut.animation.Play("cutStop");
        cut.Stop();
        cutsound.Stop();
        FlyButton.enabled = false;
        cow.SetSprite("cutFail");
        // Lose waits 0.25 seconds in total before moving on, against 0.2 for Win.
        yield return new WaitForSeconds(0.05f);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(ShowCaptionLevel());

    }

    void ShowEnergyBar()
    {
        Hashtable args = new Hashtable();
        // Slides the bar 1.7 units right of its cached start over one second, bouncing at the end.
        args.Add("easeType", iTween.EaseType.easeOutBounce);
        args.Add("time", 1.0f);
        args.Add("position", EnergyInitPos + new Vector3(1.7f, 0, 0));
        iTween.MoveTo(EnergyBar, args);

    }

    void EnergyPointerMove(bool isShow)
    {
        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.easeInQuad);
        args.Add("time", 1.0f);
        Vector3 pos;
        if (isShow)
        {
            energySound.Play();
            // Only the upward move carries a callback. If the pointer rises its full 3.43 units
            // from its current y without a press, ShowLose scores 0. easeInQuad makes the pointer
            // speed up as it climbs.
            args.Add("oncomplete", "ShowLose");
            args.Add("oncompletetarget", this.gameObject);
            pos = new Vector3(EnergyPointer.transform.position.x, EnergyPointer.transform.position.y + 3.43f, EnergyPointer.transform.position.z);
        }
        else
        {
            // The return move goes back to the cached starting y and has no callback.
            pos = new Vector3(EnergyPointer.transform.position.x, EnergyPointerInitPos.y, EnergyPointer.transform.position.z);
        }
        args.Add("position", pos);
        iTween.MoveTo(EnergyPointer, args);
    }

    void ShowLose()
    {
        ShowScore(0);
        StartCoroutine(Lose());
    }
    IEnumerator ShowCaptionLevel()
    {
        EnergyPointerMove(false);
        // 1.8 seconds pass in total before the next round starts.
        yield return new WaitForSeconds(0.8f);
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(StartGame());
    }

    void GameStart()
    {
        StartCoroutine(ReadyToStart());
    }

    void GameFinish()
    {
        // Runs on the GameFinish event, which StartGame itself triggers after the last round.
        DataManager.Instance.SaveScore(totalScore);
    }
}
