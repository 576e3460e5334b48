/*
 * A screen with four paged lists and a betting form, plus a football section that reuses its text
 * mesh and list area. The touch methods set the tab and page and call Reload, which shows the
 * LockScene object and issues the request for that tab. The matching Receive method later clears
 * the rows, which hides LockScene again, and builds one row per entry. The chosen banker, the bet
 * type, the last approval list and the football lists are kept in fields so that Bet, TuChoi,
 * BetBongDa and NhanThuong can act on them. Only one instance is kept at a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tofu.god.model;

public class XoSoPopup : MonoBehaviour
{
	private static XoSoPopup instance;

	public static XoSoPopup Instance {
		get {
			return instance;
		}
	}

	/// <summary>
	/// These ids are the branch keys in Reload; any tab other than the first three falls through to
	/// the last request.
	/// </summary>
	private const int TAB_NHA_CAI = 0, TAB_LICH_SU = 1, TAB_DANG_CHO = 2, TAB_DUYET = 3;

	public tk2dTextMesh txtKetQua;
	public tk2dTextMesh txtNhaCai;
	public tk2dTextMesh txtLoai;
	public tk2dTextMesh txtPage;
	public tk2dTextMesh txtBongDa;
	public tk2dUITextInput inputSo;
	public tk2dUITextInput inputTien;
	public tk2dUITextInput inputGioiHan;
	public Transform listContent;
	public ItemXoSoNhaCai itemNhaCaiPrefab;
	public ItemXoSoLichSu itemLichSuPrefab;
	/// <summary>
	/// type runs from 1 to 6 through ChangeType and is sent with each bet; indexBongDa is the
	/// highlighted match in listBongDa.
	/// </summary>
	private int tab, page, type = 1, indexBongDa;
	private BossXoSo bossXoSo;
	private List<XoSoBet> listApply = new List<XoSoBet> ();
	private List<BongDa> listBongDa = new List<BongDa> ();
	private List<BongDaHistoryBet> listHistory = new List<BongDaHistoryBet> ();

	void Awake ()
	{
		// A newer instance replaces an older one by destroying its object. OnDestroy clears
		// Instance only if it still points to itself, so the old object's later OnDestroy leaves
		// the new reference in place.
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void Start ()
	{
		// The label starts at xoso01 to match type = 1. The result list and the first tab's rows
		// are requested at once.
		txtLoai.text = LanguageManager.GetText ("xoso01");
		ClientRequest.GetXoSoResultList ();
		TouchNhaCai ();
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	public void ReceiveXoSoResultList (List<XoSo> listXoSo)
	{
		// An empty list leaves the previous result text unchanged.
		if (listXoSo.Count == 0)
			return;
		// Picks the entry with the largest timeStart; because the comparison is strict, a tie
		// keeps the earlier entry in the list.
		XoSo xoSo = listXoSo [0];
		foreach (XoSo x in listXoSo) {
			if (x.timeStart > xoSo.timeStart)
				xoSo = x;
		}
		KQXoSo kq = Config.GetKQXoSo (xoSo.jsonResult);
		// Prizes are in display order. Index 0 gets its own label, and indexes 1 to 7 get the
		// xoso09 label plus their index, so kq.nhi prints as the xoso09 text, then " 2: ", then
		// the value.
		string[] giai = { kq.dacbiet, kq.nhat, kq.nhi, kq.ba, kq.bon, kq.nam, kq.sau, kq.bay };
		string text = string.Format ("{0:dd/MM/yyyy}", Config.UnixTimeStampToDateTime (xoSo.timeStart)) + "\n" + LanguageManager.GetText ("xoso08") + ": " + giai [0];
		for (int i = 1; i < giai.Length; i++) {
			text += "\n" + LanguageManager.GetText ("xoso09") + " " + i + ": " + giai [i];
		}
		txtKetQua.text = text;
	}

	private void Reload ()
	{
		// The label is 1-based while page is 0-based, so page 0 shows 1.
		txtPage.text = string.Empty + (page + 1);
		// LockScene stays shown until a Receive handler calls ClearList.
		LockScene.Instance.gameObject.SetActive (true);
		if (tab == TAB_NHA_CAI) {
			ClientRequest.SendXoSoListBoss (page);
		} else if (tab == TAB_LICH_SU) {
			ClientRequest.SendXoSoHistory (page);
		} else if (tab == TAB_DANG_CHO) {
			ClientRequest.SendXoSoHistoryNow (page);
		} else {
			ClientRequest.SendXoSoBetApply (page);
		}
	}

	private void ShowTab (int tab)
	{
		this.tab = tab;
		page = 0;
		Reload ();
	}

	public void TouchNhaCai ()
	{
		ShowTab (TAB_NHA_CAI);
	}

	public void TouchLichSu ()
	{
		ShowTab (TAB_LICH_SU);
	}

	public void TouchDangCho ()
	{
		ShowTab (TAB_DANG_CHO);
	}

	public void TouchDuyet ()
	{
		ShowTab (TAB_DUYET);
	}

	public void NextPage ()
	{
		// There is no upper limit here; only PrevPage stops, at 0.
		page++;
		Reload ();
	}

	public void PrevPage ()
	{
		if (page > 0) {
			page--;
			Reload ();
		}
	}

	private void ClearList ()
	{
		LockScene.Instance.gameObject.SetActive (false);
		// Unity's Destroy takes effect after the current frame, so the loop sees every child and
		// the old rows disappear only then.
		foreach (Transform t in listContent) {
			Destroy (t.gameObject);
		}
	}

	/// <summary>
	/// Clones a prefab, which may be inactive, under listContent and stacks the rows 60 units apart
	/// downward: index 0 sits at y 0 and index 3 at y -180.
	/// </summary>
	private T AddRow<T> (T prefab, int index) where T : Component
	{
		T row = Instantiate (prefab);
		row.gameObject.SetActive (true);
		row.transform.parent = listContent;
		row.transform.localPosition = new Vector3 (0, -60f * index, 0);
		return row;
	}

	public void ReceiveXoSoListBoss (int page, List<BossXoSo> listBossXoSo)
	{
		ClearList ();
		for (int i = 0; i < listBossXoSo.Count; i++) {
			AddRow (itemNhaCaiPrefab, i).SetBossXoSo (i, listBossXoSo [i]);
		}
	}

	public void TouchItemXoSoNhaCai (BossXoSo bossXoSo)
	{
		// Stored for Bet, which refuses to send anything until a banker row has been chosen.
		this.bossXoSo = bossXoSo;
		txtNhaCai.text = bossXoSo.username + " (" + Config.FormatGold (bossXoSo.minbet) + " - " + Config.FormatGold (bossXoSo.maxbet) + ")";
	}

	public void ChangeType ()
	{
		// Cycles 1 to 6 and back: with type 6, 6 % 6 + 1 = 1. The key is "xoso0" plus the digit,
		// from xoso01 to xoso06.
		type = type % 6 + 1;
		txtLoai.text = LanguageManager.GetText ("xoso0" + type);
	}

	public void Bet ()
	{
		long money;
		if (bossXoSo == null) {
			Toat.Instance.ShowToat (LanguageManager.GetText ("xoso10"));
			return;
		}
		// Numbers may be split by spaces, commas, hyphens or '#', so "12, 34-56" gives [12, 34,
		// 56]. One part that is not an int empties parts, which ends the loop and fails the check
		// below.
		string[] parts = inputSo.Text.Split (new char[] { ' ', ',', '-', '#' }, StringSplitOptions.RemoveEmptyEntries);
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++) {
			if (!int.TryParse (parts [i], out values [i]))
				parts = new string[0];
		}
		// Empty numbers, an amount that does not parse and an amount of 0 or less all show the
		// same xoso11 message.
		if (parts.Length == 0 || !long.TryParse (inputTien.Text, out money) || money <= 0) {
			Toat.Instance.ShowToat (LanguageManager.GetText ("xoso11"));
			return;
		}
		ClientRequest.SendXoSoBet (bossXoSo.idBoss, type, values, money);
	}

	public void ReceiveXoSoBetSuccess ()
	{
		Toat.Instance.ShowToat (LanguageManager.GetText ("xoso12"));
		// A successful bet switches to the third tab, reloaded from page 0.
		TouchDangCho ();
	}

	public void LamNhaCai ()
	{
		long limit;
		if (long.TryParse (inputGioiHan.Text, out limit) && limit > 0) {
			ClientRequest.SendXoSoBoss (limit);
		} else {
			Toat.Instance.ShowToat (LanguageManager.GetText ("xoso11"));
		}
	}

	public void ReceiveXoSoBoss ()
	{
		Toat.Instance.ShowToat (LanguageManager.GetText ("xoso13"));
		TouchNhaCai ();
	}

	public void TouchThongTinNhaCai ()
	{
		ClientRequest.SendXoSoBossInfo ();
	}

	public void ReceiveXoSoBossInfo ()
	{
		TouchDuyet ();
	}

	public void ReceiveXoSoBetApply (List<XoSoBet> listXoSoBet, int page, int apply)
	{
		ClearList ();
		// The list is kept for TuChoi. When apply is 0, the xoso14 message is shown after the rows
		// are built.
		listApply = listXoSoBet;
		for (int i = 0; i < listXoSoBet.Count; i++) {
			AddRow (itemLichSuPrefab, i).SetXoSoBet (i, listXoSoBet [i]);
		}
		if (apply == 0) {
			Toat.Instance.ShowToat (LanguageManager.GetText ("xoso14"));
		}
	}

	public void TuChoi ()
	{
		if (listApply.Count > 0) {
			// Rejects only the first bet of the last approval list, identified by its id and time;
			// ReceiveXoSoBossRejectSuccess then reloads that tab.
			ClientRequest.SendXoSoBetBossReject (listApply [0].id, listApply [0].time);
		}
	}

	public void ReceiveXoSoBossRejectSuccess ()
	{
		TouchDuyet ();
	}

	public void ReceiveXoSoHistory (List<XoSoHistory> listXoSoHistory, int page)
	{
		ClearList ();
		for (int i = 0; i < listXoSoHistory.Count; i++) {
			AddRow (itemLichSuPrefab, i).SetXoSoHistory (i, listXoSoHistory [i]);
		}
	}

	public void ReceiveXoSoHistoryNow (List<XoSoBet> listXoSoBet, int page)
	{
		ClearList ();
		for (int i = 0; i < listXoSoBet.Count; i++) {
			AddRow (itemLichSuPrefab, i).SetXoSoBet (i, listXoSoBet [i]);
		}
	}

	// Football bets have no screen of their own: their lists are shown here.
	public void TouchBongDa ()
	{
		ClientRequest.RequestListMatch ();
	}

	public void ShowBongDaList (List<BongDa> list)
	{
		listBongDa = list;
		// Keeps the highlight inside the new list: with 3 matches and indexBongDa 5 it becomes 2,
		// and an empty list gives 0.
		indexBongDa = Math.Min (indexBongDa, Math.Max (list.Count - 1, 0));
		string text = string.Empty;
		for (int i = 0; i < list.Count; i++) {
			BongDa m = list [i];
			// The highlighted match gets "> " and the others two spaces, so the columns line up.
			text += (i == indexBongDa ? "> " : "  ") + m.starttime + "  " + Config.ChangeFootballTeamName (m.homeName) + " - " + Config.ChangeFootballTeamName (m.awayName)
				+ "  " + m.tylecatran + " (" + m.homeAn + "/" + m.awayAn + ")  " + m.taixiu + " (" + m.taiAn + "/" + m.xiuAn + ")\n";
		}
		txtBongDa.text = text;
	}

	public void NextBongDa ()
	{
		if (listBongDa.Count > 0) {
			// Wraps from the last match back to the first.
			indexBongDa = (indexBongDa + 1) % listBongDa.Count;
			ShowBongDaList (listBongDa);
		}
	}

	public void BetChuNha ()
	{
		BetBongDa (false, 1);
	}

	public void BetKhach ()
	{
		BetBongDa (false, 2);
	}

	public void BetTai ()
	{
		BetBongDa (true, 1);
	}

	public void BetXiu ()
	{
		BetBongDa (true, 2);
	}

	/// <summary>
	/// false selects sendNormalBet and true selects sendTaiXiuBet; choose is 1 or 2 from the four
	/// buttons above.
	/// </summary>
	private void BetBongDa (bool taiXiu, int choose)
	{
		long money;
		// With no match list loaded or a bad amount, the same xoso11 message is shown. The bet
		// goes on the match highlighted by ShowBongDaList.
		if (listBongDa.Count == 0 || !long.TryParse (inputTien.Text, out money) || money <= 0) {
			Toat.Instance.ShowToat (LanguageManager.GetText ("xoso11"));
			return;
		}
		if (taiXiu) {
			ClientRequest.sendTaiXiuBet (listBongDa [indexBongDa].matchID, choose, money);
		} else {
			ClientRequest.sendNormalBet (listBongDa [indexBongDa].matchID, choose, money);
		}
	}

	public void TouchKetQuaBongDa ()
	{
		ClientRequest.RequestListMatchResult ();
	}

	public void ShowBongDaResult (List<BongDa> list)
	{
		string text = string.Empty;
		foreach (BongDa m in list) {
			text += m.starttime + "  " + Config.ChangeFootballTeamName (m.homeName) + " " + m.score + " " + Config.ChangeFootballTeamName (m.awayName) + "\n";
		}
		txtBongDa.text = text;
	}

	public void TouchLichSuBongDa ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.RequestListMatchHistory ();
	}

	public void ShowBongDaHistory (List<BongDaHistoryBet> list)
	{
		ClearList ();
		listHistory = list;
		for (int i = 0; i < list.Count; i++) {
			BongDaHistoryBet h = list [i];
			// matchStatus 0 gives bingo08. Otherwise a positive money gives bongdascreen10 and
			// anything else gives bongdascreen11.
			string state = h.matchStatus == 0 ? "bingo08" : (h.money > 0 ? "bongdascreen10" : "bongdascreen11");
			// Type 2 adds 3 to choose and every other type adds 1. For example, type 2 with choose
			// 1 gives bongdascreen04, and type 1 with choose 2 gives bongdascreen03.
			string choose = LanguageManager.GetText ("bongdascreen0" + (h.type == 2 ? h.choose + 3 : h.choose + 1));
			ItemXoSoLichSu row = AddRow (itemLichSuPrefab, i);
			// The background is shown on even rows only, giving alternating stripes.
			row.bg.SetActive (i % 2 == 0);
			row.SetText (LanguageManager.GetText (state), h.bongda.starttime, h.bongda.score, choose,
				Config.ChangeFootballTeamName (h.bongda.homeName) + " - " + Config.ChangeFootballTeamName (h.bongda.awayName),
				Config.FormatGold (h.bet), Config.FormatGold (h.money));
		}
	}

	public void NhanThuong ()
	{
		// Claims only the first history entry with reward == 1; if no entry has it, nothing is
		// sent.
		BongDaHistoryBet h = listHistory.Find (b => b.reward == 1);
		if (h != null) {
			ClientRequest.sendfootballRecevice (h.matchID, h.type, h.choose);
		}
	}

	public void Close ()
	{
		// Destroying the object also runs OnDestroy, which clears Instance.
		Destroy (gameObject);
	}
}
