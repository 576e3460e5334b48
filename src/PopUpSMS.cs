using UnityEngine;
using tofu.god.model;

public class PopUpSMS : MonoBehaviour
{
	public void openSMSpopup (int priceVND, int shopId, ShopItem shopItem)
	{
	}
}
