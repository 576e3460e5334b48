/*
 * Shows one bank top-up offer with its VND price and first item amount. Send locks the scene and
 * requests a bank payment link for that price.
 */
using UnityEngine;
using tofu.god.model;

public class ItemBankGame : MonoBehaviour
{
	public tk2dTextMesh vndLabel;
	public tk2dTextMesh megaLabel;
	private ShopItem shopItem;

	public ItemBankGame ()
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
		// items must hold at least one entry; only the first amount is shown.
		megaLabel.text = Config.FormatGold (shopItem.items [0].amount);
	}

	void Send ()
	{

		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.requestURLBank (shopItem.priceVND,0);
	}
}
