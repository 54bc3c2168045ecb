/*
 * Spawns a random 1 to 9 stairs, one stairHeight apart above the floor, and places the door above
 * them; index 3 gives stairs at 0.4, 0.9 and 1.4 and the door at 3.2.
 */
using UnityEngine;

public class StairControl_4 : MonoBehaviour {
	public Stair_4 stair;
	public tk2dSprite door;
	public static int index;
	public static StairControl_4 Instance;
	
	
	void Awake(){
		stair.CreatePool();
		Instance = this;
	}
	public void CreateStair(){
		index = Random.Range(1, 10);
		for(int i = 0; i < index; i++){
			stair.Spawn(new Vector3(0f , 0.4f + PersonControl.floorPosition.y + i * PersonControl.stairHeight, -0.01f ))
				.transform.parent = transform;
		}
		door.transform.position = new Vector3(0 , 1.7f + PersonControl.floorPosition.y +  (index) * PersonControl.stairHeight, -0.01f);
	}
}
