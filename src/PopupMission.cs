/*
 * Lists the player's missions in a scrollable popup and keeps one live instance: each new list
 * replaces every row, and a reward confirmation marks the matching rows done.
 */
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

	public tk2dUIScrollableArea scrollableArea;
	public MissionItem missionItemPrefab;
	private List<MissionItem> listItem = new List<MissionItem> ();

	void Awake ()
	{
		// A newer popup destroys the older one, so only the latest stays open.
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	public void getListMission (List<UserMission> listMission)
	{
		// Old rows are destroyed before the new list is built, so repeated calls don't pile up
		// rows.
		foreach (MissionItem item in listItem)
			Destroy (item.gameObject);
		listItem.Clear ();
		foreach (UserMission mission in listMission) {
			MissionItem item = Instantiate (missionItemPrefab) as MissionItem;
			item.transform.parent = scrollableArea.contentContainer.transform;
			item.setMissionItem (mission);
			listItem.Add (item);
		}
	}

	public void getMissionRewardSuccess (int missionId)
	{
		// Every row with that id is marked done, not just the first one found.
		foreach (MissionItem item in listItem) {
			if (item.getMissionId () == missionId)
				item.setDone ();
		}
	}

	void Close ()
	{
		SoundManager.Instance.close ();
		Destroy (gameObject);
	}
}
