/*
 * Shows an SMS top-up confirmation: openSMSpopup stores the price and shop id and fills the text
 * from the first item, and Send asks the server for the SMS code for the chosen carrier, then
 * closes the popup.
 */
using UnityEngine;
using tofu.god.model;

public class PopUpSMS : MonoBehaviour
{
	/// <summary>
	/// The toggle group's selected index picks the carrier name in the order of this array.
	/// </summary>
	private static readonly string[] telcos = { "viettel", "mobifone", "vinaphone" };

	public tk2dUIToggleButtonGroup telco;
	public tk2dTextMesh txtInfo;
	private int price;
	private int shop;

	public void openSMSpopup (int priceVND, int shopId, ShopItem shopItem)
	{
		price = priceVND;
		shop = shopId;
		// Only the first item is described, and an item id of 1 picks the "balance02" label while
		// any other id picks "balance01".
		txtInfo.text = string.Format (LanguageManager.GetText ("payment07"), Config.FormatGold (shopItem.items [0].amount),
			LanguageManager.GetText (shopItem.items [0].itemId == 1 ? "balance02" : "balance01"), Config.FormatGold (priceVND), LanguageManager.GetText ("money01"));
	}

	void Send ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		LockScene.Instance.showInfoLoading (LanguageManager.GetText ("payment08"));
		ClientRequest.requestSMSMethodCode (telcos [telco.SelectedIndex], price, shop);
		Close ();
	}

	void Close ()
	{
		Destroy (gameObject);
	}
}
