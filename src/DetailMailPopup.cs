using UnityEngine;
using tofu.god.model;

public class DetailMailPopup : MonoBehaviour
{
	public void ShowDetailMail (Mail mail)
	{
	}
}
