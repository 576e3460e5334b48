/*
 * Builds the event leaderboard in a scrollable tk2d layout and shows the player's own rank and
 * count above it. SetInfoListRank copies the given lists, so later changes by the caller do not
 * affect it. ShowListRank clears the old rows and then adds one row per player. Only one instance
 * is kept through the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RankPopupGhepChu : MonoBehaviour
{
	private static RankPopupGhepChu instance;
	public tk2dTextMesh txtRank;
	public tk2dTextMesh txtCount;

	public tk2dUIScrollableArea autoScrollableArea;

	public tk2dUILayout itemRank_1_Prefab;
	public tk2dUILayout itemRankPrefab;

	public List<tofu.god.model.UserInfoModel> listRanks = new List<tofu.god.model.UserInfoModel> ();
	public List<tofu.god.model.Gift> listRewards = new List<tofu.god.model.Gift > ();

	public static RankPopupGhepChu Instance {
		get {
			return instance;
		}
	}
	// Use this for initialization
	void Awake ()
	{
		// Destroying the previous instance means only the newest leaderboard stays.
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
	}
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetRank (int rank)
	{
		if (rank != -1) {
			txtRank.text = "" + rank;
		} else {
			txtRank.text = "N/A";
		}
	}

	public void SetCount (int count)
	{
		txtCount.text = "" + count;
	}

	public void ClearAllList ()
	{
		// Destroy only takes effect at the end of the frame, so the layout item list is also
		// emptied here so that ItemCount restarts at zero right away.
		foreach (Transform child in autoScrollableArea.contentContainer.transform) {
			if (child != null) {
				Destroy (child.gameObject);
			}
		}
		autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange (0, autoScrollableArea.ContentLayoutContainer.ItemCount);
	}

	public void ShowListRank ()
	{
		ClearAllList ();

		for (int i = 0; i < listRanks.Count; i++) {
			tk2dUILayout itemLayout = null;
			// The first place uses its own prefab. Each prefab's z is set to the container's z
			// before it is copied, so the new rows sit at the list's depth.
			if (i == 0) {
				Vector3 v_ri = itemRank_1_Prefab.transform.position;
				v_ri.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
				itemRank_1_Prefab.transform.position = v_ri;
				itemLayout = Instantiate (itemRank_1_Prefab);
			} else {
				Vector3 v_ri1 = itemRankPrefab.transform.position;
				v_ri1.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
				itemRankPrefab.transform.position = v_ri1;
				itemLayout = Instantiate (itemRankPrefab);
			}
			Transform itemLayoutTransform = itemLayout.transform;
			ItemRankGhepChu _item = itemLayoutTransform.gameObject.GetComponent<ItemRankGhepChu> ();
			_item.SetUserInfoModel (i + 1, listRanks [i]);
			// Only the first listRewards.Count rows get a reward icon, and the remaining rows show
			// none.
			if(i < listRewards.Count){
				_item.SetReward (listRewards [i]);
			}
			// Adding at the current ItemCount appends, so rows keep the ranking order.
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex (itemLayout, tk2dUILayoutItem.FixedSizeLayoutItem (), autoScrollableArea.ContentLayoutContainer.ItemCount);
		}
	}

	public void SetInfoListRank (List<tofu.god.model.UserInfoModel> _listRanks, List<tofu.god.model.Gift> _listRewards, int _myRank, int _myCount)
	{
		SetRank (_myRank);
		SetCount (_myCount);
		listRanks.Clear ();
		listRanks.AddRange (_listRanks);
		listRewards.Clear ();
		listRewards.AddRange (_listRewards);
		ShowListRank ();
	}

	private void Close ()
	{
		SoundManager.Instance.close ();
		// The "onComplete" name must match CloseEnd for the popup to be destroyed after sliding
		// out.
		iTween.MoveTo (this.gameObject, iTween.Hash ("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
	}
	
	private void CloseEnd ()
	{
		Destroy (this.gameObject);
	}
}
