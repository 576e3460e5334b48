using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tofu.god.model;

/// <summary>
/// Quick top-up offer inside a table: asks the server for its items and lists them. A player short
/// of money gets a countdown; when it runs out the offer is cancelled (the server then drops him).
/// </summary>
public class QuickPaymentPopUp : MonoBehaviour
{
	private static QuickPaymentPopUp instance;

	public static QuickPaymentPopUp Instance {
		get {
			return instance;
		}
	}

	public tk2dTextMesh info;
	public tk2dTextMesh countDownLabel;
	public tk2dUIScrollableArea autoScrollableArea;
	public tk2dUILayout itemPrefab;
	public bool isNotEnoughMoney;
	public bool isCountDown;

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void Start ()
	{
		ClientRequest.requestQuickShop ();
		if (isCountDown)
			RunCountDown ();
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	public void Init (List<ShopItem> listItem)
	{
		for (int i = 0; i < listItem.Count; i++) {
			tk2dUILayout obj = Instantiate (itemPrefab) as tk2dUILayout;
			obj.GetComponent<ShopItemPrefab> ().Init (listItem [i], ShopItemPrefab.SHOP_QUICK);
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex (obj, tk2dUILayoutItem.FixedSizeLayoutItem (), autoScrollableArea.ContentLayoutContainer.ItemCount);
		}
	}

	public void RunCountDown ()
	{
		StopCoroutine ("CountDown");
		StartCoroutine ("CountDown");
	}

	IEnumerator CountDown ()
	{
		for (int i = 14; i > 0; i--) {
			countDownLabel.text = i + string.Empty;
			yield return new WaitForSeconds (1f);
		}
		Close ();
	}

	// The offer, opened over a game screen.
	public static QuickPaymentPopUp Open (Transform parent)
	{
		QuickPaymentPopUp popup = Instantiate (Resources.Load ("QuickPaymentPopUp", typeof(QuickPaymentPopUp))) as QuickPaymentPopUp;
		popup.transform.parent = parent;
		return popup;
	}

	/// <summary>
	/// After a match, at a game screen: the player short of money (the server's notices) gets the offer with
	/// its countdown; with no offer shown he leaves the table at once.
	/// </summary>
	public static void OfferAfterMatch (List<int> notEnoughIds, GameObject quickPaymentButton, Transform parent)
	{
		bool me = notEnoughIds.Contains (Config.user.id);
		notEnoughIds.Clear ();
		if (!me) {
			return;
		}
		if (!quickPaymentButton.activeSelf) {
			LockScene.Instance.gameObject.SetActive (true);
			Toat2.Instance.ShowToat (LanguageManager.GetText ("table10"));
			ClientRequest.cancelQuickShop ();
		} else if (instance == null) {
			QuickPaymentPopUp popup = Open (parent);
			popup.isNotEnoughMoney = true;
			popup.isCountDown = true;
		} else {
			instance.RunCountDown ();
		}
	}

	public void Close ()
	{
		if (isNotEnoughMoney) {
			ClientRequest.cancelQuickShop ();
		}
		Destroy (gameObject);
	}
}
