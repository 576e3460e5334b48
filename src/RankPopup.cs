/*
 * Leaderboard popup with a side menu of rank categories. On start it builds the menu with event
 * ranks first and the fixed old categories after, adding each entry to the toggle group in that
 * order. So a selected index below Config.listEventRanks.Count means an event rank. requestRank
 * clears the rows, switches between the event and old headers and sends a rank request.
 * receiveUserRank then fills in the player's position, the time label and the rows, and the reward
 * and user-info popups are spawned as siblings under this popup's parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tofu.god.model;
using SimpleJSON;
using System;

public class RankPopup : MonoBehaviour {

	public const string RANK_CHIP = "rankchip"; 
	public const string RANK_LEVEL = "ranklevel"; 
	public const string RANK_WIN = "rankwin"; 

	public tk2dUIScrollableArea autoScrollableArea;
	public tk2dUILayout itemRankPrefab;
	public List<UserInfoModel> listRanks = new List<UserInfoModel>();
	/// <summary>
	/// Rank key sent with each request and passed to each row. It starts as the win ranking and is
	/// replaced by the four-argument requestRank.
	/// </summary>
	string gameString = RANK_WIN;
	/// <summary>
	/// Set to 1 by touchRankMega and 0 by touchRankChip, and sent unchanged with each rank request.
	/// </summary>
	int isRankMega = 1;

	private static RankPopup instance;

	public tk2dTextMesh txtMyRank;
	private long timeRank;
	public tk2dTextMesh txtTimeRank;
	private int myRank;

	// menu
	public tk2dUIScrollableArea autoScrollableAreaMenu;
	public GameObject vungMenu;
	public tk2dUILayout itemRankPrefabMenu;
	public tk2dUIToggleButtonGroup menuRankGroup;

	// rank old
	public List<tk2dUILayout> listMenuRankOld = new List<tk2dUILayout>();
	public GameObject oldObj, rankLevelObj;

	// rank event
	public GameObject eventObj;
	public tk2dTextMesh txtEventContent;

	public static RankPopup Instance {
		get {
			return instance;
		}
	}

	void Awake()
	{
		// Keeps a single live popup: opening a new one destroys the previous instance before this
		// one becomes Instance.
		if (instance != null) {
			// Already created, destroy myself
			Destroy (instance.gameObject);
		}
		instance = this;
	}

	// Use this for initialization
	void Start () {
		ShowListRankMenu ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void requestUserRank(){
		LockScene.Instance.gameObject.SetActive (true);
	}

	public void setinitRank() {
		// Rows are destroyed and also removed from layoutItems, so ItemCount restarts at zero
		// before the new rows are appended.
		foreach (Transform child in autoScrollableArea.ContentLayoutContainer.transform) {
			Destroy (child.gameObject);
		}
		
		autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange (0, autoScrollableArea.ContentLayoutContainer.ItemCount);
		for (int i=0; i<listRanks.Count; i++) {
			tk2dUILayout prefabItemRank;
			// The prefab is moved to the container's depth before cloning so each clone starts at
			// that z.
			Vector3 vectorLayoutPrefabRank = itemRankPrefab.transform.position;
			vectorLayoutPrefabRank.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
			itemRankPrefab.transform.position = vectorLayoutPrefabRank;
			prefabItemRank = Instantiate (itemRankPrefab);
			Transform itemRankObj = prefabItemRank.transform;
			ItemRank itemRankLayout = itemRankObj.gameObject.GetComponent<ItemRank>();
			bool isRankEvent = false;
			// Event entries take the first menu indices, so the selected toggle tells whether
			// these rows belong to an event ranking.
			if(menuRankGroup.SelectedIndex < Config.listEventRanks.Count){
				isRankEvent = true;
			}
			itemRankLayout.setUserRank (i+1, listRanks[i],gameString, isRankEvent, isRankMega);
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(prefabItemRank, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableArea.ContentLayoutContainer.ItemCount);
		}
		StartCoroutine (ContentLength());
	}
	
	IEnumerator ContentLength()
	{
		// Waits 0.1 s so the new rows are laid out before measuring. The length gets 2% extra and
		// the scroll value is reset to 0.
		yield return new WaitForSeconds (0.1f);
		autoScrollableArea.ContentLength = autoScrollableArea.MeasureContentLength () * 1.02F;
		autoScrollableArea.Value = 0f;
		yield return null;
	}

	public void receiveUserRank(int _myRank, long _timeRank, List<UserInfoModel> _listRanks) {
		LockScene.Instance.gameObject.SetActive (false);
		myRank = _myRank;
		// A rank of zero or below means the player is unranked, so the rank03 text is shown
		// instead.
		if (myRank > 0){
			txtMyRank.text = string.Empty + myRank;
		} else{
			txtMyRank.text = LanguageManager.GetText ("rank03");
		}

		timeRank = _timeRank;
		// Stops any countdown left from an earlier response before choosing how to show the time.
		CancelInvoke("showTimeRank");
		// Event ranks show their end value. Otherwise a time over one day shows days and hours, so
		// 90061 s gives 1 day and 1 hour. Anything up to 86400 s becomes a per-second countdown.
		if(menuRankGroup.SelectedIndex < Config.listEventRanks.Count){
			txtTimeRank.text = "^CFF9101FF" + LanguageManager.GetText("rank04") + "^CFFFFFFFF" + Config.listEventRanks[menuRankGroup.SelectedIndex].end;
		}else if (timeRank>86400) {
			Debug.Log ("AAAAAAAAAAAAA:" + timeRank);
			int day = (int)(timeRank/86400);
			int hour = (int)(timeRank%86400/3600);
			txtTimeRank.text = "^CFF9101FF" + LanguageManager.GetText("rank05") + "^CFFFFFFFF" + day + " ^CFF9101FF" + LanguageManager.GetText("notification04") + " ^CFFFFFFFF" + hour + " ^CFF9101FF" + LanguageManager.GetText("notification01");
		} else {
			CancelInvoke("showTimeRank");
			InvokeRepeating("showTimeRank", 0, 1);
		}

		listRanks.Clear ();
		listRanks.AddRange (_listRanks);

		setinitRank ();
	}
	private void Close() {
		SoundManager.Instance.close();
		iTween.MoveTo(gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
	}

	private void CloseEnd() {
		Destroy (this.gameObject);
	}

	public void showTimeRank() {
		// Shows the value and then decrements it. After 0 is shown the value drops to -1 and the
		// repeat is cancelled.
		if (timeRank >= 0) {
			txtTimeRank.text = string.Empty + Config.formatTimeLong(timeRank);
			timeRank--;
			if(timeRank < 0){
				CancelInvoke("showTimeRank");
			}	
		} 
	}

	public void touchRankMega(){
		isRankMega = 1;
		setTab (0);
		requestRank ();
	}

	public void touchRankChip(){
		isRankMega = 0;
		setTab (1);
		requestRank ();
	}

	public void requestRank(){
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.sendUserRank (gameString, isRankMega);
	}

	/// <summary>
	/// Used by menu entries. It switches the rank key and header and clears the rows at once,
	/// leaving the rebuild to receiveUserRank.
	/// </summary>
	public void requestRank(string rankName, bool isRankEvent, string eventRankDes, bool isReward){
		LockScene.Instance.gameObject.SetActive (true);
		gameString = rankName;

		if (isRankEvent) {
			eventObj.gameObject.SetActive(true);
			oldObj.gameObject.SetActive(false);
			txtEventContent.text = string.Empty + eventRankDes;
		} else {
			eventObj.gameObject.SetActive(false);
			oldObj.gameObject.SetActive(true);
			if(rankName.Equals(RANK_LEVEL)){
				rankLevelObj.gameObject.SetActive(true);
			} else{
				rankLevelObj.gameObject.SetActive(false);
			}
		}
		
		foreach (Transform child in autoScrollableArea.ContentLayoutContainer.transform) {
			Destroy (child.gameObject);
		}
		
		autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange (0, autoScrollableArea.ContentLayoutContainer.ItemCount);
		ClientRequest.sendUserRank (rankName, isRankMega);
	}

	public void showPhanThuong(){
		// Opens only when no reward popup is open. A non-event category passes null, which makes
		// the reward popup request the configured rewards itself.
		if (RankRewardPopup.Instance == null) {
			RankRewardPopup rankRewardPopup = Instantiate (Resources.Load ("RankRewardPopup", typeof(RankRewardPopup))) as RankRewardPopup;
			rankRewardPopup.transform.parent = this.gameObject.transform.parent;

			if(menuRankGroup.SelectedIndex < Config.listEventRanks.Count){
				rankRewardPopup.SetEventRank(Config.listEventRanks[menuRankGroup.SelectedIndex], myRank);
			} else{
				rankRewardPopup.SetEventRank(null, myRank);
			}
		}
	}

	public void InitUserGameStat(List<UserGameStat> listUserGameStat)
	{
		// The work is queued onto the main thread, where scene objects can be touched.
		ThreadControl.QueueOnMainThread(()=> {
			LockScene.Instance.gameObject.SetActive(false);
			int gameCount = 0;
			int winCount = 0;
			// Sums the counts over the stats until one matches gameString, then keeps only that
			// entry's counts. With (10, 4) and (6, 3), a match on the second entry gives 6 games
			// and 3 wins, and no match gives 16 and 7.
			for(int i = 0;i<listUserGameStat.Count;i++)
			{
				if(gameString.Equals(listUserGameStat[i].game)){
					gameCount = listUserGameStat[i].gameCount;
					winCount = listUserGameStat[i].winCount;
					break;
				}
				gameCount += listUserGameStat[i].gameCount;
				winCount += listUserGameStat[i].winCount;
			}
			
			RankRewardPopup rankRewardPopup = Instantiate (Resources.Load ("RankRewardPopup", typeof(RankRewardPopup))) as RankRewardPopup;
			rankRewardPopup.transform.parent = this.gameObject.transform.parent;
			rankRewardPopup.setContent(myRank, gameCount, winCount);
		});
	}

	public void setTab(int indexTab){
	}

	public void TouchScrollMenu(){
		// Jumps the menu scroll to its end. The menu region is hidden while the scroll value is
		// past 0.95 and shown otherwise.
		if (autoScrollableAreaMenu.Value < 1f) {
			autoScrollableAreaMenu.Value = autoScrollableAreaMenu.Value = 1f;
		}

		if(autoScrollableAreaMenu.Value > 0.95){
			ShowVungMenu(false);	
		} else{
			ShowVungMenu(true);
		}
	}

	public void UpdateScrollMenu(){
		if(autoScrollableAreaMenu.Value > 0.95){
			ShowVungMenu(false);	
		} else{
			ShowVungMenu(true);
		}
	}

	public void ShowInfoRank(UserInfoModel userInfo){
		InfoUserPopup infoUserPopup = Instantiate(Resources.Load("InfoUserPopup", typeof(InfoUserPopup))) as InfoUserPopup;
		infoUserPopup.gameObject.transform.parent = this.gameObject.transform.parent;
		infoUserPopup.setUserInfo (userInfo);
	}

	public void ShowVungMenu(bool isShow){
		vungMenu.gameObject.SetActive (isShow);
	}

	public void ShowListRankMenu(){
		foreach (Transform child in autoScrollableAreaMenu.ContentLayoutContainer.transform) {
			Destroy (child.gameObject);
		}
		
		autoScrollableAreaMenu.ContentLayoutContainer.layoutItems.RemoveRange (0, autoScrollableAreaMenu.ContentLayoutContainer.ItemCount);
		// Each event rank gets a menu entry, and the first one is touched so it starts as the
		// active category.
		for (int i=0; i<Config.listEventRanks.Count; i++) {
			tk2dUILayout prefabMenuRank;
			Vector3 vectorLayoutPrefabRank = itemRankPrefabMenu.transform.position;
			vectorLayoutPrefabRank.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
			itemRankPrefabMenu.transform.position = vectorLayoutPrefabRank;
			prefabMenuRank = Instantiate (itemRankPrefabMenu);
			prefabMenuRank.GetComponent<ItemMenuRank>().SetEventRank(Config.listEventRanks[i]);
			if(i == 0){
				prefabMenuRank.GetComponent<ItemMenuRank>().TouchRank();
			}

			autoScrollableAreaMenu.ContentLayoutContainer.AddLayoutAtIndex(prefabMenuRank, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableAreaMenu.ContentLayoutContainer.ItemCount);
			prefabMenuRank.gameObject.SetActive(true);
			// The group's button array grows by one with the new entry's toggle last, so toggle
			// indices follow menu order.
			tk2dUIToggleButton[] lastToggleBtns = menuRankGroup.ToggleBtns;
			Array.Resize<tk2dUIToggleButton>(ref lastToggleBtns, lastToggleBtns.Length + 1);
			lastToggleBtns[lastToggleBtns.Length-1] = prefabMenuRank.GetComponent<tk2dUIToggleButton>();
			menuRankGroup.AddNewToggleButtons(lastToggleBtns);
		}

		for (int i=0; i<listMenuRankOld.Count; i++) {
			tk2dUILayout prefabMenuRank;
			Vector3 vectorLayoutPrefabRank = listMenuRankOld[i].transform.position;
			vectorLayoutPrefabRank.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
			listMenuRankOld[i].transform.position = vectorLayoutPrefabRank;
			prefabMenuRank = Instantiate (listMenuRankOld[i]);

			// The first old category is touched only when there are no event ranks, because
			// otherwise an event entry was already touched.
			if(Config.listEventRanks.Count > 0){

			} else{
				if(i == 0){
					prefabMenuRank.GetComponent<ItemMenuRank>().TouchRank();
				}
			}

			autoScrollableAreaMenu.ContentLayoutContainer.AddLayoutAtIndex(prefabMenuRank, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableAreaMenu.ContentLayoutContainer.ItemCount);
			prefabMenuRank.gameObject.SetActive(true);
			tk2dUIToggleButton[] lastToggleBtns = menuRankGroup.ToggleBtns;
			Array.Resize<tk2dUIToggleButton>(ref lastToggleBtns, lastToggleBtns.Length + 1);
			lastToggleBtns[lastToggleBtns.Length-1] = prefabMenuRank.GetComponent<tk2dUIToggleButton>();
			menuRankGroup.AddNewToggleButtons(lastToggleBtns);
		}

		// Selects the first entry: the first event rank when any exist, otherwise the first old
		// category.
		menuRankGroup.SelectedIndex = 0;
	}
}
