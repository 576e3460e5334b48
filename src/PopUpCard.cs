using UnityEngine;

public class PopUpCard : MonoBehaviour
{
	public int shopid;
}
