/*
 * Shows one side-bet request and passes the player's button choice back to the manager.
 * receiveRequest keeps the model, shortens the sender's name and fills txtContent from the
 * "xocdia03" format with the name, the side text and the short amount text. accept and disaccept
 * hide the popup and then call the manager, whose nextAsk may show it again for the next request.
 */
using UnityEngine;

public class XocDiaDatBienPopup : MonoBehaviour {
	/// <summary>
	/// Longer names are cut to 7 characters plus "...", so the result is exactly 10; a 12-character
	/// name becomes its first 7 characters plus the dots.
	/// </summary>
	static int MAX_NAME_LENGTH = 10;
	public XocDiaDatBienModel model;
	public tk2dTextMesh txtContent;
	public XocDiaDatBienManager manager;

	void Start () {
		// Stays hidden until the manager activates it for a request.
		this.gameObject.SetActive (false);
	}

	void Update () {	
	}

	public void accept() {
		SoundManager.Instance.click ();
		// The popup must be hidden before the manager call, so that nextAsk can re-enable it when
		// more requests are queued.
		this.gameObject.SetActive (false);
		manager.acceptDatBienRequest ();
	}

	public void disaccept() {
		SoundManager.Instance.click ();
		this.gameObject.SetActive (false);
		manager.disAcceptDatBienRequest ();
	}

	public void receiveRequest(XocDiaDatBienModel model) {
		Debug.Log("receive Request");
		this.model = model;
		string fullname = XocDiaScreen.Instance.GetNameMatchPlayerById (model.idFrom);
		string sortedname = string.Empty;
		if (fullname.Length > MAX_NAME_LENGTH) {
			sortedname = fullname.Substring (0, MAX_NAME_LENGTH - 3);
			sortedname += "...";
		} else {
			sortedname = fullname;
		}

		// Only the side text differs between the branches: "xocdia04" for DATBIEN_CHAN and
		// "xocdia05" for any other soloType.
		if (model.soloType == XocDiaDatBienManager.DATBIEN_CHAN) {
			this.txtContent.text = string.Format(LanguageManager.GetText("xocdia03"), sortedname, 
			                                  LanguageManager.GetText("xocdia04"),
			                                  Config.ConvertAmountToShortText(model.amount));
		} else {
			this.txtContent.text = string.Format(LanguageManager.GetText("xocdia03"), sortedname, 
			                                     LanguageManager.GetText("xocdia05"),
			                                     Config.ConvertAmountToShortText(model.amount));
		}
		SoundManager.Instance.click ();
	}



}
