/*
 * Full-screen mail list that requests mail on start, fills a scrollable list, and drives one
 * shared detail popup by 1-based index. The indices passed to showPopupDetailMail, deleteMail,
 * nextMail and prevMail are positions in listMails plus one, matching the numbers given to list
 * items. After a delete, the list is rebuilt by running receiveUserMail on its own listMails.
 */
using System.Collections.Generic;
using UnityEngine;
using tofu.god.model;

public class MailScreen : MonoBehaviour {
	
	public tk2dUIScrollableArea autoScrollableArea;
	
	public List<Mail> listMails = new List<Mail>();
	
	public tk2dUILayout itemPrefab;
	
	private static MailScreen instance;
	
	public PopupDetailMail popupDetailMail;
	
	public static MailScreen Instance
	{
		get {
			return instance;
		}
	}
	
	void Awake ()
	{
		if (instance != null)
		{
			Destroy (instance.gameObject);
		}
		instance = this;
	}

	// Use this for initialization
	void Start () {
	
		//send request
		ClientRequest.sendUserMail();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void receiveUserMail (List<Mail> _listMails)
	{
		LockScene.Instance.gameObject.SetActive (false);
		// When called with listMails itself, as deleteMail does, nothing is appended and the list
		// is only redrawn. A new server list is added after any existing entries.
		if (_listMails != listMails) {
			listMails.AddRange (_listMails);
		}
		ClearAllList ();
		for (int i = 0; i < listMails.Count; i++) {
			Vector3 pos = itemPrefab.transform.position;
			pos.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
			itemPrefab.transform.position = pos;
			tk2dUILayout item = Instantiate (itemPrefab) as tk2dUILayout;
			Transform itemTransform = item.transform;
			ItemMailScript itemMail = itemTransform.gameObject.GetComponent<ItemMailScript> ();
			itemMail.setMail (i + 1, listMails [i]);
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex (item, tk2dUILayoutItem.FixedSizeLayoutItem (), autoScrollableArea.ContentLayoutContainer.ItemCount);
		}
	}
	
	public void ClearAllList ()
	{
		foreach (Transform child in autoScrollableArea.contentContainer.transform) {
			if (child != null) {
				GameObject.Destroy (child.gameObject);
			}
		}
		autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange (0, autoScrollableArea.ContentLayoutContainer.ItemCount);
	}
	
	public void Back ()
	{
		LockScene.Instance.LoadLevel ("ListGameScreen");
	}
	
	public void showPopupDetailMail (int _index,Mail _mail)
	{
		// Marks the mail read locally; index 3 means listMails[2].
		listMails [_index-1].status = 1;
		popupDetailMail.setMail (_index, listMails.Count, _mail);
		popupDetailMail.gameObject.SetActive (true);
	}
	
	public void deleteMail (int _index, Mail _mail)
	{
		// Ignores out-of-range indices such as 0 or count + 1, but still redraws the list.
		if ((listMails.Count >= _index) && (_index >= 1)) {
			listMails.RemoveAt (_index - 1);
		}
		receiveUserMail (listMails);
	}
	
	public void nextMail (int _currentIndex)
	{
		// From page 3 of 5, listMails[3] is shown as page 4. On the last page nothing happens.
		if (_currentIndex < listMails.Count) {
			showPopupDetailMail (_currentIndex + 1, listMails [_currentIndex]);
		}
	}
	
	public void prevMail (int _currentIndex)
	{
		// Page 1 has no previous mail. From page 3, listMails[1] is shown as page 2.
		if ((_currentIndex >= 2) && (listMails.Count >= _currentIndex)) {
			showPopupDetailMail (_currentIndex - 1, listMails [_currentIndex - 2]);
		}
	}
}
