using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class BauCuaScreen : MonoBehaviour
{
	private static BauCuaScreen instance;

	public static BauCuaScreen Instance {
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

	public void ShakeDiaFinished ()
	{
	}

	public void MoDiaFinished ()
	{
	}

	public void ReceiveStartBet ()
	{
	}

	public void ReceiveBet (int idBet, long[] myBets, long[] countBets)
	{
	}

	public void ReceiveCancelBet (int idBet, long[] myBets, long[] countBets)
	{
	}

	public void ReceiveRevertBet (int idBet, long[] myBets, long[] countBets)
	{
	}

	public void ReceiveMatchEnd (int nextSessionId, int[] listBoKetQua, long[] listAmount)
	{
	}

	public void ReceiveRegisterBoss (int bossId)
	{
	}

	public void receiveBauCuaWaitChangeBoss (bool isWait)
	{
	}
}
