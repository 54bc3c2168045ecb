using UnityEngine;

/// <summary>
/// The gift panel: a purchase is recorded, and either answer closes it.
/// </summary>
public class GiftControl : MonoBehaviour {
	public void MMPaySuccess(string code)
	{
		PlayerPrefs.SetInt(code, PlayerPrefs.GetInt(code) + 1);
		CloseClick();
	}

	public void CloseClick()
	{
		Destroy(gameObject);
	}
}
