/*
 * Turns input into Jump's two actions. The number of touches begun picks single or double when a
 * finger lifts, and on desktop releasing A or D does the same, only while Jump.isStart is set.
 */
using UnityEngine;

public class JumpBtn : MonoBehaviour
{
	/// <summary>
	/// Counts touch begins across frames until a finger lifts. Zero or more than two resets the
	/// count.
	/// </summary>
	private int fingerCount;

	void Start ()
	{
		Input.multiTouchEnabled = true;
		fingerCount = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		MobileInput ();
		Desktop ();
	}

	private void MobileInput(){
		// The timeScale check keeps touches from acting while the game is paused.
		if (Jump.Instance.isStart && Time.timeScale == 1) {
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began) {
					fingerCount++;
				}
			}
			if(fingerCount == 1){
				foreach (Touch touch in Input.touches) {
					if (touch.phase == TouchPhase.Ended) {
						Jump.Instance.ClickOneBtn ();
						fingerCount = 0;
					}
				}
			}else if(fingerCount == 2){
				foreach (Touch touch in Input.touches) {
					if (touch.phase == TouchPhase.Ended) {
						Jump.Instance.ClickDoubleBtn ();
						fingerCount = 0;
						break;
					}
				}
			}else{
				fingerCount = 0;
			}
		}
	}

	private void Desktop(){
		if (Jump.Instance.isStart) {
			if(Input.GetKeyUp(KeyCode.A)){
				Jump.Instance.ClickOneBtn();
			}else if(Input.GetKeyUp(KeyCode.D)){
				Jump.Instance.ClickDoubleBtn ();
			}
		}
	}
}
