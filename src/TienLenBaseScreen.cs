using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class TienLenBaseScreen : MonoBehaviour
{
	private static TienLenBaseScreen instance;

	public static TienLenBaseScreen Instance {
		get {
			return instance;
		}
	}

	public static Table table;
	public GameObject actionButtonEffect;
	public GameObject passButtonEffect;
	public int typeAction;
	public List<CardGame> listCardGameInMyHand = new List<CardGame> ();
	public List<CardGame> listLastCardGameOnTable = new List<CardGame> ();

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

	public void AutoChoice (CardGame chosenCard)
	{
	}

	public void CheckEffect ()
	{
	}
}
