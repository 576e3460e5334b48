using UnityEngine;
using System.Collections.Generic;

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

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void OnDestroy ()
	{
		instance = null;
	}

	public void receiveBingoInfoList (List<BingoInfo> listBingo, string thongbao)
	{
	}

	public void receiveBingoHistory (List<Bingo> listBingoHistory)
	{
	}

	public void receiveBingoDetail (Bingo bingo)
	{
	}

	public void receiveUserInfo (List<BingoUserInfoModel> listBingoUserInfoModel)
	{
	}

	public void receiveBingoBetResult (int[] arrReturn, int toId)
	{
	}

	public void receiveBingoResult (int idBingo, int idWin, int cellWin)
	{
	}

	public void openMainPopup ()
	{
	}

	public void openLishSuOSoPopup ()
	{
	}
}
