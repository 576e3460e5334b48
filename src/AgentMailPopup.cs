/*
 * Shows one mail's title and content; an unread mail (status 0) is reported read to the server and
 * to MailPopup.
 */
using UnityEngine;
using tofu.god.model;

public class AgentMailPopup : MonoBehaviour
{
	public tk2dTextMesh txtTitle;
	public tk2dTextMesh txtContent;

	public void SetMailAgent (Mail mail)
	{
		txtTitle.text = mail.title;
		txtContent.text = mail.content;
		if (mail.status == 0) {
			ClientRequest.sendUserReadMail (mail.id);
			MailPopup.Instance.ViewDetailMessageSystem (mail.id);
		}
	}

	void Close ()
	{
		Destroy (gameObject);
	}
}
