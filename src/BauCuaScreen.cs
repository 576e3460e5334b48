/*
 * Runs the bầu cua table screen, where index 0 to 5 names the same door in the door text arrays
 * and in every bet array. ReceiveStartBet clears the last round and starts the dish shaking; 3
 * seconds later StopShake tells the dish to finish, and ShakeDiaFinished opens betting, which the
 * countdown in Update closes. Bets go out as six-entry arrays, and the server's answers come back
 * through ReceiveBet, ReceiveCancelBet and ReceiveRevertBet, all redrawn by ShowCuoc.
 * ReceiveMatchEnd closes betting, keeps the per-seat results and hands the dish its result;
 * MoDiaFinished then lists the faces and the wins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tofu.god.model;

public class BauCuaScreen : MonoBehaviour
{
	private static BauCuaScreen instance;

	public static BauCuaScreen Instance {
		get {
			return instance;
		}
	}

	public static Table table;
	public tk2dTextMesh txtBalance;
	public tk2dTextMesh txtBoss;
	public tk2dTextMesh txtTime;
	public tk2dTextMesh txtChip;
	public tk2dTextMesh txtResult;
	public tk2dTextMesh txtThongBao;
	public GameObject changeBossObj;
	public GameObject quickPaymentButton;
	public BauCuaDiaScript dia;
	// seats: name and the round's win
	public tk2dTextMesh[] listName;
	public tk2dTextMesh[] listGoldWin;
	public tk2dTextMesh[] listChat;
	public tk2dSpriteAnimator[] listEmotion;
	// doors: bầu, cua, tôm, cá, gà, nai
	public tk2dTextMesh[] listMyCuoc;
	public tk2dTextMesh[] listTongCuoc;
	/// <summary>
	/// Flying-chip objects made by ReceiveBet; the next ReceiveStartBet destroys them and clears
	/// the list.
	/// </summary>
	public List<BauCuaItemTienBay> listTienBay = new List<BauCuaItemTienBay> ();
	/// <summary>
	/// Stake multipliers of minBet; ChonChip cycles through them, starting at index 0 because chip
	/// begins at -1.
	/// </summary>
	public int[] listChip = {1, 5, 10, 50};
	private int chip = -1;
	private bool canBet;
	private float timeLeft;
	/// <summary>
	/// My per-door totals as last drawn; ReceiveBet compares new totals against them to see which
	/// doors grew.
	/// </summary>
	private long[] lastMyBets = new long[6];
	/// <summary>
	/// Per-seat results from ReceiveMatchEnd, read by MoDiaFinished once the dish opens, and
	/// indexed like table.players.
	/// </summary>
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
		UpdateUserBalance (Config.balance);
		for (int i = 0; i < listName.Length; i++) {
			ShowPlayer (i);
		}
		ReceiveRegisterBoss (table.bossID);
		// Starts with my bets at zero and the server's door totals, or all zeros if there are
		// none.
		ShowCuoc (new long[6], table.listTongCuocs ?? new long[6]);
		changeBossObj.SetActive (false);
		ChonChip ();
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
			// The count shows only while canBet holds, yet timeLeft keeps falling, so time spent
			// shaking before ShakeDiaFinished still comes off the window.
			txtTime.text = canBet && timeLeft > 0 ? ((int)timeLeft).ToString () : string.Empty;
			if (timeLeft <= 0)
				canBet = false;
		}
	}

	void ShowPlayer (int i)
	{
		listName [i].text = table.players [i] == null ? string.Empty : table.players [i].user.name;
		listGoldWin [i].text = string.Empty;
	}

	public void UpdateUserBalance (Balance userBalance)
	{
		if (userBalance.userId == Config.user.id)
			UpdateUserBalance ((int)(Config.currentTable.info.currentMoney == TableInfo.TYPE_MEGA ? userBalance.gem : userBalance.gold));
	}

	public void UpdateUserBalance (int balance)
	{
		txtBalance.text = Config.ConvertAmountToShortText (balance);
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

	int SeatOf (int id)
	{
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.id == id)
				return i;
		}
		return -1;
	}

	public void Joining (MatchPlayer player)
	{
		int i = System.Array.IndexOf (table.players, null);
		if (i >= 0) {
			table.players [i] = player;
			ShowPlayer (i);
		}
	}

	public void ShowQuit (int uid)
	{
		if (uid == Config.user.id) {
			LockScene.Instance.LoadLevel ("ManageTableScreen");
			return;
		}
		// Clears every seat holding that id, not only the first one.
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.id == uid) {
				table.players [i] = null;
				ShowPlayer (i);
			}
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

	void Bet (int door)
	{
		if (!canBet)
			return;
		SoundManager.Instance.click ();
		long[] bets = new long[6];
		// Bets one door per click: door 2 at a 500 stake sends {0, 0, 500, 0, 0, 0}.
		bets [door] = listChip [chip] * table.info.minBet;
		ClientRequest.SendBauCuaBet (bets);
	}

	void BetBau () { Bet (0); }
	void BetCua () { Bet (1); }
	void BetTom () { Bet (2); }
	void BetCa () { Bet (3); }
	void BetGa () { Bet (4); }
	void BetNai () { Bet (5); }

	/// <summary>
	/// Double, revert and cancel are each sent only inside the betting window.
	/// </summary>
	void DoubleBet ()
	{
		if (canBet)
			ClientRequest.SendBauCuaDoubleBet ();
	}

	void RevertBet ()
	{
		if (canBet)
			ClientRequest.SendBauCuaRevertBet ();
	}

	void CancelBet ()
	{
		if (canBet)
			ClientRequest.SendBauCuaCancelBet ();
	}

	/// <summary>
	/// The banker requests below are sent whatever the state of the betting window.
	/// </summary>
	void RegisterBoss ()
	{
		ClientRequest.SendBauCuaRegisterBoss ();
	}

	void UnRegisterBoss ()
	{
		ClientRequest.SendBauCuaUnRegisBoss ();
	}

	void RemoveBoss ()
	{
		ClientRequest.SendBauCuaRemoveBoss ();
	}

	void AcceptBoss ()
	{
		changeBossObj.SetActive (false);
		ClientRequest.SendBauCuaAcceptRegisBoss ();
	}

	void RejectBoss ()
	{
		changeBossObj.SetActive (false);
		ClientRequest.SendBauCuaRejectRegisBoss ();
	}

	/// <summary>
	/// Called by ReceiveStartBet's 3-second Invoke to tell the dish to stop.
	/// </summary>
	void StopShake ()
	{
		dia.ShakeFinished ();
	}

	public void ShakeDiaFinished ()
	{
		canBet = true;
	}

	// Back at the table after a reconnect: the seats, the banker, my bets and the doors' totals, the time left.
	public void ShowReconnect (Table _table, long[] listMyBets)
	{
		table = _table;
		for (int i = 0; i < listName.Length; i++) {
			ShowPlayer (i);
		}
		ReceiveRegisterBoss (table.bossID);
		ShowCuoc (listMyBets, table.listTongCuocs);
		timeLeft = table.timePlay;
		canBet = table.timePlay > 0;
		// The time text is blanked here; Update redraws it on the next frame if betting is open.
		txtTime.text = string.Empty;
	}

	public void MoDiaFinished ()
	{
		string kq = string.Empty;
		for (int i = 0; i < 6; i++) {
			// dia.listKq holds how many dice show each face, and each die repeats that face's
			// name; counts {2, 0, 0, 1, 0, 0} give the baucua01 text twice, then baucua04.
			for (int k = 0; k < dia.listKq [i]; k++) {
				kq += LanguageManager.GetText ("baucua0" + (i + 1)) + " ";
			}
		}
		txtResult.text = kq.Trim ();
		// Bounded by both arrays; empty seats and zero results stay blank, and wins get a leading
		// "+".
		for (int i = 0; i < listGoldWin.Length && i < lastAmount.Length; i++) {
			if (table.players [i] != null && lastAmount [i] != 0)
				listGoldWin [i].text = (lastAmount [i] > 0 ? "+" : string.Empty) + Config.ConvertAmountToShortText (lastAmount [i]);
		}
		QuickPaymentPopUp.OfferAfterMatch (notEnoughIds, quickPaymentButton, transform);
	}

	public void ReceiveStartBet ()
	{
		ShowCuoc (new long[6], new long[6]);
		txtResult.text = string.Empty;
		for (int i = 0; i < listGoldWin.Length; i++) {
			listGoldWin [i].text = string.Empty;
		}
		for (int i = 0; i < listTienBay.Count; i++) {
			Destroy (listTienBay [i].gameObject);
		}
		listTienBay.Clear ();
		// The window uses XocDiaScreen's TIME_BET; this method does not open betting itself,
		// ShakeDiaFinished does.
		timeLeft = XocDiaScreen.TIME_BET;
		dia.StartXocDia ();
		Invoke ("StopShake", 3f);
	}

	void ShowCuoc (long[] myBets, long[] countBets)
	{
		// Needs six entries in both arrays; lastMyBets keeps the array passed in, and ReceiveBet's
		// next comparison uses it.
		for (int i = 0; i < 6; i++) {
			listMyCuoc [i].text = myBets [i] > 0 ? Config.ConvertAmountToShortText (myBets [i]) : string.Empty;
			listTongCuoc [i].text = countBets [i] > 0 ? Config.ConvertAmountToShortText (countBets [i]) : string.Empty;
		}
		lastMyBets = myBets;
	}

	public void ReceiveBet (int idBet, long[] myBets, long[] countBets)
	{
		if (idBet == Config.user.id) {
			for (int i = 0; i < 6; i++) {
				// Only this user's own increases fly: a door rising from 1000 to 3000 at minBet
				// 1000 sends 2 chips from the balance to that door's total.
				if (myBets [i] > lastMyBets [i]) {
					BauCuaItemTienBay tienBay = new GameObject ("tienBay").AddComponent<BauCuaItemTienBay> ();
					tienBay.transform.parent = listTongCuoc [i].transform;
					tienBay.setup ((myBets [i] - lastMyBets [i]) / table.info.minBet, table.info.minBet, txtBalance.transform.position, listTongCuoc [i].transform.position);
					listTienBay.Add (tienBay);
				}
			}
		}
		ShowCuoc (myBets, countBets);
	}

	public void ReceiveCancelBet (int idBet, long[] myBets, long[] countBets)
	{
		// Cancel and revert only redraw, with no chip animation.
		ShowCuoc (myBets, countBets);
	}

	public void ReceiveRevertBet (int idBet, long[] myBets, long[] countBets)
	{
		ShowCuoc (myBets, countBets);
	}

	public void ReceiveMatchEnd (int nextSessionId, int[] listBoKetQua, long[] listAmount)
	{
		ThreadControl.QueueOnMainThread (() => {
			canBet = false;
			timeLeft = 0;
			txtTime.text = string.Empty;
			lastAmount = listAmount;
			// The dish result is the last entry of listBoKetQua.
			dia.SetStartResult (listBoKetQua [listBoKetQua.Length - 1]);
		});
	}

	public void ReceiveRegisterBoss (int bossId)
	{
		table.bossID = bossId;
		// The name stays blank when the banker isn't seated.
		txtBoss.text = string.Empty;
		for (int i = 0; i < table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.id == bossId)
				txtBoss.text = table.players [i].user.name;
		}
	}

	public void receiveBauCuaWaitChangeBoss (bool isWait)
	{
		// Shows or hides the banker prompt, with the xocdia11 text while it is shown.
		changeBossObj.SetActive (isWait);
		txtThongBao.text = isWait ? LanguageManager.GetText ("xocdia11") : string.Empty;
	}
}
