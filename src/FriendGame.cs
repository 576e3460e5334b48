/*
 * Fills one friend-list row from a user record. When the row is touched, it shows that user's
 * details in the shared friend popup and turns off the Facebook invite panel and its toggle.
 */
using System;
using System.Security.Cryptography;
using SimpleJSON;
using UnityEngine;
using tofu.god.model;
using ADSNetwork;
using ConnectSDKHelper;


public class FriendGame : MonoBehaviour
{
	public UserInfoModel userInfo;
	public tk2dTextMesh name;
	public Renderer avatar;

	public FriendGame ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetFriendGame (UserInfoModel _userInfo)
	{

		userInfo = _userInfo;	
		name.text = userInfo.user.name;
		// The avatar coroutine starts only for a non-empty URL, so an empty URL leaves the
		// renderer's current look in place.
		if (!userInfo.user.avatarUrl.Equals (string.Empty)) {
			StartCoroutine (Config.LoadAvatarURL (avatar, userInfo.user.avatarUrl));
		}

	}

	public void showUserInfo ()
	{ 
		FriendPopup.Instance.infoUserPopup.gameObject.SetActive (true);
		FriendPopup.Instance.infoUserPopup.setUserInfo (userInfo);
		FriendPopup.Instance.moiBanFB.SetActive (false);
		FriendPopup.Instance.moiBanFBToggleButton.IsOn = false;
	}
}
