/*
 * Scrolls a prop to the left at FrogControl's Speed while the run is active, and reacts when the
 * player touches it. Background pieces wrap around, and other props are destroyed once off-screen.
 * On contact, addTime props add 3 s, blocks reset the speed, start a slowdown and spin away, and
 * addSpeed props start a boost unless one is already active.
 */
using UnityEngine;
using System.Collections;

public class FrogProp : MonoBehaviour
{
	Vector3 Direction = Vector3.left;
	public PropType propType; 
	public AudioClip AddSpeedSound;
	public AudioClip AddTimeSound;
	public AudioClip HitSound;
	bool breakAway;
	Vector3 offsetPos;
	Vector3 offsetRot;
	Vector3 offsetBG;
	
	tk2dSprite addspeedSprite;
	void Awake()
	{
		addspeedSprite = GetComponent<tk2dSprite>();
		
		if(propType == PropType.addSpeed)
		{
			// Integer Random.Range excludes its top value, so this picks AddSpeed1 to AddSpeed3,
			// or zhangai1 or zhangai2.
			addspeedSprite.SetSprite("AddSpeed" + Random.Range(1,4).ToString());
		}
		if(propType == PropType.block)
		{
			addspeedSprite.SetSprite("zhangai" + Random.Range(1,3).ToString());
		}
		
	}
	// Use this for initialization
	void Start()
	{
		offsetRot = new Vector3(0,0,-15);
		offsetBG = new Vector3(11.4f,0f,0f);
	}


	void Update ()
	{

		if(FrogControl.instance.isStart)
			transform.Translate(Direction*Time.deltaTime*FrogControl.instance.Speed);
		if(propType == PropType.bg)
		{
			if(transform.position.x < -5.7f)
			{
				// Shifting by 11.4 units, twice the 5.7 threshold, moves a piece that left the
				// screen back to the far right.
				transform.position += offsetBG;
			}
		}
		else
		{

			if(transform.position.x < -5f)
				Destroy(gameObject);
		}
		if(breakAway == true)
		{
			
			transform.eulerAngles += offsetRot;
			transform.Translate(Vector3.up * Time.deltaTime * FrogControl.instance.Speed ,Space.World);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Player")
		{
			// Removing the collider first means each prop reacts to the player only once.
			Destroy(collider2D);
			if(propType == PropType.addTime)
			{
				SoundManager.instance.PlayAudioClip(AddTimeSound);
				FrogControl.instance.time += 3;
				PropManage.instance.addTime.Spawn(transform.position);
				Destroy(gameObject);
				print("timer");
			}
			else if(propType == PropType.block)
			{
				SoundManager.instance.PlayAudioClip(HitSound);
				// Resetting to InitSpeed before SubtractSpeed brings the speed down to InitSpeed −
				// 1 for 2 s. After contact, breakAway spins the block −15° each frame and lifts it
				// until it is destroyed 1 s later.
				FrogControl.instance.Speed = FrogControl.instance.InitSpeed;
				StartCoroutine(blockMove());
				breakAway = true;
				if(FrogControl.instance.isSubtract == false)
				{
					FrogControl.instance.SubtractSpeed();
				}
				print("block");
			}
			else if(propType == PropType.addSpeed)
			{
				// An addSpeed prop is not destroyed here; it keeps scrolling until x is below −5.
				SoundManager.instance.PlayAudioClip(AddSpeedSound);
				if(FrogControl.instance.isAddSpeed == false)
				{
						FrogControl.instance.AddSpeed();

					print("Addspeed");
				}
			}
		}
	}
	IEnumerator blockMove()
	{
		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}
}
