using UnityEngine;

/// <summary>
/// The shop: a purchase is recorded.
/// </summary>
public class ShopManager : MonoBehaviour {
	public void MMPaySuccess(string code)
	{
		PlayerPrefs.SetInt(code, PlayerPrefs.GetInt(code) + 1);
	}
}
