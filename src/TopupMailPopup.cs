/*
 * Popup for a top-up prize mail, where the player picks a card type from a toggle group and asks
 * the server to redeem the mail. The receive button looks disabled until a toggle is chosen, and
 * it is hidden for mails already claimed (status 3). When the server answers, ReceiveShopTopupMail
 * closes the popup, sends the claim and marks the mail claimed in MailPopup, which redraws its
 * list.
 */
using UnityEngine;
using tofu.god.model;

public class TopupMailPopup : MonoBehaviour {
	
	public Mail mail;
    private static TopupMailPopup instance;
	
	public tk2dTextMesh txtContent;
	
	public tk2dUIToggleButtonGroup selectGroup;
	
	public tk2dSprite  button1;
	
	public tk2dSprite  button2;
	
	public tk2dTextMesh txtButton;
	
	public static TopupMailPopup Instance
	{
		get {
			return instance;
		}
	}
	
	void Awake ()
	{
		// An earlier popup is destroyed, so Instance always points to the newest one.
		if (instance != null)
		{
			Destroy (instance.gameObject);
		}
		instance = this;
	}
	
	public GameObject buttonReceiveObj;
	
	void Start () {
		EnableButton(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetMailTopup(Mail _mail)
	{
		mail = _mail;
		txtContent.text = mail.content;
		// Status 3 is the claimed state that MailPopup sets, so nothing is left to redeem.
		if(mail.status==3)
		{
			buttonReceiveObj.gameObject.SetActive(false);
		}else{
			buttonReceiveObj.gameObject.SetActive(true);
		}
	}
	
	public void TouchReceive()
	{
		// -1 means no toggle is selected, and a notice is shown instead of sending a request.
		if(selectGroup.SelectedIndex!=-1)
		{
			string cardType = string.Empty;
			// Maps the selected index to the card-type string sent to the server. An index above 7
			// leaves it empty, and the request is still sent.
			if(selectGroup.SelectedIndex == 0)
			{
				cardType = "mobifone";
			}
			else if(selectGroup.SelectedIndex == 1)
			{
				cardType = "vinaphone";
			}
			else if(selectGroup.SelectedIndex == 2)
			{
				cardType = "viettel";
			}
			else if(selectGroup.SelectedIndex == 3)
			{
				cardType = "vcoin";
			}
			else if(selectGroup.SelectedIndex == 4)
			{
				cardType = "zing";
			}
			else if(selectGroup.SelectedIndex == 5)
			{
				cardType = "gate";
			}
			else if(selectGroup.SelectedIndex == 6)
			{
				cardType = "garena";
			}
            else if (selectGroup.SelectedIndex == 7)
            {
                cardType = "gem";
            }
			// Shows a loading message for up to 30 seconds while the server answers.
			LockScene.Instance.showInfoLoading(LanguageManager.GetText("mail02"),30.0f);
			ClientRequest.SendShopTopupMail(mail.id,cardType);
			Debug.Log("vvvvvvvvvvvvvvvvvvvvvv "+mail.id);
		}
		else
		{
			ThongBao.Instance.ShowInfo(LanguageManager.GetText("daptrungscreen07"));
		}
	}

	public void ReceiveShopTopupMail()
	{
		Close();
		ClientRequest.sendUserReceiveMail (mail.id);
		MailPopup.Instance.ViewDetailTopup(mail.id);
	}
	
	void Close()
	{
		SoundManager.Instance.close();
		// The same slide-out as MailPopup but over 0.5 s. iTween calls the private CloseEnd by
		// name when the move ends.
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 1000, "time", 0.5f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
	}
	
	private void CloseEnd()
	{
		Destroy(this.gameObject);
	}
	
	public void UpdateSelect()
	{
		if(selectGroup.SelectedIndex!=-1)
		{
			EnableButton(true);
		}
		else
		{
			EnableButton(false);
		}
	}
	
	public void EnableButton(bool isEnable)
	{
		// Only button1's sprite changes; the flag swaps both that sprite and the label colour.
		if(isEnable)
		{
			button1.SetSprite("nut_daXem");
			button1.SetSprite("nut_daXem");
			txtButton.color = new Color(0.40392157f,0,0,1);
		}else{
			button1.SetSprite("NutTuChoi");
			button1.SetSprite("NutTuChoi");
			txtButton.color = new Color(1,1,1,1);
		}
	}
}
