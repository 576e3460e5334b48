/*
 * Tabbed shop. Changing tab clears the scrolling list, locks the screen and sends one request for
 * that tab. The matching Show or Init callback then unlocks it and fills the list with prefab rows
 * through AddRow. The gem and chip tabs also send a payment method taken from a second toggle
 * group. In-app rows register their actions with Native, which is started once. Gold and gem
 * labels are redrawn every frame from Config.balance.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class TheNewShop : MonoBehaviour
{
	private static TheNewShop instance;

	public static TheNewShop Instance {
		get {
			return instance;
		}
	}

	// tabs: 0 gem, 1 chip, 2 VIP, 3 agents and transfer, 4 tài phú, 5 payment history, 6 transfer history
	public tk2dUIToggleButtonGroup listTab;
	public tk2dUIToggleButtonGroup listMethod;
	public tk2dUIScrollableArea scrollableArea;
	public ShopItemPrefab itemPrefab;
	public VipItemGame vipItemPrefab;
	public TaiPhuItemGame taiPhuItemPrefab;
	public tk2dTextMesh agentItemPrefab;
	public PaymentHistoryGame paymentHistoryPrefab;
	public TransferHistoryGame transferHistoryPrefab;
	public GameObject groupTransfer;
	public tk2dUITextInput inputId;
	public tk2dUITextInput inputAmount;
	public tk2dTextMesh txtGold;
	public tk2dTextMesh txtGem;
	public tk2dTextMesh txtTaiPhu;
	public tk2dTextMesh txtTaiPhuNext;

	/// <summary>
	/// Method names per tab: row 0 is for gem and row 1 for chip. Only tabs 0 and 1 read it.
	/// </summary>
	private static readonly string[][] methods = { new string[] { "card", "iap", "smsplus", "bank" }, new string[] { "gem", "smsplus" } };
	/// <summary>
	/// Tab whose data was last requested. It stays -1 until the first ChangeTab, so Start requests
	/// exactly once.
	/// </summary>
	private int shownTab = -1;

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void Start ()
	{
		// Skipped when ChangeTab has already run before Start, for example through
		// ClickTransferHistory.
		if (shownTab < 0)
			ChangeTab ();
	}

	void Update ()
	{
		txtGold.text = "©" + Config.FormatGold (Config.balance.gold);
		txtGem.text = "¶" + Config.FormatGold (Config.balance.gem);
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	public void ChangeTab ()
	{
		// Reselecting the shown tab returns early, so no duplicate request goes out.
		if (shownTab == listTab.SelectedIndex)
			return;
		shownTab = listTab.SelectedIndex;
		// The method toggle shows only on tabs 0 and 1, the transfer inputs only on tab 3, and
		// both tài phú labels only on tab 4.
		listMethod.gameObject.SetActive (shownTab < 2);
		groupTransfer.SetActive (shownTab == 3);
		txtTaiPhu.gameObject.SetActive (shownTab == 4);
		txtTaiPhuNext.gameObject.SetActive (shownTab == 4);
		Request ();
	}

	void Request ()
	{
		ClearList ();
		// The lock stays up until the callback for this request turns it off.
		LockScene.Instance.gameObject.SetActive (true);
		switch (shownTab) {
		case 0:
		case 1:
			string[] m = methods [shownTab];
			// The selected method index is clamped to this tab's list. For example, index 3 (bank)
			// on the chip tab, which has two entries, sends smsplus.
			string method = m [System.Math.Min (listMethod.SelectedIndex, m.Length - 1)];
			if (shownTab == 0)
				ClientRequest.requestShopGem (method);
			else
				ClientRequest.requestShopChip (method);
			break;
		case 2:
			ClientRequest.requestShopVip ();
			break;
		case 3:
			ClientRequest.requestAgent ();
			break;
		case 4:
			ClientRequest.requestShopTaiPhu ();
			break;
		case 5:
			ClientRequest.PaymentHistory ();
			break;
		// Tab 6, and any other index, requests transfer history.
		default:
			ClientRequest.TransferHistory ();
			break;
		}
	}

	void ClearList ()
	{
		// Destroy takes effect at the end of the frame, so old rows still exist while new ones are
		// added in the same frame.
		foreach (Transform child in scrollableArea.contentContainer.transform)
			Destroy (child.gameObject);
	}

	T AddRow<T> (T prefab) where T : Component
	{
		T row = Instantiate (prefab) as T;
		// Each copy goes under the scroll content, so the next ClearList removes it.
		row.transform.parent = scrollableArea.contentContainer.transform;
		row.gameObject.SetActive (true);
		return row;
	}

	public void ShowListShopItem (List<ShopItem> listItem)
	{
		LockScene.Instance.gameObject.SetActive (false);
		ClearList ();
		foreach (ShopItem item in listItem) {
			// Tab 2 builds VIP rows. Every other tab builds normal rows, marked as gem only on tab
			// 0.
			if (shownTab == 2)
				AddRow (vipItemPrefab).SetVipItem (item);
			else
				AddRow (itemPrefab).Init (item, shownTab == 0 ? ShopItemPrefab.SHOP_NORMAL_GEM : ShopItemPrefab.SHOP_NORMAL_CHIP);
			// An in-app row's action is its store SKU: billing is set up once they are listed.
			if (item.method.Equals ("iap") && !Native.listSku.Contains (item.action))
				Native.listSku.Add (item.action);
		}
		// The isInit guard means a later list with new SKUs only adds them and does not start
		// Native again.
		if (!Native.isInit && Native.listSku.Count > 0)
			Native.Instance.Init ();
	}

	public void ShowListAgent (List<Agent> listAgent)
	{
		LockScene.Instance.gameObject.SetActive (false);
		ClearList ();
		foreach (Agent agent in listAgent)
			AddRow (agentItemPrefab).text = agent.name + " - " + agent.phone + " - " + agent.region;
	}

	public void InitShopTaiPhu (int needVND, string title, List<ShopItem> listItem)
	{
		LockScene.Instance.gameObject.SetActive (false);
		ClearList ();
		// The current title and value come from Config.user, while the next tier's title and
		// required amount come from the server call.
		txtTaiPhu.text = "^Cfc9200ff" + Config.user.taiphuTitle + ": ^Cffffffff" + Config.user.taiphu;
		txtTaiPhuNext.text = "^Cfc9200ff" + title + ": ^Cffffffff" + Config.FormatGold (needVND) + " VND";
		foreach (ShopItem item in listItem)
			AddRow (taiPhuItemPrefab).SetVipItem (item);
	}

	public void ShowListPaymentHistory (List<PaymentHistory> listPaymentHistory)
	{
		LockScene.Instance.gameObject.SetActive (false);
		ClearList ();
		foreach (PaymentHistory history in listPaymentHistory)
			AddRow (paymentHistoryPrefab).SetPaymentHistory (history);
	}

	public void ShowListTransferHistory (List<TransferHistory> listTransferHistory)
	{
		LockScene.Instance.gameObject.SetActive (false);
		ClearList ();
		foreach (TransferHistory history in listTransferHistory)
			AddRow (transferHistoryPrefab).SetTransferHistory (history);
	}

	void Transfer ()
	{
		int uid;
		long amount;
		// Both fields must parse. Otherwise nothing is sent and no message appears.
		if (int.TryParse (inputId.Text, out uid) && long.TryParse (inputAmount.Text, out amount)) {
			LockScene.Instance.gameObject.SetActive (true);
			ClientRequest.MoneyTransfer (uid, amount);
		}
	}

	public void ClickTransferHistory ()
	{
		LockScene.Instance.gameObject.SetActive (false);
		inputAmount.Text = string.Empty;
		// ChangeTab compares against shownTab, so calling it here sends at most one request even
		// if the group's own change event also calls it.
		listTab.SelectedIndex = 6;
		ChangeTab ();
	}

	void Close ()
	{
		SoundManager.Instance.close ();
		Destroy (gameObject);
	}
}
