using UnityEngine;

/// <summary>
/// Keeps the result of the last game: its score, or why it was lost.
/// </summary>
public class DataManager : MonoBehaviour {

	private static DataManager instance;
	public string FailIntroduce;
	public float Score;

	public static DataManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(DataManager)) as DataManager;
				if(instance == null)
				{
					instance = new GameObject("DataManager").AddComponent<DataManager>();
				}
			}
			return instance;
		}
	}

	public void SaveScore(float score)
	{
		Score = score;
	}
}
