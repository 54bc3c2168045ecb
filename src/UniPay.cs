using UnityEngine;

// 联通支付逻辑
public class UniPay : PayBase {

	public UniPay(){
		mPayPoint = new string[]{"001","002","003","007","009","010","011","012","006","008","004","005"};
	}
	
	public override void InitPay ()
	{
		PayController.InitPay(null);
	}
	
	public override void PayOrder(string payCode){
		PayController.OrderPay(payCode);
	}

	public override void PaySuccess (string payCode)
	{
		
	}
	
	public override void PayFail (string callback)
	{
		
	}	
}
