using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class ListGameScreen : MonoBehaviour
{
	private static ListGameScreen instance;

	public static ListGameScreen Instance {
		get {
			return instance;
		}
	}

	public static int lastMega;
	public GameObject gameObjectOffer;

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

	public void connectSuccess ()
	{
	}

	public void receiveCasinoMainInfo (int countMail, int countNotify, int countSupport, string favoriteGame, long balanceGold)
	{
	}

	public void ReceiveCasinoMailNotify (int mailNotify)
	{
	}

	public void ReceiveCasinoSupportNotify (int supportNotify)
	{
	}

	public void UpdateCountMail (int count)
	{
	}

	public void UpdateCountSupport ()
	{
	}

	public void UpdateGold ()
	{
	}

	public void UpdateUserStat ()
	{
	}

	public void UpdateUserInfoVipTaiphu ()
	{
	}

	public void ShowCCU (int ccu)
	{
	}

	public void ShowQuickJoin (string message, TableInfo table)
	{
	}

	public void receiveSpecialOfferInfo (Offer offer)
	{
	}

	public void callSpecialOfferType1 (List<ShopItem> listItem)
	{
	}

	public void receiveUserRank (int myRank, int type, List<UserInfoModel> listUser)
	{
	}

	public void receiveEventRankTable (List<EventRank> listEventRanks)
	{
	}

	public void OpenBingo ()
	{
	}

	public void ShowTaiXiu ()
	{
	}

	public void ShowPopupGhepChu ()
	{
	}

	public void showPopupMission ()
	{
	}

	public void showPopupRank ()
	{
	}

	public void showGroupNotification ()
	{
	}
}
