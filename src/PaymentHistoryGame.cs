/*
 * Shows one payment history record in a row of text labels, with the amount formatted by
 * Config.FormatGold and the method upper-cased.
 */
using UnityEngine;
using tofu.god.model;

public class PaymentHistoryGame : MonoBehaviour {

	public tk2dTextMesh amountLabel, timestampLabel, methodLabel, typeLabel, serialLabel, pinLabel, sdtLabel;
	public GameObject bg;
	
	private PaymentHistory paymentHistory;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetPaymentHistory(PaymentHistory _paymentHistory){
		paymentHistory = _paymentHistory;
		
		amountLabel.text = Config.FormatGold(paymentHistory.amount);
		
		timestampLabel.text = paymentHistory.timestamp;
		
		// smsplus is shown as SMS, and the stored record's method field is overwritten as well.
		if(paymentHistory.method.Equals("smsplus")){
			paymentHistory.method="sms";
		}
		
		methodLabel.text = paymentHistory.method.ToUpper();
		
		typeLabel.text = paymentHistory.type;
		
		serialLabel.text = paymentHistory.serial;
		
		pinLabel.text = paymentHistory.pin;
		
		sdtLabel.text = paymentHistory.sdt;
	}
}
