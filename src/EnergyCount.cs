/*
 * A single object that lives across scenes and that the network side calls back into. It runs the
 * ping loop that detects a lost connection and drives start-up: key exchange, version check, setup
 * config, then login. It forwards each table and event message to whichever game or event screen
 * currently exists. The forwarding handlers queue their work through
 * ThreadControl.QueueOnMainThread and check each screen's static Instance, skipping null ones.
 * Shared state lives in Config: pingCount, user, hotline and the last payment amounts.
 */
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
	/// <summary>
	/// Milliseconds since the Unix epoch at the moment Ping last sent a request.
	/// </summary>
	public static long lastPing;

	/// <summary>
	/// Update panel, hidden in Awake and shown by showForceUpdate.
	/// </summary>
	public ForceUpdateVersion forceUpdate;

	/// <summary>
	/// Destroys any earlier instance's object so the newest one wins; DontDestroyOnLoad then keeps
	/// this one through scene loads.
	/// </summary>
	void Awake () {
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		forceUpdate.gameObject.SetActive (false);
	}

	void Start () {
		// The first ping fires 3 s after Start, then one every 3 s. If pingCount starts at 0 and
		// no answer lowers it, ticks at 3, 6 and 9 s raise it to 3. The tick at 12 s then calls
		// Reconnect.
		InvokeRepeating ("Ping", 3f, 3f);
	}

	/// <summary>
	/// Three pings without an answer count as a lost connection.
	/// </summary>
	void Ping () {
		if (Config.pingCount >= 3) {
			// Returns without sending, so this tick adds no ping.
			Reconnect ();
			return;
		}
		Config.pingCount++;
		lastPing = (long)DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1)).TotalMilliseconds;
		// The current count is sent with the ping.
		ClientRequest.Ping2 (Config.pingCount);
	}

	/// <summary>
	/// Tells the server the app goes to the background and comes back, unless the trip out is a
	/// purchase, Facebook or the gallery (lockApplicationPause), which ends when the app comes back.
	/// </summary>
	void OnApplicationPause (bool paused) {
		if (App360Plugin.Instance.lockApplicationPause) {
			// While locked, the lock takes the pause flag, so the pause keeps it set and the
			// resume clears it. Neither step is reported to the server.
			App360Plugin.Instance.lockApplicationPause = paused;
		} else if (paused) {
			ClientRequest.RequestPause ();
		} else {
			ClientRequest.RequestUnPause ();
		}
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
		// Resets the splash retry counter used by Reconnect, so each successful key exchange
		// allows three fresh retries.
		LockScene.reconnectCount = 0;
		if (Config.user == null) {
			ClientRequest.sendClientVersion ();
		}
	}

	public void receiveClientVersion (int updateStatus, int verCurrServer, string link, string infoChange, string messageVer) {
		// Outside the splash screen, the version answer only lowers the LockScene blocker.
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
		// The file is overwritten each time; an empty list writes an empty file.
		ConfigPlatform.WriteAllText (ConfigSQL.path + "/setupconfig.bytes", string.Join ("%", pairs.ToArray ()));
		PlayerPrefs.SetInt (MSplash.VERSIONCONFIG, versionConfig);
		// The shared list is cleared and refilled in place, so code holding a reference to it sees
		// the new entries.
		Config.listConfigInfos.Clear ();
		Config.listConfigInfos.AddRange (listConfigs);
		// Must follow the refill, because the hotline is read from the new list. Config.hotline
		// feeds setCallContact, and the PlayerPrefs copy keeps it across runs.
		Config.hotline = ConfigKeyInfo.getHotLineInfo ();
		PlayerPrefs.SetString ("hotline", Config.hotline);
		// Writes the version and hotline prefs to disk now rather than at quit.
		PlayerPrefs.Save ();
		if (LockScene.currentScreen.Equals ("MSplash")) {
			// A saved account (IS_GUEST "false", set by the login screens) signs in again.
			Config.isGuest = !PlayerPrefs.GetString ("IS_GUEST").Equals ("false");
			MSplash.instance.StartLogin ();
		}
	}

	public void showForceUpdate (int updateStatus, int verCurrServer, string link, string infoChange, string messageVer) {
		// Config keeps the server version and update link before the panel is shown with the
		// server message.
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
		// Runs as one queued action in order: close the socket, then choose the screen. On the
		// splash screen, losses with reconnectCount 0, 1 and 2 retry and raise it to 1, 2 and 3.
		// The next loss, with the count at 3, shows the disconnection panel until
		// ConnectServerSuccess resets the count.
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
		// Hands a tel: URI with the stored hotline to the OS.
		Application.OpenURL ("tel:" + Config.hotline);
	}

	#endregion

	#region table and game screens

	public void waitForTableKick (string log) {
		// Calls LockScene and Toat2 directly rather than queuing through ThreadControl.
		LockScene.Instance.gameObject.SetActive (false);
		Toat2.Instance.ShowToat (log);
	}
	public void showNotice (string noticeCode) {
		// The code is shown as given, not looked up through LanguageManager.
		ThreadControl.QueueOnMainThread (() => ThongBao.Instance.ShowInfo (noticeCode));
	}
	public void showRetrievePopUp (string messages) {
		ThreadControl.QueueOnMainThread (() => MLoginScreen.instance.showText (messages));
	}
	public void ShowEffectPayment (string info = "") {
		// Type 1 when no gem was added, type 2 when gems but no gold were added, type 3 when both
		// were. For example, lastAddGold 5000 with lastAddGem 0 gives 1, and both at zero also
		// give 1.
		int type = Config.lastAddGem <= 0 ? 1 : Config.lastAddGold <= 0 ? 2 : 3;
		// Without info, builds the payment15 text from the amounts matching the type: gold, gem,
		// or both separated by a space. A caller's info skips this but still uses the computed
		// type for the coin effect.
		if (info.Equals (string.Empty)) {
			string gold = Config.FormatGold (Config.lastAddGold) + "^Cffffffff©^Cff9100ff", gem = Config.FormatGold (Config.lastAddGem) + "^Cffffffff¶^Cff9100ff";
			info = string.Format (LanguageManager.GetText ("payment15"), type == 1 ? gold : type == 2 ? gem : gold + " " + gem);
		}
		ThongBao.Instance.ShowInfoWithCoinEffect (info, type);
	}
	/// <summary>
	/// The uploaded avatar's URL: the profile and the lobby or table list load it in place of the cached one.
	/// </summary>
	public void ChangeAvatar (string avatarUrl) {
		Config.user.avatarUrl = avatarUrl;
		Config.avatar = null;
		// UserInfo.Instance must exist here; the list and table screens are updated only when
		// open. Each load runs as a coroutine on its screen, so destroying that screen stops its
		// load.
		UserInfo.Instance.StartCoroutine (Config.LoadAvatarURL (UserInfo.Instance.avatar, avatarUrl, true));
		if (ListGameScreen.Instance != null) {
			ListGameScreen.Instance.StartCoroutine (Config.LoadAvatarURL (ListGameScreen.Instance.avatar, avatarUrl, true));
		}
		if (ManageTableScreen.Instance != null) {
			ManageTableScreen.Instance.StartCoroutine (Config.LoadAvatarURL (ManageTableScreen.Instance.avatar, avatarUrl, true));
		}
	}
	public void OffHoaDao () { }
	public void resetList () {
		// Shows a toast and asks the server for the match list again.
		ThreadControl.QueueOnMainThread (() => {
			Toat.Instance.ShowToat (LanguageManager.GetText ("bongdascreen01"));
			ClientRequest.RequestListMatch ();
		});
	}
	/// <summary>
	/// Checks each of the seven game screens in independent ifs, so every screen that has an
	/// instance gets the player.
	/// </summary>
	public void Joining (MatchPlayer player) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.TableJoin (player);
			}
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.Joining (player);
			}
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.Joining (player);
			}
			if (MauBinhScreen.Instance != null) {
				MauBinhScreen.Instance.Joining (player);
			}
			if (XocDiaScreen.Instance != null) {
				XocDiaScreen.Instance.Joining (player);
			}
			if (BauCuaScreen.Instance != null) {
				BauCuaScreen.Instance.Joining (player);
			}
			if (BaCayScreen.Instance != null) {
				BaCayScreen.Instance.Joining (player);
			}
		});
	}
	/// <summary>
	/// Only Lieng, TienLen, TaLa and MauBinh receive the master change; the other screens are not
	/// told.
	/// </summary>
	public void Master (int uid) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.SetMaster (uid);
			}
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.SetMaster (uid);
			}
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.SetMaster (uid);
			}
			if (MauBinhScreen.Instance != null) {
				MauBinhScreen.Instance.SetMaster (uid);
			}
		});
	}
	/// <summary>
	/// Only TaLaScreen takes the maxRate value.
	/// </summary>
	public void ActiveCuocLon (int maxRate) {
		ThreadControl.QueueOnMainThread (() => {
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.ActiveCuocLon (maxRate);
			}
		});
	}
	/// <summary>
	/// listHono goes only to MauBinhScreen; the other screens start with the first player's id and
	/// the cards.
	/// </summary>
	public void TableStart (int firstUid, Card[] listCard, int[] listHono) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.TableStart (firstUid, listCard);
			}
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.TableStart (firstUid, listCard);
			}
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.TableStart (firstUid, listCard);
			}
			if (MauBinhScreen.Instance != null) {
				MauBinhScreen.Instance.TableStart (firstUid, listCard, listHono);
			}
		});
	}
	/// <summary>
	/// The Xam notices go only to TienLenBaseScreen.
	/// </summary>
	public void ShowBaoXam (int uid) {
		ThreadControl.QueueOnMainThread (() => {
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.ShowBaoXam (uid);
			}
		});
	}
	public void ShowMatchXam (int uid) {
		ThreadControl.QueueOnMainThread (() => {
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.ShowMatchXam (uid);
			}
		});
	}
	public void ShowTurn (int turn) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.ShowTurn (turn);
			}
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.ShowTurn (turn);
			}
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.ShowTurn (turn);
			}
		});
	}
	/// <summary>
	/// Only Lieng and TienLen show a pass.
	/// </summary>
	public void ShowPass (int uid) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.ShowPass (uid);
			}
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.ShowPass (uid);
			}
		});
	}
	public void ReceiveMatchCast (int uid) {
		ThreadControl.QueueOnMainThread (() => {
			if (MauBinhScreen.Instance != null) {
				MauBinhScreen.Instance.ReceiveMatchCast (uid);
			}
		});
	}
	public void ShowAction (int uid, List<Card> listCard, int typeCast) {
		ThreadControl.QueueOnMainThread (() => {
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.ShowAction (uid, listCard, typeCast);
			}
		});
	}
	/// <summary>
	/// Lieng gets a bet amount here, while TienLen's ShowAction gets the cards played.
	/// </summary>
	public void ShowActionLieng (int uid, long amount, int typeCast) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.ShowAction (uid, amount, typeCast);
			}
		});
	}
	/// <summary>
	/// The arguments are reordered for the screens, which take amountChange first, then to and
	/// typeQuit.
	/// </summary>
	public void ShowMatchSteal (int to, int typeQuit, int amountChange) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.ShowMatchSteal (amountChange, to, typeQuit);
			}
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.ShowMatchSteal (amountChange, to, typeQuit);
			}
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.ShowMatchSteal (amountChange, to, typeQuit);
			}
		});
	}
	public void ShowMatchWin (int typeMatch, int typeWin) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.ShowMatchWin (typeMatch, typeWin);
			}
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.ShowMatchWin (typeMatch, typeWin);
			}
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.ShowMatchWin (typeMatch, typeWin);
			}
		});
	}
	public void GetMatchResult (BinhResult result) {
		ThreadControl.QueueOnMainThread (() => {
			if (MauBinhScreen.Instance != null) {
				MauBinhScreen.Instance.GetMatchResult (result);
			}
		});
	}
	/// <summary>
	/// Takes MatchPlayerResult and goes to Lieng and TaLa; TienLen's end uses TableEnd below with
	/// TienLenPlayerResult.
	/// </summary>
	public void tableEndTL (MatchPlayerResult[] listPlayerResult, List<Hand> listHand) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.TableEnd (listPlayerResult, listHand);
			}
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.TableEnd (listPlayerResult, listHand);
			}
		});
	}
	public void TableEnd (TienLenPlayerResult[] listPlayerResult, List<Hand> listHand) {
		ThreadControl.QueueOnMainThread (() => {
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.TableEnd (listPlayerResult, listHand);
			}
		});
	}
	public void ShowDKQuit (int uid) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.ShowDKQuit (uid);
			}
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.ShowDKQuit (uid);
			}
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.ShowDKQuit (uid);
			}
			if (MauBinhScreen.Instance != null) {
				MauBinhScreen.Instance.ShowDKQuit (uid);
			}
			if (XocDiaScreen.Instance != null) {
				XocDiaScreen.Instance.ShowDKQuit (uid);
			}
			if (BauCuaScreen.Instance != null) {
				BauCuaScreen.Instance.ShowDKQuit (uid);
			}
			if (BaCayScreen.Instance != null) {
				BaCayScreen.Instance.ShowDKQuit (uid);
			}
		});
	}
	public void ShowQuit (int uid) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.ShowQuit (uid);
			}
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.ShowQuit (uid);
			}
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.ShowQuit (uid);
			}
			if (MauBinhScreen.Instance != null) {
				MauBinhScreen.Instance.ShowQuit (uid);
			}
			if (XocDiaScreen.Instance != null) {
				XocDiaScreen.Instance.ShowQuit (uid);
			}
			if (BauCuaScreen.Instance != null) {
				BauCuaScreen.Instance.ShowQuit (uid);
			}
			if (BaCayScreen.Instance != null) {
				BaCayScreen.Instance.ShowQuit (uid);
			}
		});
	}
	/// <summary>
	/// A forced quit is shown the same way as a normal quit.
	/// </summary>
	public void ShowForceQuit (int uid) {
		ShowQuit (uid);
	}
	/// <summary>
	/// Chat and emotions go to all seven game screens, like Joining and ShowQuit.
	/// </summary>
	public void Chat (string text, int uid) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.setChat (text, uid);
			}
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.setChat (text, uid);
			}
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.setChat (text, uid);
			}
			if (MauBinhScreen.Instance != null) {
				MauBinhScreen.Instance.setChat (text, uid);
			}
			if (XocDiaScreen.Instance != null) {
				XocDiaScreen.Instance.setChat (text, uid);
			}
			if (BauCuaScreen.Instance != null) {
				BauCuaScreen.Instance.setChat (text, uid);
			}
			if (BaCayScreen.Instance != null) {
				BaCayScreen.Instance.setChat (text, uid);
			}
		});
	}
	public void EmotionIcon (int typeEmo, int uid) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.setEmotionIcon (typeEmo, uid);
			}
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.setEmotionIcon (typeEmo, uid);
			}
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.setEmotionIcon (typeEmo, uid);
			}
			if (MauBinhScreen.Instance != null) {
				MauBinhScreen.Instance.setEmotionIcon (typeEmo, uid);
			}
			if (XocDiaScreen.Instance != null) {
				XocDiaScreen.Instance.setEmotionIcon (typeEmo, uid);
			}
			if (BauCuaScreen.Instance != null) {
				BauCuaScreen.Instance.setEmotionIcon (typeEmo, uid);
			}
			if (BaCayScreen.Instance != null) {
				BaCayScreen.Instance.setEmotionIcon (typeEmo, uid);
			}
		});
	}
	/// <summary>
	/// One reconnect message carries state for several games, and each screen takes the parts it
	/// uses. Lieng also gets lanToConLai and theoAndUpbo, TienLen and TaLa the current turn,
	/// MauBinh the seconds and player states, XocDia and BauCua the player's own bets. BaCay has
	/// its own message below.
	/// </summary>
	public void ShowReconnect (Table table, List<Card> listCard, int currentTurnPlayerID, int currentSecond, int[] playerIds,
		int[] statePlayer, long[] listMyBets, int lanToConLai, string theoAndUpbo) {
		ThreadControl.QueueOnMainThread (() => {
			if (LiengScreen.Instance != null) {
				LiengScreen.Instance.ShowReconnect (table, listCard, currentTurnPlayerID, lanToConLai, theoAndUpbo);
			}
			if (TienLenBaseScreen.Instance != null) {
				TienLenBaseScreen.Instance.ShowReconnect (table, listCard, currentTurnPlayerID);
			}
			if (TaLaScreen.Instance != null) {
				TaLaScreen.Instance.ShowReconnect (table, listCard, currentTurnPlayerID);
			}
			if (MauBinhScreen.Instance != null) {
				MauBinhScreen.Instance.ShowReconnect (table, listCard, currentSecond, playerIds, statePlayer);
			}
			if (XocDiaScreen.Instance != null) {
				XocDiaScreen.Instance.ShowReconnect (table, listMyBets);
			}
			if (BauCuaScreen.Instance != null) {
				BauCuaScreen.Instance.ShowReconnect (table, listMyBets);
			}
		});
	}
	public void ShowReconnectBaCay (Table table, List<Card> listCard, long myBetToBot, long myBetGa, int[] listIdOppDanhBien,
		long[] listAmountOfDanhBien, int[] listIdKeCua, long[] listAmountofKeCua) {
		ThreadControl.QueueOnMainThread (() => {
			if (BaCayScreen.Instance != null) {
				BaCayScreen.Instance.ShowReconnect (table, listCard, myBetToBot, myBetGa, listIdOppDanhBien, listAmountOfDanhBien, listIdKeCua, listAmountofKeCua);
			}
		});
	}
	/// <summary>
	/// Each boss-change notice goes to its one screen with isNeedRegisBoss passed on; BaCay's uses
	/// ShowChangeBoss.
	/// </summary>
	public void WaitXocDiaAwakeFinish (bool isNeedRegisBoss) {
		ThreadControl.QueueOnMainThread (() => {
			if (XocDiaScreen.Instance != null) {
				XocDiaScreen.Instance.receiveXocDiaWaitChangeBoss (isNeedRegisBoss);
			}
		});
	}
	public void WaitBauCuaAwakeFinish (bool isNeedRegisBoss) {
		ThreadControl.QueueOnMainThread (() => {
			if (BauCuaScreen.Instance != null) {
				BauCuaScreen.Instance.receiveBauCuaWaitChangeBoss (isNeedRegisBoss);
			}
		});
	}
	public void ChangeBossBaCay (bool isNeedRegisBoss) {
		ThreadControl.QueueOnMainThread (() => {
			if (BaCayScreen.Instance != null) {
				BaCayScreen.Instance.ShowChangeBoss (isNeedRegisBoss);
			}
		});
	}
	#endregion

	#region events: football (shown in the lottery popup), prize redemption, Tai Xiu

	/// <summary>
	/// Football lists, results and bet history are shown by XoSoPopup and dropped while it is
	/// closed.
	/// </summary>
	public void InitListDanhSach (List<BongDa> listDanhSach) {
		ThreadControl.QueueOnMainThread (() => {
			if (XoSoPopup.Instance != null)
				XoSoPopup.Instance.ShowBongDaList (listDanhSach);
		});
	}

	public void InitListResult (List<BongDa> listResult) {
		ThreadControl.QueueOnMainThread (() => {
			if (XoSoPopup.Instance != null)
				XoSoPopup.Instance.ShowBongDaResult (listResult);
		});
	}

	public void InitListHistory (List<BongDaHistoryBet> listBet) {
		ThreadControl.QueueOnMainThread (() => {
			if (XoSoPopup.Instance != null)
				XoSoPopup.Instance.ShowBongDaHistory (listBet);
		});
	}

	/// <summary>
	/// Each Show method on DapTrungScreen lowers the LockScene blocker that the screen raised when
	/// it asked.
	/// </summary>
	public void InitListDapTrung (List<ShopItem> listItem) {
		ThreadControl.QueueOnMainThread (() => {
			if (DapTrungScreen.Instance != null)
				DapTrungScreen.Instance.ShowListItem (listItem);
		});
	}

	public void OpenDapTrungScene (int id, string result) {
		ThreadControl.QueueOnMainThread (() => {
			if (DapTrungScreen.Instance != null)
				DapTrungScreen.Instance.ShowPurchase (id, result);
		});
	}

	public void InitDaptrungHistory (List<DoiThuongHistory> listHistory) {
		ThreadControl.QueueOnMainThread (() => {
			if (DapTrungScreen.Instance != null)
				DapTrungScreen.Instance.ShowHistory (listHistory);
		});
	}

	public void InitListThe (string name, string phone) {
		// Shows the name and phone on two lines in the notice popup.
		ThreadControl.QueueOnMainThread (() => ThongBao.Instance.ShowInfo (name + "\n" + phone));
	}

	/// <summary>
	/// Tai Xiu messages reach TaiXiuScreen only while it has an instance.
	/// </summary>
	public void InitTaiXiu (TaiXiu taiXiu, long betTai, long betXiu, int[] gates) {
		ThreadControl.QueueOnMainThread (() => {
			if (TaiXiuScreen.Instance != null)
				TaiXiuScreen.Instance.Init (taiXiu, betTai, betXiu, gates);
		});
	}

	public void TaiXiuBet (int typeBet, long amount, int myBalance, long myBetTotal) {
		ThreadControl.QueueOnMainThread (() => {
			if (TaiXiuScreen.Instance != null)
				TaiXiuScreen.Instance.ReceiveBet (typeBet, amount, myBalance, myBetTotal);
		});
	}

	public void UpdateTaiXiu (int typeUpdate, int quantityBet, long taiBetAmount, long xiuBetAmount) {
		ThreadControl.QueueOnMainThread (() => {
			if (TaiXiuScreen.Instance != null)
				TaiXiuScreen.Instance.UpdateTotal (typeUpdate, quantityBet, taiBetAmount, xiuBetAmount);
		});
	}

	public void TaiXiuResult (int[] gates) {
		ThreadControl.QueueOnMainThread (() => {
			if (TaiXiuScreen.Instance != null)
				TaiXiuScreen.Instance.ShowResult (gates);
		});
	}

	public void TaiXiuEnd (long balance) {
		ThreadControl.QueueOnMainThread (() => {
			if (TaiXiuScreen.Instance != null)
				TaiXiuScreen.Instance.EndRound (balance);
		});
	}

	public void TaiXiuStart (int timeRemain) {
		ThreadControl.QueueOnMainThread (() => {
			if (TaiXiuScreen.Instance != null)
				TaiXiuScreen.Instance.StartRound (timeRemain);
		});
	}

	public void TaiXiuRefund (int type, long amountReturn, long gemReturn) {
		ThreadControl.QueueOnMainThread (() => {
			if (TaiXiuScreen.Instance != null)
				TaiXiuScreen.Instance.Refund (type, amountReturn);
		});
	}

	public void TaiXiuRank (int myRank, List<UserInfoModel> listTop) {
		ThreadControl.QueueOnMainThread (() => {
			if (TaiXiuScreen.Instance != null)
				TaiXiuScreen.Instance.ShowRank (myRank, listTop);
		});
	}

	public void TaiXiuHistory (List<MatchLog> listHistory) {
		ThreadControl.QueueOnMainThread (() => {
			if (TaiXiuScreen.Instance != null)
				TaiXiuScreen.Instance.ShowHistory (listHistory);
		});
	}

	/// <summary>
	/// On reconnect, an open Tai Xiu screen asks the server for the full state again rather than
	/// being patched.
	/// </summary>
	public void TaiXiuReconnect () {
		ThreadControl.QueueOnMainThread (() => {
			if (TaiXiuScreen.Instance != null)
				ClientRequest.requestTaiXiu ();
		});
	}

	#endregion
}
