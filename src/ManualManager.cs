/*
 * Reports the app's lifecycle on screen: a pause shows its flag, and a quit stores a timestamped
 * line in PlayerPrefs that the next Start displays. A coroutine can also fetch a web time page and
 * read year, month and day from it.
 */
using UnityEngine;
using System.Collections;

public class ManualManager : MonoBehaviour {
	private string timeURL = "http://www.beijing-time.org/time.asp";
	private string time_year,time_month,time_day;
	public tk2dTextMesh PauseText;
	public tk2dTextMesh QuitText;

	void Start () {
		QuitText.text = PlayerPrefs.GetString("OnApplicationQuit");
	}
	
	void Update () {
		
	}
	IEnumerator GetAndSetTime(){
	   WWW  www = new WWW(timeURL);
       while (!www.isDone)
       {
          Debug.Log("It is getting web time...");
          yield return www;
          if (www.error == null){
             // Only replies starting with t0 are parsed; yield return www waits for the download
             // to finish.
             if(www.text.Substring(0,2) == "t0"){
                SplitString(www);
                Debug.Log("It has get web time");
             }
          }else 
          Debug.Log("Network connection failed");
       }
    }

	void SplitString(WWW www){
		string[] data = www.text.Split(';');
		for (int i = 0; i < data.Length; i++) {
			// Each item splits on '=', and the piece after a key containing nyear, nmonth or nday
			// becomes that field, so nmonth=5 sets time_month to "5".
			string[] dataItem = data[i].Split('=');
			for(int j = 0; j < dataItem.Length; j++){
				string temp = dataItem[j];
				if(temp.Contains("nyear"))
					time_year = dataItem[j+1];
				else if(temp.Contains("nmonth"))
					time_month = dataItem[j+1];
				else if(temp.Contains("nday"))
					time_day = dataItem[j+1];
		}
	}
	}

	void OnApplicationPause(bool pause){
		PauseText.text = "OnApplicationPause:" + pause;
	}
	void OnApplicationQuit(){
		PlayerPrefs.SetString("OnApplicationQuit", "OnApplicationQuit:" + System.DateTime.Now);
	}
}
