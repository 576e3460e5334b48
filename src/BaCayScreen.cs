using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class BaCayScreen : MonoBehaviour
{
	private static BaCayScreen instance;

	public static BaCayScreen Instance {
		get {
			return instance;
		}
	}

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

	public void UpdateUserBalance (Balance userBalance)
	{
	}

	public void UpdateUserBalance (int balance)
	{
	}

	public void SetQuickPayment (List<ShopItem> listItem)
	{
	}

	public void showQuickShop (int id)
	{
	}

	public void ReceiveMatchDeal (List<Card> listCardBaCay, int[] listIdDuocChiaBai)
	{
	}

	public void ReceiveMatchEnd (MatchPlayerResultBaCay tableResult)
	{
	}

	public void SetRegisterBoss (int idBaCayNewBoss)
	{
	}

	public void ReceiveBet (int idUserbet, long amountBet)
	{
	}

	public void ReceiveVaoGa (int idUserbet)
	{
	}

	public void ReceiveKeCua (long amountKeCua, int idFrom, int idTo)
	{
	}

	public void receiveDatBienRequest (BaCayDanhBienModel model)
	{
	}

	public void receiveDatBienResponse (BaCayDanhBienModel model, bool isAccept)
	{
	}

	public void receiveOtherDatBienResponse (BaCayDanhBienModel model, bool isAccept)
	{
	}
}
