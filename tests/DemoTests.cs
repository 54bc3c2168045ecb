/*
 * Checks the demo scene's payment, share and feedback hooks. The first test redirects Console.Out
 * to catch what the Share, Feedback and MMPay GUI buttons log. The other tests call EasySDK's
 * PaySuccess and PayFail directly, then check the purchase count in PlayerPrefs and that the
 * tagged panel standing in for the open screen is destroyed.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DemoTests : SceneTest
{
	public DemoTests() : base("Demo") { }

	static GameObject Panel(string name, string tag, Type type)
	{
		GameObject panel = new GameObject(name);
		panel.tag = tag;
		panel.AddComponent(type);
		return panel;
	}

	[Fact]
	public void ShareAndFeedbackReachTheirSdksAndPayIsAnsweredUnpaid()
	{
		GameObject dialog = Panel("Dialog", "dialog", typeof(ObjMove));
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			foreach (string button in new[] { "Share", "Feedback", "MMPay" })
			{
				Host.ClickGUI(button);
				Host.Frame(1 / 60f);
			}
			Until(() => !dialog);
		}
		finally
		{
			// Restored in finally, so an exception in the loop does not leave later tests writing
			// into the captured log.
			Console.SetOut(console);
		}
		Assert.Contains("UnityShareCallBackFailed", log.ToString());
		Assert.Contains("Umeng UmengFeedBack", log.ToString());
		Assert.Contains("BillingResult=YOUR_MM_PAYCODE|3", log.ToString());
		Assert.Contains("PayFail-YOUR_MM_PAYCODE", log.ToString());
		Assert.DoesNotContain("PaySuccess", log.ToString());
	}

	[Theory]
	[InlineData("Shop(Clone)", "Untagged", typeof(ShopManager))]
	[InlineData("Dialog", "dialog", typeof(ObjMove))]
	[InlineData("Gift", "gift", typeof(GiftControl))]
	public void PaySuccessRecordsThePurchaseWhereverItWasMade(string name, string tag, Type type)
	{
		GameObject panel = Panel(name, tag, type);
		int bought = PlayerPrefs.GetInt(EasySDK.paycode_2);
		EasySDK.Instance.PaySuccess(EasySDK.paycode_2);
		Assert.Equal(bought + 1, PlayerPrefs.GetInt(EasySDK.paycode_2));
		// The untagged shop panel is not expected to close, so only the dialog and gift panels are
		// awaited.
		if (tag != "Untagged")
			Until(() => !panel);
	}

	[Fact]
	public void PayFailClosesAnOpenGiftPanel()
	{
		GameObject gift = Panel("Gift", "gift", typeof(GiftControl));
		EasySDK.Instance.PayFail(EasySDK.paycode_1);
		Until(() => !gift);
	}
}
