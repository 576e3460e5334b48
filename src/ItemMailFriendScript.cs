/*
 * Friend request row showing the friend's name and avatar. Accept and Decline pass the friend to
 * MailPopup.sendAcceptRequest with 1 and 0.
 */
using UnityEngine;
using tofu.god.model;

public class ItemMailFriendScript : MonoBehaviour
{
	public Friend friend;
	public tk2dTextMesh txtName;
	public Renderer avatar;

	public void SetInfoFriend (int index, Friend _friend)
	{
		friend = _friend;
		txtName.text = friend.nameFriend;
		if (!friend.avatarUrl.Equals (string.Empty)) {
			StartCoroutine (Config.LoadAvatarURL (avatar, friend.avatarUrl));
		}
	}

	public void Accept ()
	{
		MailPopup.Instance.sendAcceptRequest (friend, 1);
	}

	public void Decline ()
	{
		MailPopup.Instance.sendAcceptRequest (friend, 0);
	}
}
