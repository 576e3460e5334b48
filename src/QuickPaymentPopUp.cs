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

	public void Close ()
	{
		if (isNotEnoughMoney) {
			ClientRequest.cancelQuickShop ();
		}
		Destroy (gameObject);
	}
}
