/*
 * Table screen for the binh card game. It seats players relative to the local user, deals the
 * user's cards into fixed places, lets cards be dragged to swap places, and sends the three chi
 * when arranging ends. The static table, taken from Config.currentTable in Awake, is the shared
 * state that every seat change works on, and SetPlayerPos redraws all seats from it. CheckHand
 * runs after each deal and swap to regroup cards by place and show the hand state on the local
 * seat. After a result, a five-second wait brings back the start button and the quick-payment
 * offer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tofu.god.model;

public class MauBinhScreen : MonoBehaviour
{
	private static MauBinhScreen instance;

	public static MauBinhScreen Instance {
		get {
			return instance;
		}
	}

	public static int reconnectType;
	public static Table table;
	/// <summary>
	/// canMove is true from a deal until the arrangement is sent or a result arrives. It also gates
	/// the countdown text and TouchXepXong.
	/// </summary>
	public bool canMove;

	public MatchPlayerGame[] listPlayer;
	public CardGame cardPrefab;
	public Transform listCardTransform;
	public tk2dTextMesh infoTableLabel;
	public GameObject startButton;
	public GameObject xepXongButton;
	public GameObject quickPaymentButton;
	// the seconds left to arrange
	public tk2dTextMesh secondLabel;
	private float timeLeft;
	// my 13 cards by place: 0-4 chi 1 (back), 5-9 chi 2 (middle), 10-12 chi 3 (front)
	public List<CardGame> listCardGame = new List<CardGame> ();
	public BinhHandGame binhHandGame = new BinhHandGame ();
	// players short of money, offered a quick top-up after the match
	private List<int> notEnoughIds = new List<int> ();

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
		table = Config.currentTable;
		startButton.GetComponent<tk2dTextMesh> ().text = LanguageManager.GetText ("phom06");
		xepXongButton.GetComponent<tk2dTextMesh> ().text = LanguageManager.GetText ("binh01");
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	void Start ()
	{
		LockScene.Instance.SetTransparent ();
		LockScene.Instance.gameObject.SetActive (false);
		infoTableLabel.text = LanguageManager.GetText ("game08") + " " + table.info.id + " - " + Config.ConvertAmountToShortText (table.info.minBet);
		if (table.info.special1 == 1) {
			infoTableLabel.text += " - " + LanguageManager.GetText ("binh02");
		}
		xepXongButton.SetActive (false);
		SetPlayerPos ();
		ClientRequest.requestQuickShop ();
	}

	void Update ()
	{
		// timeLeft counts down only while positive. The label shows the whole seconds, for example
		// 7.6 shows "7", and goes blank once time runs out or canMove is false.
		if (timeLeft > 0) {
			timeLeft -= Time.deltaTime;
			secondLabel.text = timeLeft > 0 && canMove ? ((int)timeLeft).ToString () : string.Empty;
		}
	}

	void SetPlayerPos ()
	{
		// Finds the local user's table index (0 if not found) and rotates the seats so that index
		// is drawn at listPlayer[0]. With 4 table seats and me = 2, listPlayer[1] shows table seat
		// 3 and listPlayer[2] shows table seat 0.
		int me = 0;
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.tid.id == Config.user.tid.id) {
				me = i;
			}
		}
		int count = 0;
		for (int i = 0; i < listPlayer.Length; i++) {
			// UI seats beyond table.players.Length are given null and so cleared.
			MatchPlayer p = i < table.players.Length ? table.players [(i + me) % table.players.Length] : null;
			listPlayer [i].SetUserGame (p);
			if (p != null) {
				count++;
				listPlayer [i].homeIcon.SetActive (table.master != null && table.master.user.tid.id == p.user.tid.id);
			}
		}
		// Start shows only for the master, with the table FREE and at least two players seated.
		startButton.SetActive (table.state == Table.FREE && count >= 2 && table.master != null && table.master.user.tid.id == Config.user.tid.id);
	}

	MatchPlayerGame SeatOf (int uid)
	{
		// Returns the UI seat showing the user whose tid.id is uid, or null when that user is not
		// seated.
		for (int i = 0; i < listPlayer.Length; i++) {
			if (listPlayer [i].user != null && listPlayer [i].user.tid.id == uid) {
				return listPlayer [i];
			}
		}
		return null;
	}

	Vector3 SlotPos (int slot)
	{
		// Places 0-4 form the row at y -300 and places 5-9 the row at -200, both starting at x
		// -160. Places 10-12 form a three-card row at -100 starting at x -80. Place 7 gives (0,
		// -200, 0).
		if (slot < 5) {
			return new Vector3 (-160 + slot * 80, -300, 0);
		}
		if (slot < 10) {
			return new Vector3 (-160 + (slot - 5) * 80, -200, 0);
		}
		return new Vector3 (-80 + (slot - 10) * 80, -100, 0);
	}

	CardGame MakeCard (Card card, Transform parent)
	{
		CardGame c = Instantiate (cardPrefab) as CardGame;
		c.gameObject.name = Card.RANK_SYMBOLS [card.rank] + Card.SUIT_SYMBOLS_1 [card.suit];
		c.transform.parent = parent;
		c.card = card;
		c.SetCardGame_NAM_NGUA (card);
		return c;
	}

	// Rebuilds the three chi from the places and shows the state of the hand: special, binh lủng or arranging.
	void CheckHand ()
	{
		// Clears the chi, then snaps each card to its place and records that place as its current
		// position, which Nearest measures against.
		binhHandGame.clear ();
		for (int i = 0; i < listCardGame.Count; i++) {
			listCardGame [i].transform.position = SlotPos (i);
			listCardGame [i].setCurrentPos (SlotPos (i));
			listCardGame [i].inSwap.gameObject.SetActive (false);
			binhHandGame.chi [i < 5 ? 0 : (i < 10 ? 1 : 2)].Add (listCardGame [i]);
		}
		int special = ConfigCardGameManager.checkMB (binhHandGame.chi [0], binhHandGame.chi [1], binhHandGame.chi [2]);
		// Binh lủng takes precedence over a special hand. checkMB results 1-7 map to states: 1 is
		// RONG_CUON and 2-7 count up from SANH_RONG, so 5 gives SANH_RONG + 3. Any other result
		// shows DANG_XEP.
		if (ConfigCardGameManager.checkBinhLung (binhHandGame.chi [0], binhHandGame.chi [1], binhHandGame.chi [2], table.info.special1 == 1)) {
			listPlayer [0].setState (MatchPlayerGame.BINH_LUNG);
		} else if (special >= 1 && special <= 7) {
			listPlayer [0].setState (special == 1 ? MatchPlayerGame.RONG_CUON : MatchPlayerGame.SANH_RONG + special - 2);
		} else {
			listPlayer [0].setState (MatchPlayerGame.DANG_XEP);
		}
	}

	public void StartTable ()
	{
		startButton.SetActive (false);
		ClientRequest.MatchStart (table.info.tid);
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
		MatchPlayerGame seat = SeatOf (uid);
		if (seat != null)
			seat.startChat (text);
	}

	public void setEmotionIcon (int typeEmo, int uid)
	{
		MatchPlayerGame seat = SeatOf (uid);
		if (seat != null)
			seat.startEmotion (typeEmo);
	}

	public void TableStart (int firstUid, Card[] listCard, int[] listHono)
	{
		// Stops a pending WaitForNextMatch so the start button and offer do not come back
		// mid-match. It also destroys every CardGame under this screen before the new deal.
		StopAllCoroutines ();
		table.state = Table.PLAYING;
		startButton.SetActive (false);
		foreach (CardGame c in GetComponentsInChildren<CardGame> ()) {
			Destroy (c.gameObject);
		}
		listCardGame.Clear ();
		for (int i = 0; i < listPlayer.Length; i++) {
			listPlayer [i].turnOffGoldBinh ();
			if (listPlayer [i].user != null) {
				listPlayer [i].setState (MatchPlayerGame.DANG_XEP);
			}
		}
		SoundManager.Instance.chiaBai ();
		foreach (Card card in listCard) {
			listCardGame.Add (MakeCard (card, listCardTransform));
		}
		CheckHand ();
		// ShowReconnect passes null here. Only a deal that carries listHono overrides the state
		// CheckHand just set.
		if (listHono != null && listHono.Length > 0) {
			listPlayer [0].setState (MatchPlayerGame.SANH_RONG + BinhHand.SANH_RONG - listHono [0]);
		}
		canMove = true;
		xepXongButton.SetActive (true);
	}

	public void ShowReconnect (Table _table, List<Card> listCard, int currentSecond, int[] playerIds, int[] statePlayer)
	{
		table = _table;
		SetPlayerPos ();
		if (table.state == Table.PLAYING) {
			TableStart (0, listCard.ToArray (), null);
			// statePlayer[i] is read as the state of playerIds[i], so it must be at least as long
			// as playerIds. canMove turns false once the local user's id is found among the
			// finished players.
			for (int i = 0; i < playerIds.Length; i++) {
				if (statePlayer [i] == MatchPlayerGame.XEP_XONG) {
					ReceiveMatchCast (playerIds [i]);
					canMove &= playerIds [i] != Config.user.id;
				}
			}
			xepXongButton.SetActive (canMove);
			// The countdown resumes from the server's currentSecond only on a playing table. A
			// non-playing table is only reseated.
			timeLeft = currentSecond;
		}
	}

	CardGame Nearest (CardGame cardGame)
	{
		// Returns the other card whose recorded place lies nearest to where the dragged card is
		// now, and only within 60 units; otherwise null. A card 40 units from one place and 50
		// from another goes to the first.
		CardGame nearest = null;
		float best = 60;
		foreach (CardGame c in listCardGame) {
			float dx = c.currentPos.x - cardGame.transform.position.x, dy = c.currentPos.y - cardGame.transform.position.y;
			float d = Mathf.Sqrt (dx * dx + dy * dy);
			if (c != cardGame && d < best) {
				best = d;
				nearest = c;
			}
		}
		return nearest;
	}

	public void findObjectToWantSwap (CardGame cardGame)
	{
		CardGame nearest = Nearest (cardGame);
		foreach (CardGame c in listCardGame) {
			// Highlights only the swap target. All other cards are cleared, and none lights when
			// Nearest returns null.
			c.inSwap.gameObject.SetActive (c == nearest);
		}
	}

	public void findObjectToSwap (CardGame cardGame)
	{
		CardGame nearest = Nearest (cardGame);
		if (nearest != null) {
			// Swaps the two cards in the list. CheckHand then snaps both to their new places and
			// regroups the chi. It runs even without a target, which puts the dragged card back on
			// its place.
			int a = listCardGame.IndexOf (cardGame);
			int b = listCardGame.IndexOf (nearest);
			listCardGame [a] = nearest;
			listCardGame [b] = cardGame;
		}
		CheckHand ();
	}

	BinhChi MakeChi (int index)
	{
		BinhChi chi = new BinhChi ();
		chi.userID = Config.user.id;
		chi.cards = ConfigCardGameManager.getListCardFromCardGame (binhHandGame.chi [index]);
		chi.type = ConfigCardGameManager.checkBo (chi.cards);
		// The leader is the first card of the chi, so each chi must hold at least one card.
		chi.leader = chi.cards [0];
		return chi;
	}

	void TouchXepXong ()
	{
		if (!canMove) {
			return;
		}
		// canMove turns false before sending, so a second tap sends nothing.
		canMove = false;
		xepXongButton.SetActive (false);
		// A binh lủng hand is sent with type BinhHand.BINH_LUNG; otherwise the checkMB result is
		// sent as the type.
		int type = ConfigCardGameManager.checkBinhLung (binhHandGame.chi [0], binhHandGame.chi [1], binhHandGame.chi [2], table.info.special1 == 1)
			? BinhHand.BINH_LUNG : ConfigCardGameManager.checkMB (binhHandGame.chi [0], binhHandGame.chi [1], binhHandGame.chi [2]);
		ClientRequest.BinhMatchCast (MakeChi (0), MakeChi (1), MakeChi (2), type);
	}

	public void ReceiveMatchCast (int uid)
	{
		if (SeatOf (uid) != null) {
			SeatOf (uid).setState (MatchPlayerGame.XEP_XONG);
		}
	}

	public void GetMatchResult (BinhResult result)
	{
		canMove = false;
		xepXongButton.SetActive (false);
		// Results for users without a seat are skipped. Each seated result shows binh lủng,
		// SAP_BA_CHI when isSap is 1, a special state for a positive type, or no state.
		foreach (BinhPlayerResultInfo info in result.playerResults) {
			MatchPlayerGame seat = SeatOf (info.userId);
			if (seat == null) {
				continue;
			}
			if (info.type == BinhHand.BINH_LUNG) {
				seat.setState (MatchPlayerGame.BINH_LUNG);
			} else if (info.isSap == 1) {
				seat.setState (MatchPlayerGame.SAP_BA_CHI);
			} else if (info.type > 0) {
				seat.setState (MatchPlayerGame.SANH_RONG + BinhHand.SANH_RONG - info.type);
			} else {
				seat.turnOffState ();
			}
			seat.setGoldBinh (info.total, 0f, (int)info.total);
			// The hands of other seats are created under their seat. The local seat's cards are
			// already on the table.
			if (seat != listPlayer [0] && info.hand != null) {
				foreach (BinhChi chi in info.hand.chi) {
					foreach (Card card in chi.cards) {
						MakeCard (card, seat.transform);
					}
				}
			}
		}
		// The table returns to FREE at once. The start button comes back only after the
		// five-second wait.
		table.state = Table.FREE;
		StartCoroutine (WaitForNextMatch (5f));
	}

	IEnumerator WaitForNextMatch (float time)
	{
		yield return new WaitForSeconds (time);
		startButton.SetActive (table.master != null && table.master.user.tid.id == Config.user.tid.id);
		// notEnoughIds, filled by showQuickShop, is handed to the quick-payment offer once the
		// wait ends.
		QuickPaymentPopUp.OfferAfterMatch (notEnoughIds, quickPaymentButton, transform);
	}

	public void Joining (MatchPlayer player)
	{
		// A player who is already seated is replaced in place. A new player takes the first empty
		// seat with the join sound. If no seat is empty, nothing changes.
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.tid.id == player.user.tid.id) {
				table.players [i] = player;
				SetPlayerPos ();
				return;
			}
		}
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] == null) {
				table.players [i] = player;
				SoundManager.Instance.vaoban ();
				SetPlayerPos ();
				return;
			}
		}
	}

	public void ShowQuit (int fromId)
	{
		// When the local user is the one leaving, the screen switches to ManageTableScreen and no
		// seats are touched.
		if (fromId == Config.user.tid.id) {
			LockScene.Instance.LoadLevel ("ManageTableScreen");
			return;
		}
		MatchPlayerGame seat = SeatOf (fromId);
		if (seat != null) {
			seat.Reset ();
		}
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.tid.id == fromId) {
				table.players [i] = null;
			}
		}
		SoundManager.Instance.roiban ();
		SetPlayerPos ();
	}

	public void SetMaster (int uid)
	{
		// A uid that is not at the table leaves the master unchanged; seats are redrawn either
		// way.
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.tid.id == uid) {
				table.master = table.players [i];
			}
		}
		SetPlayerPos ();
	}

	public void ShowBalancePlayer (Balance userBalance)
	{
		MatchPlayerGame seat = SeatOf (userBalance.userId);
		if (seat != null) {
			// The seat shows gem or gold depending on the table's money type.
			seat.SetBalance (table.info.currentMoney == TableInfo.TYPE_MEGA ? userBalance.gem : userBalance.gold);
		}
	}

	public void ShowBalancePlayer (int balance)
	{
		if (listPlayer [0].player != null) {
			listPlayer [0].setBalanceWithEffect (balance, 0.5f);
		}
	}

	public void SetQuickPayment (List<ShopItem> listItem)
	{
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
