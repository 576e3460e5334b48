using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class MauBinhScreen : MonoBehaviour
{
	private static MauBinhScreen instance;

	public static MauBinhScreen Instance {
		get {
			return instance;
		}
	}

	public static int reconnectType;
	public bool canMove;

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

	public void ShowBalancePlayer (Balance userBalance)
	{
	}

	public void ShowBalancePlayer (int balance)
	{
	}

	public void SetQuickPayment (List<ShopItem> listItem)
	{
	}

	public void showQuickShop (int id)
	{
	}

	public void findObjectToWantSwap (CardGame cardGame)
	{
	}

	public void findObjectToSwap (CardGame cardGame)
	{
	}
}
