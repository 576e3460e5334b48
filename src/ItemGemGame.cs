/*
 * Shows one gem exchange offer with its gem price and first item amount. Send locks the scene with
 * a loading message and asks the server to exchange that gem price.
 */
using System.Security.Cryptography;
using SimpleJSON;
using UnityEngine;
using tofu.god.model;
using ADSNetwork;
using ConnectSDKHelper;

public class ItemGemGame : MonoBehaviour
{

	public tk2dTextMesh megaLabel;
	public tk2dTextMesh chipLabel;
	private ShopItem shopItem;

	public ItemGemGame ()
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
		megaLabel.text = Config.FormatGold (shopItem.priceGem);
		// items must hold at least one entry; only the first amount is shown.
		chipLabel.text = Config.FormatGold (shopItem.items [0].amount);
	}
	
	void Send ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		LockScene.Instance.showInfoLoading (LanguageManager.GetText ("payment08"));
		
		ClientRequest.exchangeGem (shopItem.priceGem, 1);
	}
}
