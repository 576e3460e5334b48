/*
 * Reward popup for a ranking. For an event rank it parses the event's reward JSON into gifts and
 * lists them at once. For other rankings it locks the scene and requests the configured rewards,
 * listing them when ReceiveConfigRankReward arrives. Both paths also fill the player's name,
 * games, win rate, position and avatar, and the first row of either list uses its own prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;
using SimpleJSON;

public class RankRewardPopup : MonoBehaviour {

	public EventRank eventRank;
	public tk2dTextMesh txtInfo, txtGameWin, txtWinRate, txtCurrPos, txtName, txtRankTitle, title;

	private static RankRewardPopup instance;

	public Renderer avatar;
	public tk2dUIScrollableArea autoScrollableArea;
	public tk2dUILayout itemRankRewardPrefab;
	public tk2dUILayout itemRankReward1Prefab;
	public List<Gift> listGift = new List<Gift>();
	public List<ConfigRankReward> listConfigRankRewards = new List<ConfigRankReward>();

	public static RankRewardPopup Instance {
		get {
			return instance;
		}
	}

	void Awake()
	{
		// Only one reward popup lives at a time; a newer one destroys the older.
		if (instance != null) {
			// Already created, destroy myself
			Destroy (instance.gameObject);
		}
		instance = this;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void Close() {
		SoundManager.Instance.close();
		iTween.MoveTo(gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
	}

	/// <summary>
	/// Slides this popup and the rank popup off together. Each object's own CloseEnd destroys it
	/// when its tween completes.
	/// </summary>
	private void CloseRankPopup() {
		iTween.MoveTo(RankPopup.Instance.gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
		SoundManager.Instance.close();
		iTween.MoveTo(gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
	}

	private void CloseEnd() {
		Destroy (this.gameObject);
	}

	public void SetEventRank(EventRank _eventRank, int myRank){
		// Gifts from an earlier call are dropped so the list holds only this event's rewards.
		listGift.Clear ();
		eventRank = _eventRank;
		if (eventRank != null) {
			title.text = LanguageManager.GetText ("rank06") + eventRank.name;
			txtRankTitle.text = eventRank.description;
			Debug.Log (eventRank.reward);
			// An empty reward string leaves the gift list empty. Otherwise each array element
			// supplies userId, itemId and amount, read as integers.
			if (!eventRank.reward.Equals (string.Empty)) {
				JSONArray jsonArray = JSON.Parse (eventRank.reward).AsArray;
				for (int i = 0; i < jsonArray.Count; i++) {
					int userId = jsonArray[i]["userId"].AsInt;
					int itemId = jsonArray[i]["itemId"].AsInt;
					int amount = jsonArray[i]["amount"].AsInt;
					Gift gift = new Gift ();
					gift.userId = userId;
					gift.itemId = itemId;
					gift.amount = amount;
					Debug.Log ("userId:" + userId + "   itemId" + itemId + "  amount" + amount);
					listGift.Add (gift);
				}
			}
			setContent (myRank, Config.userStat.gameCount, Config.userStat.winCount);
			SetInitRankReward ();
		} else {
			// The lock stays up until ReceiveConfigRankReward hides it and builds the rows.
			LockScene.Instance.gameObject.SetActive (true);
			ClientRequest.sendConfigRankReward ();
			setContent (myRank, Config.userStat.gameCount, Config.userStat.winCount);
			txtRankTitle.text = string.Empty + ConfigKeyInfo.getRankTitle ();
		}
	}

	public void setContent(int myRank, int gameCount, int winCount){
		txtName.text = Config.user.name;
		txtGameWin.text = string.Empty + gameCount;
		// Integer division truncates, so 7 wins in 16 games gives 700/16 = 43%. Zero games shows
		// N/A instead of dividing.
		if (gameCount != 0) {
			txtWinRate.text = string.Empty + (winCount * 100 / gameCount) + "%";
		} else {
			txtWinRate.text = "N/A";
		}
		txtCurrPos.text = string.Empty + myRank;
		// The avatar is loaded only when the user has a non-empty URL; otherwise the renderer
		// keeps what it had.
		if (!Config.user.avatarUrl.Equals (string.Empty)) {
			StartCoroutine (Config.LoadAvatarURL (avatar, Config.user.avatarUrl, true));
		}
	}

	public void ReceiveConfigRankReward(List<ConfigRankReward> _listConfigRankRewards){
		LockScene.Instance.gameObject.SetActive (false);
		if (listConfigRankRewards.Count > 0) {
			listConfigRankRewards.Clear ();
		}
		// The received list replaces any stored rewards before the rows are rebuilt.
		listConfigRankRewards.AddRange (_listConfigRankRewards);
		SetinitRankReward2 ();
	}

	public void SetInitRankReward() {
		foreach (Transform child in autoScrollableArea.ContentLayoutContainer.transform) {
			Destroy (child.gameObject);
		}

		// Rows are destroyed and removed from layoutItems so new rows are appended from index
		// zero. The positions shown are 1-based.
		autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange (0, autoScrollableArea.ContentLayoutContainer.ItemCount);
		for (int i=0; i<listGift.Count; i++) {
			tk2dUILayout prefabItemReward = InstantiateRewardItem (i);
			ItemRankReward itemRankReward = prefabItemReward.transform.gameObject.GetComponent<ItemRankReward>();
			itemRankReward.SetGift (i+1, listGift[i]);
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(prefabItemReward, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableArea.ContentLayoutContainer.ItemCount);
		}
	}

	public void SetinitRankReward2() {
		foreach (Transform child in autoScrollableArea.ContentLayoutContainer.transform) {
			Destroy (child.gameObject);
		}

		autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange (0, autoScrollableArea.ContentLayoutContainer.ItemCount);
		for (int i=0; i<listConfigRankRewards.Count; i++) {
			tk2dUILayout prefabItemReward = InstantiateRewardItem (i);
			ItemRankReward itemRankReward = prefabItemReward.transform.gameObject.GetComponent<ItemRankReward>();
			itemRankReward.SetConfigRankReward (i+1, listConfigRankRewards[i]);
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(prefabItemReward, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableArea.ContentLayoutContainer.ItemCount);
		}
	}

	private tk2dUILayout InstantiateRewardItem(int index) {
		// Index 0 takes the separate first-place prefab. The chosen prefab is moved to the
		// container's depth before cloning so the clone starts at that z.
		tk2dUILayout prefab = (index == 0) ? itemRankReward1Prefab : itemRankRewardPrefab;
		Vector3 vectorLayoutPrefab = prefab.transform.position;
		vectorLayoutPrefab.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
		prefab.transform.position = vectorLayoutPrefab;
		return Instantiate (prefab);
	}
}
