/*
 * Shows one in-app purchase offer and starts the native purchase for its action. If the native
 * layer is not initialised yet, a coroutine waits frame by frame until it is.
 */
using System.Collections;
using System.Security.Cryptography;
using SimpleJSON;
using UnityEngine;
using tofu.god.model;
using ADSNetwork;
using ConnectSDKHelper;
using System.Collections.Generic;

public class ItemIAPGame : MonoBehaviour
{

	public tk2dTextMesh vndLabel;
	public tk2dTextMesh megaLabel;
	private ShopItem shopItem;

	public ItemIAPGame ()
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
		if (!Native.isInit) {
			// Both paths pass shop id 0, and the coroutine polls every frame with no time limit.
			StartCoroutine (waitToPurchase (0));
		} else {
			Native.purchase (shopItem.action, 0);
		}
	}
	
	IEnumerator waitToPurchase (int shopid)
	{
		while (!Native.isInit) {
			yield return null;
		}

		Native.purchase (shopItem.action, shopid); 
	}
}
