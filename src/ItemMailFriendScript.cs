using UnityEngine;
using tofu.god.model;

public class ItemMailFriendScript : MonoBehaviour
{
	public void SetInfoFriend (int index, Friend friend)
	{
	}
}
