using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class XoSoPopup : MonoBehaviour
{
	private static XoSoPopup instance;

	public static XoSoPopup Instance {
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

	public void ReceiveXoSoResultList (List<XoSo> listXoSo)
	{
	}

	public void ReceiveXoSoBoss ()
	{
	}

	public void ReceiveXoSoListBoss (int page, List<BossXoSo> listBossXoSo)
	{
	}

	public void ReceiveXoSoBetSuccess ()
	{
	}

	public void ReceiveXoSoBossInfo ()
	{
	}

	public void ReceiveXoSoBetApply (List<XoSoBet> listXoSoBet, int page, int apply)
	{
	}

	public void ReceiveXoSoBossRejectSuccess ()
	{
	}

	public void ReceiveXoSoHistory (List<XoSoHistory> listXoSoHistory, int page)
	{
	}

	public void ReceiveXoSoHistoryNow (List<XoSoBet> listXoSoBet, int page)
	{
	}

	public void TouchItemXoSoNhaCai (BossXoSo bossXoSo)
	{
	}
}
