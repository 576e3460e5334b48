using UnityEngine;
using tofu.god.model;

public class ItemMailScript : MonoBehaviour
{
	public Mail mail;

	public void setMail (int index, Mail mail)
	{
	}
}
