/*
 * The lobby screen. Start fills the game list, shows the user's name, gold, VIP and counters from
 * Config, turns on the LockScene lock and asks the server for main info, user stats and chip
 * bonus. The public receive and update methods refresh labels from the values passed in, and
 * receiveCasinoMainInfo turns the lock off again. Popups are loaded from Resources by path and
 * parented under this screen through Open. The static Instance points at the newest screen.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class ListGameScreen : MonoBehaviour
{
	private static ListGameScreen instance;

	public static ListGameScreen Instance {
		get {
			return instance;
		}
	}

	/// <summary>
	/// Game keys for the lobby, placed two per group. With these eleven keys, ShowListGame makes
	/// six groups and the last one holds only "bingo".
	/// </summary>
	public static readonly string[] listGame = { "tlmn", "tldl", "tlmb", "xam", "binh", "phom", "lieng", "bacay", "xocdia", "baucua", "bingo" };

	public static int lastMega;
	public GameObject gameObjectOffer;

	public tk2dTextMesh txtName;
	public tk2dTextMesh txtGold;
	public tk2dTextMesh txtMega;
	public tk2dTextMesh txtLevel;
	public tk2dTextMesh txtTaiPhu;
	public tk2dTextMesh txtCCU;
	public tk2dTextMesh txtCountMail;
	public tk2dTextMesh txtCountSupport;
	public tk2dSprite iconVip;
	public Renderer avatar;
	public TaiXiuButton button;
	public tk2dUIScrollableArea scrollableArea;

	private int countMail;
	private int countSupport;

	void Awake ()
	{
		// Only the newest screen is kept. An older instance's GameObject is destroyed, and
		// OnDestroy clears Instance only while it still points at itself, so the older screen's
		// teardown does not null the new one.
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	void Start ()
	{
		// The lock stays on while the requests below are pending; receiveCasinoMainInfo turns it
		// off.
		LockScene.Instance.gameObject.SetActive (true);
		txtName.text = Config.user.name;
		UpdateGold ();
		UpdateUserInfoVipTaiphu ();
		ShowCCU (Config.ccu);
		StartCoroutine (Config.LoadAvatarURL (avatar, Config.user.avatarUrl, true));
		ShowListGame ();
		ClientRequest.sendMainRequestInfo ();
		ClientRequest.requestUserStat (Config.user.id);
		ClientRequest.sendChipBonus ();
	}

	void ShowListGame ()
	{
		// i steps by 2, so each group takes keys i and i+1. At i = 10, i + 1 = 11 is not below the
		// length, so the one-game overload is used.
		for (int i = 0; i < listGame.Length; i += 2) {
			ItemGameGroup group = Instantiate (Resources.Load ("ItemGameGroup", typeof(ItemGameGroup))) as ItemGameGroup;
			tk2dUILayout obj = group.GetComponent<tk2dUILayout> ();
			if (i + 1 < listGame.Length) {
				group.SetGameGroup (listGame [i], listGame [i + 1]);
			} else {
				group.SetGameGroup (listGame [i]);
			}
			// Index ItemCount appends each group after those already added, which keeps the
			// listGame order in the scroll area.
			scrollableArea.ContentLayoutContainer.AddLayoutAtIndex (obj, tk2dUILayoutItem.FixedSizeLayoutItem (), scrollableArea.ContentLayoutContainer.ItemCount);
			obj.gameObject.SetActive (true);
		}
	}

	public void connectSuccess ()
	{
		avatar.material.mainTexture = Config.avatar;
		txtName.text = Config.user.name;
	}

	public void receiveCasinoMainInfo (int countMail, int countNotify, int countSupport, string favoriteGame, long balanceGold)
	{
		LockScene.Instance.gameObject.SetActive (false);
		Config.favoriteGame = favoriteGame;
		UpdateCountMail (countMail);
		ReceiveCasinoSupportNotify (countSupport);
		UpdateGold ();
		// When GetTutorial returns 0, SetTutorial is called and the tutorial popup opens in place
		// of showGroupNotification. Otherwise notifications or the TaiXiu button follow.
		if (Config.GetTutorial () == 0) {
			Config.SetTutorial ();
			Instantiate (Resources.Load ("TutorialPopup", typeof(TutorialPopup)));
		} else {
			showGroupNotification ();
		}
	}

	public void ReceiveCasinoMailNotify (int mailNotify)
	{
		UpdateCountMail (mailNotify);
	}

	public void ReceiveCasinoSupportNotify (int supportNotify)
	{
		countSupport = supportNotify;
		// Appending string.Empty turns the count into text. The badge is hidden when the count is
		// 0 or lower.
		txtCountSupport.text = countSupport + string.Empty;
		txtCountSupport.gameObject.SetActive (countSupport > 0);
	}

	public void UpdateCountMail (int count)
	{
		countMail = count;
		txtCountMail.text = countMail + string.Empty;
		txtCountMail.gameObject.SetActive (countMail > 0);
	}

	public void UpdateCountSupport ()
	{
		// Lowers the support badge by one, floored at 0, so a count of 0 stays 0 instead of
		// becoming -1.
		ReceiveCasinoSupportNotify (System.Math.Max (countSupport - 1, 0));
	}

	public void UpdateGold ()
	{
		txtGold.text = Config.FormatGold (Config.balance.gold);
		txtMega.text = Config.FormatGold (Config.balance.gem);
	}

	public void UpdateUserStat ()
	{
		txtLevel.text = "^Cf7931effLevel:^Cffffffff " + Config.userStat.level;
	}

	public void UpdateUserInfoVipTaiphu ()
	{
		Config.SetVipIcon (Config.user, iconVip);
		txtTaiPhu.text = "^Cf7931eff" + Config.user.taiphuTitle;
	}

	public void ShowCCU (int ccu)
	{
		txtCCU.text = ccu + string.Empty;
	}

	public void ShowQuickJoin (string message, TableInfo table)
	{
		// The work is queued onto the main thread, so Unity objects are created there whichever
		// thread calls this. The invite shows only when isReceiveDailyGold is false and Time.time
		// is more than 30 seconds past MoiChoi.lastQuickJoin.
		ThreadControl.QueueOnMainThread (() => {
			if (!Config.isReceiveDailyGold && Time.time > MoiChoi.lastQuickJoin + 30) {
				// A MoiChoi popup is created under this screen only when none exists. The next
				// line reaches it through MoiChoi.Instance, so a new popup must set that Instance
				// as soon as it is instantiated.
				if (MoiChoi.Instance == null) {
					MoiChoi obj = Instantiate (Resources.Load ("MoiChoi", typeof(MoiChoi)), new Vector3 (0, 0, 250), Quaternion.identity) as MoiChoi;
					obj.transform.parent = transform;
				}
				MoiChoi.Instance.ShowQuickJoin (message, table);
			}
		});
	}

	public void receiveSpecialOfferInfo (Offer offer)
	{
		// The offer button shows only when an offer is passed; null hides it.
		gameObjectOffer.SetActive (offer != null);
	}

	public void callSpecialOfferType1 (List<ShopItem> listItem)
	{
		// One item opens the single-offer popup with the specialoffer03 text, more than one opens
		// the list popup, and an empty list opens nothing.
		if (listItem.Count == 1) {
			SpecialOfferTypeMission obj = Instantiate (Resources.Load ("SpecialOfferTypeMission", typeof(SpecialOfferTypeMission))) as SpecialOfferTypeMission;
			obj.Init (listItem [0], LanguageManager.GetText ("specialoffer03"), ShopItemPrefab.SHOP_OFFER);
		} else if (listItem.Count > 1) {
			SpecialOfferPopup obj = Instantiate (Resources.Load ("SpecialOfferPopup", typeof(SpecialOfferPopup))) as SpecialOfferPopup;
			obj.Init (listItem, null, ShopItemPrefab.SHOP_OFFER, false);
		}
	}

	public void receiveUserRank (int myRank, int type, List<UserInfoModel> listUser)
	{
		// Rank data is dropped when no RankPopup is open.
		if (RankPopup.Instance != null) {
			RankPopup.Instance.receiveUserRank (myRank, type, listUser);
		}
	}

	public void receiveEventRankTable (List<EventRank> listEventRanks)
	{
		Config.listEventRanks = listEventRanks;
		LockScene.Instance.gameObject.SetActive (false);
		Open<RankPopup> ("RankPopup");
	}

	/// <summary>
	/// Loads a prefab by Resources path, instantiates it under this screen and activates it. The
	/// path must name a prefab with a T component for the cast to return an object.
	/// </summary>
	T Open<T> (string path) where T : Component
	{
		T obj = Instantiate (Resources.Load (path, typeof(T))) as T;
		obj.transform.parent = transform;
		obj.gameObject.SetActive (true);
		return obj;
	}

	public void OpenBingo ()
	{
		Open<BingoMainScript> ("BingoMainScript");
	}

	public void ShowTaiXiu ()
	{
		// If TaiXiu is active and no button exists, a copy of the button is placed at (600, 250,
		// 50). An existing button is shown again even when checkTaiXiuActive returns false.
		if (ConfigKeyInfo.checkTaiXiuActive () && TaiXiuButton.Instance == null) {
			TaiXiuButton cb = (TaiXiuButton)Instantiate (button);
			cb.transform.position = new Vector3 (600, 250, 50);
		} else if (TaiXiuButton.Instance != null) {
			TaiXiuButton.Instance.gameObject.SetActive (true);
		}
	}

	public void ShowPopupGhepChu ()
	{
		Open<GhepChuPopup> ("GhepChuPopup");
	}

	void ShowXoSo ()
	{
		Open<XoSoPopup> ("XoSoPopup");
	}

	void ShowLucky ()
	{
		Open<LuckyPopup> ("LuckyPopup");
	}

	void ShowDapTrung ()
	{
		Open<DapTrungScreen> ("DapTrungScreen");
	}

	public void showPopupMission ()
	{
		Open<PopupMission> ("PopupMission");
		// The popup opens before the mission list is requested, so it exists when the list comes
		// back.
		ClientRequest.sendGetListMission ();
	}

	public void showPopupRank ()
	{
		// The lock is turned on before asking for the rank table, and it hides itself after its
		// timeWait if nothing else turns it off.
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.sendUserRankTable ();
	}

	public void showGroupNotification ()
	{
		// One call shows either the notifications or the TaiXiu button, never both.
		if (Config.isShowThongBao ()) {
			ShowNotification ();
		} else {
			ShowTaiXiu ();
		}
	}

	void ShowMail ()
	{
		Open<MailPopup> ("MailPopup");
	}

	void ShowFriend ()
	{
		Open<FriendPopup> ("FriendPopup");
	}

	void ShowGuide ()
	{
		Open<GuidePopup> ("GuidePopup");
	}

	void ShowSetting ()
	{
		Open<SettingPopup> ("SettingPopup");
	}

	void ShowSupport ()
	{
		Open<SupportPopup> ("SupportPopup");
	}

	void ShowNotification ()
	{
		// Notifications is opened once and then reused; show() is called on it in both cases.
		if (Notifications.Instance == null) {
			Open<Notifications> ("Notifications");
		}
		Notifications.Instance.show ();
	}

	void ShowSpecialOffer ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.requestShopOfferList ();
	}

	void ShowUserInfo ()
	{
		Open<UserInfo> ("UserInfo");
	}

	void Payment ()
	{
		Open<TheNewShop> ("theNewShop");
	}
}
