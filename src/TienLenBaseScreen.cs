/*
 * Client view of a card table for the tlmb and xam domains, or for whatever rules a ScreenBase
 * component on the same object supplies. Server callbacks update the shared static table and
 * redraw seats, hand and table cards. Local buttons only send requests and hide panels. handCards
 * holds the CardGame objects of the own hand, and listCardGameInMyHand is a copy refreshed before
 * the rules object or sorting reads it. listLastCardGameOnTable, typeAction and lastCastId
 * describe the cards to beat. Without a rules object, moves are checked by the local Beats and
 * GetTypeCard together with the ConfigCardGameManager helpers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tofu.god.model;

public class TienLenBaseScreen : MonoBehaviour
{
	private static TienLenBaseScreen instance;

	public static TienLenBaseScreen Instance {
		get {
			return instance;
		}
	}

	/// <summary>
	/// It is static, so other code can read it without the instance. Awake takes it from
	/// Config.currentTable, and ShowReconnect replaces it.
	/// </summary>
	public static Table table;
	public GameObject actionButtonEffect;
	public GameObject passButtonEffect;
	/// <summary>
	/// Combination type of the last cast. ShowAction sets it, ClearTable resets it to -2, and
	/// FindCardsToCast switches on it.
	/// </summary>
	public int typeAction;
	public List<CardGame> listCardGameInMyHand = new List<CardGame> ();
	public List<CardGame> listLastCardGameOnTable = new List<CardGame> ();

	// nut start, panel danh / bo luot, panel bao Sam
	public GameObject startButton;
	public GameObject main;
	public GameObject xamPanel;
	public MatchPlayerGame[] listPlayer;
	public CardGame cardPrefab;
	public Transform myHandTransform;
	public Transform tableTransform;
	public tk2dTextMesh infoTableLabel;
	// dem nguoc luot, dat canh player dang den luot
	public tk2dTextMesh secondLabel;
	public GameObject quickPaymentButton;

	// luat cua TLMN / dem la; mien Bac va Xam lay luat tu ConfigCardGameManager
	private ScreenBase rules;
	// cac la tren tay theo thu tu vi tri
	private List<CardGame> handCards = new List<CardGame> ();
	/// <summary>
	/// Set by ShowAction and reset to 0 in TableStart. ShowTurn compares the next turn's uid
	/// against it.
	/// </summary>
	private int lastCastId;
	// nguoi choi khong du tien (moi nap nhanh sau van)
	private List<int> notEnoughIds = new List<int> ();

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
		table = Config.currentTable;
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	void Start ()
	{
		// Can be null. Null selects the built-in checks in Sort, AutoChoice and Action, and
		// disables the turn hint in ShowTurn.
		rules = GetComponent (typeof(ScreenBase)) as ScreenBase;
		LockScene.Instance.SetTransparent ();
		LockScene.Instance.gameObject.SetActive (false);
		main.SetActive (false);
		xamPanel.SetActive (false);
		secondLabel.gameObject.SetActive (false);
		infoTableLabel.text = "Bàn " + table.info.id + " - Mức cược " + Config.ConvertAmountToShortText (table.info.minBet)
			+ (table.info.currentMoney == TableInfo.TYPE_CHIP ? "©" : "¶");
		SetPlayerPos ();
		ClientRequest.requestQuickShop ();
	}

	void SetPlayerPos ()
	{
		// Index of the own seat in table.players; it stays 0 when the user is not found.
		int me = 0;
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.id == Config.user.id)
				me = i;
		}
		int count = 0;
		for (int i = 0; i < listPlayer.Length; i++) {
			// Display seats are rotated so the own player sits in listPlayer[0]. With four server
			// seats and me at 2, display seats 0 to 3 show server seats 2, 3, 0 and 1. Display
			// seats beyond the server's count show as empty.
			MatchPlayer player = i < table.players.Length ? table.players [(i + me) % table.players.Length] : null;
			listPlayer [i].SetUserGame (player);
			listPlayer [i].homeIcon.SetActive (player != null && player.user.id == table.master.user.id);
			if (player != null)
				count++;
		}
		// Start is offered only to the master of a FREE table with two or more seated players.
		startButton.SetActive (table.state == Table.FREE && count >= 2 && table.master.user.id == Config.user.id);
	}

	MatchPlayerGame GetPlayer (int uid)
	{
		for (int i = 0; i < listPlayer.Length; i++) {
			if (listPlayer [i].user != null && listPlayer [i].user.id == uid)
				return listPlayer [i];
		}
		return null;
	}

	public void Joining (MatchPlayer other)
	{
		// A player already seated is matched by user id and replaced in place. Otherwise the first
		// empty seat is taken with a sound. If no seat is empty, the player is not added, but the
		// seats are still redrawn.
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.id == other.user.id) {
				table.players [i] = other;
				SetPlayerPos ();
				return;
			}
		}
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] == null) {
				SoundManager.Instance.vaoban ();
				table.players [i] = other;
				break;
			}
		}
		SetPlayerPos ();
	}

	void Quit ()
	{
		ClientRequest.TableQuit ();
	}

	public void ShowDKQuit (int quit)
	{
		Toat2.Instance.ShowToat (LanguageManager.GetText (quit == 1 ? "table03" : "table04"));
	}

	private GameObject chatBox, emotionList;
	void OnChatButtonClick ()
	{
		chatBox = LockScene.TogglePopup (chatBox, "chatBox", transform);
	}

	void OnEmetionButtonClick ()
	{
		emotionList = LockScene.TogglePopup (emotionList, "listEmotion", transform);
	}

	public void setChat (string text, int uid)
	{
		MatchPlayerGame seat = GetPlayer (uid);
		if (seat != null)
			seat.startChat (text);
	}

	public void setEmotionIcon (int typeEmo, int uid)
	{
		MatchPlayerGame seat = GetPlayer (uid);
		if (seat != null)
			seat.startEmotion (typeEmo);
	}

	public void ShowQuit (int uid)
	{
		// When the user quits, the scene is left. For other players, the seat is reset and every
		// entry with that uid is removed from table.players.
		if (uid == Config.user.id) {
			LockScene.Instance.LoadLevel ("ManageTableScreen");
			return;
		}
		MatchPlayerGame seat = GetPlayer (uid);
		if (seat != null)
			seat.Reset ();
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.id == uid)
				table.players [i] = null;
		}
		SoundManager.Instance.roiban ();
		SetPlayerPos ();
	}

	public void SetMaster (int uid)
	{
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.id == uid)
				table.master = table.players [i];
		}
		SetPlayerPos ();
	}

	void StartTable ()
	{
		startButton.SetActive (false);
		ClientRequest.MatchStart (table.info.tid);
	}

	public void TableStart (int firstUid, Card[] listCard)
	{
		// This stops CountDown and any pending WaitForNextMatch or ShowBalance, so the last
		// round's delayed cleanup cannot clear the new deal.
		StopAllCoroutines ();
		SoundManager.Instance.vanmoi ();
		ClearHand ();
		ClearTable ();
		table.state = Table.PLAYING;
		table.baoXamID = 0;
		lastCastId = 0;
		startButton.SetActive (false);
		for (int i = 0; i < listPlayer.Length; i++) {
			if (listPlayer [i].user != null) {
				listPlayer [i].player.rank = 0;
				listPlayer [i].DisableEnding ();
				listPlayer [i].boluotEffect.SetActive (false);
				listPlayer [i].xamEffect.SetActive (false);
				// Seat 0 is the own seat after rotation. Every other occupied seat shows a
				// remaining count equal to the own deal size.
				if (i > 0)
					listPlayer [i].SetRemainingCards (listCard.Length);
			}
		}
		for (int i = 0; i < listCard.Length; i++) {
			CardGame card = Instantiate (cardPrefab) as CardGame;
			card.transform.parent = myHandTransform;
			card.SetCardGame_NAM_NGUA (listCard [i]);
			// Cards are spaced 56 units apart starting at x -270 and y -316. z drops by 1 per card
			// to keep a fixed stacking order.
			card.transform.localPosition = new Vector3 (-270 + i * 56, -316, 500 - i);
			handCards.Add (card);
		}
		listCardGameInMyHand = new List<CardGame> (handCards);
		SoundManager.Instance.chiaBai ();
		// The declare panel appears only on xam tables.
		xamPanel.SetActive (Config.currentTable.info.tid.domain.Equals ("xam"));
	}

	void ClearHand ()
	{
		foreach (CardGame card in handCards)
			Destroy (card.gameObject);
		handCards.Clear ();
		listCardGameInMyHand = new List<CardGame> ();
	}

	void ClearTable ()
	{
		foreach (Transform child in tableTransform)
			Destroy (child.gameObject);
		listLastCardGameOnTable = new List<CardGame> ();
		// -2 marks an empty table, the same value GetTypeCard returns for a set it does not
		// recognise.
		typeAction = -2;
	}

	public void ShowTurn (int uid)
	{
		// ca ban bo luot: nguoi danh cuoi cung mo vong moi
		if (uid == lastCastId) {
			ClearTable ();
			for (int i = 0; i < listPlayer.Length; i++)
				listPlayer [i].boluotEffect.SetActive (false);
		}
		// The action panel shows only on the user's turn. When there are cards to beat and a rules
		// object exists, the hint highlights cast if the rules find a playable set, and pass
		// otherwise.
		main.SetActive (uid == Config.user.id);
		if (uid == Config.user.id && rules != null && listLastCardGameOnTable.Count > 0) {
			listCardGameInMyHand = new List<CardGame> (handCards);
			bool canCast = rules.HasCardsToCast (listLastCardGameOnTable);
			actionButtonEffect.SetActive (canCast);
			passButtonEffect.SetActive (!canCast);
		}
		MatchPlayerGame player = GetPlayer (uid);
		if (player != null) {
			// The countdown label moves under the seat whose turn it is and restarts from 20.
			// StopCoroutine by name matches the name-started coroutine.
			secondLabel.transform.parent = player.transform;
			StopCoroutine ("CountDown");
			StartCoroutine ("CountDown");
		}
	}

	IEnumerator CountDown ()
	{
		float time = Time.time;
		secondLabel.gameObject.SetActive (true);
		// Counts down from 20; for example, 7.4 seconds elapsed shows 13. It hides after 20
		// seconds no matter what the server says.
		while (Time.time < time + 20) {
			secondLabel.text = (20 - (int)(Time.time - time)) + string.Empty;
			yield return null;
		}
		secondLabel.gameObject.SetActive (false);
	}

	void Sort ()
	{
		listCardGameInMyHand = new List<CardGame> (handCards);
		if (rules != null) {
			rules.sortByCombo ();
		} else {
			// tlmb orders by suit first and then rank; the other domains order by rank and then
			// suit.
			bool tlmb = Config.currentTable.info.tid.domain.Equals ("tlmb");
			listCardGameInMyHand.Sort (delegate(CardGame c1, CardGame c2) {
				if (tlmb && c1.card.suit != c2.card.suit)
					return c1.card.suit - c2.card.suit;
				if (c1.card.rank == c2.card.rank)
					return c1.card.suit - c2.card.suit;
				// (rank + 12) % 13 makes rank 0 the highest: 0 maps to 12, 1 maps to 0, and 12
				// maps to 11.
				return (c1.card.rank + 12) % 13 - (c2.card.rank + 12) % 13;
			});
		}
		// xep lai: la thu i cua tay bai nam o vi tri thu i
		List<Card> cards = listCardGameInMyHand.ConvertAll (c => c.card);
		// Only the card faces move. Each CardGame keeps its x position and drops back to y -316,
		// so any raised selection is cleared.
		for (int i = 0; i < handCards.Count; i++) {
			handCards [i].SetCardGame_NAM_NGUA (cards [i]);
			handCards [i].state = CardGame.IN_HAND;
			Vector3 pos = handCards [i].transform.localPosition;
			handCards [i].transform.localPosition = new Vector3 (pos.x, -316, pos.z);
		}
		listCardGameInMyHand = new List<CardGame> (handCards);
	}

	public void AutoChoice (CardGame chosenCard)
	{
		if (rules != null) {
			rules.AutoChoice (chosenCard);
			return;
		}
		actionButtonEffect.SetActive (true);
		passButtonEffect.SetActive (false);
		// Past this check the helper acts only when exactly one card is chosen and there are cards
		// to beat. It then raises every card found to y -272 and marks it chosen.
		List<CardGame> chosen = handCards.FindAll (c => c.state == CardGame.IN_CHOICE);
		if (chosen.Count != 1 || listLastCardGameOnTable.Count == 0)
			return;
		List<CardGame> found = FindCardsToCast (chosenCard);
		if (found != null) {
			foreach (CardGame card in found) {
				card.InChoice ();
				Vector3 pos = card.transform.localPosition;
				card.transform.localPosition = new Vector3 (pos.x, -272, pos.z);
			}
		}
	}

	// mien Bac: cung chat; Xam: chi so rank
	List<CardGame> FindCardsToCast (CardGame chosenCard)
	{
		bool xam = Config.currentTable.info.tid.domain.Equals ("xam");
		List<CardGame> hand = new List<CardGame> (handCards);
		// The last table card counts as the highest of the cast.
		CardGame highest = listLastCardGameOnTable [listLastCardGameOnTable.Count - 1];
		switch (typeAction) {
		case TienLenMienNamScreen.RAC:
		case TienLenMienNamScreen.HEO:
			// For singles, tlmb passes true so Beats enforces same-suit; xam passes false and
			// compares rank only.
			return Beats (chosenCard, highest, !xam) ? new List<CardGame> { chosenCard } : null;
		case TienLenMienNamScreen.DOI:
		case TienLenMienNamScreen.DOIHEO:
			return xam ? ConfigCardGameManager.findDupLonHonXam (hand, 2, chosenCard, highest, false)
				: ConfigCardGameManager.findDupLonHonTLMB (hand, 2, chosenCard, listLastCardGameOnTable, false);
		case TienLenMienNamScreen.SAMCO:
			return xam ? ConfigCardGameManager.findDupLonHonXam (hand, 3, chosenCard, highest, false)
				: ConfigCardGameManager.findDupLonHonTLMB (hand, 3, chosenCard, listLastCardGameOnTable, false);
		case TienLenMienNamScreen.SANH:
			return xam ? ConfigCardGameManager.findSanhXam (hand, chosenCard, listLastCardGameOnTable, false)
				: ConfigCardGameManager.findSanhTLMB (hand, chosenCard, listLastCardGameOnTable, false);
		case TienLenMienNamScreen.TUQUY:
			return xam ? ConfigCardGameManager.findDupLonHonXam (hand, 4, chosenCard, highest, false)
				: ConfigCardGameManager.findDupLonHonTLMB (hand, 4, chosenCard, listLastCardGameOnTable, false);
		}
		return null;
	}

	static bool Beats (CardGame mine, CardGame other, bool sameSuit)
	{
		// With sameSuit, a card of another suit loses unless its rank is 0.
		if (sameSuit && mine.card.suit != other.card.suit && mine.card.rank != 0)
			return false;
		// Ranks are mapped as in Sort. Equal ranks win only by a higher suit when suits matter.
		// For example, rank 0 against rank 12 compares 12 with 11, so rank 0 wins.
		int r1 = (mine.card.rank + 12) % 13, r2 = (other.card.rank + 12) % 13;
		return r1 > r2 || (r1 == r2 && sameSuit && mine.card.suit > other.card.suit);
	}

	public void CheckEffect ()
	{
		bool chosen = handCards.Exists (c => c.state == CardGame.IN_CHOICE);
		actionButtonEffect.SetActive (chosen);
		passButtonEffect.SetActive (!chosen);
	}

	void Action ()
	{
		// With a rules object, the rules judge the selection. Otherwise, an empty table accepts a
		// single card or any set GetTypeCard recognises. A follow must be exactly the set
		// FindCardsToCast builds from the first chosen card: same size, every card contained.
		List<CardGame> chosen = handCards.FindAll (c => c.state == CardGame.IN_CHOICE);
		bool ok;
		if (rules != null) {
			listCardGameInMyHand = new List<CardGame> (handCards);
			ok = rules.CheckCard ();
		} else if (chosen.Count == 0) {
			ok = false;
		} else if (listLastCardGameOnTable.Count == 0) {
			ok = chosen.Count == 1 || GetTypeCard (chosen) >= 0;
		} else {
			List<CardGame> found = FindCardsToCast (chosen [0]);
			ok = found != null && found.Count == chosen.Count && found.TrueForAll (c => chosen.Contains (c));
		}
		if (!ok) {
			Toat2.Instance.ShowToat ("Bài đánh không hợp lệ");
			return;
		}
		main.SetActive (false);
		xamPanel.SetActive (false);
		// Cards leave the hand only when ShowAction for the own uid arrives.
		ClientRequest.MatchCast (chosen.ConvertAll (c => c.card).ToArray ());
	}

	// mien Bac / Xam: bo dong so (doi, sam, tu quy) hoac sanh
	int GetTypeCard (List<CardGame> cards)
	{
		List<CardGame> list = new List<CardGame> (cards);
		// If one hist bucket holds every card, all share one rank: 2 gives DOI, 3 gives SAMCO, and
		// any other count gives TUQUY.
		int[] hist = ConfigCardGameManager.hist (list);
		for (int i = 0; i < hist.Length; i++) {
			if (hist [i] == list.Count)
				return list.Count == 2 ? TienLenMienNamScreen.DOI : list.Count == 3 ? TienLenMienNamScreen.SAMCO : TienLenMienNamScreen.TUQUY;
		}
		List<CardGame> sanh = Config.currentTable.info.tid.domain.Equals ("xam") ? ConfigCardGameManager.findSanhXam (list, null, null, false)
			: ConfigCardGameManager.findSanhTLMB (list, null, null, false);
		// Otherwise the whole set must be a straight by the domain's helper, or -2 is returned.
		return sanh != null && sanh.Count == list.Count ? TienLenMienNamScreen.SANH : -2;
	}

	void Pass ()
	{
		main.SetActive (false);
		ClientRequest.MatchSkip ();
	}

	void BaoXam ()
	{
		xamPanel.SetActive (false);
		ClientRequest.MatchXam ();
	}

	void HuyXam ()
	{
		xamPanel.SetActive (false);
		ClientRequest.CancelXam ();
	}

	public void ShowAction (int uid, List<Card> listCard, int typeCast)
	{
		// The new cast replaces the table, and its type and caster become what must be beaten
		// next.
		ClearTable ();
		typeAction = typeCast;
		lastCastId = uid;
		xamPanel.SetActive (false);
		ConfigCardGameManager.hist (listCard);
		for (int i = 0; i < listCard.Count; i++) {
			CardGame card = Instantiate (cardPrefab) as CardGame;
			card.transform.parent = tableTransform;
			card.SetCardGame_NAM_NGUA (listCard [i]);
			card.state = CardGame.IN_TABLE;
			card.transform.localPosition = new Vector3 (-100 + i * 50, 0, 300 - i);
			listLastCardGameOnTable.Add (card);
		}
		if (uid == Config.user.id) {
			main.SetActive (false);
			foreach (Card c in listCard) {
				// Own cards are matched by rank and suit and destroyed. Other seats lose the cast
				// count from their remaining cards instead.
				CardGame mine = handCards.Find (h => h.card.rank == c.rank && h.card.suit == c.suit);
				if (mine != null) {
					handCards.Remove (mine);
					Destroy (mine.gameObject);
				}
			}
			listCardGameInMyHand = new List<CardGame> (handCards);
		} else {
			MatchPlayerGame player = GetPlayer (uid);
			if (player != null)
				player.SetRemainingCards (player.remainingCards - listCard.Count);
		}
		if (listCard.Count == 1)
			SoundManager.Instance.danh1Cay ();
		else
			SoundManager.Instance.danhNhieuCay ();
	}

	public void ShowPass (int uid)
	{
		MatchPlayerGame player = GetPlayer (uid);
		if (player != null)
			player.boluotEffect.SetActive (true);
		if (uid == Config.user.id)
			main.SetActive (false);
	}

	public void ShowBaoXam (int uid)
	{
		table.baoXamID = uid;
		xamPanel.SetActive (false);
		MatchPlayerGame player = GetPlayer (uid);
		if (player != null) {
			player.xamEffect.SetActive (true);
			Toat2.Instance.ShowToat (player.user.name + " báo Sâm");
		}
	}

	public void ShowMatchXam (int uid)
	{
		if (uid == Config.user.id)
			xamPanel.SetActive (false);
	}

	// toi trang (typeWin: loai bai, 1 tu quy heo): van ket thuc ngay, ket qua den sau
	public void ShowMatchWin (int typeMatch, int typeWin)
	{
		StopCoroutine ("CountDown");
		secondLabel.gameObject.SetActive (false);
		main.SetActive (false);
		xamPanel.SetActive (false);
		Toat2.Instance.ShowToat (LanguageManager.GetText ("toitrang" + typeWin));
	}

	// chat: nguoi chat an tien cua nguoi bi chat
	public void ShowMatchSteal (int amount, int toId, int payId)
	{
		// The amount is added on the receiver's seat and subtracted on the payer's, and each
		// seat's gold display is then cleared.
		MatchPlayerGame to = GetPlayer (toId), pay = GetPlayer (payId);
		if (to != null) {
			to.setGold (amount);
			to.DisableGold (0f);
		}
		if (pay != null) {
			pay.setGold (-amount);
			pay.DisableGold (0f);
		}
	}

	public void TableEnd (TienLenPlayerResult[] listResult, List<Hand> listHand)
	{
		StopCoroutine ("CountDown");
		secondLabel.gameObject.SetActive (false);
		main.SetActive (false);
		xamPanel.SetActive (false);
		// The table is FREE at once, but cleanup waits 4 seconds in WaitForNextMatch so the
		// results stay visible.
		table.state = Table.FREE;
		foreach (TienLenPlayerResult result in listResult) {
			MatchPlayerGame player = GetPlayer (result.userId);
			if (player != null)
				player.SetMatchEnd (result.rank, result.totalGold, result.type);
		}
		StartCoroutine (WaitForNextMatch ());
	}

	IEnumerator WaitForNextMatch ()
	{
		yield return new WaitForSeconds (4f);
		ClearHand ();
		ClearTable ();
		for (int i = 0; i < listPlayer.Length; i++) {
			if (listPlayer [i].user != null)
				listPlayer [i].DisableEnding ();
		}
		SetPlayerPos ();
		// Hands the ids gathered by showQuickShop to QuickPaymentPopUp.
		QuickPaymentPopUp.OfferAfterMatch (notEnoughIds, quickPaymentButton, transform);
	}

	public void ShowReconnect (Table _table, List<Card> listCard, int currentTurnPlayerID)
	{
		table = _table;
		SetPlayerPos ();
		if (table.state == Table.PLAYING) {
			// A game in progress is rebuilt by dealing the given cards as a fresh hand, which
			// clears table cards and resets baoXamID, and then showing the current turn.
			TableStart (0, listCard.ToArray ());
			ShowTurn (currentTurnPlayerID);
		}
	}

	public void ShowBalancePlayer (Balance userBalance)
	{
		// Gem balance on TYPE_MEGA tables, gold otherwise. It is applied after a 1.5-second delay
		// and animated over 0.5 seconds.
		StartCoroutine (ShowBalance (userBalance.userId, table.info.currentMoney == TableInfo.TYPE_MEGA ? userBalance.gem : userBalance.gold));
	}

	// so du cua ghe, sau khi tien bay xong
	IEnumerator ShowBalance (int uid, long balance)
	{
		yield return new WaitForSeconds (1.5f);
		MatchPlayerGame player = GetPlayer (uid);
		if (player != null)
			player.setBalanceWithEffect (balance, 0.5f);
	}

	public void SetQuickPayment (List<ShopItem> listItem)
	{
		// Hidden when the lock list contains 212 or the item list is empty.
		quickPaymentButton.SetActive (!ConfigKeyInfo.getIOSLockVersion ().Contains (212) && listItem.Count > 0);
	}

	void RequestQuickShop ()
	{
		QuickPaymentPopUp.Open (transform);
	}

	public void showQuickShop (int id)
	{
		notEnoughIds.Add (id);
	}
}
