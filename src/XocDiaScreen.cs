/*
 * Drives one table of a six-door betting game: it seats players from the static table, shows my
 * bets and the total bets per door, runs a countdown and shows the win markers. ReceiveStartBet
 * resets the doors, starts the TIME_BET countdown and the shake, and StopShake follows 3 s later.
 * ShakeDiaFinished opens betting, and Update closes it through EndBet when the timer runs out.
 * ReceiveMatchEnd stores the result and amounts and passes the result to dia. MoDiaFinished, which
 * needs those stored values, then reveals the winning doors and each seat's amount. Server
 * messages arrive through the public methods, and the private button methods send requests through
 * ClientRequest.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class XocDiaScreen : MonoBehaviour
{
	private static XocDiaScreen instance;

	public static XocDiaScreen Instance {
		get {
			return instance;
		}
	}

	/// <summary>
	/// Seconds of betting after each ReceiveStartBet; a reconnect uses table.timePlay instead.
	/// </summary>
	public const float TIME_BET = 15f;
	/// <summary>
	/// Static and taken from Config.currentTable in Awake; ShowReconnect replaces it. Its players
	/// array is paired with listPlayer by index.
	/// </summary>
	public static Table table;
	public MatchPlayer bossPlayer;
	public MatchPlayerGameXocDia bossPlayerObj;
	public tk2dTextMesh txtBalance;
	public MatchPlayerGameXocDia[] listPlayer;
	public DiaScript dia;
	public XocDiaDatBienManager datBienManager;
	// doors: chẵn, lẻ, 4 trắng, 4 đỏ, 3 trắng 1 đỏ, 3 đỏ 1 trắng
	public tk2dTextMesh[] listMyCuoc;
	public tk2dTextMesh[] listTongCuoc;
	public ItemXocDiaScript[] listCuaWin;
	public List<XocDiaItemChanLe> listHistory = new List<XocDiaItemChanLe> ();
	public tk2dTextMesh txtTime;
	public tk2dTextMesh txtChip;
	public tk2dTextMesh txtResult;
	public tk2dTextMesh txtThongBao;
	public GameObject canKeoObj;
	public GameObject changeBossObj;
	public GameObject quickPaymentButton;
	/// <summary>
	/// Multiples of table.info.minBet. With minBet 1000, the third chip is worth 10000.
	/// </summary>
	public int[] listChip = {1, 5, 10, 50};
	/// <summary>
	/// Starts at -1 so the first ChonChip call, in Start, lands on index 0.
	/// </summary>
	private int chip = -1;
	private bool canBet;
	private float timeLeft;
	/// <summary>
	/// Set by ReceiveMatchEnd from the last element of the result list. MoDiaFinished reads it
	/// together with lastAmount, so a match end must arrive first.
	/// </summary>
	private int lastResult;
	private long[] lastAmount;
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
		// Shows gem when the table plays for TYPE_MEGA and gold otherwise;
		// UpdateUserBalance(Balance) follows the same rule.
		ShowBalance (Config.currentTable.info.currentMoney == TableInfo.TYPE_MEGA ? Config.balance.gem : Config.balance.gold);
		for (int i = 0; i < listPlayer.Length; i++) {
			listPlayer [i].SetMatchPlayer (table.players [i]);
		}
		ReceiveRegisterBoss (table.bossID);
		// My bets start empty; door totals come from the table, or zeros when it has none.
		ShowCuoc (new long[6], table.listTongCuocs ?? new long[6]);
		if (table.xocDiaArrMatchResults != null)
			ShowHistory (table.xocDiaArrMatchResults);
		for (int i = 0; i < 6; i++) {
			listCuaWin [i].gameObject.SetActive (false);
		}
		canKeoObj.SetActive (false);
		changeBossObj.SetActive (false);
		ChonChip ();
		// Joining mid-round: a positive timePlay resumes the countdown from there and opens
		// betting at once.
		if (table.timePlay > 0) {
			timeLeft = table.timePlay;
			ShakeDiaFinished ();
		}
		ClientRequest.requestQuickShop ();
	}

	void Update ()
	{
		if (timeLeft > 0) {
			timeLeft -= Time.deltaTime;
			// Shows whole seconds only while betting is open, so 7.8 s left shows 7. The frame the
			// timer reaches 0 or below calls EndBet, which also zeroes timeLeft and stops this
			// block.
			txtTime.text = canBet && timeLeft > 0 ? ((int)timeLeft).ToString () : string.Empty;
			if (timeLeft <= 0)
				EndBet ();
		}
	}

	void ShowBalance (long balance)
	{
		txtBalance.text = Config.ConvertAmountToShortText (balance);
	}

	public void UpdateUserBalance (Balance userBalance)
	{
		if (userBalance.userId == Config.user.id)
			ShowBalance (Config.currentTable.info.currentMoney == TableInfo.TYPE_MEGA ? userBalance.gem : userBalance.gold);
	}

	public void UpdateUserBalance (int balance)
	{
		ShowBalance (balance);
		// Also updates the chip count on my own seat, found by user id.
		for (int i = 0; i < listPlayer.Length; i++) {
			if (listPlayer [i].matchPlayer != null && listPlayer [i].matchPlayer.user.id == Config.user.id)
				listPlayer [i].SetChip (balance);
		}
	}

	public void SetQuickPayment (List<ShopItem> listItem)
	{
		// The top-up button shows only when the list has items and ConfigKeyInfo's lock list does
		// not contain 212.
		quickPaymentButton.SetActive (!ConfigKeyInfo.getIOSLockVersion ().Contains (212) && listItem.Count > 0);
	}

	void RequestQuickShop ()
	{
		QuickPaymentPopUp.Open (transform);
	}

	public void showQuickShop (int id)
	{
		// These ids are passed to QuickPaymentPopUp.OfferAfterMatch when the result is revealed.
		notEnoughIds.Add (id);
	}

	public string GetNameMatchPlayerById (int id)
	{
		MatchPlayerGameXocDia seat = SeatOf (id);
		return seat == null ? string.Empty : seat.matchPlayer.user.name;
	}

	/// <summary>
	/// Searches the occupied seats for the user id; returns null when that user is not seated.
	/// </summary>
	MatchPlayerGameXocDia SeatOf (int id)
	{
		for (int i = 0; i < listPlayer.Length; i++) {
			if (listPlayer [i].matchPlayer != null && listPlayer [i].matchPlayer.user.id == id)
				return listPlayer [i];
		}
		return null;
	}

	public void Joining (MatchPlayer player)
	{
		// Takes the first empty slot in table.players and fills the seat at the same index; on a
		// full table the player gets no seat.
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] == null) {
				table.players [i] = player;
				listPlayer [i].SetMatchPlayer (player);
				return;
			}
		}
	}

	public void ShowQuit (int uid)
	{
		// My own quit leaves the scene. Another player's quit empties every slot holding that id.
		if (uid == Config.user.id) {
			LockScene.Instance.LoadLevel ("ManageTableScreen");
			return;
		}
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.id == uid) {
				table.players [i] = null;
				listPlayer [i].ResetMatchPlayer ();
			}
		}
	}

	void Quit ()
	{
		ClientRequest.TableQuit ();
	}

	public void ShowDKQuit (int quit)
	{
		// quit 1 shows table03; any other value shows table04.
		Toat2.Instance.ShowToat (LanguageManager.GetText (quit == 1 ? "table03" : "table04"));
	}

	private GameObject chatBox, emotionList;
	void OnChatButtonClick ()
	{
		// The returned object is kept so the next click passes it back to TogglePopup.
		chatBox = LockScene.TogglePopup (chatBox, "chatBox", transform);
	}

	void OnEmetionButtonClick ()
	{
		emotionList = LockScene.TogglePopup (emotionList, "listEmotion", transform);
	}

	public void setChat (string text, int uid)
	{
		MatchPlayerGameXocDia seat = SeatOf (uid);
		if (seat != null)
			seat.startChat (text);
	}

	public void setEmotionIcon (int typeEmo, int uid)
	{
		MatchPlayerGameXocDia seat = SeatOf (uid);
		if (seat != null)
			seat.startEmotion (typeEmo);
	}

	// chip and door buttons
	void ChonChip ()
	{
		// Cycles through listChip, with index 3 wrapping to 0, and shows the chip's value as a
		// multiple of minBet.
		chip = (chip + 1) % listChip.Length;
		txtChip.text = Config.ConvertAmountToShortText (listChip [chip] * table.info.minBet);
	}

	void Bet (int door)
	{
		if (!canBet)
			return;
		SoundManager.Instance.click ();
		// Each click sends one chip on one door as a six-slot array with only that slot set. Door
		// 2 with chip index 1 and minBet 100 sends [0,0,500,0,0,0].
		long[] bets = new long[6];
		bets [door] = listChip [chip] * table.info.minBet;
		ClientRequest.SendXocDiaBet (bets);
	}

	void BetChan () { Bet (0); }
	void BetLe () { Bet (1); }
	void Bet4Trang () { Bet (2); }
	void Bet4Do () { Bet (3); }
	void Bet3Trang () { Bet (4); }
	void Bet3Do () { Bet (5); }

	void DoubleBet ()
	{
		// Like Bet, DoubleBet, RevertBet and CancelBet are ignored outside the betting window.
		if (canBet)
			ClientRequest.SendXocDiaDoubleBet ();
	}

	void RevertBet ()
	{
		if (canBet)
			ClientRequest.SendXocDiaRevertBet ();
	}

	void CancelBet ()
	{
		if (canBet)
			ClientRequest.SendXocDiaCancelBet ();
	}

	// banker buttons
	void RegisterBoss ()
	{
		ClientRequest.SendXocDiaRegisterBoss ();
	}

	void UnRegisterBoss ()
	{
		ClientRequest.SendXocDiaUnRegisBoss ();
	}

	void RemoveBoss ()
	{
		ClientRequest.SendXocDiaRemoveBoss ();
	}

	void AcceptBoss ()
	{
		changeBossObj.SetActive (false);
		ClientRequest.SendXocDiaAcceptRegisBoss ();
	}

	void RejectBoss ()
	{
		changeBossObj.SetActive (false);
		ClientRequest.SendXocDiaRejectRegisBoss ();
	}

	void HuyKeoChan ()
	{
		// The three answers send 1, 2 and 0 in turn, and each hides canKeoObj first.
		canKeoObj.SetActive (false);
		ClientRequest.SendXocDiaWaitBossRejectBet (1);
	}

	void HuyKeoLe ()
	{
		canKeoObj.SetActive (false);
		ClientRequest.SendXocDiaWaitBossRejectBet (2);
	}

	void Nhan2Keo ()
	{
		canKeoObj.SetActive (false);
		ClientRequest.SendXocDiaWaitBossRejectBet (0);
	}

	void StopShake ()
	{
		dia.ShakeFinished ();
	}

	public void ShakeDiaFinished ()
	{
		// Opens betting and calls setupDatbienState on each occupied seat.
		canBet = true;
		for (int i = 0; i < listPlayer.Length; i++) {
			if (listPlayer [i].matchPlayer != null)
				listPlayer [i].setupDatbienState ();
		}
	}

	// Back at the table after a reconnect: the seats, the banker, my bets and the doors' totals, the time left.
	public void ShowReconnect (Table _table, long[] listMyBets)
	{
		// Replaces the static table and rebuilds the seats and banker from it. With no time left,
		// betting is closed at once through EndBet.
		table = _table;
		for (int i = 0; i < listPlayer.Length; i++) {
			listPlayer [i].SetMatchPlayer (table.players [i]);
		}
		ReceiveRegisterBoss (table.bossID);
		ShowCuoc (listMyBets, table.listTongCuocs);
		timeLeft = table.timePlay;
		if (table.timePlay > 0)
			ShakeDiaFinished ();
		else
			EndBet ();
	}

	void EndBet ()
	{
		// Blocks every bet method. endDatBienTime runs only when datBienManager has a listAsk.
		canBet = false;
		timeLeft = 0;
		txtTime.text = string.Empty;
		for (int i = 0; i < listPlayer.Length; i++) {
			listPlayer [i].EndDatBien ();
		}
		if (datBienManager.listAsk != null)
			datBienManager.endDatBienTime ();
	}

	public void MoDiaFinished ()
	{
		// An odd result such as 3 shows the xocdia05 text followed by " 3/4"; even results use
		// xocdia04.
		txtResult.text = LanguageManager.GetText (lastResult % 2 == 0 ? "xocdia04" : "xocdia05") + " " + lastResult + "/4";
		for (int i = 0; i < 6; i++) {
			listCuaWin [i].gameObject.SetActive (IsWin (i, lastResult));
		}
		// Amounts are paired with seats by index; the loop stops at the shorter of the two arrays.
		for (int i = 0; i < listPlayer.Length && i < lastAmount.Length; i++) {
			if (listPlayer [i].matchPlayer != null) {
				listPlayer [i].SetGoldWin (lastAmount [i]);
				listPlayer [i].SetMatchEnd ();
			}
		}
		QuickPaymentPopUp.OfferAfterMatch (notEnoughIds, quickPaymentButton, transform);
	}

	/// <summary>
	/// Door 0 wins on an even result, 1 on an odd one, 2 on exactly 4, 3 on exactly 0, 4 on exactly
	/// 3, and 5 or any other door on exactly 1.
	/// </summary>
	static bool IsWin (int door, int result)
	{
		switch (door) {
		case 0: return result % 2 == 0;
		case 1: return result % 2 == 1;
		case 2: return result == 4;
		case 3: return result == 0;
		case 4: return result == 3;
		default: return result == 1;
		}
	}

	public void ReceiveStartBet ()
	{
		ShowCuoc (new long[6], new long[6]);
		txtResult.text = string.Empty;
		txtThongBao.text = string.Empty;
		for (int i = 0; i < 6; i++) {
			listCuaWin [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < listPlayer.Length; i++) {
			if (listPlayer [i].matchPlayer != null) {
				listPlayer [i].SetInfoUser ();
				listPlayer [i].SetEndFinshed ();
			}
		}
		// The countdown runs from here, but canBet stays false and the time text stays empty until
		// ShakeDiaFinished opens betting.
		timeLeft = TIME_BET;
		dia.StartXocDia ();
		Invoke ("StopShake", 3f);
	}

	void ShowCuoc (long[] myBets, long[] countBets)
	{
		for (int i = 0; i < 6; i++) {
			// Zero amounts show as empty text; both arrays need at least six entries.
			listMyCuoc [i].text = myBets [i] > 0 ? Config.ConvertAmountToShortText (myBets [i]) : string.Empty;
			listTongCuoc [i].text = countBets [i] > 0 ? Config.ConvertAmountToShortText (countBets [i]) : string.Empty;
		}
	}

	void ShowHistory (int[] results)
	{
		for (int i = 0; i < results.Length; i++) {
			// Reuses existing history items and creates one more GameObject only when the index
			// reaches the end of the list. Items past results.Length keep their old result.
			if (i == listHistory.Count) {
				listHistory.Add (new GameObject ("history" + i).AddComponent<XocDiaItemChanLe> ());
				listHistory [i].transform.parent = transform;
			}
			listHistory [i].SetResult (results [i]);
		}
	}

	public void ReceiveBet (int idBet, long[] myBets, long[] countBets)
	{
		ShowCuoc (myBets, countBets);
	}

	public void ReceiveCancelBet (int idBet, long[] myBets, long[] countBets)
	{
		ShowCuoc (myBets, countBets);
	}

	public void ReceiveRevertBet (int idBet, long[] myBets, long[] countBets)
	{
		ShowCuoc (myBets, countBets);
	}

	public void ReceiveMatchEnd (int nextSessionId, int[] listBoKetQua, long[] listAmount)
	{
		ThreadControl.QueueOnMainThread (() => {
			// Betting is closed first, even if the local timer still runs.
			EndBet ();
			canKeoObj.SetActive (false);
			// listBoKetQua needs at least one element: the last one is this round's result, and
			// the whole array refreshes the history.
			lastResult = listBoKetQua [listBoKetQua.Length - 1];
			lastAmount = listAmount;
			ShowHistory (listBoKetQua);
			dia.SetStartResult (lastResult);
		});
	}

	public void ReceiveRegisterBoss (int bossId)
	{
		table.bossID = bossId;
		bossPlayer = null;
		// When no seated player has bossId, bossPlayer stays null and the banker seat's name is
		// blanked.
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.id == bossId)
				bossPlayer = table.players [i];
		}
		bossPlayerObj.SetMatchPlayer (bossPlayer);
		if (bossPlayer == null)
			bossPlayerObj.txtName.text = string.Empty;
	}

	public void ReceiveBossCanKeo (int idBet, bool huyKeoLe, bool huyKeoChan, long[] myBets, long[] countBets)
	{
		ShowCuoc (myBets, countBets);
		// The notice uses xocdia04 when huyKeoChan is true and xocdia05 otherwise.
		txtThongBao.text = string.Format (LanguageManager.GetText ("xocdia12"), LanguageManager.GetText (huyKeoChan ? "xocdia04" : "xocdia05"));
	}

	public void BossBeginCanKeo ()
	{
		canKeoObj.SetActive (true);
		txtThongBao.text = LanguageManager.GetText ("xocdia13");
	}

	public void BossNhan2Keo ()
	{
		txtThongBao.text = LanguageManager.GetText ("xocdia14");
	}

	public void receiveXocDiaWaitChangeBoss (bool isWait)
	{
		changeBossObj.SetActive (isWait);
		txtThongBao.text = isWait ? LanguageManager.GetText ("xocdia11") : string.Empty;
	}

	public void sendDatBienRequest (XocDiaDatBienModel model)
	{
		ClientRequest.SendXocdiaSolo (model);
	}

	public void sendDatBienResponse (XocDiaDatBienModel model, bool isAccept)
	{
		ClientRequest.SendXocdiaResponse (model, isAccept ? 1 : 0);
	}

	public void receiveDatBienRequest (XocDiaDatBienModel model)
	{
		datBienManager.receiveDatBienRequest (model);
	}

	public void receiveDatBienResponse (XocDiaDatBienModel model, bool isAccept)
	{
		MatchPlayerGameXocDia seat = SeatOf (model.idFrom == Config.user.id ? model.idTo : model.idFrom);
		if (seat == null)
			return;
		if (isAccept)
			seat.acceptDatBien (model);
		else
			seat.disAcceptDatBien ();
	}

	public void receiveOtherDatBienResponse (XocDiaDatBienModel model, bool isAccept)
	{
		MatchPlayerGameXocDia seat = SeatOf (model.idFrom);
		// Only acceptances are shown, on the sender's seat.
		if (seat != null && isAccept)
			seat.otherAcceptBien (model);
	}
}
