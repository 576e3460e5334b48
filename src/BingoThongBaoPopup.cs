using UnityEngine;

public class BingoThongBaoPopup : MonoBehaviour
{
	public void showBingoBetResult (int[] arrBet, int[] arrSuccess)
	{
	}
}
