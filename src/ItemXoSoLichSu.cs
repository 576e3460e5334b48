/*
 * Fills one list row either from a XoSoBet (SetXoSoBet) or from a XoSoHistory (SetXoSoHistory).
 * Both paths store the record and stripe the row by index parity. They divide the stored time by
 * 1000 to build date and time strings, and map type codes 1 to 6 to localized labels. They then
 * tint every text mesh and pass the finished strings to SetText.
 */
using UnityEngine;
using tofu.god.model;
using System;
using tofu.god.constant;
using tofu.god.service.common;

public class ItemXoSoLichSu : MonoBehaviour
{
    /// <summary>
    /// Seven value meshes are written by SetText; lbReward and lbBet are only recolored, never
    /// given text here.
    /// </summary>
    public tk2dTextMesh txtState, txtDate, txtTime, txtType, txtData, txtReward, txtBet;
	[HideInInspector]
    public XoSoHistory xoSoHistory;
    public tk2dTextMesh lbReward, lbBet;
    public GameObject bg;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Last record passed to SetXoSoBet; SetXoSoHistory stores into xoSoHistory instead, so only
    /// one of the two matches the current row.
    /// </summary>
    [HideInInspector]
    public XoSoBet xosoBet;

    public void SetXoSoBet(int index, XoSoBet _xoSoBet)
    {
        xosoBet = _xoSoBet;


        // Even indexes show the background and odd ones hide it, so rows 0, 2 and 4 are shaded and
        // 1, 3 and 5 are not, giving alternating stripes.
        if (index % 2 == 0)
        {
            bg.gameObject.SetActive(true);
        }
        else
        {
            bg.gameObject.SetActive(false);
        }

        // The stored time is divided by 1000 before conversion, and the resulting DateTime is
        // split into a dd/MM/yyyy date and an HH:mm:ss time.
        DateTime timeStart = Config.UnixTimeStampToDateTime(xosoBet.time / 1000);
        string date = string.Format("{0:dd/MM/yyyy}", timeStart);
        string time = string.Format("{0:HH:mm:ss}", timeStart);
        // Codes outside 1 to 6 leave type empty, so that column shows blank.
        string type = string.Empty;
        if (xosoBet.type == 1)
        {
            type = LanguageManager.GetText("xoso01");
        }
        else if (xosoBet.type == 2)
        {
            type = LanguageManager.GetText("xoso02");
        }
        else if (xosoBet.type == 3)
        {
            type = LanguageManager.GetText("xoso03");
        }
        else if (xosoBet.type == 4)
        {
            type = LanguageManager.GetText("xoso04");
        }
        else if (xosoBet.type == 5)
        {
            type = LanguageManager.GetText("xoso05");
        }
        else if (xosoBet.type == 6)
        {
            type = LanguageManager.GetText("xoso06");
        }

        // Each '#' separator becomes ' - ', e.g. '12#34' shows as '12 - 34'.
        string data = xosoBet.value.Replace("#", " - ");
        // Every mesh is reset to white so an item last filled by SetXoSoHistory does not keep its
        // orange or gray tint.
        txtState.color = new Color(1, 1, 1, 1);
        txtDate.color = new Color(1, 1, 1, 1);
        txtTime.color = new Color(1, 1, 1, 1);
        txtType.color = new Color(1, 1, 1, 1);
        txtData.color = new Color(1, 1, 1, 1);
        txtReward.color = new Color(1, 1, 1, 1);
        txtBet.color = new Color(1, 1, 1, 1);
        lbBet.color = new Color(1, 1, 1, 1);
        lbReward.color = new Color(1, 1, 1, 1);

        // The bet amount fills the bet slot, and reward is always formatted from 0 because this
        // record carries no award.
        SetText( LanguageManager.GetText("bingo08"), date, time, type, data,
            Config.FormatGold(xosoBet.money), Config.FormatGold(0));
    }
 

