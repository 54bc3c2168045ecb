/*
 * Runs a balancing game. Once GameStart fires, each frame pushes the soap away from upright around
 * a pivot, while the device's sideways tilt turns it back. GetRandomPower picks the push from the
 * current angle and a base that grows over time, and may reverse it when the player leans one way
 * too long. CheckLose stops play once the lean gets too far, drops the soap with physics and tilts
 * the boy; waitForFinish then saves the survival time before GameFinish.
 */
using UnityEngine;
using System.Collections;

public class SoapControl : MonoBehaviour {
	public GameObject boyObject;
	public GameObject soapObject;
	public Transform rotatePos;
	private Vector3 rotatePosition;
	private float rotateSpeed;
	private int randomRotateAngle;
	private float durationTime;
	private float currentTime;
	private bool isNegative;
	private bool changeDir;
	private float changeDirTime;
	private bool isStart;
	private float time;
	public tk2dTextMesh TimeText;
	
	void Awake(){
		randomRotateAngle = 30;
		rotatePosition = rotatePos.position;
	}
	void OnEnable(){
		GameEventManager.GameStart += GameStart;
	}
	void OnDisable(){
		GameEventManager.GameStart -= GameStart;
	}
	void Update () {
		if(isStart){
			if(changeDir){
				changeDirTime -= Time.deltaTime;
				if(changeDirTime <= 0)
					changeDir = false;
			}
			GetRandomPower();
			soapObject.transform.RotateAround(rotatePosition , Vector3.forward, rotateSpeed * Time.deltaTime);
			// Tilt correction: an x acceleration of 0.1 turns the soap by -30 degrees per second.
			soapObject.transform.RotateAround(rotatePosition , Vector3.forward, -(Input.acceleration.x * 300) * Time.deltaTime);
			CheckLose();
			
			time += Time.deltaTime;
			TimeText.text = time.ToString("0.00");
		}
	}
	void RandomDirection(){
		
		int randomValue = Random.Range(0, 2);
		if(randomValue == 0)
			soapObject.transform.RotateAround(rotatePosition , Vector3.forward, 1f);
		else
			soapObject.transform.RotateAround(rotatePosition , Vector3.forward, -1f);
	}
	void GetRandomPower(){
		if(changeDir)
			return;
		if(Time.time - currentTime > 5){
			currentTime = Time.time;
			// Random.Range on ints excludes the upper bound, so the base push grows by 5 to 9
			// every five seconds.
			randomRotateAngle += Random.Range(5, 10);
		}
		
		float  zRotateValue = soapObject.transform.eulerAngles.z;
		// Bands of lean away from 0 or 360 set a push in the same direction, larger further out:
		// at z 15 with a base of 30 the push is 50 to 59. Exact band edges such as 10 or 350, and
		// leans between 50 and 310, keep the previous speed.
		if(zRotateValue<10)
		{
			rotateSpeed = (randomRotateAngle + Random.Range(15, 20));
		}
		else if(zRotateValue>350)
		{
			rotateSpeed = -(randomRotateAngle + Random.Range(15, 20));
		}
		else if(zRotateValue>10&&zRotateValue<20)
		{
			rotateSpeed = (randomRotateAngle + Random.Range(20, 30));
		}
		else if(zRotateValue<350&&zRotateValue>340)
		{
			rotateSpeed = -(randomRotateAngle + Random.Range(20, 30));
		}
		else if(zRotateValue>20&&zRotateValue<30)
		{
			rotateSpeed = (randomRotateAngle + Random.Range(30, 40));
		}
		else if(zRotateValue<340&&zRotateValue>330)
		{
			rotateSpeed = -(randomRotateAngle + Random.Range(30, 40));
		}
		else if(zRotateValue>30&&zRotateValue<40)
		{
			rotateSpeed = (randomRotateAngle + Random.Range(40, 50));
		}
		else if(zRotateValue<330&&zRotateValue>320)
		{
			rotateSpeed = -(randomRotateAngle + Random.Range(40, 50));
		}
		else if(zRotateValue>40&&zRotateValue<50)
		{
			rotateSpeed = (randomRotateAngle + Random.Range(50, 60));
		}
		else if(zRotateValue<320&&zRotateValue>310)
		{
			rotateSpeed = -(randomRotateAngle + Random.Range(50, 60));
		}
		
		// Holding the tilt past 0.2 on one side for over a second gives a one-in-two chance of
		// flipping the push. The flipped push then holds for 0.5 s, because changeDir makes this
		// method return early.
		if(Input.acceleration.x < -0.2f){
			// durationTime restarts on the first frame of a new side; readings within 0.2 of zero
			// leave it and isNegative unchanged.
			if(isNegative)
				durationTime += Time.deltaTime;
			else
				durationTime = 0;
			if(durationTime > 1){
				durationTime = 0;
				int randomDir = Random.Range(0,2);
			  	if(randomDir == 0){
					rotateSpeed = -rotateSpeed;
					changeDirTime = 0.5f;
					changeDir = true;
				}
			}
			isNegative = true;
		}else if(Input.acceleration.x > 0.2f){
			if(!isNegative)
				durationTime += Time.deltaTime;
			else
				durationTime = 0;
			if(durationTime > 1){
				durationTime = 0;
				int randomDir = Random.Range(0,2);
			  	if(randomDir == 0){
					rotateSpeed = -rotateSpeed;
					changeDirTime = 0.5f;
					changeDir = true;
				}
			}
			isNegative = false;
		}
	}
	void CheckLose(){
		// The soap falls once it leans past 60 either way, however far one frame's step takes it.
		if(soapObject.transform.eulerAngles.z > 60 && soapObject.transform.eulerAngles.z < 180){
			ChangeBoyAngle();
			// Clearing isStart stops Update from turning the soap further, and the added Rigidbody
			// hands it to physics.
			isStart = false;
			soapObject.AddComponent<Rigidbody>();
			// The force points toward a spot 2 units to the side at y 0, scaled by 30.
			Vector3 targetPos = new Vector3(soapObject.transform.position.x - 2.0f, 0.0f, 0);
			Vector3 direction =targetPos-soapObject.transform.position;
			soapObject.rigidbody.AddForce(direction * 30.0f, ForceMode.Force);
			soapObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
            StartCoroutine(waitForFinish());
			return;
		}else if(soapObject.transform.eulerAngles.z < 300 && soapObject.transform.eulerAngles.z > 180){
			ChangeBoyAngle();
			isStart = false;
			soapObject.AddComponent<Rigidbody>();
			Vector3 targetPos = new Vector3(soapObject.transform.position.x + 2.0f, 0.0f, 0);
			Vector3 direction =targetPos-soapObject.transform.position;
			soapObject.rigidbody.AddForce(direction * 30.0f, ForceMode.Force);
			soapObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
            StartCoroutine(waitForFinish());
		}
		
	}
    IEnumerator waitForFinish(){
        DataManager.Instance.SaveScore(time);
		yield return new WaitForSeconds(1.5f);
		GameEventManager.TriggerGameFinish();
    }
	void ChangeBoyAngle(){
		// The boy turns a third of the soap's lean over 0.3 s; z 290 reads as a lean of -70 and
		// gives about -23.3.
		if(soapObject.transform.eulerAngles.z < 180){
			iTween.RotateTo(boyObject, new Vector3(0, 0, soapObject.transform.eulerAngles.z / 3), 0.3f);
		}
		else if(soapObject.transform.eulerAngles.z > 180){
			iTween.RotateTo(boyObject, new Vector3(0, 0, -(360f - soapObject.transform.eulerAngles.z) / 3), 0.3f);
		}
	}
	void GameStart(){
		currentTime = Time.time;
		isStart = true;
		// A 1 degree nudge either way decides the side of the first push, since a z of exactly 0
		// would always fall in the positive band.
		RandomDirection();
	}
}
