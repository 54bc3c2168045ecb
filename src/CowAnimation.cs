/*
 * Drives idle animations of a cow figure through a scene-wide singleton. Callers reach it through
 * Instance and start looping coroutines for eye blinks, ear flicks and head sway, or snap the arm
 * between two angles with short rotation tweens.
 */
using UnityEngine;
using System.Collections;

public class CowAnimation : MonoBehaviour {

	private static CowAnimation instance;
	public tk2dSpriteAnimator cowEye;
	public tk2dSpriteAnimator cowEar;

	public Transform head;
	public Transform arm; 
	/// <summary>
	/// Instance returns a component already in the scene, or else creates a new GameObject that
	/// carries one, so it does not return null.
	/// </summary>
	public static CowAnimation Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(CowAnimation)) as CowAnimation;
				if(instance == null)
				{
					instance = new GameObject("CowAnimation").AddComponent<CowAnimation>();
				}
			}
			return instance;
		}
		
	}
	
	/// <summary>
	/// The first instance to wake keeps the slot, and any later copy destroys its whole GameObject.
	/// </summary>
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		else if(instance != this)
		{
			Destroy(gameObject);
			return ;
		}
		
	}
	void Start()
	{
		cowEye = cowEye.GetComponent<tk2dSpriteAnimator>();
		cowEar = cowEar.GetComponent<tk2dSpriteAnimator>();
	}
	public void PlayEyeAnimation()
	{
		StartCoroutine("PlayCowEyeAnimator");
	}
	public void PlayEarAnimation()
	{
		StartCoroutine("PlayCowEarAnimator");
	} 
	public void PlayHeadAnimation()
	{
		StartCoroutine("PlayHeadRotate");
	}
	public void ArmUp()
	{
		iTween.RotateTo(arm.gameObject,iTween.Hash("rotation",new Vector3(0,0,40),"time",0.1f,"easetype",iTween.EaseType.linear));
	}
	public void ArmDown()
	{
		iTween.RotateTo(arm.gameObject,iTween.Hash("rotation",new Vector3(0,0,-60),"time",0.1f,"easetype",iTween.EaseType.linear));
	}

	IEnumerator PlayCowEyeAnimator()
	{
		while(true)
		{
			cowEye.Play("eye");
			yield return new WaitForSeconds(1.5f);
		}
	}
	/// <summary>
	/// Each cycle plays the ear clip twice, 0.4 s apart, then pauses 1 s, so a full cycle takes 1.8
	/// s.
	/// </summary>
	IEnumerator PlayCowEarAnimator()
	{
		while(true)
		{
			for(int i = 0 ; i < 2 ; i ++)
			{
				cowEar.Play("ear");
				yield return new WaitForSeconds(0.4f);
			}
			yield return new WaitForSeconds(1f);
		}
	}
	/// <summary>
	/// Rotates to +5° and then to −5° around z, each over 2 s, which gives a sway that repeats
	/// every 4 s.
	/// </summary>
	IEnumerator PlayHeadRotate()
	{
		while(true)
		{
			iTween.RotateTo(head.gameObject,iTween.Hash("rotation",new Vector3(0,0,5),"time",2f,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(2);
			iTween.RotateTo(head.gameObject,iTween.Hash("rotation",new Vector3(0,0,-5),"time",2f,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(2);
		}
	}

}
