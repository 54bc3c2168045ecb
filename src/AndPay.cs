/*
 * Android billing variant of PayBase: the constructor sets twelve numeric pay points, InitPay
 * initializes CmBillingAndroid and then matches the game's music and sound switches to its music
 * flag, and PayOrder bills only codes not already reported as activated.
 */
using UnityEngine;

// 安卓支付逻辑
public class AndPay : PayBase {
	
	public AndPay(){
		mPayPoint = new string[]{"001","002","003","007","009","010","011","012","006","008","004","005"};
	}
	
	public override void InitPay ()
	{
		base.InitPay();
		Debug.Log("AndPay InitPay");
		CmBillingAndroid.Instance.InitializeApp();
		
		Debug.Log("AndPay InitMusic");
		CheckGameBackgroundMusic();
	}
	
	/// <summary>
	/// Each switch method is called only when the current state disagrees with the billing flag.
	/// </summary>
	public void CheckGameBackgroundMusic(){
		if (CmBillingAndroid.Instance.IsMusicEnabled()){
			if (!SoundManager.instance.MusicOn) {
				SoundManager.instance.SwichMusicState();
			}
			if (!SoundManager.instance.SoundOn) {
				SoundManager.instance.SwichSoundState();
			}
		}else{
			if (SoundManager.instance.MusicOn) {
				SoundManager.instance.SwichMusicState();
			}
			if (SoundManager.instance.SoundOn) {
				SoundManager.instance.SwichSoundState();
			}
		}
	}
	
	public override void PayOrder(string payCode){
		base.PayOrder(payCode);
		Debug.Log("AndPay PayOrder");
		// The last two arguments name the EasySDK object and its OnBillingResult method, which
		// parses the reply.
		if(!CmBillingAndroid.Instance.GetActivateFlag(payCode))
			CmBillingAndroid.Instance.DoBilling(true, true, payCode,string.Empty,"EasySDK","OnBillingResult");
	}

	public override void PaySuccess (string payCode)
	{
		
	}
	
	public override void PayFail (string callback)
	{
		
	}
	
}
