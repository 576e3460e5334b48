/*
 * Runs the friends popup. On start it fills the quest texts, asks the server for the friend list
 * and locks the scene until ShowListFriend rebuilds the rows and unlocks it. Each row is a cloned
 * prefab whose toggle joins the radio group, and the group's selected index picks the friend to
 * remove. Inviting goes through Facebook: initialise the SDK if needed, log in with read
 * permissions, fetch the profile with a few retries, then open an app request and send the picked
 * recipient ids to the server.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using SimpleJSON;
using UnityEngine;
using tofu.god.model;
using ADSNetwork;
using ConnectSDKHelper;
using System.Collections.Generic;
using Facebook.Unity;

public class FriendPopup : MonoBehaviour
{
	/// <summary>
	/// Holds the most recently awakened popup; Awake destroys any earlier one, so other scripts
	/// reach a single popup through Instance.
	/// </summary>
	private static FriendPopup instance;
	public tk2dTextMesh questFriendInfo;
	public tk2dTextMesh[] questFriendValue;

	public tk2dUIScrollableArea autoScrollableAreaInfo;
	public tk2dTextMesh Title;

	public tk2dUILayout prefabItem;
	public tk2dUIScrollableArea autoScrollableArea;
	public tk2dUIToggleButtonGroup radioGroup;
	public GameObject buttonScroll;

	public GameObject input;
	public tk2dUITextInput UID;

	public InfoUserPopup infoUserPopup;

	public GameObject moiBanFB;
	public tk2dUIToggleButton moiBanFBToggleButton;

	public GameObject vungMenu;
	/// <summary>
	/// Counts profile-fetch retries and is reset to zero on each successful login.
	/// </summary>
	private int userDataRetries;

	public FriendPopup ()
	{
	}

	public static  FriendPopup Instance {
		get { return instance; }
	}

	void Awake ()
	{
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
	}

	IEnumerator Start ()
	{
	
		questFriendInfo.text = ConfigKeyInfo.getQuestFriendInfo ();
		yield return null;
		// Commit rebuilds the text mesh before MeasureContentLength, so the scroll length reflects
		// the new quest text.
		questFriendInfo.Commit ();
		autoScrollableAreaInfo.ContentLength = autoScrollableAreaInfo.MeasureContentLength ();
		string st = ConfigKeyInfo.getQuestFriendValue ();
		for (int i = 0; i < questFriendValue.Length; i++) {
			questFriendValue [i].text = st;
		}
		ClientRequest.requestListFriend ();
		// The lock stays on until ShowListFriend receives the list and turns it off.
		LockScene.Instance.gameObject.SetActive (true);
	
	}
	
	void Update ()
	{
	
	}


	private void InviteFriend ()
	{
		App360Plugin.Instance.lockApplicationPause = true;
		// There are three paths: an uninitialised SDK goes through InitFBSuccess, a logged-in user
		// goes straight to the invite dialog, and anyone else logs in first.
		if (!FB.IsInitialized) {
			Debug.Log (GetType ().Name + "Call FB Init + Time = " + Time.time);
			FB.Init (InitFBSuccess);

		} else {
			if (FB.IsLoggedIn) {
				onChallengeClicked ();
			} else {
				LoginFB ();
			}
		}
	}

	void InitFBSuccess ()
	{
		if (FB.IsLoggedIn) {
			onChallengeClicked ();
		} else {
			LoginFB ();
		}
	
	}

	public void LoginFB ()
	{
		List<string> permissions = new List<string> ();
		permissions.Add ("email");
		permissions.Add ("public_profile");
		permissions.Add ("user_friends");
		FB.LogInWithReadPermissions (permissions, OnAuthResponse);

	}
	private void OnAuthResponse (ILoginResult result)
	{

		if (FB.IsLoggedIn) {
			AccessToken aToken = AccessToken.CurrentAccessToken;
			Debug.Log ("User logged in : " + aToken.UserId + " - expire at : " + aToken.ExpirationTime + "\nresult = " + result.RawResult);
			//getData id,name,picture all public
			userDataRetries = 0;
			FB.API ("/me?fields=id,name,picture", HttpMethod.GET, CallbackGetUserData);


		} else {
			Debug.Log ("User cancelled login");
		}
	}
	private void CallbackGetUserData (IResult result)
	{
	
		// Each failure path reissues the same request while the counter, read before incrementing,
		// is below 3. That allows at most three retries after the first call, and after that the
		// flow stops with only a log line.
		if (result == null) {
			Debug.Log ("getuserinfo result null");
			if (userDataRetries++ < 3)
				FB.API ("/me?fields=id,name,picture", HttpMethod.GET, CallbackGetUserData);
		
		} else {
			if (result.Error != null) {
				Debug.Log ("GetUserInfo Error = " + result.Error);
				if (userDataRetries++ < 3)
					FB.API ("/me?fields=id,name,picture", HttpMethod.GET, CallbackGetUserData);
			} else {
				Debug.Log ("GetUserInfoSuccess result = " + result.RawResult);
			
				// Only a successful profile fetch opens the invite dialog; the profile data itself
				// is only logged.
				onChallengeClicked ();
	
			}
		}
	}
	private void onChallengeClicked ()
	{
		
		// Message and data both use the gameplay09 text and the title uses gameplay10. The
		// recipient, filter and exclude lists are null, and at most 200 recipients can be picked.
		FB.AppRequest (
			LanguageManager.GetText ("gameplay09"),
			null,
			null,
			null,
			200,
			LanguageManager.GetText ("gameplay09"),
			LanguageManager.GetText ("gameplay10"),
			appRequestCallback);
	}
	private void appRequestCallback (IAppRequestResult result)
	{
		if (result != null && !string.IsNullOrEmpty (result.RawResult)) {
			JSONNode js = JSON.Parse (result.RawResult);
			// Reads the comma-separated recipient ids under "to"; a null or empty value sends
			// nothing, and "11,22" becomes two ids.
			string ids = js != null ? (string)js ["to"] : null;
			if (!string.IsNullOrEmpty (ids)) {
				string[] anArray = ids.Split (',');
		
				ClientRequest.sendQuestInviteFriend (anArray);
			}
		}
	}

	void Close ()
	{
		SoundManager.Instance.close ();
		// Slides the popup up to y 1000 over 0.3 s, after which iTween calls CloseEnd by name to
		// destroy it.
		iTween.MoveTo (gameObject, iTween.Hash ("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
	}

	void CloseEnd ()
	{
		Destroy (gameObject);
	}

	public void ShowListFriend (List<UserInfoModel> friends)
	{
	
	
		// Destroy takes effect at frame end, so the old rows are still parented here while the
		// radio group is filtered below.
		foreach (Transform item in autoScrollableArea.ContentLayoutContainer.transform) {
			Destroy (item.gameObject);
		}
		// Empties the layout's item list to match the rows being destroyed.
		autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange (0, autoScrollableArea.ContentLayoutContainer.ItemCount);
		// Keeps only toggles outside the list container, so the old friend rows drop out of the
		// radio group.
		List<tk2dUIToggleButton> keptBtns = new List<tk2dUIToggleButton> ();
		foreach (tk2dUIToggleButton btn in radioGroup.ToggleBtns) {
			if (btn != null && btn.transform.parent != autoScrollableArea.ContentLayoutContainer.transform) {
				keptBtns.Add (btn);
			}
		}
		radioGroup.AddNewToggleButtons (keptBtns.ToArray ());
	
		for (int i = 0; i < friends.Count; i++) {
			// Copies the container's z onto the prefab before cloning, so each new row sits at the
			// list's depth.
			Vector3 pos = prefabItem.transform.position;
			pos.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
			prefabItem.transform.position = pos;
		
		
			tk2dUILayout item = Instantiate (prefabItem) as tk2dUILayout;
			item.GetComponent<FriendGame> ().SetFriendGame (friends [i]);
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex (item, tk2dUILayoutItem.FixedSizeLayoutItem (), autoScrollableArea.ContentLayoutContainer.ItemCount);
			item.gameObject.SetActive (true);
			//nhomluachon
			
			tk2dUIToggleButton[] ardioItem = radioGroup.ToggleBtns;
			Array.Resize (ref ardioItem, ardioItem.Length + 1);
			ardioItem [ardioItem.Length - 1] = item.GetComponent<tk2dUIToggleButton> ();
			radioGroup.AddNewToggleButtons (ardioItem);
		
		}

		// The scroll button appears only when more than six friends are listed.
		if (friends.Count > 6) {
			buttonScroll.SetActive (true);
		} else {
			buttonScroll.SetActive (false);
		}
		LockScene.Instance.gameObject.SetActive (false);
	}
	void  ShowInputAddFriend ()
	{
		UID.Text = string.Empty;
		input.SetActive (true);
	}

	void CloseInputAddFriend ()
	{
		input.SetActive (false);
	}

	void SendRequestAddFriend ()
	{
		int uid;
		// Non-numeric or empty input sends nothing, but the input panel closes either way.
		if (int.TryParse (UID.Text, out uid)) {
			ClientRequest.sendAddFriend (uid);
		}
		input.SetActive (false);
	}
	void ShowMoiBanFB ()
	{
		infoUserPopup.gameObject.SetActive (false);
		moiBanFB.SetActive (true);
		moiBanFBToggleButton.IsOn = true;
		// An index of -1 leaves no friend row selected.
		radioGroup.SelectedIndex = -1;


	}

	public void TouchScrollMenu ()
	{
		// Moves the scroll position by 0.3 of its range, then decides again whether the menu area
		// shows.
		autoScrollableArea.Value += 0.3f;
		UpdateScrollMenu ();

	}
	void CloseFriend ()
	{
		// Builds a confirm dialog that names the selected friend; confirming calls
		// ConfirmCloseFriend on this object by name.
		ThongBao.Instance.ShowInfo (LanguageManager.GetText ("gameplay10") + radioGroup.ToggleBtns [radioGroup.SelectedIndex].GetComponent<FriendGame> ().userInfo.user.name,
			LanguageManager.GetText ("button04"), LanguageManager.GetText ("gameplay12"), gameObject, "ConfirmCloseFriend");
	}

	void ConfirmCloseFriend ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		// Sends removal by the selected row's user id and leaves the scene locked after the dialog
		// closes.
		ClientRequest.sendFriendRemove (radioGroup.ToggleBtns [radioGroup.SelectedIndex].GetComponent<FriendGame> ().userInfo.user.id);
		ThongBao.Instance.gameObject.SetActive (false);
	}

	public void ResetListFriend ()
	{
		// Unlocks, switches to the invite panel and asks for the list again, then locks so the
		// scene stays locked until ShowListFriend runs.
		LockScene.Instance.gameObject.SetActive (false);
		ShowMoiBanFB ();
		ClientRequest.requestListFriend ();
		LockScene.Instance.gameObject.SetActive (true);
	}

	public void UpdateScrollMenu ()
	{
		// Hides the menu area once the list is scrolled past 0.95, so a value of 0.96 hides it and
		// 0.9 shows it.
		if (autoScrollableArea.Value > 0.95f) {
			ShowVungMenu (false);
		} else {
			ShowVungMenu (true);
		}
	}

	public void ShowVungMenu (bool isShow)
	{
		vungMenu.gameObject.SetActive (isShow);
	}
}
