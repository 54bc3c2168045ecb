using UnityEngine;

/// <summary>
/// The pay dialog: a purchase is recorded, and either answer slides it out and destroys it.
/// </summary>
public class ObjMove : MonoBehaviour {
	public void MMPaySuccess(string code)
	{
		PlayerPrefs.SetInt(code, PlayerPrefs.GetInt(code) + 1);
		MoveOut();
	}

	public void MoveOut()
	{
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", transform.position + new Vector3(0, 20, 0),
			"time", 0.5f,
			"easetype", iTween.EaseType.linear,
			"oncomplete", "Out",
			"oncompletetarget", gameObject));
	}

	void Out()
	{
		Destroy(gameObject);
	}
}
