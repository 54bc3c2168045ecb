// Plain stand-ins for the SDKs the game calls that can't be had or reached here: China Mobile
// carrier billing (CmBillingAndroid), the other carriers' pay (PayController), Umeng analytics and
// feedback (UmengController, Umeng.GA) and Umeng social share (SocialSdkController). Only the
// members the game calls. Nothing is ever bought or shared: billing always answers unpaid and
// sharing always answers failed, by the same messages the real SDKs send back.
using UnityEngine;

namespace Umeng
{
	public class GA
	{
		public enum PaySource { 商店, 关卡选择, 礼包 }
	}
}

public class CmBillingAndroid
{
	public static readonly CmBillingAndroid Instance = new CmBillingAndroid();

	CmBillingAndroid() { }

	public void InitializeApp()
	{
		Debug.Log("CmBillingAndroid InitializeApp");
	}

	// The SDK's sound setting: on.
	public bool IsMusicEnabled()
	{
		return true;
	}

	// Nothing is ever bought here.
	public bool GetActivateFlag(string code)
	{
		return false;
	}

	// Always answers unpaid: "code|3" to method on the GameObject objectName.
	public void DoBilling(bool useSms, bool isRepeated, string code, string extra, string objectName, string method)
	{
		Debug.Log("CmBillingAndroid DoBilling " + code);
		GameObject.Find(objectName).SendMessage(method, code + "|3");
	}
}

public static class PayController
{
	// No SIM here: the China Mobile path is taken.
	public static string GetSIMID()
	{
		return "";
	}

	public static void InitPay(object config)
	{
		Debug.Log("PayController InitPay");
	}

	// Always answers unpaid, to EasySDK.OnBillingResult.
	public static void OrderPay(string code)
	{
		Debug.Log("PayController OrderPay " + code);
		GameObject.Find("EasySDK").SendMessage("OnBillingResult", code + "|3");
	}
}

public class UmengController
{
	public static readonly UmengController Instance = new UmengController();
	public static string channel = "";

	UmengController() { }

	public static void InitUmeng(string key)
	{
		Debug.Log("Umeng InitUmeng " + key);
	}

	public static void onResume(string key, string channel)
	{
		Debug.Log("Umeng onResume " + key + " " + channel);
	}

	public static void onPause()
	{
		Debug.Log("Umeng onPause");
	}

	public static void onKillProcess()
	{
		Debug.Log("Umeng onKillProcess");
	}

	public static void UmengFeedBack()
	{
		Debug.Log("Umeng UmengFeedBack");
	}

	public void PayCashForCoin(int cash, string item, int amount, Umeng.GA.PaySource source, float price)
	{
		Debug.Log("Umeng PayCashForCoin " + cash + " " + item + " " + amount + " " + source + " " + price);
	}
}

public static class SocialSdkController
{
	public static void OpenShare(string content)
	{
		OpenShare(content, null);
	}

	// Sharing can't reach its service here: always answers failed.
	public static void OpenShare(string content, string title)
	{
		Debug.Log("SocialSdk OpenShare " + (title == null ? "" : title + ": ") + content);
		GameObject.Find("EasySDK").SendMessage("ShareCallBackFailed");
	}
}
