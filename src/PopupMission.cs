using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class PopupMission : MonoBehaviour
{
	private static PopupMission instance;

	public static PopupMission Instance {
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

	public void getListMission (List<UserMission> listMission)
	{
	}

	public void getMissionRewardSuccess (int missionId)
	{
	}
}
