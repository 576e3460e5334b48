/*
 * One row of a support-ticket list. SetSupport stores the ticket, picks a localized status label
 * and passes a numbered title to SetSupportContent, which shortens and strips the strings before
 * showing them. Tapping the row hands the stored ticket to SupportPopup.
 */
using UnityEngine;
using tofu.god.model;

public class ItemSupport : MonoBehaviour {

	public tk2dTextMesh txtTitle, txtContent, txtDay, txtTime, txtStatus;
	private Support itemSupport;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable ()
	{
	}

	public void SetSupportContent(string title, string content, string day, string time, string status){
		string limitTitle = title;
		// The 40-character cap includes the "No.<id>  " prefix added in SetSupport. A 45-character
		// title becomes its first 40 characters plus "...".
		if (limitTitle.Length > 40) {
			limitTitle = limitTitle.Substring(0, 40) + "...";
		}

		string limitContent = content;
		if (limitContent.Length > 80) {
			limitContent = limitContent.Substring(0, 80) + "...";
		}

		// This runs after truncation, so the 80-character cut also counts the text before the
		// colon. The colon and the one character after it are dropped, so "Re: hi" becomes "hi".
		if (limitContent.IndexOf (":") != -1) {
			limitContent = limitContent.Substring((limitContent.IndexOf(":") + 2), limitContent.Length - limitContent.IndexOf(":") - 2);
		}

		txtTitle.text = string.Empty + limitTitle;
		txtContent.text = string.Empty + limitContent;
		txtContent.Commit ();
		txtDay.text = string.Empty + day;
		txtTime.text = string.Empty + time;
		txtStatus.text = string.Empty + status;
	}

	public void TouchItemSupport(){
		SupportPopup.Instance.TouchItemSupport (this.itemSupport);
	}

	public void SetSupport(Support _support, string _content){
		this.itemSupport = _support;
		string txtStatus;
		// Status 0 and 1 have their own labels. Any other value uses support05 and greys the title
		// and content text.
		if (this.itemSupport.status == 0) {
			txtStatus = LanguageManager.GetText ("support03");
		} else if (this.itemSupport.status == 1) {
			txtStatus = LanguageManager.GetText ("support04");
		} else {
			txtStatus = LanguageManager.GetText ("support05");
			this.txtTitle.color = new Color (151/255f, 149/255f, 149/255f);
			this.txtContent.color = new Color (151/255f, 149/255f, 149/255f);
		}
	
		SetSupportContent("No." + itemSupport.id + "  " + itemSupport.title, _content, this.itemSupport.dateCreated, this.itemSupport.timeCreated, txtStatus);
	}
}
