/*
 * Runs the ba cây table screen over a static table taken from Config.currentTable in Awake. Server
 * events come in through the public methods, which find a player's seat with SeatOf and write into
 * per-seat text arrays indexed like table.players. Buttons send ClientRequest calls, and the
 * betting ones are sent only while canBet holds. SetRegisterBoss starts each round with TIME_BET
 * seconds of betting, the Update countdown or ReceiveMatchDeal closes it, and ReceiveMatchEnd
 * shows the hands and wins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tofu.god.model;

public class BaCayScreen : MonoBehaviour
{
	/// <summary>
	/// Awake destroys an older screen, and OnDestroy clears the field only if it still points here,
	/// so an old screen's teardown never wipes the new one.
	/// </summary>
	private static BaCayScreen instance;

	public static BaCayScreen Instance {
		get {
			return instance;
		}
	}

	public const float TIME_BET = 10f;
	/// <summary>
	/// Shared by every method; ShowReconnect replaces it and SetBoss writes the banker id into it.
	/// </summary>
	public static Table table;
	public tk2dTextMesh txtBalance;
	public tk2dTextMesh txtBoss;
	public tk2dTextMesh txtTime;
	public tk2dTextMesh txtChip;
	public tk2dTextMesh txtChon;
	public tk2dTextMesh txtGa;
	public tk2dTextMesh txtThongBao;
	public GameObject changeBossObj;
	public GameObject danhBienObj;
	public GameObject quickPaymentButton;
	// seats: name, cards, bet, side bets and the round's win
	public tk2dTextMesh[] listName;
	public tk2dTextMesh[] listCard;
	public tk2dTextMesh[] listBet;
	public tk2dTextMesh[] listBien;
	public tk2dTextMesh[] listGoldWin;
	public tk2dTextMesh[] listChat;
	public tk2dSpriteAnimator[] listEmotion;
	/// <summary>
	/// Stake multipliers of minBet: with minBet 100, ChonChip cycles the stake through 100, 500,
	/// 1000 and 5000, then back to 100.
	/// </summary>
	public int[] listChip = {1, 5, 10, 50};
	/// <summary>
	/// Starts at -1 so the first ChonChip call in Start lands on index 0.
	/// </summary>
	private int chip = -1;
	/// <summary>
	/// Seat index of the player ChonNguoi picked for side bets and backing.
	/// </summary>
	private int chon;
	/// <summary>
	/// Counts the gà entries seen; the pot text is this count times minBet.
	/// </summary>
	private int soNguoiVaoGa;
	private bool canBet;
	private float timeLeft;
	/// <summary>
	/// The last side-bet request received, kept so the accept and reject buttons answer that same
	/// request.
	/// </summary>
	private BaCayDanhBienModel bienModel;
	// players short of money, offered a quick top-up after the round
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
		LockScene.Instance.SetTransparent ();
		LockScene.Instance.gameObject.SetActive (false);
		UpdateUserBalance (Config.balance);
		changeBossObj.SetActive (false);
		danhBienObj.SetActive (false);
		ChonChip ();
		ResetTable ();
		// ChonNguoi reads table.bossID, which is already set in the table taken from Config, so it
		// can run before SetBoss shows the banker's name.
		ChonNguoi ();
		SetBoss (table.bossID);
		// When joining mid-round, listIdRealPlayers and amountBetOfPlayer are read as parallel
		// arrays, and only positive bets are drawn.
		if (table.state == Table.PLAYING && table.listIdRealPlayers != null) {
			for (int i = 0; i < table.listIdRealPlayers.Length; i++) {
				if (table.amountBetOfPlayer [i] > 0)
					ReceiveBet (table.listIdRealPlayers [i], table.amountBetOfPlayer [i]);
			}
			txtGa.text = table.tongTienGa > 0 ? Config.ConvertAmountToShortText (table.tongTienGa) : string.Empty;
		}
		if (table.timePlay > 0) {
			timeLeft = table.timePlay;
			canBet = true;
		}
		ClientRequest.requestQuickShop ();
	}

	void Update ()
	{
		if (timeLeft > 0) {
			timeLeft -= Time.deltaTime;
			// Shows whole seconds rounded down, so 3.7 reads 3 and the last partial second reads
			// 0; once the time reaches zero the text empties and betting closes.
			txtTime.text = timeLeft > 0 ? ((int)timeLeft).ToString () : string.Empty;
			if (timeLeft <= 0)
				canBet = false;
		}
	}

	void ResetTable ()
	{
		// Clears the last round's seat texts and the gà count; chat lines, the countdown and
		// canBet are left as they are.
		soNguoiVaoGa = 0;
		txtGa.text = string.Empty;
		for (int i = 0; i < listName.Length; i++) {
			listName [i].text = table.players [i] == null ? string.Empty : table.players [i].user.name;
			listCard [i].text = string.Empty;
			listBet [i].text = string.Empty;
			listBien [i].text = string.Empty;
			listGoldWin [i].text = string.Empty;
		}
	}

	int SeatOf (int id)
	{
		// Linear search by user id that returns -1 when the player isn't seated; every caller
		// checks for that value.
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.id == id)
				return i;
		}
		return -1;
	}

	public void UpdateUserBalance (Balance userBalance)
	{
		// Ignores other users' balances; shows gem when the table plays in TYPE_MEGA money and
		// gold otherwise, cast to int.
		if (userBalance.userId == Config.user.id)
			UpdateUserBalance ((int)(Config.currentTable.info.currentMoney == TableInfo.TYPE_MEGA ? userBalance.gem : userBalance.gold));
	}

	public void UpdateUserBalance (int balance)
	{
		txtBalance.text = Config.ConvertAmountToShortText (balance);
	}

	public void SetQuickPayment (List<ShopItem> listItem)
	{
		// The button shows only when the shop returned items and the iosLockVersion list does not
		// contain 212.
		quickPaymentButton.SetActive (!ConfigKeyInfo.getIOSLockVersion ().Contains (212) && listItem.Count > 0);
	}

	void RequestQuickShop ()
	{
		QuickPaymentPopUp.Open (transform);
	}

	public void showQuickShop (int id)
	{
		// Ids are only collected here; SetRegisterBoss passes the list to
		// QuickPaymentPopUp.OfferAfterMatch when the next round starts.
		notEnoughIds.Add (id);
	}

	public void Joining (MatchPlayer player)
	{
		int i = System.Array.IndexOf (table.players, null);
		if (i >= 0) {
			table.players [i] = player;
			listName [i].text = player.user.name;
		}
	}

	public void ShowQuit (int uid)
	{
		if (uid == Config.user.id) {
			LockScene.Instance.LoadLevel ("ManageTableScreen");
			return;
		}
		int i = SeatOf (uid);
		if (i >= 0) {
			table.players [i] = null;
			listName [i].text = string.Empty;
		}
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
		int i = SeatOf (uid);
		if (i >= 0) {
			listChat [i].text = text;
			StartCoroutine (ClearChat (listChat [i], text));
		}
	}

	// the line goes after the time a seat's chat bubble shows
	IEnumerator ClearChat (tk2dTextMesh line, string text)
	{
		yield return new WaitForSeconds (2f);
		// Comparing against the text this timer was started for stops an older timer from wiping a
		// newer message on the same seat.
		if (line.text == text)
			line.text = string.Empty;
	}

	public void setEmotionIcon (int typeEmo, int uid)
	{
		int i = SeatOf (uid);
		if (i >= 0)
			listEmotion [i].Play ("emotion" + typeEmo);
	}

	void ChonChip ()
	{
		chip = (chip + 1) % listChip.Length;
		txtChip.text = Config.ConvertAmountToShortText (listChip [chip] * table.info.minBet);
	}

	// picks the other player a side bet or a backing goes to
	void ChonNguoi ()
	{
		txtChon.text = string.Empty;
		// Walks the seats starting after the current pick and wraps around, so with 6 seats and
		// chon 4 it checks 5, 0, 1, 2, 3 and then 4 last. It skips empty seats, this user and the
		// banker. If no seat fits, the text stays empty and chon keeps its old seat.
		for (int k = 1; k <= table.players.Length; k++) {
			int i = (chon + k) % table.players.Length;
			if (table.players [i] != null && table.players [i].user.id != Config.user.id && table.players [i].user.id != table.bossID) {
				chon = i;
				txtChon.text = table.players [i].user.name;
				return;
			}
		}
	}

	void Bet ()
	{
		// Sends type 0 with the chip stake; the click is ignored outside the betting window.
		if (canBet)
			ClientRequest.SendBaCayBet (0, listChip [chip] * table.info.minBet, 0);
	}

	void VaoGa ()
	{
		// Joining the gà (type 1) always stakes exactly minBet, whatever chip is selected.
		if (canBet)
			ClientRequest.SendBaCayBet (1, table.info.minBet, 0);
	}

	void DanhBien ()
	{
		// An empty pick text means ChonNguoi found no eligible player, so chon may not point at a
		// valid opponent.
		if (!canBet || txtChon.text.Length == 0)
			return;
		BaCayDanhBienModel model = new BaCayDanhBienModel ();
		model.idFrom = Config.user.id;
		model.idTo = table.players [chon].user.id;
		model.tidFrom = Config.user.tid;
		model.tidTo = table.players [chon].user.tid;
		model.amount = listChip [chip] * table.info.minBet;
		ClientRequest.SendBaCaySolo (model);
	}

	void KeCua ()
	{
		if (canBet && txtChon.text.Length > 0)
			ClientRequest.SendBaCayKeCua (table.players [chon].user.id, listChip [chip] * table.info.minBet);
	}

	void CatCai ()
	{
		ClientRequest.SendBaCayCatCai ();
	}

	void AcceptBoss ()
	{
		changeBossObj.SetActive (false);
		txtThongBao.text = string.Empty;
		ClientRequest.SendBaCayAcceptRegisBoss ();
	}

	void RejectBoss ()
	{
		changeBossObj.SetActive (false);
		txtThongBao.text = string.Empty;
		ClientRequest.SendBaCayRejectRegisBoss ();
	}

	void AcceptDanhBien ()
	{
		danhBienObj.SetActive (false);
		txtThongBao.text = string.Empty;
		ClientRequest.SendBaCayResponse (bienModel, 1);
	}

	void RejectDanhBien ()
	{
		danhBienObj.SetActive (false);
		txtThongBao.text = string.Empty;
		ClientRequest.SendBaCayResponse (bienModel, 0);
	}

	void SetBoss (int bossId)
	{
		// Writing into the shared table lets ChonNguoi and SetRegisterBoss skip the new banker;
		// the name stays blank when the banker isn't seated.
		table.bossID = bossId;
		int i = SeatOf (bossId);
		txtBoss.text = i < 0 ? string.Empty : table.players [i].user.name;
	}

	public void ShowChangeBoss (bool isNeedRegisBoss)
	{
		changeBossObj.SetActive (isNeedRegisBoss);
		txtThongBao.text = isNeedRegisBoss ? LanguageManager.GetText ("bacay01") : string.Empty;
	}

	// Back at the table after a reconnect: the seats and the banker, the bets and the gà pot, my hand once dealt
	// (the others' face down), my side bets and the hands I back (kê cửa), the time left.
	public void ShowReconnect (Table _table, List<Card> listCard, long myBetToBot, long myBetGa, int[] listIdOppDanhBien,
		long[] listAmountOfDanhBien, int[] listIdKeCua, long[] listAmountofKeCua)
	{
		table = _table;
		ResetTable ();
		SetBoss (table.bossID);
		long ga = myBetGa;
		if (table.state == Table.PLAYING && table.listIdRealPlayers != null) {
			for (int k = 0; k < table.listIdRealPlayers.Length; k++) {
				if (table.amountBetOfPlayer [k] > 0)
					ReceiveBet (table.listIdRealPlayers [k], table.amountBetOfPlayer [k]);
			}
			ga = table.tongTienGa;
			ReceiveMatchDeal (listCard, table.listIdRealPlayers);
		}
		// Derives the entry count from the pot, e.g. 3000 at minBet 1000 gives 3; Math.Max keeps a
		// minBet of 0 from dividing by zero.
		soNguoiVaoGa = (int)(ga / System.Math.Max (table.info.minBet, 1));
		txtGa.text = ga > 0 ? Config.ConvertAmountToShortText (ga) : string.Empty;
		int i = SeatOf (Config.user.id);
		// If this user isn't seated, the reconnect stops here and their bets, side bets and
		// countdown are not restored.
		if (i < 0)
			return;
		if (myBetToBot > 0)
			ReceiveBet (Config.user.id, myBetToBot);
		for (int k = 0; k < listIdOppDanhBien.Length; k++) {
			int j = SeatOf (listIdOppDanhBien [k]);
			if (j >= 0)
				listBien [j].text = string.Format (LanguageManager.GetText ("bacay04"), Config.ConvertAmountToShortText (listAmountOfDanhBien [k]));
		}
		for (int k = 0; k < listIdKeCua.Length; k++) {
			ReceiveKeCua (listAmountofKeCua [k], Config.user.id, listIdKeCua [k]);
		}
		timeLeft = table.timePlay;
		canBet = table.timePlay > 0;
	}

	static string CardText (List<Card> cards)
	{
		string s = string.Empty;
		for (int i = 0; i < cards.Count; i++) {
			s += Card.RANK_SYMBOLS [cards [i].rank] + Card.SUIT_SYMBOLS_1 [cards [i].suit] + " ";
		}
		return s.Trim ();
	}

	public void ReceiveMatchDeal (List<Card> listCardBaCay, int[] listIdDuocChiaBai)
	{
		canBet = false;
		timeLeft = 0;
		txtTime.text = string.Empty;
		for (int k = 0; k < listIdDuocChiaBai.Length; k++) {
			int i = SeatOf (listIdDuocChiaBai [k]);
			if (i >= 0)
				listCard [i].text = listIdDuocChiaBai [k] == Config.user.id ? CardText (listCardBaCay) : "? ? ?";
		}
	}

	public void ReceiveMatchEnd (MatchPlayerResultBaCay tableResult)
	{
		ThreadControl.QueueOnMainThread (() => {
			for (int k = 0; k < tableResult.listHand.Count; k++) {
				Hand hand = tableResult.listHand [k];
				int i = SeatOf (hand.userID);
				if (i >= 0)
					listCard [i].text = CardText (hand.cards) + " (" + (hand.type >= 10 ? "3T" : hand.type.ToString ()) + ")";
			}
			for (int k = 0; k < tableResult.listIdRealPlayer.Length; k++) {
				int i = SeatOf (tableResult.listIdRealPlayer [k]);
				long amount = tableResult.listResultMoneyRealPlayer [k];
				// A zero result leaves the seat blank, a positive one gets a leading "+", and a
				// negative one gets no added sign.
				if (i >= 0 && amount != 0)
					listGoldWin [i].text = (amount > 0 ? "+" : string.Empty) + Config.ConvertAmountToShortText (amount);
			}
			int me = SeatOf (Config.user.id);
			// The flying-money effect runs from this user's name to the balance text, and only
			// when they are seated and the total is not zero.
			if (me >= 0 && tableResult.totalGold != 0) {
				GameObject go = new GameObject ("tienBay");
				go.transform.parent = transform;
				go.AddComponent<tk2dTextMesh> ();
				go.AddComponent<BaCayItemTienBay> ().setup (false, tableResult.totalGold > 0, tableResult.totalGold, listName [me].transform.position, txtBalance.transform.position, 0.5f);
			}
			if (tableResult.totalGold > 0)
				SoundManager.Instance.veNhat ();
		});
	}

	public void SetRegisterBoss (int idBaCayNewBoss)
	{
		ResetTable ();
		SetBoss (idBaCayNewBoss);
		// Re-picks the target when its seat has emptied or now holds the banker, so the pick moves
		// off the banker whenever another player is available.
		if (table.players [chon] == null || table.players [chon].user.id == table.bossID)
			ChonNguoi ();
		canBet = true;
		timeLeft = TIME_BET;
		QuickPaymentPopUp.OfferAfterMatch (notEnoughIds, quickPaymentButton, transform);
	}

	public void ReceiveBet (int idUserbet, long amountBet)
	{
		int i = SeatOf (idUserbet);
		if (i >= 0)
			listBet [i].text = Config.ConvertAmountToShortText (amountBet);
	}

	public void ReceiveVaoGa (int idUserbet)
	{
		// Recomputes the pot as count times minBet, e.g. four entries at 1000 show 4000.
		soNguoiVaoGa++;
		txtGa.text = Config.ConvertAmountToShortText (soNguoiVaoGa * table.info.minBet);
	}

	public void ReceiveKeCua (long amountKeCua, int idFrom, int idTo)
	{
		int i = SeatOf (idFrom);
		int j = SeatOf (idTo);
		if (i >= 0 && j >= 0)
			listBien [i].text = string.Format (LanguageManager.GetText ("bacay03"), table.players [j].user.name, Config.ConvertAmountToShortText (amountKeCua));
	}

	public void receiveDatBienRequest (BaCayDanhBienModel model)
	{
		bienModel = model;
		int i = SeatOf (model.idFrom);
		danhBienObj.SetActive (true);
		txtThongBao.text = string.Format (LanguageManager.GetText ("bacay02"), i < 0 ? string.Empty : table.players [i].user.name, Config.ConvertAmountToShortText (model.amount));
	}

	public void receiveDatBienResponse (BaCayDanhBienModel model, bool isAccept)
	{
		// The label goes on the other party's seat: the receiver's if this user sent the request,
		// otherwise the sender's.
		int i = SeatOf (model.idFrom == Config.user.id ? model.idTo : model.idFrom);
		if (i < 0)
			return;
		if (isAccept)
			listBien [i].text = string.Format (LanguageManager.GetText ("bacay04"), Config.ConvertAmountToShortText (model.amount));
		else
			Toat2.Instance.ShowToat (LanguageManager.GetText ("xocdia06"));
	}

	public void receiveOtherDatBienResponse (BaCayDanhBienModel model, bool isAccept)
	{
		// When another pair's side bet is accepted, both of their seats get the label; a rejection
		// changes nothing here.
		foreach (int i in new int[] { SeatOf (model.idFrom), SeatOf (model.idTo) }) {
			if (isAccept && i >= 0)
				listBien [i].text = string.Format (LanguageManager.GetText ("bacay04"), Config.ConvertAmountToShortText (model.amount));
		}
	}
}
