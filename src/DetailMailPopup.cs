/*
 * Popup for one mail. Opening an unread mail reports it as read to the server and to MailPopup. An
 * item mail that has not been received shows a Receive button and cannot be deleted.
 */
using System;
using UnityEngine;
using tofu.god.model;

public class DetailMailPopup : MonoBehaviour
{
	public Mail mail;
	public tk2dTextMesh txtTitle;
	public tk2dTextMesh txtTime;
	public tk2dTextMesh txtContent;
	public GameObject btnReceive;

	public void ShowDetailMail (Mail _mail)
	{
		mail = _mail;
		txtTitle.text = mail.title;
		txtContent.text = mail.content;
		// mail.time is seconds since the Unix epoch, shown in UTC.
		txtTime.text = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds (mail.time).ToString ("HH:mm dd/MM/yyyy");
		// The Receive button appears for item mails unless status is 3.
		btnReceive.SetActive (mail.type == Mail.TYPE_ITEM && mail.status != 3);
		if (mail.status == 0) {
			ClientRequest.sendUserReadMail (mail.id);
			MailPopup.Instance.ViewDetailMessageSystem (mail.id);
		}
	}

	public void Receive ()
	{
		ClientRequest.sendUserReceiveMail (mail.id);
		btnReceive.SetActive (false);
		MailPopup.Instance.ReceiveMessageSystem (mail.id);
	}

	public void Delete ()
	{
		// An item mail can be deleted only at status 3; any other status shows the mail01 notice
		// and keeps the popup open.
		if (mail.type == Mail.TYPE_ITEM && mail.status != 3) {
			ThongBao.Instance.ShowInfo (LanguageManager.GetText ("mail01"));
			return;
		}
		ClientRequest.sendUserDeleteMail (mail.id);
		MailPopup.Instance.DeleteMessageSystem (mail.id);
		Close ();
	}

	void Close ()
	{
		Destroy (gameObject);
	}
}
