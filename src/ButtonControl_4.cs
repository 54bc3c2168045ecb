/*
 * Turns two on-screen buttons into an alternating step input. Each press plays a sound, bumps
 * PersonControl's step count, runs its Walk coroutine and raises the Upstair event, then locks the
 * pressed side and unlocks the other. Game events switch both buttons off at init and game over,
 * and on at start. The static instance lets PersonControl lock or reopen the buttons between
 * rounds.
 */
using UnityEngine;

public class ButtonControl_4 : MonoBehaviour {
	public tk2dUIItem LeftButton;
	public tk2dUIItem RightButton;
	public tk2dSprite LeftMengban;
	public tk2dSprite RightMengban;
	public AudioClip LeftSound;
	public AudioClip RightSound;
	
	public static ButtonControl_4 instance;
	void Awake () {
		instance = this;
		// Both sides stay locked until GameStart, so no step can count before the game begins.
		LeftButton.enabled = false;
		RightButton.enabled = false;
	}
	
	void OnEnable(){
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameInit += GameInit;
		
		LeftButton.OnDown += LeftOnClick;
		RightButton.OnDown += RightOnClick;
	}
	void OnDisable(){
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameInit -= GameInit;
		
		LeftButton.OnDown -= LeftOnClick;
		RightButton.OnDown -= RightOnClick;
	}
	void LeftOnClick(){
		SoundManager.instance.PlayAudioClip(LeftSound);
		PersonControl.instance.StepCount++;
		// Walk runs as a coroutine on this component, not on PersonControl; its code before the
		// first yield moves the person before this call returns, and so before TriggerUpstair.
		StartCoroutine(PersonControl.instance.Walk());
		PersonControl.instance.person.SetSprite("boyLeft");
		PersonControl.TriggerUpstair();
	
		LeftButton.enabled = false;
		RightButton.enabled = true;
		LeftMengban.gameObject.renderer.enabled = true;
		RightMengban.gameObject.renderer.enabled = false;
	}

	void RightOnClick(){
		SoundManager.instance.PlayAudioClip(RightSound);
		PersonControl.instance.StepCount++;
		StartCoroutine(PersonControl.instance.Walk());
		PersonControl.instance.person.SetSprite("boyRight");
		PersonControl.TriggerUpstair();

		LeftButton.enabled = true;
		RightButton.enabled = false;
		LeftMengban.gameObject.renderer.enabled = false;
		RightMengban.gameObject.renderer.enabled = true;
	}
	void RestartOnClick(){
		GameEventManager.TriggerGameInit();
		Time.timeScale = 1;
	}
	void GameStart(){
		LeftButton.enabled = true;
		RightButton.enabled = true;
	}
	void GameOver(){
		LeftButton.enabled = false;
		RightButton.enabled = false;
	}
	void GameInit(){
		LeftButton.enabled = false;
		RightButton.enabled = false;
	}
}