    public void SetXoSoHistory(int index, XoSoHistory _xoSoHistory)
    {
        xoSoHistory = _xoSoHistory;


        if (index % 2 == 0)
        {
            bg.gameObject.SetActive(true);
        }
        else
        {
            bg.gameObject.SetActive(false);
        }

		DateTime timeStart = Config.UnixTimeStampToDateTime(xoSoHistory.time / 1000);
		string date = string.Format("{0:dd/MM/yyyy}", timeStart);
		string time = string.Format("{0:HH:mm:ss}", timeStart);
        string type = string.Empty;
		if (xoSoHistory.type == 1){
			type = LanguageManager.GetText ("xoso01");
		} else if (xoSoHistory.type == 2) {
			type = LanguageManager.GetText ("xoso02");
		} else if (xoSoHistory.type == 3) {
			type = LanguageManager.GetText ("xoso03");
		} else if (xoSoHistory.type == 4) {
			type = LanguageManager.GetText ("xoso04");
		} else if (xoSoHistory.type == 5) {
			type = LanguageManager.GetText ("xoso05");
		} else if (xoSoHistory.type == 6) {
			type = LanguageManager.GetText ("xoso06");
		}
		
        string data = xoSoHistory.data.Replace("#", " - ");
        // Any positive award tints the row orange (231, 126, 0 out of 255) and uses one state
        // label. A zero or negative award tints it gray (134 per channel) with another label. Both
        // branches pass the same bet and award values.
        if (xoSoHistory.award > 0)
        {
            txtState.color = new Color(231.0f / 255, 126.0f / 255, 0, 1);
            txtDate.color = new Color(231.0f / 255, 126.0f / 255, 0, 1);
            txtTime.color = new Color(231.0f / 255, 126.0f / 255, 0, 1);
            txtType.color = new Color(231.0f / 255, 126.0f / 255, 0, 1);
            txtData.color = new Color(231.0f / 255, 126.0f / 255, 0, 1);
            txtReward.color = new Color(231.0f / 255, 126.0f / 255, 0, 1);
            txtBet.color = new Color(231.0f / 255, 126.0f / 255, 0, 1);
            lbBet.color = new Color(231.0f / 255, 126.0f / 255, 0, 1);
            lbReward.color = new Color(231.0f / 255, 126.0f / 255, 0, 1);

			SetText( LanguageManager.GetText("bongdascreen10"), date, time, type, data,
				Config.FormatGold(xoSoHistory.bet), Config.FormatGold(xoSoHistory.award));
        }
        else
        {
            txtState.color = new Color(134/255.0f, 134/255.0f, 134 / 255.0f, 1);
            txtDate.color = new Color(134 / 255.0f, 134 / 255.0f, 134 / 255.0f, 1);
            txtTime.color = new Color(134 / 255.0f, 134 / 255.0f, 134 / 255.0f, 1);
            txtType.color = new Color(134 / 255.0f, 134 / 255.0f, 134 / 255.0f, 1);
            txtData.color = new Color(134 / 255.0f, 134 / 255.0f, 134 / 255.0f, 1);
            txtReward.color = new Color(134 / 255.0f, 134 / 255.0f, 134 / 255.0f, 1);
            txtBet.color = new Color(134 / 255.0f, 134 / 255.0f, 134 / 255.0f, 1);
            lbBet.color = new Color(134 / 255.0f, 134 / 255.0f, 134 / 255.0f, 1);
            lbReward.color = new Color(134 / 255.0f, 134 / 255.0f, 134 / 255.0f, 1);

			SetText(LanguageManager.GetText("bongdascreen11"), date, time, type, data, 
				Config.FormatGold(xoSoHistory.bet), Config.FormatGold(xoSoHistory.award));
        }
    }

    /// <summary>
    /// Concatenating with string.Empty turns a null argument into an empty string. Bet comes before
    /// reward in the argument order, matching both callers.
    /// </summary>
    public void SetText(string state, string date, string time, string type, string data, string bet, string reward)
    {
		txtState.text = string.Empty + state;
		txtDate.text = string.Empty + date;
		txtTime.text = string.Empty + time;
        txtType.text = string.Empty + type;
		txtData.text = string.Empty + data;
		txtReward.text = string.Empty + reward;
		txtBet.text = string.Empty + bet;
    }
}
