/*
 * Click handler shared by the "Fingers" button and five gap objects of GoldenFingers, told apart
 * by GameObject name. Every branch runs only while GoldenFingers.isRun is false. A click on
 * "Fingers" stores the world mouse point plus a fixed offset in the static pos, sets isRun, clears
 * isTimeController and shows the pencil. A click on any other object sets isTimeController; a gap
 * whose isCanClick slot is still true is counted once, its slot is closed, and its number is
 * passed to Gapchange1 in round 0 or Gapchange2 in round 1.
 */
using UnityEngine;

public class fingerClick : MonoBehaviour {

	public static Vector3 pos;
	public static Vector3 mousePos;
	
	void OnMouseDown()
	{
		if(!GoldenFingers.Instance.isRun)
		{
			if(gameObject.name=="Fingers")
			{
				mousePos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// For example, a click at world (0, 0) gives pos (1.5, 1.6, -0.3); the z value of
				// mousePos is replaced by -0.3.
				pos=new Vector3(1.5f+mousePos.x,1.6f+mousePos.y,-0.3f);
				GoldenFingers.Instance.isRun=true;
				GoldenFingers.Instance.isTimeController=false;
				GoldenFingers.Instance.pencilAppear();
			}
			else
			{
				GoldenFingers.Instance.isTimeController=true;
				// Gap n uses isCanClick[n-1]. In a round other than 0 or 1 the click is still
				// counted and its slot closed, but neither Gapchange method is called.
				if(gameObject.name=="gap1"&&GoldenFingers.Instance.isCanClick[0])
				{
					GoldenFingers.count++;
					GoldenFingers.Instance.isCanClick[0]=false;
					if(GoldenFingers.round==0)
					{
						GoldenFingers.Instance.Gapchange1(1);
					}
					else if(GoldenFingers.round==1)
					{
						GoldenFingers.Instance.Gapchange2(1);
					}
				}
				if(gameObject.name=="gap2"&&GoldenFingers.Instance.isCanClick[1])
				{
					GoldenFingers.count++;
					GoldenFingers.Instance.isCanClick[1]=false;
					if(GoldenFingers.round==0)
					{
					GoldenFingers.Instance.Gapchange1(2);
					}
					else if(GoldenFingers.round==1)
					{
						GoldenFingers.Instance.Gapchange2(2);
					}
				}
				if(gameObject.name=="gap3"&&GoldenFingers.Instance.isCanClick[2])
				{
					GoldenFingers.count++;
					GoldenFingers.Instance.isCanClick[2]=false;
					if(GoldenFingers.round==0)
					{
						GoldenFingers.Instance.Gapchange1(3);
					}
					else if(GoldenFingers.round==1)
					{
						GoldenFingers.Instance.Gapchange2(3);
					}
				}
				if(gameObject.name=="gap4"&&GoldenFingers.Instance.isCanClick[3])
				{
					GoldenFingers.count++;
					GoldenFingers.Instance.isCanClick[3]=false;
					if(GoldenFingers.round==0)
					{
						GoldenFingers.Instance.Gapchange1(4);
					}
					else if(GoldenFingers.round==1)
					{
						GoldenFingers.Instance.Gapchange2(4);
					}
				}
				if(gameObject.name=="gap5"&&GoldenFingers.Instance.isCanClick[4])
				{
					GoldenFingers.count++;
					GoldenFingers.Instance.isCanClick[4]=false;
					if(GoldenFingers.round==0)
					{
						GoldenFingers.Instance.Gapchange1(5);
					}
					else if(GoldenFingers.round==1)
					{
						GoldenFingers.Instance.Gapchange2(5);
					}
				}
			}
		}
	}
}
