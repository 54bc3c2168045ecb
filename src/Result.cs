/*
 * Animates a right or wrong marker and removes it. Awake starts two coroutines that run at the
 * same time. Move pops the scale to 1.3 in 0.1 seconds, then, after 0.3 seconds, eases it back to
 * 1 over 0.3 seconds and destroys the object through the iTween oncomplete GameOver. Hide fades
 * the sprite out alongside.
 */
using UnityEngine;
using System.Collections;

public class Result : MonoBehaviour
{


    void Awake()
    {
        StartCoroutine(Move());
        StartCoroutine(Hide());
    }

    IEnumerator Move()
    {
        {
            Hashtable args = new Hashtable();
            args.Add("easeType", iTween.EaseType.linear);
            args.Add("NamedValueColor", "_SpecColor");
            args.Add("time", 0.1f);
            args.Add("delay", 0);
            args.Add("lookType", "none");
            args.Add("scale", new Vector3(1.3f, 1.3f, 1));
            iTween.ScaleTo(gameObject, args);
        }
        yield return new WaitForSeconds(0.3f);
        {
            Hashtable args = new Hashtable();
            args.Add("easeType", iTween.EaseType.linear);
            args.Add("NamedValueColor", "_SpecColor");
            args.Add("time", 0.3f);
            args.Add("delay", 0);
            args.Add("lookType", "none");
            args.Add("oncomplete", "GameOver");
            args.Add("oncompletetarget", this.gameObject);
            args.Add("scale", new Vector3(1, 1, 1));
            iTween.ScaleTo(gameObject, args);
        }
    }

    /// <summary>
    /// Called by name from the iTween oncomplete, about 0.6 seconds after Awake.
    /// </summary>
    void GameOver()
    {
        Destroy(gameObject);
    }

    IEnumerator Hide()
    {
        // The fade runs from 0.2 to 0.6 seconds, ending as the object is destroyed.
        yield return new WaitForSeconds(0.2f);
        float alpha = 0.0f;
        float time = 0.4f;
        float beginTime = Time.time;
        tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
        Color startColor = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1.0f);
        Color lastColor = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
        for (int i = 0; ; i++)
        {
            // Each step waits one frame. Example: 0.2 seconds into the fade, smoothval is 0.5 and
            // alpha is 0.5. The loop stops once elapsed time exceeds 0.4, so the last alpha set
            // may be just above 0.
            yield return 1;
            float yTime = Time.time - beginTime;
            if (yTime > time)
                break;
            float smoothval = yTime / time;
            sprite.color = Color.Lerp(startColor, lastColor, smoothval);

        }
    }


}
