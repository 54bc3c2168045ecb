/*
 * Base for the payment variants. EasySDK reads mPayPoint at indexes 0 to 11, so every subclass
 * must supply twelve codes.
 */
using UnityEngine;

// 支付逻辑的抽象类
public abstract class PayBase {

	// 具体参见EasySDK中的paycode_n
	public string []mPayPoint;
	
	public PayBase(){

	}
	
	public virtual void InitPay(){
		
	}
	
	public virtual void PayOrder(string payCode){
		
	}

	public virtual void PaySuccess(string payCode){
		
	}

	public virtual void PayFail(string callback){

	}

}
