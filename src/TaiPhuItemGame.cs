using UnityEngine;
using tofu.god.model;

public class TaiPhuItemGame : MonoBehaviour
{
	public void SetVipItem (ShopItem shopItem)
	{
	}
}
