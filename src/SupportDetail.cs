/*
 * Shows a single support conversation as a scrollable list of message rows and sends new messages
 * into it. Start asks the server for the thread list. ReceiveSupportList keeps an id already set
 * by setNoId, or else takes the last thread's id, and then requests that thread's messages.
 * ReceiveSupportView replaces listSupportViews and rebuilds every row. Messages that start with
 * "@@:" are the user's own, and each row prefab is chosen from the wrapped line count of its
 * message. Each request shows the LockScene overlay and each matching receive hides it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tofu.god.model;

public class SupportDetail : MonoBehaviour
{
	private static SupportDetail instance;
	public tk2dTextMesh txtNoID;
	public tk2dUIScrollableArea autoScrollableArea;
	public tk2dUILayout itemSupportDetailPrefab;
	
	public tk2dUILayout item3SupportDetailPrefab;
	public tk2dUILayout item4SupportDetailPrefab;
	public tk2dUILayout item5SupportDetailPrefab;

	public tk2dUILayout itemMySupportDetailPrefab;

	public tk2dUILayout item4MySupportDetailPrefab;
	public tk2dUILayout item5MySupportDetailPrefab;
	public tk2dUILayout item6MySupportDetailPrefab;
	public tk2dUILayout item7MySupportDetailPrefab;
	public tk2dUILayout item8MySupportDetailPrefab;
	public tk2dUILayout item9MySupportDetailPrefab;
	public tk2dUILayout item11MySupportDetailPrefab;
	public tk2dUILayout item13MySupportDetailPrefab;
	public tk2dUILayout item15MySupportDetailPrefab;
	public tk2dUILayout item17MySupportDetailPrefab;

	public tk2dUITextInput txtMessage;
	public tk2dTextMesh txtTestContent;
	public tk2dTextMesh txtTestMyContent;
	
	public tk2dSprite spriteSend1;
	public tk2dSprite spriteSend2;
	/// <summary>
	/// Set only by SetDaXuLy; once true, TouchSendSupportDetail does nothing.
	/// </summary>
	private bool isDaXuLy;

	/// <summary>
	/// -1 means no thread is chosen yet, so sending creates a new thread instead of replying.
	/// </summary>
	private int idSupportView = -1;

	/// <summary>
	/// Raw message strings in display order; own messages carry the "@@:" prefix.
	/// </summary>
	public List<string> listSupportViews = new List<string> ();

	public static SupportDetail Instance {
		get {
			return instance;
		}
	}	
	
	void Awake ()
	{
		// A newer instance wins: the older instance's GameObject is destroyed and Instance points
		// at the new one.
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}


	void Start ()
	{
		RequestSupportList ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	public void setNoId(int _id)
	{
		// Called right after instantiation, before Start, so ReceiveSupportList keeps this id
		// instead of picking the last thread.
		idSupportView = _id;
	}

	public void RequestSupportList ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.sendSupportList ();
	}

	public void ReceiveSupportList (List<Support> listSupports)
	{
		LockScene.Instance.gameObject.SetActive (false);
		// On an empty list no view is requested and idSupportView stays as it was.
		if (listSupports.Count > 0) {
			 if (idSupportView < 0) idSupportView = listSupports [listSupports.Count - 1].id;
			RequestSupportView ();
		}
    
	}

	public void ReceiveSupportCreate (int _idCreateSupport)
	{
		LockScene.Instance.gameObject.SetActive (false);
		idSupportView = _idCreateSupport;
		RequestSupportView ();
	}

	public void RequestSupportView ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.sendSupportMessageView (idSupportView);
	}

	public void ReceiveSupportView (string[] _listSupportView)
	{
		LockScene.Instance.gameObject.SetActive (false);
		if (listSupportViews.Count > 0) {
			listSupportViews.Clear();
		}
		// The whole conversation is replaced, not appended, so rows never duplicate across views.
		listSupportViews.AddRange (_listSupportView);
		ShowListSupport ();
	}

	public void ShowListSupport ()
	{	
		// Every rebuild destroys all rows and re-creates them from the full list, so a single
		// added message still redraws everything.
		ClearAllList ();
		for (int a=0; a<listSupportViews.Count; a++) {
			tk2dUILayout _itemSupport;


			if (listSupportViews[a].IndexOf("@@:")!=0)
			{
				tk2dUILayout _itemSupportDetailPrefab=null;
				// Other side's prefab by line breaks: 0 or 1 gives the base prefab, 2 gives item3,
				// 3 gives item4, and 4 or more gives item5.
				if(GetLineTestContent(listSupportViews[a])< 2)
				{
					_itemSupportDetailPrefab = itemSupportDetailPrefab;
					
				}else if (GetLineTestContent(listSupportViews[a])==2)
				{
					_itemSupportDetailPrefab=item3SupportDetailPrefab;

				}else if (GetLineTestContent(listSupportViews[a])==3)
				{
					_itemSupportDetailPrefab=item4SupportDetailPrefab;

				}else if (GetLineTestContent(listSupportViews[a])>=4)
				{
					_itemSupportDetailPrefab=item5SupportDetailPrefab;

				}


				// The prefab's z is moved to the container's z before cloning, so the clone starts
				// in the content plane.
				Vector3 positon = _itemSupportDetailPrefab.transform.position;
				positon.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
				_itemSupportDetailPrefab.transform.position = positon;
				_itemSupport = GameObject.Instantiate (_itemSupportDetailPrefab) as tk2dUILayout;

			} else {
				tk2dUILayout _itemMySupportDetailPrefab=null;
				// Own prefab by line breaks: up to 3 gives the base prefab, 4 to 9 each have their
				// own prefab, 10–11, 12–13 and 14–15 share item11, item13 and item15, and 16 or
				// more gives item17.
				if (GetLineMyTestContent(listSupportViews[a])<=3){
					_itemMySupportDetailPrefab = itemMySupportDetailPrefab;
				}else if (GetLineMyTestContent(listSupportViews[a])==4){
					_itemMySupportDetailPrefab =item4MySupportDetailPrefab;

				}else if (GetLineMyTestContent(listSupportViews[a])==5){
					_itemMySupportDetailPrefab =item5MySupportDetailPrefab;

				}else if (GetLineMyTestContent(listSupportViews[a])==6){
					_itemMySupportDetailPrefab =item6MySupportDetailPrefab;
					
				}else if (GetLineMyTestContent(listSupportViews[a])==7){
					_itemMySupportDetailPrefab =item7MySupportDetailPrefab;

				}else if (GetLineMyTestContent(listSupportViews[a])==8){
					_itemMySupportDetailPrefab =item8MySupportDetailPrefab;

				}else if (GetLineMyTestContent(listSupportViews[a])==9){
					_itemMySupportDetailPrefab =item9MySupportDetailPrefab;

				} else if (GetLineMyTestContent(listSupportViews[a])==10 ||GetLineMyTestContent(listSupportViews[a])==11){
					_itemMySupportDetailPrefab =item11MySupportDetailPrefab;

				}else if (GetLineMyTestContent(listSupportViews[a])==12 || GetLineMyTestContent(listSupportViews[a])==13){
					_itemMySupportDetailPrefab =item13MySupportDetailPrefab;

				}else if (GetLineMyTestContent(listSupportViews[a])==14 || GetLineMyTestContent(listSupportViews[a])==15 )
				{
					_itemMySupportDetailPrefab =item15MySupportDetailPrefab;
					
				}else if (GetLineMyTestContent(listSupportViews[a])>=16){
					_itemMySupportDetailPrefab =item17MySupportDetailPrefab;
				}
				

				Vector3 positon = _itemMySupportDetailPrefab.transform.position;
				positon.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
				_itemMySupportDetailPrefab.transform.position = positon;
				_itemSupport = GameObject.Instantiate (_itemMySupportDetailPrefab) as tk2dUILayout;
			}

			Transform tempTransform = _itemSupport.transform;
			// Every row prefab must carry an ItemSuppportDetail component; otherwise this lookup
			// is null and the next line throws.
			ItemSuppportDetail itemSuppportDetail = tempTransform.gameObject.GetComponent ("ItemSuppportDetail") as ItemSuppportDetail;
			itemSuppportDetail.SetSupportMessage (listSupportViews [a]);

			// Inserting at ItemCount appends, so rows keep the order of listSupportViews.
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex (_itemSupport, tk2dUILayoutItem.FixedSizeLayoutItem (), autoScrollableArea.ContentLayoutContainer.ItemCount);
		}
		StartCoroutine (ContentLength ());
	}

	public void ReceiveSupportDriectMessage (int id, string message)
	{
		// A pushed message is added without the "@@:" marker, so it renders as the other side's
		// message.
		listSupportViews.Add (message);
		ShowListSupport ();
	}

	public void ClearAllList ()
	{
		foreach (Transform node  in this.autoScrollableArea.contentContainer.transform) {
			if (node != null) {
				GameObject.Destroy (node.gameObject);
			}
		}
		// Destroying child objects does not shrink the layout's item list, so the entries are
		// removed here as well.
		this.autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange (0, this.autoScrollableArea.ContentLayoutContainer.ItemCount);
	}

	//button touch send support
	public void TouchSendSupportDetail ()
	{
		if (isDaXuLy)
			return;
		// Only an exactly empty field is rejected; text of spaces is still sent.
		if (txtMessage.Text.Equals (string.Empty)) {
			Toat.Instance.ShowToat (LanguageManager.GetText ("support07"));
			return;
		}
		LockScene.Instance.gameObject.SetActive (true);
		// Kept so ReceiveSupportMessage can echo it locally; newlines become spaces.
		newMessage = txtMessage.Text;
        newMessage = newMessage.Replace("\n", " ");
		txtMessage.Text = string.Empty;
		// With no thread yet, a new one is created whose title is built from the user's name and
		// id; the new id comes back through ReceiveSupportCreate.
		if (idSupportView == -1)
		{
			ClientRequest.sendCreateSupport(Config.user.name + " - " + "ID: " + Config.user.id + " - " + "cần hỗ trợ" , Config.user.phone, newMessage);
		}	
		else
		{
			ClientRequest.sendSupportMessage(idSupportView,newMessage);
		}
	}

	private string newMessage = string.Empty;
	public void ReceiveSupportMessage ()
	{
		LockScene.Instance.gameObject.SetActive(false);
		// Example: "hi" is stored as "@@: hi", which marks it as an own message.
		string result = "@@: " + newMessage;
		listSupportViews.Add (result);
		ShowListSupport ();
	}

	//button touch close
	public void TouchClose ()
	{
		SoundManager.Instance.close ();
		// Slides the panel up to y 1000 over 0.3 s; iTween then calls CloseEnd by name, so the
		// private method is still reached.
		iTween.MoveTo (this.gameObject, iTween.Hash ("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInBack, "onComplete", "CloseEnd"));
	}

	public void TouchBack ()
	{
		SoundManager.Instance.close ();
		iTween.MoveTo (this.gameObject, iTween.Hash ("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInBack, "onComplete", "CloseEnd"));	
	}

	private void CloseEnd ()
	{
		// Refreshes the list screen's support counter before this panel is destroyed.
		ListGameScreen.Instance.UpdateCountSupport();
		Destroy (this.gameObject);
	}

	IEnumerator ContentLength ()
	{
		// The delay lets the new rows lay out before measuring; the length gets 2% slack, and
		// Value 1 scrolls to the end, where the newest message is.
		yield return new WaitForSeconds (0.1f);
		autoScrollableArea.ContentLength = autoScrollableArea.MeasureContentLength () * 1.02F;
		autoScrollableArea.Value = 1;
		yield return null;
	}

	// kiem tra so dong cua noi dung
	
	public int  GetLineTestContent(string content){
		// Drops everything up to the first colon plus the next character. For "@@: hello", the
		// colon is at index 2, so Substring(4, 5) gives "hello". The length check keeps the
		// substring length from going negative.
		if (content.IndexOf(":")!=-1 && content.IndexOf(":")+2 <= content.Length)
			content = content.Substring (content.IndexOf(":")+2, content.Length-content.IndexOf(":")-2);
		txtTestContent.text = content ;
		txtTestContent.Commit ();
		string _textTest = txtTestContent.FormattedText;
		// FormattedText holds the wrapped text, so the number of pieces minus one is the count of
		// line breaks; a single line gives 0.
		int tempLine = _textTest.Split(new char [] {'\n'}).Length-1 ;
		return tempLine;
	}

	public int  GetLineMyTestContent(string content){
		if (content.IndexOf(":")!=-1 && content.IndexOf(":")+2 <= content.Length)
			content = content.Substring (content.IndexOf(":")+2, content.Length-content.IndexOf(":")-2);
		txtTestMyContent.text = content ;
		txtTestMyContent.Commit ();
		string _textTest = txtTestMyContent.FormattedText;
		int tempLine = _textTest.Split(new char [] {'\n'}).Length-1 ;
		return tempLine;
	}

	public void SetDaXuLy(){
		isDaXuLy = true;
		// Both send sprites are drawn in greyscale to show that sending is now off.
		spriteSend1.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/GreyScale");
		spriteSend2.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/GreyScale");


	}

	public void TouchCallContact()
	{
		EnergyCount.Instance.setCallContact();
	}
	
}
