/*
 * Row that shows a shop item's name and its first entry's amount, formatted, with a suffix.
 */
using UnityEngine;
using tofu.god.model;

public class TaiPhuItemGame : MonoBehaviour
{
	public tk2dTextMesh txtTitle;
	public tk2dTextMesh txtValue;

	public void SetVipItem (ShopItem shopItem)
	{
		txtTitle.text = "^Cfc9200ff" + shopItem.name;
		txtValue.text = Config.FormatGold (shopItem.items [0].amount) + " VND";
	}
}
