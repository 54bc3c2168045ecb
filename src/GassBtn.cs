/*
 * On click, passes this button's label text to GassNumber, but only while
 * GassNumber.Instance.isTimeController is true.
 */
using UnityEngine;

public class GassBtn : MonoBehaviour
{
			public tk2dTextMesh number;

			void Start ()
			{
						number = number.GetComponent<tk2dTextMesh> ();
			}

			//鼠标点击abcde按钮 到GassNumber类中调用ClickBtnMethod函数   
			void OnMouseUpAsButton ()
			{            
					if (GassNumber.Instance.isTimeController) {
						GassNumber.Instance.ClickBtnMethod (number.text);//将它们对应的abcde值传到GassNumber类中了            
					}
			}
}
