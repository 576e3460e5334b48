/*
 * Shows which bingo cells were bet and which succeeded, numbered from one, then hides after 3
 * seconds.
 */
using UnityEngine;

public class BingoThongBaoPopup : MonoBehaviour
{
	public tk2dTextMesh txtContent;

	public void showBingoBetResult (int[] arrBet, int[] arrSuccess)
	{
		string text = string.Empty;
		if (arrBet != null && arrBet.Length > 0) {
			text = LanguageManager.GetText ("bingo09") + Cells (arrBet);
		}
		if (arrSuccess.Length > 0) {
			text += (text.Length > 0 ? "\n" : string.Empty) + LanguageManager.GetText ("bingo10") + Cells (arrSuccess);
		}
		txtContent.text = text;
		gameObject.SetActive (true);
		// Cancelling first restarts the timer, so a new result stays up for a full 3 seconds.
		CancelInvoke ("Close");
		Invoke ("Close", 3f);
	}

	private string Cells (int[] cells)
	{
		string text = string.Empty;
		for (int i = 0; i < cells.Length; i++) {
			// Cell indexes show one-based: [0, 4] gives "1, 5".
			text += (i > 0 ? ", " : string.Empty) + (cells [i] + 1);
		}
		return text;
	}

	public void Close ()
	{
		gameObject.SetActive (false);
	}
}
