/*
 * Runs the bingo screen, switching between the list, history and board views through ShowPopup so
 * that one is visible at a time. Opening the list or the history asks the server and turns on
 * LockScene; the replies arrive in receiveBingoInfoList and receiveBingoHistory. OpenBoard builds
 * the board once from the BingoBoard resource, reuses it and loads the selected bingo into it.
 * Later board replies are forwarded only while the board is open.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class BingoMainScript : MonoBehaviour
{
	private static BingoMainScript instance;

	public static BingoMainScript Instance {
		get {
			return instance;
		}
	}

	public bool needReturnMain;
	public BingoInfo lastBingoInfo;
	public GameObject mainPopup;
	public GameObject lichSuPopup;
	public tk2dTextMesh txtThongBao;
	public tk2dTextMesh txtDanhSach;
	public tk2dTextMesh txtLichSu;
	private BingoBoardMainScript board;
	private List<BingoInfo> listBingo = new List<BingoInfo> ();
	private int indexBingo;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		needReturnMain = true;
		openMainPopup ();
	}

	void OnDestroy ()
	{
		instance = null;
	}

	public void receiveBingoInfoList (List<BingoInfo> listBingo, string thongbao)
	{
		this.listBingo = listBingo;
		txtThongBao.text = thongbao;
		// Keeps the selection in range when the list shrinks: index 5 with 3 entries becomes 2,
		// and an empty list gives 0.
		indexBingo = System.Math.Min (indexBingo, System.Math.Max (listBingo.Count - 1, 0));
		ShowDanhSach ();
	}

	private void ShowDanhSach ()
	{
		string text = string.Empty;
		for (int i = 0; i < listBingo.Count; i++) {
			BingoInfo info = listBingo [i];
			// Each row marks the selection with ">", shows the prize with ¶ for a gem prize or ©
			// otherwise, then taken/total cells, then the cell price in gem when that is set, else
			// in gold.
			text += (i == indexBingo ? "> #" : "  #") + info.id + "  " + Config.FormatGold (info.prize.amount) + (info.prize.itemId == Gift.GEM ? " ¶" : " ©")
				+ "  " + info.cellSelected + "/" + info.cellCount + "  " + (info.cellPriceGem > 0 ? info.cellPriceGem + " ¶" : info.cellPriceGold + " ©") + "\n";
		}
		txtDanhSach.text = text;
	}

	public void NextBingo ()
	{
		if (listBingo.Count > 0) {
			// Wraps from the last entry back to the first.
			indexBingo = (indexBingo + 1) % listBingo.Count;
			ShowDanhSach ();
		}
	}

	public void OpenBoard ()
	{
		if (listBingo.Count == 0)
			return;
		if (board == null) {
			board = Instantiate (Resources.Load ("BingoBoard", typeof(BingoBoardMainScript))) as BingoBoardMainScript;
			board.transform.parent = transform;
			board.mainScript = this;
		}
		ShowPopup (board.gameObject);
		board.setup (listBingo [indexBingo]);
	}

	private void ShowPopup (GameObject popup)
	{
		mainPopup.SetActive (popup == mainPopup);
		lichSuPopup.SetActive (popup == lichSuPopup);
		if (board != null)
			board.gameObject.SetActive (popup == board.gameObject);
	}

	public void receiveBingoHistory (List<Bingo> listBingoHistory)
	{
		ShowPopup (lichSuPopup);
		string text = string.Empty;
		foreach (Bingo bingo in listBingoHistory) {
			// Counts the cells holding this user's id; the winning cell is shown one-based and
			// only when there is a winner, followed by bingo11, bingo06 or bingo12 depending on
			// the outcome.
			int mine = 0;
			foreach (int cell in bingo.cells) {
				if (cell == Config.user.id)
					mine++;
			}
			string state = bingo.winnerId == 0 ? "bingo11" : (bingo.winnerId == Config.user.id ? "bingo06" : "bingo12");
			text += "#" + bingo.id + "  " + mine + "/" + bingo.cells.Length + "  "
				+ (bingo.winnerId == 0 ? string.Empty : (bingo.cellResult + 1) + "  ") + LanguageManager.GetText (state) + "\n";
		}
		txtLichSu.text = text;
	}

	public void receiveBingoDetail (Bingo bingo)
	{
		if (board != null && board.gameObject.activeSelf)
			board.receiveBingoDetail (bingo);
	}

	public void receiveUserInfo (List<BingoUserInfoModel> listBingoUserInfoModel)
	{
		// A reply to an older request (before more cells were taken) does not fit the board.
		if (board != null && board.gameObject.activeSelf && board.bingo != null
			&& listBingoUserInfoModel.Count == System.Array.FindAll (board.bingo.cells, c => c != 0).Length)
			board.receiveBingoUserInfoModel (listBingoUserInfoModel);
	}

	public void receiveBingoBetResult (int[] arrReturn, int toId)
	{
		if (board != null && board.gameObject.activeSelf && board.bingo != null)
			board.receiveBetResult (arrReturn, toId);
	}

	public void receiveBingoResult (int idBingo, int idWin, int cellWin)
	{
		// The result is passed on only when it belongs to the bingo the open board shows.
		if (board != null && board.gameObject.activeSelf && board.bingoInfo.id == idBingo)
			board.receiveBingoResult (idBingo, idWin, cellWin);
	}

	public void openMainPopup ()
	{
		ShowPopup (mainPopup);
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.RequestBingoList ();
	}

	public void openLishSuOSoPopup ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.RequestBingoHistoryBetOfUser ();
	}

	public void Close ()
	{
		// Quit is sent only for a bingo loaded on an open board, before the screen is destroyed.
		if (board != null && board.gameObject.activeSelf && board.bingo != null)
			ClientRequest.SendBingoQuit (board.bingoInfo.id);
		Destroy (gameObject);
	}
}
