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

	public void ReceiveListGift (List<Gift> listGifts)
	{
	}
}
