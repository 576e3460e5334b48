/*
 * Keeps one live mailbox popup that asks the server for mail, stores the returned system mails and
 * friend requests, and rebuilds a scrollable list of either kind on demand. RequestMail locks the
 * scene and sends the request. ReceiveMail unlocks it, replaces both lists and shows the system
 * tab. Every change (delete, read, claim, accept or decline) edits the in-memory list first and
 * then rebuilds the list from scratch, so list items hold nothing the lists lack. Accept or
 * decline keeps the friend and the result in curr and isAccept until showAcceptPopUp reports them
 * and clears them.
 */
using System.Collections.Generic;
using UnityEngine;
using tofu.god.model;
using System;

public class MailPopup : MonoBehaviour
{

    private static MailPopup instance;
	
    /// <summary>
    /// Entries from the server split on '#'. The first part is a mail id, and the next three parts
    /// are copied onto the matching mail in ShowListMessageSystem.
    /// </summary>
    private string[] theCao;
	
	public tk2dTextMesh txtMessageSystem;
	
	public tk2dTextMesh txtMessageFriend;
	
	public tk2dUIScrollableArea autoScrollableArea;
	
	public tk2dUILayout itemMessageSystemPrefab;
	
	public DetailMailPopup detailMailPrefab;
	
	public List<Mail> listMails = new List<Mail>();
	
	public tk2dUILayout itemMessageFriendPrefab;
	
	public List<Friend> listRequestFriends = new List<Friend>();
	
	public Friend curr;
	
	/// <summary>
	/// -1 means no friend response is pending, 1 means accepted and 0 means declined.
	/// sendAcceptRequest sets it and showAcceptPopUp resets it.
	/// </summary>
	public int isAccept = -1;
	
    public static MailPopup Instance
	{
		get {
			return instance;
		}
	}
	
	void Awake ()
	{
		// An earlier popup is destroyed rather than kept, so Instance always points to the newest
		// one.
		if (instance != null)
		{
			Destroy (instance.gameObject);
		}
		instance = this;
	}
	
	void Start ()
	{
		RequestMail();
	}
	
	public void RequestMail()
	{
		// Blocks input until ReceiveMail hides the lock again.
		LockScene.Instance.gameObject.SetActive(true);
		ClientRequest.sendUserMail();
	}
	
	public void ReceiveMail(List<Mail> _listMails,List<Friend>_requestFriends,string[] _theCao)
	{
		LockScene.Instance.gameObject.SetActive (false);
		// Replaces rather than merges: old entries are dropped before the new ones are added.
		if(listMails.Count>0){
			listMails.Clear();
		}
		if(listRequestFriends.Count>0){
			listRequestFriends.Clear();
		}
		listMails.AddRange(_listMails);
		listRequestFriends.AddRange(_requestFriends);
		theCao = _theCao;
		ShowListMessageSystem();
	}

	public void UpdateMessageInfo(int countMail, int countFriendRequest)
	{
		txtMessageSystem.text = string.Format(LanguageManager.GetText("friend02"), countMail);
		txtMessageFriend.text = string.Format(LanguageManager.GetText("friend03"), countFriendRequest);
		// The game-list badge shows unread system mails plus all pending friend requests, e.g. 2 +
		// 3 = 5.
		ListGameScreen.Instance.UpdateCountMail(countMail+countFriendRequest);
	}
	
