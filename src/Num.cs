/*
 * A spinning sheep labelled with a number that the player must tap in ascending order. Awake
 * copies its rank from CountNumControl.NumOfNum, shows the number at that rank, then randomizes
 * its look. A tap whose rank equals AddNum advances the count and shows the right marker. The
 * final tap of a level records the time and either starts the next level or, at seven, finishes
 * the game. Any other tap shows the wrong marker and ends the game.
 */
using UnityEngine;
using System.Collections;

public class Num : MonoBehaviour
{
    public tk2dTextMesh  NumText;
    public GameObject right;
    public GameObject wrong;
    public AudioClip RightSound;
    public AudioClip WrongSound;

    int NumOfNum = 0;
    float Speed = 0;
    Vector3 RotateSpeed = new Vector3(0, 0, 0.2f);
    tk2dSprite sprite;
    GameObject result;
    Vector3 SpriteScale;
    bool isClick = false;
   
    void Awake()
    {
        NumOfNum = CountNumControl.instance.NumOfNum;
       NumText.text = CountNumControl.instance.num[NumOfNum].ToString();
        sprite = GetComponent<tk2dSprite>();
        Init();
    }

    void Init()
    {
        // a runs from 1 to 6, picking one of six sprite names.
        int a = Random.Range(1, 7);
        sprite.SetSprite("mianyang_"+ a.ToString());
        // randnum 0 to 4 gives a z spin of 0.2 to 0.8 degrees per frame, since Rotate runs every
        // Update.
        int randnum = Random.Range(0, 5);
        Speed = Speed + 0.15f * randnum;
        RotateSpeed = new Vector3(0, 0, 0.2f + Speed);
        // Range(5, 11) yields 5 to 10, so the scale runs from 0.5 to 1.0 in steps of 0.1.
        SpriteScale = 0.1f * Random.Range(5, 11) * Vector3.one;
        sprite.gameObject.transform.localScale = SpriteScale;
    }

    void Update()
    {
        if (CountNumControl.instance.isStart)
        {
            transform.Rotate(RotateSpeed);
        }
    }

   IEnumerator OnMouseDown()
    {
        // A sheep counts its first tap only; the last one of a round stays, hidden, until the next.
        if (CountNumControl.instance.isStart && !isClick)
        {
            isClick = true;
            if (NumOfNum == CountNumControl.instance.AddNum)
            {

                CountNumControl.instance.AddNum++;
                SoundManager.instance.PlayAudioClip(RightSound);
                // The marker sits 0.01 closer to the camera so it draws over the sheep, and takes
                // 0.7 of the sheep's scale.
                result = Instantiate(right, transform.position + new Vector3(0, 0, -0.01f), Quaternion.identity) as GameObject;
                result.GetComponent<tk2dSprite>().scale = 0.7f * SpriteScale;
                // All ranks have been counted. Levels of 3 to 6 numbers go on to the next level,
                // and 7 finishes the game.
                if (CountNumControl.instance.AddNum == CountNumControl.instance.NumOfCreate)
                {
                    CountNumControl.instance.AddTime();
                    if (CountNumControl.instance.AddNum < 7)
                    {
                        yield return new WaitForSeconds(0.3f);
                        gameObject.renderer.enabled = false;
                        NumText.gameObject.renderer.enabled = false;
                        yield return new WaitForSeconds(0.7f);
                        CountNumControl.instance.NextLevel();
                    }
                    else if (CountNumControl.instance.AddNum == 7)
                    {
                        yield return new WaitForSeconds(1.0f);
                        GameEventManager.TriggerGameFinish();
                    }
                }
                yield return new WaitForSeconds(0.3f);
                Destroy(gameObject);
                
            }
            else
            {
                SoundManager.instance.PlayAudioClip(WrongSound);
                result = Instantiate(wrong, transform.position + new Vector3(0, 0, -0.01f), Quaternion.identity) as GameObject;
                result.GetComponent<tk2dSprite>().scale = 0.7f * SpriteScale;
                yield return new WaitForSeconds(0.5f);
                // The wait lets the wrong marker show before the game ends.
                GameEventManager.TriggerGameOver();
                
            }
        }
    }
}
