/*
 * Each stair listens to PersonControl's events while enabled. From the third step up to index + 1
 * it moves down one stair height, and on StairRecycle it calls Recycle on itself.
 */
using UnityEngine;

public class Stair_4 : MonoBehaviour {
	void OnEnable(){
		PersonControl.Upstair += Upstair;
		PersonControl.StairRecycle += StairRecycle;
	}
	void OnDisable(){
		PersonControl.Upstair -= Upstair;
		PersonControl.StairRecycle -= StairRecycle;
	}
	void Upstair(){
		if(PersonControl.instance.StepCount >= 3 && PersonControl.instance.StepCount <= StairControl_4.index + 1)
			transform.position -= new Vector3(PersonControl.stairWidth, PersonControl.stairHeight);
	}
	void StairRecycle(){
		this.Recycle();
	}
}