	public void ClearAllList ()
	{
		foreach (Transform child in autoScrollableArea.contentContainer.transform) {
			if (child != null) {
				GameObject.Destroy (child.gameObject);
			}
		}
		// Destroy only takes effect at the end of the frame, so the layout's item list is also
		// emptied here; new items then start at index 0.
		autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange (0, autoScrollableArea.ContentLayoutContainer.ItemCount);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void TouchMessageSystem()
	{
		ShowListMessageSystem();
	}
	
	public void TouchMessageAddFriend()
	{
		ShowListMessageFriend();
	}

	public int CheckNewMailSystem()
	{
		int count = 0;
		for (int i = 0; i < listMails.Count; i++) {
			// Status 0 counts as unread. Viewing sets 1 and claiming sets 3, and neither is
			// counted.
			if(listMails[i].status == 0)
			{
				count ++;
			}
		}
		return count;
	}
	
	//show list mail
	public void ShowListMessageSystem()
	{
		ClearAllList();
		UpdateMessageInfo(CheckNewMailSystem(),listRequestFriends.Count);
		for (int i = 0; i < listMails.Count; i++) {
			// Moves the prefab itself to the container's z before cloning, so every clone is
			// created at the list's depth.
			Vector3 pos = itemMessageSystemPrefab.transform.position;
			pos.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
			itemMessageSystemPrefab.transform.position = pos;
			tk2dUILayout item = Instantiate(itemMessageSystemPrefab) as tk2dUILayout;
			Transform itemTransform = item.transform;
			ItemMailScript itemMail = itemTransform.gameObject.GetComponent<ItemMailScript>();
			itemMail.setMail(i+1,listMails[i]);
			// For mail 42, the entry "42#a#b#c" sets theCao to "a#b#c". Int32.Parse runs before
			// the length check, so every entry's first part must be numeric, and an entry with a
			// second part needs at least four parts.
			for (int j = 0; j < theCao.Length; j++) {
				string[] str = theCao[j].Split('#');
				if(itemMail.mail.id == Int32.Parse(str[0]) && str.Length>1){
					itemMail.mail.theCao = str[1]+"#"+str[2]+"#"+str[3];
				}
			}
			// Appends at the current count, so items keep the order of listMails.
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex (item, tk2dUILayoutItem.FixedSizeLayoutItem (), autoScrollableArea.ContentLayoutContainer.ItemCount);
		}
	}

	public void DeleteMessageSystem(int mailId)
	{
		for (int i = 0; i < listMails.Count; i++) {
			if(listMails[i].id == mailId)
			{
				listMails.RemoveAt(i);
			}
		}
		ShowListMessageSystem();
	}

	public void ViewDetailMessageSystem(int mailId)
	{
		for (int i = 0; i < listMails.Count; i++) {
			if(listMails[i].id == mailId)
			{
				listMails[i].status = 1;
			}
		}
		ShowListMessageSystem();
	}
	
	public void ViewDetailTopup(int mailId)
	{
		for (int i = 0; i < listMails.Count; i++) {
			if(listMails[i].id == mailId)
			{
				// A claimed top-up mail gets status 3, the same as ReceiveMessageSystem gives, and
				// TopupMailPopup hides its receive button for that status.
				listMails[i].status = 3;
			}
		}
		ShowListMessageSystem();
	}

	public void ReceiveMessageSystem(int mailId)
	{
		for (int i = 0; i < listMails.Count; i++) {
			if(listMails[i].id == mailId)
			{
				listMails[i].status = 3;
			}
		}
		ShowListMessageSystem();
	}
	
	public void ShowDetailMail(Mail _mail)
	{
		DetailMailPopup detailMailPopup = Instantiate(detailMailPrefab) as DetailMailPopup;
		// Parented to this popup so it is destroyed along with it.
		detailMailPopup.transform.parent = this.gameObject.transform;
		detailMailPopup.ShowDetailMail(_mail);
	}
	
	public void ShowTopupMail(Mail _mail)
	{
		// Loaded by name from a Resources folder rather than from a serialized field.
		TopupMailPopup topupMail = Instantiate(Resources.Load("TopupMailPopup", typeof(TopupMailPopup))) as TopupMailPopup;
		topupMail.transform.parent = this.gameObject.transform;
		topupMail.SetMailTopup(_mail);
	}
	
	public void ShowAgentMail(Mail _mail)
	{
		AgentMailPopup agentMail = Instantiate(Resources.Load("AgentMailPopup", typeof(AgentMailPopup))) as AgentMailPopup;
		agentMail.transform.parent = this.gameObject.transform;
		agentMail.SetMailAgent(_mail);
	}

	public void ShowListMessageFriend()
	{
		ClearAllList();
		UpdateMessageInfo(CheckNewMailSystem(),listRequestFriends.Count);
		// Walks from the end, so the last request in the list is shown first, but each item keeps
		// its list-based number i+1.
		for (int i = listRequestFriends.Count-1; i >= 0; i--) {
			Vector3 pos = itemMessageFriendPrefab.transform.position;
			pos.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
			itemMessageFriendPrefab.transform.position = pos;
			tk2dUILayout item = Instantiate(itemMessageFriendPrefab) as tk2dUILayout;
			Transform itemTransform = item.transform;
			ItemMailFriendScript itemMail = itemTransform.gameObject.GetComponent<ItemMailFriendScript>();
			itemMail.SetInfoFriend(i+1,listRequestFriends[i]);
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex (item, tk2dUILayoutItem.FixedSizeLayoutItem (), autoScrollableArea.ContentLayoutContainer.ItemCount);
		}
	}
	
	public void SendFriendUpdate (int friendRequestId)
	{
		for (int i = 0; i < listRequestFriends.Count; i++) {
			if(listRequestFriends[i].id == friendRequestId)
			{
				listRequestFriends.RemoveAt(i);
			}
		}
		ShowListMessageFriend ();
	}
	
	void Close()
	{
		SoundManager.Instance.close();
		// Slides the popup up to y 1000 over 0.3 s. iTween then calls CloseEnd on this object,
		// which destroys it.
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
	}
	
	public void CloseEnd()
	{
		Destroy(this.gameObject);
	}
	
	public void sendAcceptRequest(Friend info,int accepted)
	{
		// Keeps the answered friend so showAcceptPopUp can name them after the server replies.
		curr = info;
		SendResponseAddFriend(info,accepted);
		if(accepted == 1)
		{
			isAccept = 1;
		}else{
			isAccept = 0;
		}
	}
	
	public void SendResponseAddFriend (Friend info, int isAccept)
	{
		LockScene.Instance.gameObject.SetActive (true);
		// Removes the request locally before the server confirms. The lock raised above stays up
		// until showAcceptPopUp releases it.
		MailPopup.Instance.SendFriendUpdate (info.id);
		ClientRequest.sendFriendUpdate (info.id, isAccept);
	}
	
	public void showAcceptPopUp()
	{
		// Picks the message by the stored result. With -1, nothing is shown, but the lock is still
		// released.
		if(isAccept == 1)
		{
			Toat.Instance.ShowToat(string.Format(LanguageManager.GetText("friend04"), curr.nameFriend));
		}
		else if(isAccept == 0)
		{
			Toat.Instance.ShowToat(string.Format(LanguageManager.GetText("friend05"), curr.nameFriend));
		}
		isAccept = -1;
		LockScene.Instance.gameObject.SetActive(false);
	}
}
