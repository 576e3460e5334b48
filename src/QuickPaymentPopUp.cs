using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class QuickPaymentPopUp : MonoBehaviour
{
	private static QuickPaymentPopUp instance;

	public static QuickPaymentPopUp Instance {
		get {
			return instance;
		}
	}

	public tk2dTextMesh info;
	public bool isNotEnoughMoney;
	public bool isCountDown;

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

	public void Init (List<ShopItem> listItem)
	{
	}

	public void RunCountDown ()
	{
	}

	public void Close ()
	{
	}
}
