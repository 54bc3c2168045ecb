/*
 * Payment variant whose pay points are TOOL codes; init and ordering go straight to PayController,
 * and the success and fail hooks do nothing.
 */
using UnityEngine;

public class EPay : PayBase {
	
	public EPay(){
		mPayPoint = new string[]{"TOOL1","TOOL2","TOOL3","TOOL7","TOOL9","TOOL10","TOOL11","TOOL12","TOOL6","TOOL8","TOOL4","TOOL5"};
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
