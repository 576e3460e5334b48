/*
 * Stat row for one game, showing its 1-based position, game count, win percentage and total win. A
 * touch marks it as currentSelect, then either hands its cached match logs to UserInfo or locks
 * the screen and asks the server for them.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class ThanhTichItem : MonoBehaviour
{
	public static ThanhTichItem currentSelect;

	public tk2dTextMesh txtGame;
	public tk2dTextMesh txtGameCount;
	public tk2dTextMesh txtWinPercent;
	public tk2dTextMesh txtTotalWin;
	private UserGameStat stat;
	private List<MatchLog> listMatchLog;

	public void setThanhTich (UserGameStat userGameStat, int index)
	{
		stat = userGameStat;
		txtGame.text = (index + 1) + ". " + stat.title;
		txtGameCount.text = stat.gameCount + string.Empty;
		// Integer division truncates, so 2 wins in 3 games shows 66%; zero games shows 0%.
		txtWinPercent.text = (stat.gameCount == 0 ? 0 : stat.winCount * 100 / stat.gameCount) + "%";
		txtTotalWin.text = Config.FormatGold (stat.totalWin);
	}

	public void getListMatchLog (List<MatchLog> listMatchLog)
	{
		this.listMatchLog = listMatchLog;
	}

	void TouchItem ()
	{
		currentSelect = this;
		if (listMatchLog != null) {
			UserInfo.Instance.setGameHistory (stat.game, listMatchLog);
		} else {
			LockScene.Instance.gameObject.SetActive (true);
			ClientRequest.RequestGameHistory (stat.game);
		}
	}
}
