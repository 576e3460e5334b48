/*
 * Shows one SMS top-up offer and asks the server for an SMS payment code, choosing the carrier
 * name from the stored network code.
 */
using System;
using System.Security.Cryptography;
using SimpleJSON;
using UnityEngine;
using tofu.god.model;
using ADSNetwork;
using ConnectSDKHelper;

public class ItemSMSGame : MonoBehaviour
{
	public tk2dTextMesh vndLabel;
	public tk2dTextMesh megaLabel;
	private ShopItem shopItem;

	
	public ItemSMSGame ()
	{
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetShopItem (ShopItem _shopItem)
	{
		shopItem = _shopItem;
		vndLabel.text = Config.FormatGold (shopItem.priceVND) + " VND";
		megaLabel.text = Config.FormatGold (shopItem.items [0].amount);
	}

	void Send ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		LockScene.Instance.showInfoLoading (LanguageManager.GetText ("payment08"));
		
		// Only codes 01, 02 and 04 map to a carrier. Any other code sends no request and lifts the
		// loading lock set just above.
		if (Config.mnc.Equals ("01")) {
			ClientRequest.requestSMSMethodCode ("mobifone", shopItem.priceVND,0);
		} else if (Config.mnc.Equals ("02")) {
			ClientRequest.requestSMSMethodCode ("vinaphone", shopItem.priceVND,0);
		} else if (Config.mnc.Equals ("04")) {
			ClientRequest.requestSMSMethodCode ("viettel", shopItem.priceVND,0);
		} else {
			LockScene.Instance.gameObject.SetActive (false);
		}
	}


	
}
