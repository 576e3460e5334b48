using UnityEngine;

public class BingoThongBaoSoTrungThuong : MonoBehaviour
{
	public void setup (int number)
	{
	}
}
