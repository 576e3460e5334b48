/*
 * Betting screen for a two-sided round. One live instance is kept, and it survives scene loads. On
 * Start it asks the server for the round state, and after that it mostly reacts to server
 * callbacks, which rewrite the labels and the cached own stakes and player counts. Update counts
 * the bet timer down locally, and ShowResult stops it. The bet buttons only check the input and
 * send a request; the shown stakes change only when ReceiveBet arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class TaiXiuScreen : MonoBehaviour
{
	private static TaiXiuScreen instance;

	public static TaiXiuScreen Instance {
		get {
			return instance;
		}
	}

	public const int TAI = 1;
	public const int XIU = 2;

	public tk2dTextMesh txtTime;
	public tk2dTextMesh txtTai;
	public tk2dTextMesh txtXiu;
	public tk2dTextMesh txtMyTai;
	public tk2dTextMesh txtMyXiu;
	public tk2dTextMesh txtResult;
	public tk2dTextMesh txtBalance;
	public tk2dTextMesh txtRank;
	public tk2dTextMesh txtHistory;
	public tk2dUITextInput inputBet;
	/// <summary>
	/// Seconds left in the betting phase. It is set from server values and lowered each frame by
	/// Update; zero stops the countdown.
	/// </summary>
	private float timeRemain;
	/// <summary>
	/// Own stake on each side. It is cached so that a callback reporting only one side can still
	/// redraw both.
	/// </summary>
	private long myTai, myXiu;
	private int countTai, countXiu;

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void Start ()
	{
		ClientRequest.requestTaiXiu ();
	}

	void Update ()
	{
		if (timeRemain > 0) {
			timeRemain -= Time.deltaTime;
			// Ceiling keeps the label at 1 until the last fraction passes; for example, 2.3
			// seconds shows 3.
			txtTime.text = string.Empty + (int)System.Math.Ceiling (timeRemain);
		}
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	public void Init (TaiXiu taiXiu, long betTai, long betXiu, int[] gates)
	{
		timeRemain = taiXiu.betTime;
		ShowTotal (taiXiu.countTai, taiXiu.countXiu, taiXiu.totalTai, taiXiu.totalXiu);
		ShowMyBet (betTai, betXiu);
		ShowBalance ();
		// A three-value array means the round already has a result, so it is shown at once; other
		// lengths are ignored.
		if (gates.Length == 3) {
			ShowResult (gates);
		}
	}

	public void BetTai ()
	{
		Bet (TAI);
	}

	public void BetXiu ()
	{
		Bet (XIU);
	}

	private void Bet (int side)
	{
		long amount;
		// Non-numeric, overflowing, zero or negative input gets a toast, and nothing is sent.
		if (!long.TryParse (inputBet.Text, out amount) || amount <= 0) {
			Toat.Instance.ShowToat (LanguageManager.GetText ("taixiu01"));
			return;
		}
		ClientRequest.TaiXiuBet (side, amount);
	}

	public void ReceiveBet (int type, long amount, int myBalance, long myBetTotal)
	{
		Config.balance.gold = myBalance;
		// Only the side named by type takes the server total; any type other than TAI counts as
		// XIU.
		if (type == TAI) {
			ShowMyBet (myBetTotal, myXiu);
		} else {
			ShowMyBet (myTai, myBetTotal);
		}
		ShowBalance ();
	}

	public void UpdateTotal (int type, int quantity, long totalTai, long totalXiu)
	{
		// Only one side's count changes; the other keeps its cached value before ShowTotal
		// rewrites both.
		if (type == TAI) {
			countTai = quantity;
		} else {
			countXiu = quantity;
		}
		ShowTotal (countTai, countXiu, totalTai, totalXiu);
	}

	private void ShowTotal (int countTai, int countXiu, long totalTai, long totalXiu)
	{
		this.countTai = countTai;
		this.countXiu = countXiu;
		txtTai.text = LanguageManager.GetText ("taixiu02") + " " + Config.FormatGold (totalTai) + " (" + countTai + ")";
		txtXiu.text = LanguageManager.GetText ("taixiu03") + " " + Config.FormatGold (totalXiu) + " (" + countXiu + ")";
	}

	private void ShowMyBet (long tai, long xiu)
	{
		myTai = tai;
		myXiu = xiu;
		txtMyTai.text = Config.FormatGold (tai);
		txtMyXiu.text = Config.FormatGold (xiu);
	}

	private void ShowBalance ()
	{
		txtBalance.text = Config.FormatGold (Config.balance.gold) + " ©";
	}

	public void StartRound (int time)
	{
		timeRemain = time;
		txtResult.text = string.Empty;
		ShowMyBet (0, 0);
		ShowTotal (0, 0, 0, 0);
	}

	public void ShowResult (int[] gates)
	{
		timeRemain = 0;
		txtTime.text = string.Empty;
		// The sum picks the label: 11 or more uses taixiu02, the same text as the TAI total,
		// otherwise taixiu03. For example, 4-5-2 sums to 11 and gives taixiu02.
		int sum = gates [0] + gates [1] + gates [2];
		txtResult.text = gates [0] + " - " + gates [1] + " - " + gates [2] + " = " + sum + " "
			+ LanguageManager.GetText (sum >= 11 ? "taixiu02" : "taixiu03");
	}

	public void EndRound (long balance)
	{
		Config.balance.gold = balance;
		ShowBalance ();
		// This screen outlives scene changes, so the lobby's gold is refreshed only when that
		// screen is current and alive.
		if (LockScene.currentScreen.Equals ("ListGameScreen") && ListGameScreen.Instance != null) {
			ListGameScreen.Instance.UpdateGold ();
		}
	}

	public void Refund (int type, long amount)
	{
		if (type == TAI) {
			// The refund is subtracted from the cached stake of that side; for example, myTai 500
			// and a refund of 200 show 300.
			ShowMyBet (myTai - amount, myXiu);
		} else {
			ShowMyBet (myTai, myXiu - amount);
		}
		Toat.Instance.ShowToat (LanguageManager.GetText ("taixiu04") + " " + Config.FormatGold (amount));
	}

	public void TouchRank ()
	{
		ClientRequest.taiXiuRank ();
	}

	public void TouchHistory ()
	{
		ClientRequest.taiXiuHistory ();
	}

	public void ShowRank (int myRank, List<UserInfoModel> listTop)
	{
		// A rank of zero or less prints N/A; the top list follows, numbered from 1.
		string text = LanguageManager.GetText ("taixiu05") + " " + (myRank > 0 ? string.Empty + myRank : "N/A");
		for (int i = 0; i < listTop.Count; i++) {
			text += "\n" + (i + 1) + ". " + listTop [i].user.name + " " + Config.FormatGold (listTop [i].vRank);
		}
		txtRank.text = text;
	}

	public void ShowHistory (List<MatchLog> listHistory)
	{
		string text = string.Empty;
		foreach (MatchLog log in listHistory) {
			text += log.timeLog + " " + log.gameLog + "\n";
		}
		txtHistory.text = text;
	}

	public void Close ()
	{
		// The server is told first, then the button hidden by TaiXiuButton.Open is restored, and
		// the object is destroyed; OnDestroy then clears Instance.
		ClientRequest.closeTaiXiu ();
		if (TaiXiuButton.Instance != null) {
			TaiXiuButton.Instance.gameObject.SetActive (true);
		}
		Destroy (gameObject);
	}
}
