/*
 * Shows an invitation to join another player's table and handles the answer. ShowQuickJoin stores
 * the table and writes the invite text. Join sends the table-join request unless a game screen is
 * already current, and SkipJoin records when the invite was dismissed. Both answers clear the
 * static instance and destroy the invite.
 */
using System;
using UnityEngine;
using tofu.god.model;

public class MoiChoi : MonoBehaviour {

	private static MoiChoi instance;
	public static MoiChoi Instance { get { return instance; } }

	private TableInfo table;
	public tk2dTextMesh label;
	/// <summary>
	/// Time of the last skip; the start value of -30 places it 30 seconds before Time.time zero.
	/// </summary>
	public static float lastQuickJoin = -30;
	void Awake() {
		// Only one invite exists at a time: a new one destroys the previous invite's object.
		if (instance != null) {
			Destroy(instance.gameObject);
		}
		instance = this;
	}

	public void ShowQuickJoin(string name, TableInfo _table) {
		table = _table;
		string game = string.Empty;
		// Maps the table's domain to a localized game name; an unmatched domain leaves the name
		// empty.
		if (table.tid.domain.Equals("tlmn")) {
			game = LanguageManager.GetText("game01");
		} else if (table.tid.domain.Equals("tldl")) {
			game = LanguageManager.GetText("game03");
		} else if (table.tid.domain.Equals("tlmb")) {
			game = LanguageManager.GetText("game02");
		} else if (table.tid.domain.Equals("xam")) {
			game = LanguageManager.GetText("game04");
		} else if (table.tid.domain.Equals("binh")) {
			game = LanguageManager.GetText("game08");
		} else if (table.tid.domain.Equals("xocdia")) {
			game = LanguageManager.GetText("game05");
		} else if (table.tid.domain.Equals("phom")) {
			game = LanguageManager.GetText("game07");
		} else if (table.tid.domain.Equals("baucua")) {
			game = LanguageManager.GetText("game06");
		} else if (table.tid.domain.Equals("lieng")) {
			game = LanguageManager.GetText("game10");
		} else if (table.tid.domain.Equals("bacay")) {
			game = LanguageManager.GetText("game11");
		}

		// Two-player tables use the moichoi02 format and others use moichoi01; both take inviter
		// name, game name, table id and formatted minimum bet.
		if(table.maxNumberOfPlayer==2){
			label.text = string.Format(LanguageManager.GetText("moichoi02"), name, game, table.id, Config.FormatGold(table.minBet));
		}else{
			label.text = string.Format(LanguageManager.GetText("moichoi01"), name, game, table.id, Config.FormatGold(table.minBet));
		}


		if(table.currentMoney==2){
			//DONG XANH
			label.text +="©";
		}else if(table.currentMoney==1){
			//xu
			label.text +="¶";
		}

	}

	void Join() {
		// While any of these game screens is current, the invite stays open and nothing is sent.
		if (LockScene.currentScreen.Equals("TienLenMienNamScreen")
		    || LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen")
		    || LockScene.currentScreen.Equals("XamScreen")
		    || LockScene.currentScreen.Equals("TienLenMienBacScreen")
		    || LockScene.currentScreen.Equals("MauBinhScreen")
		    || LockScene.currentScreen.Equals("XocDiaScreen")
		    || LockScene.currentScreen.Equals("TaLaScreen")
		    || LockScene.currentScreen.Equals("BauCuaScreen")
		    || LockScene.currentScreen.Equals("BaCayScreen")
		    || LockScene.currentScreen.Equals("LiengScreen")) {
			return;
		}

		// Records the table's type and domain as the current game, with id 0.
		Config.gameTID = new TID(0, table.tid.type, table.tid.domain);
		
		ClientRequest.TableJoin (table);
		LockScene.Instance.gameObject.SetActive (true);
		
		// Clearing instance before Destroy keeps Instance from returning the destroyed invite.
		instance = null;
		Destroy (gameObject);
	}
	
	void SkipJoin() {
		lastQuickJoin = Time.time;
		
		instance = null;
		Destroy(gameObject);
	}
}
