/*
 * Runs the client side of a phỏm card table. It seats players so the local user is shown in seat
 * 0, and it turns server events into card objects that move between each seat's hand, discard row,
 * eaten-card list and laid phỏm rows. Network events are queued onto the main thread before they
 * touch scene objects, and each ends with Layout to redo positions. SetButtons shows the buttons
 * from whose turn it is and the daBoc and daHa flags; most touch handlers only send a request, and
 * the view changes when the server's event comes back. After TableEnd, a 5-second wait re-shows
 * Start and may offer a quick top-up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tofu.god.model;

public class TaLaScreen : MonoBehaviour
{
	private static TaLaScreen instance;

	public static TaLaScreen Instance {
		get {
			return instance;
		}
	}

	public static Table table;
	public bool isShowMatchStealFinish;
	public bool showMS;

	public MatchPlayerGame[] listPlayer;
	public CardGame cardPrefab;
	public Transform listCardTransform;
	public tk2dTextMesh infoTableLabel;
	public tk2dTextMesh turnLabel;
	public GameObject startButton;
	public GameObject bocButton;
	public GameObject anButton;
	public GameObject danhButton;
	public GameObject haButton;
	public GameObject guiButton;
	public tk2dTextMesh cuocLonLabel;
	public GameObject quickPaymentButton;
	// my hand (listPlayer [0].listCardGameInMyHand)
	public List<CardGame> myCards;
	// the last card cast on the table, the one that can be eaten
	private CardGame lastCast;
	private int turnId;
	private bool daBoc;
	private bool daHa;
	// players short of money, offered a quick top-up after the match
	private List<int> notEnoughIds = new List<int> ();

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
		table = Config.currentTable;
		// myCards is the same list object as seat 0's hand, so any add, remove or clear through
		// either name changes both.
		myCards = listPlayer [0].listCardGameInMyHand;
		SetLabel (bocButton, "phom01");
		SetLabel (anButton, "phom02");
		SetLabel (danhButton, "phom03");
		SetLabel (haButton, "phom04");
		SetLabel (guiButton, "phom05");
		SetLabel (startButton, "phom06");
		cuocLonLabel.text = LanguageManager.GetText ("phom07");
	}

	void SetLabel (GameObject button, string key)
	{
		button.GetComponent<tk2dTextMesh> ().text = LanguageManager.GetText (key);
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
		infoTableLabel.text = LanguageManager.GetText ("game07") + " " + table.info.id + " - " + Config.ConvertAmountToShortText (table.info.minBet);
		cuocLonLabel.gameObject.SetActive (false);
		SetButtons (false, false);
		SetPlayerPos ();
		ClientRequest.requestQuickShop ();
	}

	void SetButtons (bool boc, bool danh)
	{
		bocButton.SetActive (boc);
		// The eat button needs the last discard to show its can-score marker, which ShowTurn sets
		// only when the local player may eat it.
		anButton.SetActive (boc && lastCast != null && lastCast.canScoreSprite.gameObject.activeSelf);
		danhButton.SetActive (danh);
		// Laying is offered before daHa is set, and only while getAllPhom finds something in the
		// hand. Sending needs laying done and at least one card that fits an opponent's phỏm.
		haButton.SetActive (danh && !daHa && ConfigCardGameManager.getAllPhom (myCards, listPlayer [0].listCardTakeScore) != null);
		guiButton.SetActive (danh && daHa && CardsToSend ().Count > 0);
	}

	void SetPlayerPos ()
	{
		// Rotates the server's seat list so the local player lands in seat 0: with 4 places and
		// the user at index 2, seats 0 to 3 show indexes 2, 3, 0 and 1. If the user is absent, me
		// stays 0 and there is no rotation; seats past the server's list stay empty.
		int me = 0;
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.tid.id == Config.user.tid.id) {
				me = i;
			}
		}
		int count = 0;
		for (int i = 0; i < listPlayer.Length; i++) {
			MatchPlayer p = i < table.players.Length ? table.players [(i + me) % table.players.Length] : null;
			listPlayer [i].SetUserGame (p);
			if (p != null) {
				count++;
				listPlayer [i].homeIcon.SetActive (table.master != null && table.master.user.tid.id == p.user.tid.id);
			}
		}
		// Start is shown only to the table master, on a free table, with at least two players
		// seated.
		startButton.SetActive (table.state == Table.FREE && count >= 2 && table.master != null && table.master.user.tid.id == Config.user.tid.id);
	}

	MatchPlayerGame SeatOf (int uid)
	{
		for (int i = 0; i < listPlayer.Length; i++) {
			if (listPlayer [i].user != null && listPlayer [i].user.tid.id == uid) {
				return listPlayer [i];
			}
		}
		return null;
	}

	CardGame MakeCard (Card card, Transform parent, bool faceUp)
	{
		CardGame c = Instantiate (cardPrefab) as CardGame;
		c.gameObject.name = Card.RANK_SYMBOLS [card.rank] + Card.SUIT_SYMBOLS_1 [card.suit];
		c.transform.parent = parent;
		c.card = card;
		// A new card never shows the can-score marker; only ShowTurn turns it on through
		// activeCanScore.
		c.canScoreSprite.gameObject.SetActive (false);
		if (faceUp) {
			c.SetCardGame_NAM_NGUA (card);
		} else {
			c.SetCardGame_NAM_XAP (card);
		}
		return c;
	}

	CardGame FindCard (List<CardGame> list, Card card)
	{
		return ConfigCardGameManager.findCard (list, card.rank, card.suit);
	}

	void Layout ()
	{
		// The sort key is rank*4+suit: rank 3 suit 2 gives 14 and sorts after rank 3 suit 0 at 12,
		// so equal ranks stay together, ordered by suit.
		myCards.Sort ((a, b) => (a.card.rank * 4 + a.card.suit) - (b.card.rank * 4 + b.card.suit));
		for (int i = 0; i < myCards.Count; i++) {
			// Cards sit 60 units apart from x=-300, and each steps one unit in z, so overlapping
			// cards keep a fixed stacking order.
			myCards [i].transform.localPosition = new Vector3 (-300 + i * 60, -275, -i);
			myCards [i].state = CardGame.IN_HAND;
		}
		for (int i = 0; i < listPlayer.Length; i++) {
			List<CardGame> cast = listPlayer [i].listCardGameCast;
			for (int j = 0; j < cast.Count; j++) {
				// Each seat's discards form a row 60 units lower than the previous seat's row.
				cast [j].transform.localPosition = new Vector3 (-120 + j * 40, 120 - i * 60, -j);
			}
			// Opponents' hands exist only as counts, so their labels are refreshed here.
			if (i > 0 && listPlayer [i].user != null) {
				listPlayer [i].SetRemainingCards (listPlayer [i].remainingCards);
			}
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

	public void ActiveCuocLon (int maxRate)
	{
		cuocLonLabel.gameObject.SetActive (maxRate > 0);
	}

	public void TableStart (int firstUid, Card[] listCard)
	{
		// Stops a pending WaitForNextMatch, so the last match's Start button and top-up offer
		// don't appear mid-game.
		StopAllCoroutines ();
		table.state = Table.PLAYING;
		startButton.SetActive (false);
		// Every card object under this screen is destroyed before the lists that held them are
		// cleared.
		foreach (CardGame c in GetComponentsInChildren<CardGame> ()) {
			Destroy (c.gameObject);
		}
		for (int i = 0; i < listPlayer.Length; i++) {
			// The seat's player is read before Reset and handed back after it, so who sits where
			// survives the reset.
			MatchPlayer p = listPlayer [i].player;
			listPlayer [i].Reset ();
			listPlayer [i].SetUserGame (p);
			listPlayer [i].listCardGameInMyHand.Clear ();
			listPlayer [i].listCardGameCast.Clear ();
			listPlayer [i].listCardTakeScore.Clear ();
			listPlayer [i].listPhom.Clear ();
		}
		for (int i = 0; i < listPlayer.Length; i++) {
			if (listPlayer [i].user != null) {
				// The first player starts with 10 cards and everyone else with 9.
				listPlayer [i].remainingCards = listPlayer [i].user.tid.id == firstUid ? 10 : 9;
			}
		}
		lastCast = null;
		daBoc = false;
		daHa = false;
		SoundManager.Instance.chiaBai ();
		foreach (Card card in listCard) {
			myCards.Add (MakeCard (card, listCardTransform, true));
		}
		Layout ();
	}

	// Back at the table after a reconnect: my hand, each seat's card count, discards, eaten cards and laid
	// phỏm, cược lớn, and the turn (the last discard is the one before the turn's seat).
	public void ShowReconnect (Table _table, List<Card> listCard, int currentTurnPlayerID)
	{
		table = _table;
		SetPlayerPos ();
		if (table.state == Table.PLAYING) {
			// The counts set by TableStart are overwritten just below with the server's numbers
			// for seats 1 onward; the local hand is dealt from listCard.
			TableStart (0, listCard.ToArray ());
			ActiveCuocLon (table.cuoclon);
			for (int i = 1; i < listPlayer.Length; i++) {
				if (listPlayer [i].player != null) {
					listPlayer [i].remainingCards = listPlayer [i].player.remainingCards;
				}
			}
			foreach (HandPhom hand in table.listCardCast) {
				MatchPlayerGame seat = SeatOf (hand.userID);
				foreach (Card card in hand.cards) {
					CardGame c = MakeCard (card, seat.transform, true);
					c.state = CardGame.IN_TABLE;
					seat.listCardGameCast.Add (c);
				}
			}
			foreach (HandPhom hand in table.listCardScore) {
				MatchPlayerGame seat = SeatOf (hand.userID);
				foreach (Card card in hand.cards) {
					// My eaten cards are already in the dealt hand, so they are found there. An
					// opponent's are created and hidden, kept only in the list.
					CardGame c = seat == listPlayer [0] ? FindCard (myCards, card) : MakeCard (card, seat.transform, true);
					c.setCardSpecial ();
					c.gameObject.SetActive (seat == listPlayer [0]);
					seat.listCardTakeScore.Add (c);
				}
			}
			for (int i = 0; i < listPlayer.Length; i++) {
				List<HandPhom> laid = table.listphomHa.FindAll (h => listPlayer [i].user != null && h.userID == listPlayer [i].user.tid.id);
				if (laid.Count > 0) {
					ShowPhom (listPlayer [i], laid);
				}
			}
			// Any laid phỏm means the local player has already laid this match.
			daHa = listPlayer [0].listPhom.Count > 0;
			int turn = System.Array.IndexOf (listPlayer, SeatOf (currentTurnPlayerID));
			// Walks back from the turn's seat to the nearest occupied seat: with 4 seats and the
			// turn at seat 0, k=1 checks seat 3. That seat's newest discard becomes lastCast. If
			// the turn's owner has no seat, turn is -1 and lastCast stays null from TableStart.
			for (int k = 1; turn >= 0 && k < listPlayer.Length; k++) {
				MatchPlayerGame prev = listPlayer [(turn - k + listPlayer.Length) % listPlayer.Length];
				if (prev.user != null) {
					lastCast = prev.listCardGameCast.Count > 0 ? prev.listCardGameCast [prev.listCardGameCast.Count - 1] : null;
					break;
				}
			}
			Layout ();
			ShowTurn (currentTurnPlayerID);
		}
	}

	public void ShowTurn (int fromId)
	{
		turnId = fromId;
		// A hand of 10 means this turn's card is already drawn or eaten, so the cast buttons show
		// instead of draw and eat.
		daBoc = myCards.Count == 10;
		turnLabel.text = SeatOf (fromId) != null ? SeatOf (fromId).user.name : string.Empty;
		if (lastCast != null) {
			// Only the player whose turn it is, before drawing and before laying, sees the marker,
			// and only when CheckCardCanScore allows it.
			lastCast.activeCanScore (fromId == Config.user.tid.id && !daBoc && !daHa
				&& ConfigCardGameManager.CheckCardCanScore (myCards, listPlayer [0].listCardTakeScore, lastCast));
		}
		SetButtons (fromId == Config.user.tid.id && !daBoc, fromId == Config.user.tid.id && daBoc);
	}

	void TouchBoc ()
	{
		SetButtons (false, false);
		// The buttons are hidden at once; bocBai shows the cast buttons when the server confirms
		// the draw.
		ClientRequest.MatchSkip ();
	}

	void TouchAn ()
	{
		if (lastCast != null) {
			// Forwarded as a Click message to the card itself, so eating goes through the card's
			// own click handling.
			lastCast.SendMessage ("Click");
		}
	}

	void TouchDanh ()
	{
		foreach (CardGame c in myCards) {
			// Casts the first selected card that checkCardCanCast allows; if there is none,
			// nothing is sent and the buttons stay.
			if (c.state == CardGame.IN_CHOICE && ConfigCardGameManager.checkCardCanCast (myCards, listPlayer [0].listCardTakeScore, c)) {
				SetButtons (false, false);
				ClientRequest.TLMatchCast (c.card);
				return;
			}
		}
	}

	void TouchHa ()
	{
		List<CardGame> all = ConfigCardGameManager.getAllPhom (myCards, listPlayer [0].listCardTakeScore);
		if (all == null) {
			return;
		}
		List<HandPhom> phoms = new List<HandPhom> ();
		List<CardGame> temp;
		// Same-suit runs are gathered before same-rank sets, and all groups found go in one
		// request.
		while ((temp = ConfigCardGameManager.findOnePhomHaveSameSuit (all, null, true)) != null) {
			phoms.Add (new HandPhom (temp));
		}
		while ((temp = ConfigCardGameManager.findOnePhomHaveSameRank (all, null, true)) != null) {
			phoms.Add (new HandPhom (temp));
		}
		ClientRequest.sendHa (phoms.ToArray ());
	}

	List<CardGame> CardsToSend ()
	{
		List<CardGame> result = new List<CardGame> ();
		// Only opponent seats are checked. A card that fits several phỏm is listed once, and it
		// must still be in hand and castable.
		for (int i = 1; i < listPlayer.Length; i++) {
			foreach (List<CardGame> phom in listPlayer [i].listPhom) {
				List<CardGame> send = ConfigCardGameManager.checkCanSendCardToOp (myCards, phom, false);
				if (send != null) {
					foreach (CardGame c in send) {
						if (!result.Contains (c) && myCards.Contains (c) && ConfigCardGameManager.checkCardCanCast (myCards, listPlayer [0].listCardTakeScore, c)) {
							result.Add (c);
						}
					}
				}
			}
		}
		return result;
	}

	void TouchGui ()
	{
		List<CardGame> send = CardsToSend ();
		if (send.Count > 0) {
			ClientRequest.sendGui (ConfigCardGameManager.getListCardFromCardGame (send).ToArray ());
		}
	}

	public void sendPhomAn (Card card)
	{
		SetButtons (false, false);
		ClientRequest.sendPhom_an (card);
	}

	public void bocBai (Card card, int fromId)
	{
		// Unity scene objects must only be used on the main thread, so this event's work is queued
		// there, as in the handlers below.
		ThreadControl.QueueOnMainThread (() => {
			MatchPlayerGame seat = SeatOf (fromId);
			if (seat == null) {
				return;
			}
			if (lastCast != null) {
				lastCast.activeCanScore (false);
			}
			if (seat == listPlayer [0]) {
				myCards.Add (MakeCard (card, listCardTransform, true));
				// Drawing sets daBoc, so only the cast buttons are offered.
				daBoc = true;
				SetButtons (false, true);
			} else {
				seat.remainingCards++;
			}
			Layout ();
		});
	}

	public void ShowAction (int fromId, Card card)
	{
		ThreadControl.QueueOnMainThread (() => {
			MatchPlayerGame seat = SeatOf (fromId);
			if (seat == null) {
				return;
			}
			// My cast card is moved out of the hand; an opponent's is created face up, because
			// that hand exists only as a count.
			CardGame c = seat == listPlayer [0] ? FindCard (myCards, card) : null;
			if (c != null) {
				myCards.Remove (c);
				SetButtons (false, false);
			} else {
				c = MakeCard (card, seat.transform, true);
				seat.remainingCards--;
			}
			c.state = CardGame.IN_TABLE;
			c.transform.parent = seat.transform;
			seat.listCardGameCast.Add (c);
			// The new discard is the card the next player may eat, and ShowTurn marks it.
			lastCast = c;
			SoundManager.Instance.danh1Cay ();
			Layout ();
		});
	}

	public void An (Card card, int fromId, int toId)
	{
		ThreadControl.QueueOnMainThread (() => {
			MatchPlayerGame eater = SeatOf (fromId);
			MatchPlayerGame eaten = SeatOf (toId);
			if (eater == null || eaten == null) {
				return;
			}
			CardGame c = FindCard (eaten.listCardGameCast, card);
			if (c == null) {
				return;
			}
			// The card leaves the victim's discard row and joins the eater's taken-score list. For
			// me it joins the hand and counts as my draw; for an opponent it is hidden and raises
			// the count.
			eaten.listCardGameCast.Remove (c);
			c.activeCanScore (false);
			c.setCardSpecial ();
			eater.listCardTakeScore.Add (c);
			if (eater == listPlayer [0]) {
				c.transform.parent = listCardTransform;
				myCards.Add (c);
				daBoc = true;
				SetButtons (false, true);
			} else {
				eater.remainingCards++;
				c.gameObject.SetActive (false);
			}
			// Cleared so the same card cannot be offered for eating again.
			lastCast = null;
			Layout ();
		});
	}

	public void SwitchCard (Card card, int cardId1, int cardId2)
	{
		ThreadControl.QueueOnMainThread (() => {
			MatchPlayerGame from = SeatOf (cardId1);
			MatchPlayerGame to = SeatOf (cardId2);
			// Both ids are looked up as seats, and a card not found in the first seat's discard
			// row is ignored.
			CardGame c = from == null ? null : FindCard (from.listCardGameCast, card);
			if (c == null || to == null) {
				return;
			}
			from.listCardGameCast.Remove (c);
			c.transform.parent = to.transform;
			to.listCardGameCast.Add (c);
			Layout ();
		});
	}

	// Shows the phỏm of a player: the cards leave the hand for the phỏm row of the seat.
	void ShowPhom (MatchPlayerGame seat, List<HandPhom> listHandPhom)
	{
		// Old phỏm objects are destroyed and the row rebuilt, so the list passed in must hold
		// every phỏm of the seat, not only new ones.
		foreach (List<CardGame> phom in seat.listPhom) {
			foreach (CardGame c in phom) {
				Destroy (c.gameObject);
			}
		}
		seat.listPhom.Clear ();
		int x = 0;
		foreach (HandPhom hand in listHandPhom) {
			List<CardGame> phom = new List<CardGame> ();
			foreach (Card card in hand.cards) {
				CardGame c = MakeCard (card, seat.transform, true);
				c.state = CardGame.IN_TABLE;
				// x counts cards across all phỏm, so they form one row 40 units apart; rows are
				// 100 units apart by seat, so seat 2 sits at y=50.
				c.transform.localPosition = new Vector3 (-300 + x * 40, -150 + System.Array.IndexOf (listPlayer, seat) * 100, -x);
				phom.Add (c);
				x++;
			}
			seat.listPhom.Add (phom);
		}
	}

	void TakeFromHand (MatchPlayerGame seat, List<Card> cards)
	{
		foreach (Card card in cards) {
			// My cards are destroyed (ShowPhom makes fresh ones) and also dropped from the eaten
			// list, while opponents just lose count. A card of mine not found in hand changes
			// nothing.
			CardGame c = seat == listPlayer [0] ? FindCard (myCards, card) : null;
			if (c != null) {
				myCards.Remove (c);
				seat.listCardTakeScore.Remove (c);
				Destroy (c.gameObject);
			} else if (seat != listPlayer [0]) {
				seat.remainingCards--;
			}
		}
	}

	public void showHaBai (List<HandPhom> listHandPhom, int fromId)
	{
		ThreadControl.QueueOnMainThread (() => {
			MatchPlayerGame seat = SeatOf (fromId);
			if (seat == null) {
				return;
			}
			List<Card> cards = new List<Card> ();
			foreach (HandPhom hand in listHandPhom) {
				cards.AddRange (hand.cards);
			}
			TakeFromHand (seat, cards);
			// Existing phỏm are kept ahead of the new ones, because ShowPhom rebuilds the whole
			// row.
			List<HandPhom> all = new List<HandPhom> ();
			foreach (List<CardGame> phom in seat.listPhom) {
				all.Add (new HandPhom (phom));
			}
			all.AddRange (listHandPhom);
			ShowPhom (seat, all);
			if (seat == listPlayer [0]) {
				daHa = true;
				SetButtons (false, daBoc);
			}
			Layout ();
		});
	}

	public void GuiThanhCong (List<HandPhom> listHandPhom, int fromId)
	{
		ThreadControl.QueueOnMainThread (() => {
			MatchPlayerGame sender = SeatOf (fromId);
			if (sender == null || listHandPhom.Count == 0) {
				return;
			}
			// The update carries the owner's full phỏm, and any card not already in them is what
			// was sent. Example: the owner had 5, 6 and 7 of spades and the update lists 5 to 8,
			// so only the 8 leaves the sender.
			MatchPlayerGame owner = SeatOf (listHandPhom [0].userID);
			List<Card> sent = new List<Card> ();
			foreach (HandPhom hand in listHandPhom) {
				foreach (Card card in hand.cards) {
					bool had = false;
					foreach (List<CardGame> phom in owner.listPhom) {
						had |= FindCard (phom, card) != null;
					}
					if (!had) {
						sent.Add (card);
					}
				}
			}
			TakeFromHand (sender, sent);
			ShowPhom (owner, listHandPhom);
			if (sender == listPlayer [0]) {
				SetButtons (false, daBoc);
			}
			Layout ();
		});
	}

	public void ShowMatchSteal (int amount, int toId, int payId)
	{
		showMS = true;
		isShowMatchStealFinish = false;
		if (SeatOf (toId) != null) {
			SeatOf (toId).setGold (amount);
			SeatOf (toId).DisableGold (0f);
		}
		if (SeatOf (payId) != null) {
			SeatOf (payId).setGold (-amount);
			SeatOf (payId).DisableGold (0f);
		}
	}

	public void ShowMatchWin (int typeMatch, int typeWin)
	{
		// The seat of the last turn's player has its u object shown.
		if (SeatOf (turnId) != null) {
			SeatOf (turnId).u.gameObject.SetActive (true);
		}
	}

	public void TableEnd (MatchPlayerResult[] listResult, List<Hand> listHand)
	{
		SetButtons (false, false);
		turnLabel.text = string.Empty;
		foreach (Hand hand in listHand) {
			MatchPlayerGame seat = SeatOf (hand.userID);
			if (seat != null && seat != listPlayer [0]) {
				for (int i = 0; i < hand.cards.Count; i++) {
					CardGame c = MakeCard (hand.cards [i], seat.transform, true);
					// Opponents' hands are revealed to the right of their discard rows, 30 units
					// apart.
					c.transform.localPosition = new Vector3 (200 + i * 30, 120 - System.Array.IndexOf (listPlayer, seat) * 60, -i);
					seat.listCardGameInMyHand.Add (c);
				}
				seat.remainingCardsLabel.gameObject.SetActive (false);
			}
		}
		foreach (MatchPlayerResult result in listResult) {
			MatchPlayerGame seat = SeatOf (result.userId);
			if (seat != null) {
				seat.SetMatchEndTL (result.rank, result.totalGold, result.type);
			}
		}
		// Marked free here; WaitForNextMatch re-shows Start for the master after 5 seconds, then
		// runs the top-up offer, which clears notEnoughIds.
		table.state = Table.FREE;
		StartCoroutine (WaitForNextMatch (5f));
	}

	IEnumerator WaitForNextMatch (float time)
	{
		yield return new WaitForSeconds (time);
		startButton.SetActive (table.master != null && table.master.user.tid.id == Config.user.tid.id);
		QuickPaymentPopUp.OfferAfterMatch (notEnoughIds, quickPaymentButton, transform);
	}

	public void Joining (MatchPlayer player)
	{
		// A player already listed is replaced in place with no sound; otherwise the first empty
		// slot is used, and if none is free the join is not shown.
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
		// The local player leaving goes back to the table list; for anyone else the seat is reset
		// and their entry emptied.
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
			// Mega tables show gems, and other tables show gold.
			seat.SetBalance (table.info.currentMoney == TableInfo.TYPE_MEGA ? userBalance.gem : userBalance.gold);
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
		// Ids are only collected here; OfferAfterMatch reads and clears them after the match.
		notEnoughIds.Add (id);
	}
}
