/*
 * Mail list row showing the title, send time (Unix seconds, shown in UTC) and a new marker for
 * status 0. A touch opens the matching MailPopup view for the mail type.
 */
using System;
using UnityEngine;
using tofu.god.model;

public class ItemMailScript : MonoBehaviour
{
	public Mail mail;
	public int index;
	public tk2dTextMesh txtTitle;
	public tk2dTextMesh txtTime;
	public GameObject iconNew;

	public void setMail (int _index, Mail _mail)
	{
		index = _index;
		mail = _mail;
		txtTitle.text = mail.title;
		txtTime.text = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds (mail.time).ToString ("HH:mm dd/MM/yyyy");
		iconNew.SetActive (mail.status == 0);
	}

	public void TouchMail ()
	{
		// Both topup types, pending or not, share one view. Agent mails have their own view, and
		// every other type opens the plain detail.
		if (mail.type == Mail.TYPE_TOPUP || mail.type == Mail.TYPE_TOPUP_PENDING) {
			MailPopup.Instance.ShowTopupMail (mail);
		} else if (mail.type == Mail.TYPE_AGENT) {
			MailPopup.Instance.ShowAgentMail (mail);
		} else {
			MailPopup.Instance.ShowDetailMail (mail);
		}
	}
}
