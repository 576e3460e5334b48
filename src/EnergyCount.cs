using System;
using System.Collections.Generic;
using UnityEngine;
using tofu.god.model;

/// <summary>
/// Receives what the server sends through PacketListener: the connection steps (handshake, version
/// check, setup config, ping, reconnect) and the events of the table and game screens.
/// </summary>
public class EnergyCount : MonoBehaviour {

	private static EnergyCount instance;
	public static EnergyCount Instance {
		get { return instance; }
	}

	/// <summary>
	/// Round trip times of the last pings (ms), and the time the last ping was sent.
	/// </summary>
	public static List<long> pings = new List<long> ();
	public static long lastPing;

	public ForceUpdateVersion forceUpdate;

	void Awake () {
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		forceUpdate.gameObject.SetActive (false);
	}

	void Start () {
		InvokeRepeating ("Ping", 3f, 3f);
	}

	/// <summary>
	/// Three pings without an answer count as a lost connection.
	/// </summary>
	void Ping () {
		if (Config.pingCount >= 3) {
			Reconnect ();
			return;
		}
		Config.pingCount++;
		lastPing = (long)DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1)).TotalMilliseconds;
		ClientRequest.Ping2 (Config.pingCount);
	}

	#region connection

	public void Connect () {
		ClientRequest.Connect ();
	}

	/// <summary>
	/// The key has come. A start (nobody signed in yet) goes on with the version check; a
	/// reconnect of a signed-in user is answered by the server with the session.
	/// </summary>
	public void ConnectServerSuccess () {
		LockScene.reconnectCount = 0;
		if (Config.user == null) {
			ClientRequest.sendClientVersion ();
		}
	}

	public void receiveClientVersion (int updateStatus, int verCurrServer, string link, string infoChange, string messageVer) {
		if (LockScene.currentScreen.Equals ("MSplash")) {
			MSplash.instance.receiveClientVersion (updateStatus, verCurrServer, link, infoChange, messageVer);
		} else {
			LockScene.Instance.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Keeps the pairs in Config.listConfigInfos and in setupconfig.bytes ("k$v%k$v"), then starts login.
	/// </summary>
	public void receiveSetupConfig (int versionConfig, List<ConfigInfo> listConfigs) {
		List<string> pairs = new List<string> ();
		foreach (ConfigInfo cf in listConfigs) {
			pairs.Add (cf.k + "$" + cf.v);
		}
		ConfigPlatform.WriteAllText (ConfigSQL.htap + "/setupconfig.bytes", string.Join ("%", pairs.ToArray ()));
		PlayerPrefs.SetInt (MSplash.VERSIONCONFIG, versionConfig);
		Config.listConfigInfos.Clear ();
		Config.listConfigInfos.AddRange (listConfigs);
		Config.hotline = ConfigKeyInfo.getHotLineInfo ();
		PlayerPrefs.SetString ("hotline", Config.hotline);
		PlayerPrefs.Save ();
		if (LockScene.currentScreen.Equals ("MSplash")) {
			// A saved account (IS_GUEST "false", set by the login screens) signs in again.
			Config.isGuest = !PlayerPrefs.GetString ("IS_GUEST").Equals ("false");
			MSplash.instance.StartLogin ();
		}
	}

	public void showForceUpdate (int updateStatus, int verCurrServer, string link, string infoChange, string messageVer) {
		Config.serverVersion = verCurrServer;
		Config.linkUpdateUrl = link;
		forceUpdate.gameObject.SetActive (true);
		forceUpdate.showUpdate (messageVer);
	}

	/// <summary>
	/// The connection is lost: on the start screen it retries three times, then shows the
	/// disconnection panel; elsewhere the disconnection popup offers to reconnect.
	/// </summary>
	public void Reconnect () {
		ThreadControl.QueueOnMainThread (() => {
			ConfigPlatform.closeSocket ();
			if (!LockScene.currentScreen.Equals ("MSplash")) {
				ThongBaoDisConnect.Instance.showInfoMain ();
			} else if (LockScene.reconnectCount < 3) {
				LockScene.reconnectCount++;
				Config.ResetConfigMini ();
				MSplash.instance.setRetry ();
			} else {
				MSplash.instance.setLoadingDisconnection ();
			}
		});
	}

	public void setCallContact () {
		Application.OpenURL ("tel:" + Config.hotline);
	}

	#endregion

	#region table and games (later issues)

	public void waitForTableKick (string log) { }
	public void showNotice (string noticeCode) { }
	public void showRetrievePopUp (string messages) { }
	public void ShowEffectPayment (string info = "") { }
	public void ChangeAvatar (string avatarUrl) { }
	public void OffHoaDao () { }
	public void resetList () { }
	public void Joining (MatchPlayer player) { }
	public void Master (int uid) { }
	public void ActiveCuocLon (int maxRate) { }
	public void TableStart (int firstUid, Card[] listCard, int[] listHono) { }
	public void ShowBaoXam (int uid) { }
	public void ShowMatchXam (int uid) { }
	public void ShowTurn (int turn) { }
	public void ShowPass (int uid) { }
	public void ReceiveMatchCast (int uid) { }
	public void ShowAction (int uid, List<Card> listCard, int typeCast) { }
	public void ShowActionLieng (int uid, long amount, int typeCast) { }
	public void ShowMatchSteal (int to, int typeQuit, int amountChange) { }
	public void ShowMatchWin (int typeMatch, int typeWin) { }
	public void GetMatchResult (BinhResult result) { }
	public void tableEndTL (MatchPlayerResult[] listPlayerResult, List<Hand> listHand) { }
	public void TableEnd (TienLenPlayerResult[] listPlayerResult, List<Hand> listHand) { }
	public void ShowDKQuit (int uid) { }
	public void ShowQuit (int uid) { }
	public void ShowForceQuit (int uid) { }
	public void Chat (string text, int uid) { }
	public void EmotionIcon (int typeEmo, int uid) { }
	public void ShowReconnect (Table table, List<Card> listCard, int currentTurnPlayerID, int currentSecond, int[] playerIds,
		int[] statePlayer, long[] listMyBets, int lanToConLai, string theoAndUpbo) { }
	public void ShowReconnectBaCay (Table table, List<Card> listCard, long myBetToBot, long myBetGa, int[] listIdOppDanhBien,
		long[] listAmountOfDanhBien, int[] listIdKeCua, long[] listAmountofKeCua) { }
	public void WaitXocDiaAwakeFinish (bool isNeedRegisBoss) { }
	public void WaitBauCuaAwakeFinish (bool isNeedRegisBoss) { }
	public void ChangeBossBaCay (bool isNeedRegisBoss) { }
	public void InitListDanhSach (List<BongDa> listDanhSach) { }
	public void InitListResult (List<BongDa> listResult) { }
	public void InitListHistory (List<BongDaHistoryBet> listBet) { }
	public void InitListDapTrung (List<ShopItem> listItem) { }
	public void OpenDapTrungScene (int id, string result) { }
	public void InitDaptrungHistory (List<DoiThuongHistory> listHistory) { }
	public void InitListThe (string name, string phone) { }
	public void InitTaiXiu (TaiXiu taiXiu, long betTai, long betXiu, int[] gates) { }
	public void TaiXiuBet (int typeBet, long amount, int myBalance, long myBetTotal) { }
	public void UpdateTaiXiu (int typeUpdate, int quantityBet, long taiBetAmount, long xiuBetAmount) { }
	public void TaiXiuResult (int[] gates) { }
	public void TaiXiuEnd (long balance) { }
	public void TaiXiuStart (int timeRemain) { }
	public void TaiXiuRefund (int type, long amountReturn, long gemReturn) { }
	public void TaiXiuRank (int myRank, List<UserInfoModel> listTop) { }
	public void TaiXiuHistory (List<MatchLog> listHistory) { }
	public void TaiXiuReconnect () { }

	#endregion
}
