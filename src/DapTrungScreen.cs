/*
 * Screen that lists redemption shop items, lets the player step through them and buy one, and
 * shows the redemption history. Each action that asks the server raises the LockScene blocker. The
 * Show methods, which EnergyCount calls with the answers, lower it again and fill the text meshes.
 * The last item list and history are kept, so NextItem, Buy, GuiThe and NhanThuong act on them.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class DapTrungScreen : MonoBehaviour
{
	private static DapTrungScreen instance;

	public static DapTrungScreen Instance {
		get {
			return instance;
		}
	}

	public tk2dTextMesh txtDanhSach;
	public tk2dTextMesh txtLichSu;
	public tk2dTextMesh txtKetQua;
	public tk2dUITextInput inputThe;
	private List<ShopItem> listItem = new List<ShopItem> ();
	private List<DoiThuongHistory> listHistory = new List<DoiThuongHistory> ();
	private int indexItem;

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void Start ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.requestListpresent ();
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	public void ShowListItem (List<ShopItem> listItem)
	{
		LockScene.Instance.gameObject.SetActive (false);
		this.listItem = listItem;
		// Keeps the cursor inside the new list. With 3 items and index 5 it becomes 2, and an
		// empty list gives Min(index, Max(-1, 0)) = 0.
		indexItem = System.Math.Min (indexItem, System.Math.Max (listItem.Count - 1, 0));
		string text = string.Empty;
		for (int i = 0; i < listItem.Count; i++) {
			ShopItem item = listItem [i];
			// Shows the gem price when it is above zero, otherwise the gold price, each with its
			// own symbol.
			text += (i == indexItem ? "> " : "  ") + item.name + "  " + (item.priceGem > 0 ? Config.FormatGold (item.priceGem) + " ¶" : Config.FormatGold (item.priceGold) + " ©") + "\n";
		}
		txtDanhSach.text = text;
	}

	public void NextItem ()
	{
		if (listItem.Count > 0) {
			// Wraps around, so with 4 items index 3 goes to 0.
			indexItem = (indexItem + 1) % listItem.Count;
			ShowListItem (listItem);
		}
	}

	public void Buy ()
	{
		// With no items loaded, nothing is sent and the blocker stays down.
		if (listItem.Count > 0) {
			LockScene.Instance.gameObject.SetActive (true);
			ClientRequest.sendPurchaseItem (listItem [indexItem].shopId);
		}
	}

	public void ShowPurchase (int id, string result)
	{
		LockScene.Instance.gameObject.SetActive (false);
		txtKetQua.text = result;
	}

	public void TouchLichSu ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.requestListDoiThuongHistory ();
	}

	public void ShowHistory (List<DoiThuongHistory> listHistory)
	{
		LockScene.Instance.gameObject.SetActive (false);
		this.listHistory = listHistory;
		string text = string.Empty;
		foreach (DoiThuongHistory h in listHistory) {
			// The status picks the text key, so status 0 reads daptrungscreen01 and status 1 reads
			// daptrungscreen02.
			text += h.time + "  " + h.item + "  " + LanguageManager.GetText ("daptrungscreen0" + (h.status + 1)) + "  " + h.detail + "\n";
		}
		txtLichSu.text = text;
	}

	public void GuiThe ()
	{
		// Acts on the first history entry in SELECT_CARD state. If there is none, nothing happens,
		// not even the empty-input notice.
		DoiThuongHistory h = listHistory.Find (x => x.status == DoiThuongHistory.SELECT_CARD);
		if (h == null)
			return;
		if (inputThe.Text.Length == 0) {
			ThongBao.Instance.ShowInfo (LanguageManager.GetText ("daptrungscreen07"));
			return;
		}
		ClientRequest.guiCardChonLenServer (h.transactionId, inputThe.Text);
	}

	public void NhanThuong ()
	{
		DoiThuongHistory h = listHistory.Find (x => x.status == DoiThuongHistory.RECEIVED);
		if (h != null) {
			ClientRequest.nhanDoiThuong (h.transactionId);
		}
	}

	public void Close ()
	{
		Destroy (gameObject);
	}
}
