/*
 * Fills one shop tile from a ShopItem and routes its click to a payment action. Init builds the
 * colored item and bonus lines and picks the price text. It then chooses between a one-time badge,
 * a payment-method label or a countdown, and picks the icon sprite by price or amount. Last, it
 * sets the button's SendMessage method name to one of the private click handlers on this same
 * GameObject. The countdown lives in seconds, which Init seeds and showOffer decrements once per
 * second, and Init must run before any click because every handler reads shopitem and shopId.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using tofu.god.model;

public class ShopItemPrefab : MonoBehaviour {

	/// <summary>
	/// Remaining countdown in whole seconds; set only in Init's last timing branch and counted down
	/// by showOffer.
	/// </summary>
	int seconds;

    /// <summary>
    /// Shop category ids passed to Init as shopid; SHOP_QUICK and SHOP_SURPRISE show a
    /// payment-method label instead of a timer, and SpecialOfferTypeMission passes SHOP_OFFER.
    /// </summary>
    public const int SHOP_NORMAL_GEM = 0;
    public const int SHOP_NORMAL_CHIP = 1;
    public const int SHOP_SURPRISE = 2;
    public const int SHOP_QUICK = 3;
    public const int SHOP_OFFER = 4;
    public int shopId;
	public tk2dSprite BGValue;
	public tk2dSprite itemsprite;
	public tk2dSprite label;
	public tk2dSprite OneTime;
	public tk2dTextMesh timeOrPaymentMethodText;
	public tk2dTextMesh itemText;
	public tk2dTextMesh giftText;
	public tk2dTextMesh valueText;
	public tk2dUIItem button;
	
	public ShopItem shopitem;

	public void Init (ShopItem item,int shopid) {
		this.shopitem = item;
		this.shopId = shopid;
		string item1 = string.Empty;
		// Joins each item as a colored amount plus a unit word, separated by single spaces; itemId
		// 1 is shown as MEGA and 2 as CHIP, and any other id adds nothing.
		for (int i = 0; i < this.shopitem.items.Count; i++) {
			if(this.shopitem.items[i].itemId == 1)
				item1 = item1 + (item1.Length > 0 ? " " : "") + "^C90f7feff" + Config.FormatGold(this.shopitem.items[i].amount)+" ^CffffffffMEGA";
			else if(this.shopitem.items[i].itemId == 2) {
				item1 = item1 + (item1.Length > 0 ? " " : "") + "^Cff9700ff" + Config.FormatGold(this.shopitem.items[i].amount)+" ^CffffffffCHIP";
			}
		}
		itemText.text = item1;

		// promotion if any
		string gift = string.Empty;
		// bonusItems may be null; then giftText keeps its previous text, but gift stays empty, so
		// the item line is still moved below.
		if(this.shopitem.bonusItems != null){
			for (int i = 0; i < this.shopitem.bonusItems.Count; i++) {
				if(this.shopitem.bonusItems[i].itemId == 1)
					gift = gift + (gift.Length > 0 ? " " : "") + "^C90f7feff+" + Config.FormatGold(this.shopitem.bonusItems[i].amount)+" ^CffffffffMEGA";
				else if(this.shopitem.bonusItems[i].itemId == 2) {
					gift = gift + (gift.Length > 0 ? " " : "") + "^Cff9700ff+" + Config.FormatGold(this.shopitem.bonusItems[i].amount)+" ^CffffffffCHIP";
				}
			}
			giftText.text = gift;
		}
		// With no bonus text the item line moves down to y -80, taking the space the gift line
		// would use.
		if(gift.Equals(string.Empty))
			itemText.transform.localPosition = new Vector3(0,-80,-3);

		// Shows the raw end time for timed items; the badge branches below may overwrite it with a
		// payment label, a countdown or an empty string.
		if(this.shopitem.countSeconds!=0 && shopid!=ShopItemPrefab.SHOP_QUICK)
			timeOrPaymentMethodText.text = this.shopitem.end.ToString();
		
		// Price precedence is quest label, then chip price, then gem price, then VND price; the
		// first positive one wins, and if none is positive valueText is left unchanged.
		if(this.shopitem.method.Equals("quest"))
			valueText.text = LanguageManager.GetText("button10");
		else if(this.shopitem.priceGold>0) {
			Debug.Log("value.priceGold="+this.shopitem.priceGold);
			valueText.text = Config.FormatGold(this.shopitem.priceGold) + " Chip";
		}else if(this.shopitem.priceGem>0)
		{
			Debug.Log("value.priceGem="+this.shopitem.priceGem);
			valueText.text = "¶"+Config.FormatGold(this.shopitem.priceGem);
		}
		else if(this.shopitem.priceVND>0){
			Debug.Log("value.priceVND="+this.shopitem.priceVND);
			// The VND price is also moved down to y -135.
			valueText.gameObject.transform.localPosition = new Vector3(0,-135,-3);
			valueText.text = Config.FormatGold(this.shopitem.priceVND) + " VND";
		}
		// An untimed special item gets the one-time badge and no timer text, and this takes
		// precedence over the quick and surprise label path even in those shops.
		if(this.shopitem.specialType == 1 && this.shopitem.countSeconds == 0)
		{
			OneTime.gameObject.SetActive(true);
			label.gameObject.SetActive(false);
			timeOrPaymentMethodText.text = string.Empty;
		}
		else if(shopId == ShopItemPrefab.SHOP_QUICK || shopId == ShopItemPrefab.SHOP_SURPRISE)
		{	
			OneTime.gameObject.SetActive(false);
			label.gameObject.SetActive(true);

			// Each known method maps to a localized label; any other method is shown as its own
			// upper-cased string.
			if(this.shopitem.method.Equals("card"))
				timeOrPaymentMethodText.text =  LanguageManager.GetText("payment01");
			else if(this.shopitem.method.Equals("smsplus"))
				timeOrPaymentMethodText.text =  LanguageManager.GetText("payment02");
			else if(this.shopitem.method.Equals("gem"))
				timeOrPaymentMethodText.text =  LanguageManager.GetText("payment03");
			else if(this.shopitem.method.Equals("iap"))
				timeOrPaymentMethodText.text =  LanguageManager.GetText("payment04");
			else if(this.shopitem.method.Equals("credit"))
			{
				OneTime.gameObject.SetActive(false);
				label.gameObject.SetActive(true);
				timeOrPaymentMethodText.text = LanguageManager.GetText("payment05");
				// For credit items the price text is replaced by a localized format string filled
				// with status.
				valueText.text = string.Format(LanguageManager.GetText("payment06") ,shopitem.status);
			}
			else
				timeOrPaymentMethodText.text = this.shopitem.method.ToUpper();
		}
		else{			
			OneTime.gameObject.SetActive(false);
			// Countdown is end minus local now, truncated to whole seconds; an end already in the
			// past gives zero or less and hides both the label and the timer.
			if(this.shopitem.countSeconds<=0)
				seconds = 0; 
			else
				seconds = (int)(this.shopitem.end - System.DateTime.Now).TotalSeconds;
			
			if(seconds>0)
			{
				BGValue.SetSprite("nut_xanh 1");
				label.gameObject.SetActive(true);
				// Calls showOffer immediately and then once every second until it cancels itself.
				InvokeRepeating("showOffer",0,1);
			}
			else
			{
				label.gameObject.SetActive(false);
				timeOrPaymentMethodText.gameObject.SetActive(false);
			}
		}
		
		if(shopitem.items.Count==1)
		{
			if(shopitem.items[0].itemId == 1)
			{
				// Single MEGA item: the icon is picked by exact VND price, so 21000 maps to g_4,
				// and any price not listed keeps the prefab's default sprite.
				switch (shopitem.priceVND) {
				case 1000:
					itemsprite.SetSprite("g_1");
					break;
					
				case 5000:
					itemsprite.SetSprite("g_1");
					break;
					
				case 10000:
					itemsprite.SetSprite("g_2");
					break;
					
				case 15000:
					itemsprite.SetSprite("g_2");
					break;
					
				case 20000:
					itemsprite.SetSprite("g_4");
					break;
					
				case 21000:
					itemsprite.SetSprite("g_4");
					break;
					
				case 30000:
					itemsprite.SetSprite("g_4");
					break;
					
				case 42000:
					itemsprite.SetSprite("g_7");
					break;
					
				case 50000:
					itemsprite.SetSprite("g_7");
					break;
					
				case 105000:
					itemsprite.SetSprite("g_8");
					break;
					
				case 100000:
					itemsprite.SetSprite("g_8");
					break;
					
				case 200000:
					itemsprite.SetSprite("g_9");
					break;
					
				case 420000:
					itemsprite.SetSprite("g_10");
					break;
					
				case 500000:
					itemsprite.SetSprite("g_10");
					break;
					
				case 1050000:
					itemsprite.SetSprite("g_10");
					break;
					
				case 1000000:
					itemsprite.SetSprite("g_10");
					break;
					
				case 2100000:
					itemsprite.SetSprite("g_10");
					break;
					
				default:
					break;

				}
			}
			else if(shopitem.items[0].itemId == 2)
			{
				// Single CHIP item: the icon is picked by amount bands whose upper bounds are
				// inclusive, so 100000 gives c_1 and 100001 gives c_2.
				if(shopitem.items[0].amount <=100000)
					itemsprite.SetSprite("c_1");
				else if(shopitem.items[0].amount >100000 && shopitem.items[0].amount <= 500000)
					itemsprite.SetSprite("c_2");
				else if(shopitem.items[0].amount >500000 && shopitem.items[0].amount <=1000000)
					itemsprite.SetSprite("c_5");
				else if(shopitem.items[0].amount >1000000 && shopitem.items[0].amount <=2500000)
					itemsprite.SetSprite("c_7");
				else if(shopitem.items[0].amount >2500000 && shopitem.items[0].amount <= 5000000)
					itemsprite.SetSprite("c_8");
				else if(shopitem.items[0].amount >5000000 && shopitem.items[0].amount <= 25000000)
					itemsprite.SetSprite("c_9");
				else if(shopitem.items[0].amount >25000000)
					itemsprite.SetSprite("c_10");
			}
		}
		else if(shopitem.items.Count>1)
		{
			// Bundles: the icon follows the MEGA amount in the first or second entry, with 50000
			// and 200000 as inclusive upper bounds; bundles with no MEGA in those two slots keep
			// the default sprite.
			if(shopitem.items[0].itemId == 1)
			{
				if(shopitem.items[0].amount <=50000)
					itemsprite.SetSprite("8");
				else if(shopitem.items[0].amount >50000 && shopitem.items[0].amount <= 200000)
					itemsprite.SetSprite("9");
				else if(shopitem.items[0].amount >200000)
					itemsprite.SetSprite("10");
			}
			else if(shopitem.items[1].itemId == 1)
			{
				if(shopitem.items[1].amount <=50000)
					itemsprite.SetSprite("8");
				else if(shopitem.items[1].amount >50000 && shopitem.items[1].amount <= 200000)
					itemsprite.SetSprite("9");
				else if(shopitem.items[1].amount >200000)
					itemsprite.SetSprite("10");
			}
		}

		// Shop id 2 always uses this background, replacing whatever the countdown branch set.
		if(shopId == 2)
			BGValue.SetSprite("nut_xanh 1");

		// Maps the method to the handler name tk2dUIItem sends on click; both sms methods share
		// requestShortcode, and an unrecognized method leaves the name set on the prefab.
		if(this.shopitem.method.Equals("smsplus"))
			button.SendMessageOnClickMethodName = "requestShortcode";
		else if(this.shopitem.method.Equals("sms"))
			button.SendMessageOnClickMethodName = "requestShortcode";
		else if(this.shopitem.method.Equals("card"))
			button.SendMessageOnClickMethodName = "clickCardPayment";
		else if(this.shopitem.method.Equals("iap"))
			button.SendMessageOnClickMethodName = "clickIAPPayment";
		else if(this.shopitem.method.Equals("bank"))
			button.SendMessageOnClickMethodName = "clickBankPayment";
		else if(this.shopitem.method.Equals("gem")){
			button.SendMessageOnClickMethodName = "clickGoldPayment";
		}
		else if(this.shopitem.method.Equals("credit")){
			BGValue.SetSprite("nut_xanh 1");
			button.SendMessageOnClickMethodName = "clickCreditRequest";
		}
		else if(this.shopitem.method.Equals("quest")){
			// Quest items are enabled or greyed out according to status before the handler is set.
			checkActive();
			button.SendMessageOnClickMethodName = "receiveOffer";
		}
		// Points SendMessage at this object so the handler names above resolve to methods of this
		// class.
		button.sendMessageTarget = gameObject;
	}
	void clickIAPPayment()
	{
		// Inside the quick payment popup the product id comes from the item's own shopId,
		// elsewhere from the shop category id; if the native store is not ready yet, the purchase
		// is deferred.
		if(QuickPaymentPopUp.Instance != null)
		{
			if(!Native.isInit)
				StartCoroutine(waitToPurchase(shopitem.shopId));
			else
				Native.purchase(shopitem.action,shopitem.shopId);
		}
		else
		{
			if(!Native.isInit)
				StartCoroutine(waitToPurchase(shopId));
			else
				Native.purchase(shopitem.action,shopId);
		}
	}
	
	/// <summary>
	/// Polls once per frame until Native.isInit becomes true, then buys; it has no timeout.
	/// </summary>
	IEnumerator waitToPurchase(int shopid){
		while(!Native.isInit)
			yield return null;
		Native.purchase(shopitem.action,shopid);
	}
	public void clickSMSPayment(){
		// action must hold two parts separated by '@'; without one, sms[1] throws
		// IndexOutOfRangeException.
		string[] sms = this.shopitem.action.Split(new char[]{'@'});
		PluginAPI.Instance.MessageComposer(sms[0] , sms[1]);
	}
	void clickCardPayment()
	{
		// Popup depth depends on the current screen: the listed game screens use z 80 and all
		// other screens use 130.
		Vector3 vtDis = new Vector3(0,0,130);
		if(LockScene.currentScreen.Equals("TienLenMienNamScreen")||LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen")
		   ||LockScene.currentScreen.Equals("XamScreen")||LockScene.currentScreen.Equals("TienLenMienBacScreen")||LockScene.currentScreen.Equals("MauBinhScreen")
		   ||LockScene.currentScreen.Equals("XocDiaScreen")||LockScene.currentScreen.Equals("BauCuaScreen")||LockScene.currentScreen.Equals("BaCayScreen")
		   ||LockScene.currentScreen.Equals("TaLaScreen"))
			vtDis = new Vector3(0,0,80);
		PopUpCard card = Instantiate(Resources.Load("popUpCard", typeof(PopUpCard)), vtDis, Quaternion.identity) as PopUpCard;
		card.shopid = shopId;
	}
	void clickBankPayment()
	{
		// Shows the lock overlay before sending the bank URL request.
		LockScene.Instance.gameObject.SetActive(true);
        ClientRequest.requestURLBank (shopitem.priceVND , shopId);
	}
	void clickItemPayment()
	{

	}
	void clickGoldPayment()
	{
		// Shows the lock overlay before sending the gem exchange request for priceGem.
		LockScene.Instance.gameObject.SetActive(true);
		Debug.Log("gia tien= " + shopitem.priceGem);
		ClientRequest.exchangeGem(shopitem.priceGem , shopId);
	}
	void clickCreditRequest()
	{
		ClientRequest.sendReditRequest();
	}
	void requestShortcode()
	{
		// When mcc is "452" and mnc is "01", "02" or "04", a confirmation dialog leads to a server
		// code request; otherwise the SMS popup opens.
		if(Config.mcc.Equals("452") && (Config.mnc.Equals("01")||Config.mnc.Equals("02")||Config.mnc.Equals("04")))
				this.sendSMSrequestCode();
		else
		{
			Vector3 vtDis = new Vector3(0,0,130);
			if(LockScene.currentScreen.Equals("TienLenMienNamScreen")||LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen")
			   ||LockScene.currentScreen.Equals("XamScreen")||LockScene.currentScreen.Equals("TienLenMienBacScreen")||LockScene.currentScreen.Equals("MauBinhScreen")
			   ||LockScene.currentScreen.Equals("XocDiaScreen")||LockScene.currentScreen.Equals("BauCuaScreen")||LockScene.currentScreen.Equals("BaCayScreen")
			   ||LockScene.currentScreen.Equals("TaLaScreen"))
				vtDis = new Vector3(0,0,58);
			PopUpSMS sms = Instantiate(Resources.Load("popUpSMS", typeof(PopUpSMS)), vtDis, Quaternion.identity) as PopUpSMS;
			sms.openSMSpopup(this.shopitem.priceVND, shopId,this.shopitem);
		}
	}
	void sendSMSrequestCode()
	{
		// The dialog's two buttons send "send" or "Ok" back to this object or the dialog, and send
		// performs the request.
		ThongBao.Instance.ShowInfo(string.Format(LanguageManager.GetText("payment07"),shopitem.items[0].amount , shopitem.items[0].itemId == 1? LanguageManager.GetText("balance02"):LanguageManager.GetText("balance02"),
			Config.FormatGold(shopitem.priceVND),LanguageManager.GetText("money01")),LanguageManager.GetText("button12"),LanguageManager.GetText("button06"),gameObject,ThongBao.Instance.gameObject ,"send","Ok");
	}
	void send()
	{
		LockScene.Instance.gameObject.SetActive(true);
		LockScene.Instance.showInfoLoading(LanguageManager.GetText("payment08"));
		
		// The provider string is chosen by mnc; any other mnc sends nothing but still closes the
		// dialog.
		if(Config.mnc.Equals("01"))
			ClientRequest.requestSMSMethodCode("mobifone" , shopitem.priceVND, shopId);
		else if(Config.mnc.Equals("02"))
			ClientRequest.requestSMSMethodCode("vinaphone" , shopitem.priceVND, shopId);
		else if(Config.mnc.Equals("04"))
			ClientRequest.requestSMSMethodCode("viettel" , shopitem.priceVND, shopId);

		ThongBao.Instance.Ok();
	}
	void closeAll()
	{
		ThongBao.Instance.Ok();
	}
	void receiveOffer()
	{
		ClientRequest.creditQuestCollect();
	}
	/// <summary>
	/// Each tick shows the remaining time and then decrements; reaching zero stops the repeat and
	/// shows the expired text. With seconds at 2 it shows 2, then 1, and on that same tick switches
	/// to the expired text. For SHOP_QUICK nothing changes while seconds stays positive.
	/// </summary>
	public void showOffer()
	{
		if(seconds>0)
		{		
			if(shopId != ShopItemPrefab.SHOP_QUICK)
			{
				timeOrPaymentMethodText.text = string.Empty +  Config.formatTime(seconds);
				seconds --;
				if(seconds == 0)
				{
					CancelInvoke("showOffer");
					timeOrPaymentMethodText.text = LanguageManager.GetText("payment09");
				}
			}
		}
		else
		{
			CancelInvoke("showOffer");
			timeOrPaymentMethodText.text = LanguageManager.GetText("payment09");
		}
	}

	void checkActive()
	{
		Debug.Log("asdasdaeswd " + shopitem.status);
		// Status 0 disables the click collider and greys the background; any other status
		// re-enables it.
		if(shopitem.status == 0)
		{
			button.gameObject.GetComponent<BoxCollider>().enabled = false;
			BGValue.SetSprite("nut_xam");
		}
		else
		{
			button.gameObject.GetComponent<BoxCollider>().enabled = true;
			BGValue.SetSprite("nut_xanh 1");
		}
	}
}
