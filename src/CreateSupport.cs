/*
 * Support-request form: it prefills the phone from the current user, checks the fields when the
 * user sends, then locks the scene and submits. Closing slides the form off screen and destroys it
 * when the tween ends.
 */
using UnityEngine;
using tofu.god.model;

public class CreateSupport : MonoBehaviour {

	public tk2dUITextInput inputTitle, inputPhone, inputContent;

	// Use this for initialization
	void Start () {
		// Only a non-empty stored phone is copied in; otherwise the field keeps its default text.
		if (!Config.user.phone.Equals (string.Empty)) {
			inputPhone.Text = string.Empty + Config.user.phone;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void TouchSendSupport(){
		string strTitle = inputTitle.Text;
		// Checks run in order. Any field that is blank after trimming shows support01, and a phone
		// that fails Config.checkNumberInput shows support02. Only when both checks pass is the
		// request sent, using the untrimmed texts.
		if (inputTitle.Text.Trim ().Equals (string.Empty) || inputContent.Text.Trim ().Equals (string.Empty) || inputPhone.Text.Trim ().Equals (string.Empty)) {
			Toat.Instance.ShowToat (LanguageManager.GetText("support01"));
		} else if(!Config.checkNumberInput (inputPhone.Text.Trim ())) {
			Toat.Instance.ShowToat (LanguageManager.GetText("support02"));
		} else{
			LockScene.Instance.gameObject.SetActive(true);
			ClientRequest.sendCreateSupport(inputTitle.Text, inputPhone.Text, inputContent.Text);
		}
	}

	public void TouchContact(){
		EnergyCount.Instance.setCallContact ();
	}

	public void TouchClose()
	{
		iTween.MoveTo(SupportPopup.Instance.gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
		SoundManager.Instance.close();
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
	}

	public void TouchBack()
	{
		SoundManager.Instance.close();
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
	}

	private void CloseEnd(){
		Destroy (this.gameObject);
	}
}
