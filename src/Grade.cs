/*
 * Pops up a grade. ScaleChange sets or hides the sprite and writes the text, then shrinks this
 * object to a tenth and tweens it back to full size over 0.3 s. ShowGrade shows only a number with
 * one decimal, so 7.86 becomes "7.9". Instance finds an existing Grade or makes one.
 */
using UnityEngine;

/// <summary>
/// Pops up a grade: a grade sprite and a text, scaled in from small.
/// </summary>
public class Grade : MonoBehaviour {

	private static Grade instance;
	public tk2dSprite GradeSprite;
	public tk2dTextMesh GradeText;

	public static Grade Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(Grade)) as Grade;
				if(instance == null)
				{
					instance = new GameObject("Grade").AddComponent<Grade>();
				}
			}
			return instance;
		}
	}

	public void ScaleChange(string sprite, bool showSprite, string text)
	{
		if(showSprite)
			GradeSprite.SetSprite(sprite);
		GradeSprite.gameObject.renderer.enabled = showSprite;
		GradeText.text = text;
		GradeText.Commit();
		transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		iTween.ScaleTo(gameObject, Vector3.one, 0.3f);
	}
	public void ShowGrade(float grade)
	{
		ScaleChange(null, false, grade.ToString("0.0"));
	}
}
