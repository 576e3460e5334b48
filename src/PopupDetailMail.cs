/*
 * Detail view of a single mail for MailScreen, showing title, content, time and page number, with
 * claim and delete buttons. The page index is the 1-based position MailScreen passed in, and it is
 * handed back for next, previous and delete. A mail with type above 0 still has something to claim
 * and cannot be deleted until it is claimed.
 */
using System;
using UnityEngine;
using tofu.god.model;

public class PopupDetailMail : MonoBehaviour {
	
	public Mail mail;
	
	public int index;
	
	public GameObject btnReceive;
	
	public GameObject btnDelete;
	
	public tk2dTextMesh txtTitle;
	
	public tk2dTextMesh txtTime;
	
	public tk2dTextMesh txtContent;
	
	public tk2dTextMesh txtPage;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void closeMail ()
	{
		LockScene.Instance.LoadLevelBack();
	}
	
	public void backMainMail ()
	{
		this.gameObject.SetActive (false);
	}
	
	public void nextMail ()
	{
		MailScreen.Instance.nextMail (index);
	}
	
	public void prevMail ()
	{
		MailScreen.Instance.prevMail (index);
	}
	
	public void Receive ()
	{
		// Claiming sets type to 0 locally. That hides the receive button and moves delete to the
		// position used for mails with nothing to claim.
		if (mail.type > 0) {
			ClientRequest.sendUserReceiveMail (mail.id);
			mail.type = 0;
			if (mail.type == 0) {
				btnReceive.gameObject.SetActive (false);
				btnDelete.transform.position = new Vector3 (504.3947f, btnDelete.transform.position.y, btnDelete.transform.position.z);
			} else {
				btnReceive.gameObject.SetActive (true);
				btnDelete.transform.position = new Vector3 (268.4539f, btnDelete.transform.position.y, btnDelete.transform.position.z);
			}
		}
	}
	
	public void Delete ()
	{
		// Only mails with type 0 can be deleted; any other type shows a notice instead.
		if (mail.type == 0) {
			ClientRequest.sendUserDeleteMail (mail.id);
			this.gameObject.SetActive (false);
			MailScreen.Instance.deleteMail (index, mail);
		} else {
			ThongBao.Instance.ShowInfo(LanguageManager.GetText("mail01"));
		}
	}
	
	public void setMail (int _index, int _count, Mail _mail)
	{
		txtPage.text = _index + "/" + _count;
		index = _index;
		mail = _mail;
		txtTime.text = setFormatTime (FromUnixTime (_mail.time));
		setContent (mail.title, string.Empty, mail.content);
		// The delete button sits at one of two fixed x positions, depending on whether the receive
		// button is visible.
		if (mail.type == 0) {
			btnReceive.gameObject.SetActive (false);
			btnDelete.transform.position = new Vector3 (504.3947f, btnDelete.transform.position.y, btnDelete.transform.position.z);
		} else {
			btnReceive.gameObject.SetActive (true);
			btnDelete.transform.position = new Vector3 (268.4539f, btnDelete.transform.position.y, btnDelete.transform.position.z);
		}
		// Opening a status 0 mail reports it as read to the server.
		if (mail.status == 0) {
			ClientRequest.sendUserReadMail (mail.id);
		}
	}
	
	public void setContent (string _title, string _time, string _content)
	{
		txtContent.text = _content;
		txtTitle.text = _title;
	}
	
	public DateTime FromUnixTime (long unixTime)
	{
		// The seconds are added to the Unix epoch in UTC, so the result is not converted to local
		// time.
		return new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds (unixTime);
	}
	
	public string setFormatTime (DateTime dateTime)
	{
		// HH is the 24-hour clock, so 13:05 and 01:05 print differently.
		return dateTime.ToString ("HH:mm dd/MM/yyyy");
	}
}
