/*
 * Shows a game icon named by its domain. On touch it opens the table lobby for one of the listed
 * card games, opens Bingo for bingo, or shows a toast for any other domain.
 */
using System;
using System.Security.Cryptography;
using SimpleJSON;
using UnityEngine;
using tofu.god.model;
using ADSNetwork;
using ConnectSDKHelper;
public class ItemGame : MonoBehaviour
{
	public tk2dSprite icon;
	public string domain;

	public ItemGame ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetGame (string _domain)
	{
		domain = _domain;
		icon.SetSprite (domain);
	}

	public void TouchPlayGame ()
	{
		if (domain.Equals ("tlmb") || domain.Equals ("tlmn") || domain.Equals ("tldl") || domain.Equals ("xam") || domain.Equals ("binh") || domain.Equals ("phom") || domain.Equals ("xocdia") || domain.Equals ("baucua") || domain.Equals ("lieng") || domain.Equals ("bacay")) {
			// Stores the chosen game as the global game id and as the favourite before loading the
			// table scene.
			Config.gameTID = new TID (0, 3, domain);
			Config.favoriteGame = domain;
			EnergyCount.Instance.OffHoaDao ();

			LockScene.Instance.LoadLevel ("ManageTableScreen");
		} else if (domain.Equals ("bingo")) {
			ListGameScreen.Instance.OpenBingo ();
		} else {
			Toat.Instance.ShowToat (LanguageManager.GetText ("gameplay13"));
		}
	}
}
