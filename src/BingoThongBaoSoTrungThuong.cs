/*
 * Shows the bingo07 text followed by the number, then destroys itself after 3 seconds.
 */
using UnityEngine;

public class BingoThongBaoSoTrungThuong : MonoBehaviour
{
	public tk2dTextMesh txtNumber;

	public void setup (int number)
	{
		txtNumber.text = LanguageManager.GetText ("bingo07") + number;
		Destroy (gameObject, 3f);
	}
}
