using UnityEngine;
using tofu.god.model;

public class VipItemGame : MonoBehaviour
{
	public void SetVipItem (ShopItem shopItem)
	{
	}
}
