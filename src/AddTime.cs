/*
 * Plays a short popup effect on its own object: Start begins a linear rise of 3 units over 0.8 s,
 * which destroys the object when it completes, and at the same time a fade of the sprite's alpha
 * from 1 to 0 over the same 0.8 s.
 */
using UnityEngine;
using System.Collections;

public class AddTime : MonoBehaviour {
	void Start()
	{
		MoveUp();
		StartCoroutine(Hide());
	}

	void MoveUp()
	{
		Hashtable MoveUpHash = new Hashtable();
		MoveUpHash.Add("easeType", iTween.EaseType.linear);
		MoveUpHash.Add("time", 0.8f);
		MoveUpHash.Add("oncomplete", "GameOver");
		MoveUpHash.Add("oncompletetarget", gameObject);
		MoveUpHash.Add("amount", new Vector3(0,3,0));
		iTween.MoveAdd(gameObject, MoveUpHash);
	}
	void GameOver()
	{
		Destroy(gameObject);
	}
	IEnumerator Hide()
	{
		float time = 0.8f;
		float beginTime = Time.time;
		tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
		Color startColor = new Color(1,1,1,1);
		Color lastColor = new Color(1,1,1,0);
		// The loop yields before it samples the time, so the first colour change comes one frame
		// after Start; at 0.4 s elapsed, smoothval is 0.5 and alpha is 0.5.
		for(int i =0; ;i++)
		{
			yield return 1;
			float yTime = Time.time - beginTime;
			if(yTime > time)
			{
				break;
			}
			float smoothval = yTime/time;
			sprite.color = Color.Lerp(startColor, lastColor,smoothval);
		}
	} 

}
