/*
 * Shows a ShopItem's name and description; Buy needs SetVipItem first, then shows LockScene and
 * passes the item's method to ClientRequest.BuyVip.
 */
using UnityEngine;
using tofu.god.model;

public class VipItemGame : MonoBehaviour
{
	public tk2dTextMesh txtName;
	public tk2dTextMesh txtPrice;
	private ShopItem shopItem;

	public void SetVipItem (ShopItem shopItem)
	{
		this.shopItem = shopItem;
		txtName.text = shopItem.name;
		txtPrice.text = shopItem.description;
	}

	void Buy ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.BuyVip (shopItem.method);
	}
}
