/*
 * Persistent singleton linking the game to native payment, sharing, feedback and analytics. On
 * Awake the first instance survives scene loads, picks a PayBase variant from the SIM operator id,
 * and copies that variant's twelve pay points into the static paycode fields that the rest of the
 * game compares against. Purchases flow from CallPurchases to MMOrder to mPay.PayOrder. Billing
 * replies arrive as strings at OnBillingResult, which routes them to PaySuccess or PayFail; these
 * find the open shop, dialog or gift object, notify it, and record the sale with UmengController.
 * The static Call methods use the instance field directly, so Awake must already have run.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices; 


public class EasySDK : MonoBehaviour
{
	/// <summary>
	/// These defaults equal the numeric pay points. InitPayService overwrites all twelve, so under
	/// the E variant they become TOOL codes.
	/// </summary>
	public static string paycode_1="001";
	public static string paycode_2="002";
	public static string paycode_3="003";
	public static string paycode_4="007";
	public static string paycode_5="009";
	public static string paycode_6="010";
	public static string paycode_7="011";
	public static string paycode_8="012";
	public static string paycode_9="006";
	public static string paycode_10="008";
	public static string paycode_11="004";
	public static string paycode_12="005";

	private static EasySDK instance;

	public static EasySDK Instance
	{
		get
		{
			// When no EasySDK exists, AddComponent runs the new component's Awake at once. While
			// instance is still null, that Awake registers the component, keeps it across scenes
			// and sets up payment before this getter assigns it.
			if(instance==null)
			{
				instance=FindObjectOfType(typeof(EasySDK)) as EasySDK;
				if(instance==null)
				{
					instance=new GameObject("EasySDK").AddComponent<EasySDK>();
				}
			}
			return instance;
		}
	}
	void Awake()
	{
		// Only the first instance is kept. A later duplicate destroys its own GameObject and
		// returns before InitPayService, so the payment setup runs once.
		if(instance==null)
		{
			instance=this;
			DontDestroyOnLoad(gameObject);
		}
		else if(instance!=this)
		{	
			Destroy(gameObject);
			return;
		}
		
		InitPayService();
	}

	//Depend on the Pay Platform config the Paycode
	#region 支付平台初始化，联动配置，修改时需要开启
	protected PayBase mPay;
	private void InitPayService()
	{
		string SIMOperatorName=PayController.GetSIMID();
		Debug.Log("InitPayService simid "+SIMOperatorName);
		// Any operator id other than "UNI" or "E", including null, falls through to AndPay.
		if(SIMOperatorName=="UNI")
		{
			mPay=new UniPay();
		}
		else if(SIMOperatorName=="E"){
			mPay=new EPay();
		}
		else{
			mPay=new AndPay();
		}


		// mPayPoint[i] feeds paycode_(i+1). Under AndPay, index 3 is "007", so paycode_4 becomes
		// "007".
		paycode_1=mPay.mPayPoint[0];
		paycode_2=mPay.mPayPoint[1];
		paycode_3=mPay.mPayPoint[2];
		paycode_4=mPay.mPayPoint[3];
		paycode_5=mPay.mPayPoint[4];
		paycode_6=mPay.mPayPoint[5];
		paycode_7=mPay.mPayPoint[6];
		paycode_8=mPay.mPayPoint[7];
		paycode_9=mPay.mPayPoint[8];
		paycode_10=mPay.mPayPoint[9];
		paycode_11=mPay.mPayPoint[10];
		paycode_12=mPay.mPayPoint[11];
		Debug.Log("paycode _ 1 : "+paycode_1);
		// InitPay runs after the codes are copied. Under AndPay it also syncs the music switches.
		mPay.InitPay();
	}
	#endregion

	//-------------------------友盟分享------------------------------------------
	//友盟分享图片
	public Texture2D shareimg;

	#region 友盟分享联动配置，修改时需要开启
	//友盟APPKey
	public string umengAppKey="YOUR_UMENG_APP_KEY";
	//是否开启分享到QQ功能
	public bool shareUseQQ=true;	
	//是否开启分享到微信功能
	public bool shareUseWeixin=true;	
	//是否开启分享到新浪微博功能
	public bool shareUseWeibo=true;
	//微信公众平台APPID
	public string weixinAppId="YOUR_WEIXIN_APP_ID";
	//微信公众平台APPSERECT
	public string weixinAppSecret="YOUR_WEIXIN_APP_SECRET";
	//腾讯开发平台APPKEY
	public string qqAppId="YOUR_QQ_APP_ID";
	//腾讯开发平台AppSecretKey
	public string qqAppSecret="YOUR_QQ_APP_SECRET";
	//分享标题
	public string shareTitle="分享标题";
	
	//分享内容
	private string shareContent="分享内容";
	
	//分享连接
	public string shareUrl="http://www.baidu.com";
	#endregion

	//移动MM支付APPID
	public string mmPayAppId="YOUR_MM_APP_ID";
	//移动MM支付APPKEY
	public string mmPayAppSecret="YOUR_MM_APP_SECRET";
	//广告KEY
	private string adsMogoKey="YOUR_ADSMOGO_KEY";

	/// <summary>
	/// These bind to functions linked statically into the player, following the "__Internal"
	/// convention.
	/// </summary>
	[DllImport("__Internal")]
	public static extern void _umengShare(string shareContent);
	[DllImport("__Internal")]
	public static extern void _umengFeedBack();
	[DllImport("__Internal")]
	public static extern void _initAds(int adsPoint);
	[DllImport("__Internal")]
	public static extern void _showAds();
	[DllImport("__Internal")]
	public static extern void _hideAds();
	[DllImport("__Internal")]
	public static extern void _purchases(string productID);

	void Start(){
		// The analytics session opens here with the app key and its channel, and
		// OnApplicationPause then alternates pause and resume reports.
		UmengController.InitUmeng (umengAppKey);
		UmengController.onResume(umengAppKey,UmengController.channel);
	}
	
	/// <summary>
	/// This performs the same sync as AndPay.CheckGameBackgroundMusic, but it is static and logs
	/// the flag it read.
	/// </summary>
	public static void CheckGameBackgroundMusic(){
		if (CmBillingAndroid.Instance.IsMusicEnabled()){
			Debug.Log ("IsMusicEnabled=true");
			if (!SoundManager.instance.MusicOn) {
				SoundManager.instance.SwichMusicState();
			}
			if (!SoundManager.instance.SoundOn) {
				SoundManager.instance.SwichSoundState();
			}
		}else{
			Debug.Log ("IsMusicEnabled=false");
			if (SoundManager.instance.MusicOn) {
				SoundManager.instance.SwichMusicState();
			}
			if (SoundManager.instance.SoundOn) {
				SoundManager.instance.SwichSoundState();
			}
		}
	}
	
	/*监听程序的状态，当程序挂起时isPause为true,程序恢复是isPause为false*/
	private bool isPause=true;
	//渠道
	private string baiduChannel="testmarket";
	//挂起程序时候 调用umeng的onPause统计方法
	//返回到应用时候调用 umeng的onResume统计方法
	void OnApplicationPause() {
		// Unity's pause argument is ignored and this flag alternates instead. Starting from true,
		// the first call reports a pause, the second a resume, and so on.
		if(isPause){
			UmengController.onPause();
		}else{
			UmengController.onResume(umengAppKey,UmengController.channel);
		}
		isPause=!isPause;
	}
	
	void OnApplicationQuit() {
		UmengController.onKillProcess();
	}

	//友盟分享
	void UmengShare(string shareContent)
	{
		SocialSdkController.OpenShare(shareContent);
	}

	void UmengShare(string shareContent, string shareTitle)
	{
		SocialSdkController.OpenShare(shareContent,shareTitle);
	}
	
	//友盟意见反馈
	void UmengFeedBack()
	{
		UmengController.UmengFeedBack();
	}

	void MMOrder(string paycode){
		Debug.Log("EasySDK MMOrder : "+paycode);
		mPay.PayOrder (paycode);
	}

	void OnBillingResult(string result) {
		Debug.Log("BillingResult="+result);	
		// The reply is expected as "code|status". For example, "001|1" calls PaySuccess("001"),
		// while "001|3" or any other status calls PayFail("001"). A reply without '|' has no
		// second element, and indexing it throws IndexOutOfRangeException.
		string[] resultStr = result.Split(new char[]{'|'}); 
		if("3"==resultStr[1]){//支付失败
			PayFail(resultStr[0]);
		}else if("1"==resultStr[1]){//支付成功
			PaySuccess(resultStr[0]);
		}else{//支付取消
			PayFail(resultStr[0]);
		}
	}
	
	//友盟分享
	public static  void CallShare(string shareContent)
	{
		// This reads the instance field rather than the Instance property. If no EasySDK has woken
		// yet, instance is null and the call throws NullReferenceException.
		instance.UmengShare(shareContent);
	}
	
	//友盟分享
	public static  void CallShare(string shareContent,string shareTitle)
	{
		instance.UmengShare(shareContent,shareTitle);
	}
	
	//友盟意见反馈
	public static  void CallFeedBack()
	{
		instance.UmengFeedBack();
	}

	public static   void CallInitAds(int adsPoint)
	{
	}

	public static  void CallShowAds()
	{
	}

	public static  void CallHideAds()
	{
	}

	//计费接口
	public static  void CallPurchases(string payCode)
	{
		// The order goes to whichever PayBase variant InitPayService chose.
		instance.MMOrder(payCode);
	}

	public void SSWSdkConfig(string orientationStr)
	{
	}

	//  ------------------友盟分享回调
	public void ShareCallBackSuccess()
	{
		Debug.Log ("UnityShareCallBackSuccess");
	}
	
	public void ShareCallBackFailed()
	{
		Debug.Log ("UnityShareCallBackFailed");
	}


	//  ------------------广告回调
	public void InitSuccess(string callback)
	{
		// The native side reports ad setup as the string "true" or as some other value meaning
		// failure.
		if(callback=="true"){
			Debug.Log ("InitSuccess-"+callback);
		}else{
			Debug.Log ("InitFail-"+callback);
		}
	}

	//----------------------支付回调
	public void PaySuccess(string paycode){
		Debug.Log ("PaySuccess-"+paycode);

		// The shop is checked first, then a "dialog"-tagged object, then a "gift"-tagged object,
		// and only the first one found is notified; with none found, the purchase is only logged.
		// Codes are compared with the static fields, so they follow the chosen variant. For
		// example, under EPay "TOOL7" equals paycode_4 and is logged in the shop as
		// PayCashForCoin(8, "yaoshi", 2, …).
		GameObject shop = GameObject.Find ("Shop(Clone)");
		GameObject dialog=GameObject.FindWithTag("dialog");
		GameObject gift=GameObject.FindWithTag("gift");
		if(shop){
			shop.GetComponent<ShopManager>().MMPaySuccess(paycode);
			
			// Shop purchases are recorded only for paycode_1 to paycode_9. Codes 10 to 12 still
			// reach ShopManager but are not recorded.
			if (paycode == paycode_1){
				UmengController.Instance.PayCashForCoin(6, "shouchonglibao", 1, Umeng.GA.PaySource.商店, 6);
			} else if (paycode == paycode_2){
				UmengController.Instance.PayCashForCoin(20, "chaozhilibao", 1, Umeng.GA.PaySource.商店, 20);
			} else if (paycode == paycode_3){
				UmengController.Instance.PayCashForCoin(29, "changwanlibao", 1, Umeng.GA.PaySource.商店, 29);
			} else if (paycode == paycode_4){
				UmengController.Instance.PayCashForCoin(8, "yaoshi", 2, Umeng.GA.PaySource.商店, 4);
			} else if (paycode == paycode_5){
				UmengController.Instance.PayCashForCoin(16, "yaoshi", 4, Umeng.GA.PaySource.商店, 4);
			} else if (paycode == paycode_6){
				UmengController.Instance.PayCashForCoin(24, "yaoshi", 6, Umeng.GA.PaySource.商店, 4);
			} else if (paycode == paycode_7){
				UmengController.Instance.PayCashForCoin(2, "naiping", 5, Umeng.GA.PaySource.商店, 0.4f);
			} else if (paycode == paycode_8){
				UmengController.Instance.PayCashForCoin(8, "naiping", 20, Umeng.GA.PaySource.商店, 0.4f);
			} else if (paycode == paycode_9){
				UmengController.Instance.PayCashForCoin(10, "naipingshangxian", 5, Umeng.GA.PaySource.商店, 2);
			}
		} else if(dialog){
			dialog.GetComponent<ObjMove>().MMPaySuccess(paycode);
			
			// Dialog purchases are recorded only for paycode_9 to paycode_12.
			if (paycode == paycode_9){
				UmengController.Instance.PayCashForCoin(10, "naipingshangxian", 5, Umeng.GA.PaySource.关卡选择, 2);
			} else if (paycode == paycode_10){
				UmengController.Instance.PayCashForCoin(12, "yaoshi", 3, Umeng.GA.PaySource.关卡选择, 4);
			} else if (paycode == paycode_11){
				UmengController.Instance.PayCashForCoin(2, "naiping", 1, Umeng.GA.PaySource.关卡选择, 2);
			} else if (paycode == paycode_12){
				UmengController.Instance.PayCashForCoin(4, "naiping", 1, Umeng.GA.PaySource.关卡选择, 4);
			}
		} else if (gift){
			gift.GetComponent<GiftControl>().MMPaySuccess(paycode);
			
			// Gift purchases are recorded only for the first three codes.
			if (paycode == paycode_1){
				UmengController.Instance.PayCashForCoin(6, "shouchonglibao", 1, Umeng.GA.PaySource.礼包, 6);
			} else if (paycode == paycode_2){
				UmengController.Instance.PayCashForCoin(20, "chaozhilibao", 1, Umeng.GA.PaySource.礼包, 20);
			} else if (paycode == paycode_3){
				UmengController.Instance.PayCashForCoin(29, "changwanlibao", 1, Umeng.GA.PaySource.礼包, 29);
			}
		}
	}
	//支付取消（支付失败与支付取消无异）
	public void PayFail(string callback){
		Debug.Log ("PayFail-"+callback);
		// Failure closes the dialog if one is found, otherwise the gift. No shop lookup is made,
		// so an open shop stays as it is.
		GameObject dialog=GameObject.FindWithTag("dialog");
		GameObject gift=GameObject.FindWithTag("gift");
		if(dialog){
			dialog.GetComponent<ObjMove>().MoveOut();
		}else if (gift){
			gift.GetComponent<GiftControl>().CloseClick();
		}
	}
}
