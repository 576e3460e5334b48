using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class TheNewShop : MonoBehaviour
{
	private static TheNewShop instance;

	public static TheNewShop Instance {
		get {
			return instance;
		}
	}

	public tk2dUIToggleButtonGroup listTab;

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void OnDestroy ()
	{
		instance = null;
	}

	public void ChangeTab ()
	{
	}

	public void ShowListShopItem (List<ShopItem> listItem)
	{
	}

	public void ShowListAgent (List<Agent> listAgent)
	{
	}

	public void InitShopTaiPhu (int needVND, string title, List<ShopItem> listItem)
	{
	}

	public void ShowListPaymentHistory (List<PaymentHistory> listPaymentHistory)
	{
	}

	public void ShowListTransferHistory (List<TransferHistory> listTransferHistory)
	{
	}

	public void ClickTransferHistory ()
	{
	}
}
