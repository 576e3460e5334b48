/*
 * Sends a card top-up from the pin, serial and selected type, showing the loading lock, then
 * destroys the popup. A blank pin or serial sends nothing.
 */
using UnityEngine;

public class PopUpCard : MonoBehaviour
{
	private static readonly string[] cardTypes = { "viettel", "mobifone", "vinaphone" };

	public int shopid;
	public tk2dUIToggleButtonGroup cardType;
	public tk2dUITextInput inputPin;
	public tk2dUITextInput inputSerial;

	void Send ()
	{
		if (inputPin.Text.Trim ().Equals (string.Empty) || inputSerial.Text.Trim ().Equals (string.Empty))
			return;
		LockScene.Instance.gameObject.SetActive (true);
		LockScene.Instance.showInfoLoading (LanguageManager.GetText ("payment08"));
		// SelectedIndex indexes cardTypes, so the toggle buttons must follow that array's order.
		ClientRequest.sendCardPaymentInfo (cardTypes [cardType.SelectedIndex], inputPin.Text.Trim (), inputSerial.Text.Trim (), shopid);
		Close ();
	}

	void Close ()
	{
		Destroy (gameObject);
	}
}
