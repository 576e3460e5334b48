/*
 * Lists the player's support threads and opens either a thread or the create form. Start requests
 * the list. ReceiveSupportList sorts the result into the shared static listSupports and rebuilds
 * the rows. Touching a row opens a SupportDetail for that thread's id. After a thread is created,
 * ReceiveSupportCreate destroys the create form, reloads the list and opens the new thread.
 */
using UnityEngine;
using tofu.god.model;
using System.Collections.Generic;

public class SupportPopup : MonoBehaviour
{
	private static SupportPopup instance;
	/// <summary>
	/// Static, so the list outlives a single popup; every ReceiveSupportList replaces its contents.
	/// </summary>
	public static List<Support> listSupports = new List<Support>();
	public tk2dUIScrollableArea autoScrollableArea;
	public tk2dUILayout itemSupportPrefab;
	private CreateSupport createSupport;
	public tk2dTextMesh txtTestContent;
	
	public static SupportPopup Instance {
		get {
			return instance;
		}
	}
	
	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}
	
	void Start ()
	{
		RequestSupportList ();
	}

	public void RequestSupportList ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.sendSupportList ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	private void Close ()
	{
		SoundManager.Instance.close ();
		iTween.MoveTo (this.gameObject, iTween.Hash ("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInBack, "onComplete", "CloseEnd"));
    
	}
	
	private void CloseEnd ()
	{
		Destroy (this.gameObject);
	}

	public void ReceiveSupportList (List<Support> _listSupports)
	{
		LockScene.Instance.gameObject.SetActive (false);
		if (listSupports.Count > 0) {
			listSupports.Clear ();
		}
		listSupports.AddRange (SortListSupport (_listSupports));
		ShowListSupport ();
	}
    
	public void ClearAllList ()
	{
		foreach (Transform node  in this.autoScrollableArea.contentContainer.transform) {
			if (node != null) {
				GameObject.Destroy (node.gameObject);
			}
		}
		this.autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange (0, this.autoScrollableArea.ContentLayoutContainer.ItemCount);
	}
		
	public void ShowListSupport ()
	{
		ClearAllList ();
		// Walks the sorted list backwards, so rows show status ascending and, within one status,
		// newest id first.
		for (int a=listSupports.Count-1; a>=0; a--) {
			Vector3 positon = itemSupportPrefab.transform.position;
			positon.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
			itemSupportPrefab.transform.position = positon;
			tk2dUILayout _gsObject = GameObject.Instantiate (itemSupportPrefab) as tk2dUILayout;
			Transform tempTransform = _gsObject.transform;
			ItemSupport itemSupport = tempTransform.gameObject.GetComponent ("ItemSupport") as ItemSupport;
			// The row gets a preview trimmed by getContent rather than the full last message.
			itemSupport.SetSupport (listSupports[a], getContent(listSupports[a].lastMessage));
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex (_gsObject, tk2dUILayoutItem.FixedSizeLayoutItem (), autoScrollableArea.ContentLayoutContainer.ItemCount);
		}
	}
	/// <summary>
	/// Touch vao item support.
	/// </summary>
	/// <param name="_itemSupport">Item support.</param>
	public void TouchItemSupport (Support _itemSupport)
	{
		SupportDetail SD = GameObject.Instantiate (Resources.Load ("SupportDetail", typeof(SupportDetail))) as SupportDetail;
		SD.transform.parent = this.gameObject.transform.parent;
		SD.setNoId(_itemSupport.id);
		// Threads with status 2 open with sending disabled through SetDaXuLy.
		if (_itemSupport.status == 2) {
			SD.SetDaXuLy();
		}
		if (_itemSupport.unread == 0) {
			ListGameScreen.Instance.UpdateCountSupport();
		}
	}

	/// <summary>
	/// Touchs the create support.
	/// Tạo hội thoại hồ trợ mới
	/// </summary>
	public void TouchCreateSupport ()
	{
		// The reference is kept so ReceiveSupportCreate can destroy the form; that method expects
		// this to have run first.
		createSupport = GameObject.Instantiate (Resources.Load ("CreateSupport", typeof(CreateSupport))) as CreateSupport;
		createSupport.transform.parent = this.gameObject.transform.parent;
	}

	public void TouchCallContact()
	{
		EnergyCount.Instance.setCallContact();
	}

	public void ReceiveSupportCreate (int _idCreateSupport)
	{
		LockScene.Instance.gameObject.SetActive (false);
		Destroy (createSupport.gameObject);
		RequestSupportList ();
		SupportDetail SD = GameObject.Instantiate (Resources.Load ("SupportDetail", typeof(SupportDetail))) as SupportDetail;
		SD.transform.parent = this.gameObject.transform.parent;
		// The new thread's id is set before the detail's Start, so that thread opens instead of
		// the last one in the list.
		SD.setNoId(_idCreateSupport);
	}
	/// <summary>
	/// Lay du lieu tren 2 dong cua content.
	/// </summary>
	/// <returns>The content.</returns>
	/// <param name="content">Content.</param>
	public string getContent (string content)
	{
		string _content = string.Empty;
		txtTestContent.text = string.Empty + content;
		txtTestContent.Commit ();
		string _textContent = txtTestContent.FormattedText;
		string[] _tempStringLine = _textContent.Split (new char[]{'\n'});
		// Longer than two wrapped lines keeps only the first two, joined with no separator:
		// "a\nb\nc" becomes "ab".
		if (_tempStringLine.Length > 2) {
			_content = _tempStringLine [0] + _tempStringLine [1];
		} else {
			_content = content;
		}
		return _content;
	}

	/// <summary>
	/// Sort cac phan tu trong List.
	/// </summary>
	/// <param name="_listSupport">List support.</param>
	public List<Support> SortListSupport(List<Support> _listSupport)
	{
		_listSupport.Sort (delegate(Support x, Support y)
		                   {
			// Sorts by status descending, then by id ascending; statuses 1 and 2 with ids 5 and 3
			// give [2/3, 2/5, 1/…].
			if (y.status > x.status) return 1;
			else if (y.status == x.status) return x.id-y.id;

			return -1;
		});
		return _listSupport;
	}


	
}
