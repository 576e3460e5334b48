using UnityEngine;
using tofu.god.model;

public class AgentMailPopup : MonoBehaviour
{
	public void SetMailAgent (Mail mail)
	{
	}
}
