using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class XocDiaScreen : MonoBehaviour
{
	private static XocDiaScreen instance;

	public static XocDiaScreen Instance {
		get {
			return instance;
		}
	}

	public static Table table;
	public MatchPlayer bossPlayer;
	public MatchPlayerGameXocDia bossPlayerObj;
	public tk2dTextMesh txtBalance;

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

	public string GetNameMatchPlayerById (int id)
	{
		return string.Empty;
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

	public void ReceiveBossCanKeo (int idBet, bool huyKeoLe, bool huyKeoChan, long[] myBets, long[] countBets)
	{
	}

	public void BossBeginCanKeo ()
	{
	}

	public void BossNhan2Keo ()
	{
	}

	public void receiveXocDiaWaitChangeBoss (bool isWait)
	{
	}

	public void sendDatBienRequest (XocDiaDatBienModel model)
	{
	}

	public void sendDatBienResponse (XocDiaDatBienModel model, bool isAccept)
	{
	}

	public void receiveDatBienRequest (XocDiaDatBienModel model)
	{
	}

	public void receiveDatBienResponse (XocDiaDatBienModel model, bool isAccept)
	{
	}

	public void receiveOtherDatBienResponse (XocDiaDatBienModel model, bool isAccept)
	{
	}
}
