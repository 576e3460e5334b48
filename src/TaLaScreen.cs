using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class TaLaScreen : MonoBehaviour
{
	private static TaLaScreen instance;

	public static TaLaScreen Instance {
		get {
			return instance;
		}
	}

	public static Table table;
	public bool isShowMatchStealFinish;
	public bool showMS;

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
		table = Config.currentTable;
	}

	void OnDestroy ()
	{
		instance = null;
	}

	public void ShowBalancePlayer (Balance userBalance)
	{
	}

	public void SetQuickPayment (List<ShopItem> listItem)
	{
	}

	public void showQuickShop (int id)
	{
	}

	public void bocBai (Card card, int fromId)
	{
	}

	public void ShowAction (int fromId, Card card)
	{
	}

	public void An (Card card, int fromId, int toId)
	{
	}

	public void SwitchCard (Card card, int cardId1, int cardId2)
	{
	}

	public void showHaBai (List<HandPhom> listHandPhom, int fromId)
	{
	}

	public void GuiThanhCong (List<HandPhom> listHandPhom, int fromId)
	{
	}

	public void sendPhomAn (Card card)
	{
	}
}
