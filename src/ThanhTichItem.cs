using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class ThanhTichItem : MonoBehaviour
{
	public static ThanhTichItem currentSelect;

	public void setThanhTich (UserGameStat userGameStat, int index)
	{
	}

	public void getListMatchLog (List<MatchLog> listMatchLog)
	{
	}
}
