/*
 * Popup that adds up the amounts of the received gifts and shows the total. A static field holds
 * one instance, and a newer popup destroys the older one.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class DailyGoldPopup : MonoBehaviour
{
	private static DailyGoldPopup instance;

	public static DailyGoldPopup Instance {
		get {
			return instance;
		}
	}

	public tk2dTextMesh txtGold;

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	public void ReceiveListGift (List<Gift> listGifts)
	{
		// An empty gift list leaves the total at 0; gifts of 500 and 1500 show 2000, formatted by
		// Config.FormatGold.
		long gold = 0;
		foreach (Gift gift in listGifts)
			gold += gift.amount;
		txtGold.text = "^Cff9700ff+" + Config.FormatGold (gold) + " ^CffffffffCHIP";
	}

	void Close ()
	{
		// Clears Config.isReceiveDailyGold before the popup is destroyed.
		Config.isReceiveDailyGold = false;
		Destroy (gameObject);
	}
}
