/*
 * Queues incoming side-bet requests and shows them one at a time in the popup, sending each answer
 * through XocDiaScreen. receiveDatBienRequest appends to listAsk and starts updateAsk, which shows
 * the head of the queue and counts cooldownDisplay down every frame. When the countdown passes
 * zero, the request is declined. Accepting or declining sends the response, shows a toast and
 * calls nextAsk, which drops currentAsk and then shows the next head or hides the popup. impAsking
 * marks that a request is on screen and gates the timeout. Start must run before any request
 * arrives, because it creates listAsk.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class XocDiaDatBienManager : MonoBehaviour {

	#region Variables
	/// <summary>
	/// Seconds each request stays on screen before it is declined automatically.
	/// </summary>
	public const float TIME_DISPLAY_ASK = 5.0f;

	public const float DATBIEN_LE = 1.0f;
	/// <summary>
	/// The int soloType is compared with this value; 0 matches, and any other value counts as the
	/// other side.
	/// </summary>
	public const float DATBIEN_CHAN = 0.0f;

	//Popup
	public XocDiaDatBienPopup popup;

	//List ask
	public List<XocDiaDatBienModel> listAsk;
	/// <summary>
	/// The request on screen; it still points at the last one after the queue empties.
	/// </summary>
	public XocDiaDatBienModel currentAsk;

	public float cooldownDisplay;
	public bool impAsking;
	private Coroutine askRoutine;
	#endregion

	void Start () {
		this.listAsk = new List<XocDiaDatBienModel> ();
	}

	void Update () {
	}

	/// <summary>
	/// Removes by reference, so only the first match of currentAsk leaves the queue; the new head
	/// then gets a full TIME_DISPLAY_ASK.
	/// </summary>
	public void nextAsk() {
		Debug.Log ("next ask");
		this.listAsk.Remove (this.currentAsk);

		if (this.listAsk.Count == 0) {
			this.popup.gameObject.SetActive (false);
			Debug.Log ("listAsk.Count: " + this.listAsk.Count);
			this.impAsking = false;
		} else {
			//pick ask
			this.currentAsk = this.listAsk [0];
			this.cooldownDisplay = TIME_DISPLAY_ASK;
			this.popup.gameObject.SetActive (true);
			this.popup.receiveRequest (this.currentAsk);
			Debug.Log ("listAsk.Count: " + this.listAsk.Count);
			this.impAsking = true;
		}
	}

	public void acceptDatBienRequest() {
		// chap nhan loi dat bien
		Debug.Log (" chap nhan loi dat bien");
		if (this.currentAsk.soloType == DATBIEN_CHAN) {
			Debug.Log ("so luong: " + this.currentAsk.amount + " cua id: " + this.currentAsk.idFrom);
		}
		XocDiaScreen.Instance.sendDatBienResponse (currentAsk, true);
		Toat2.Instance.ShowToat (LanguageManager.GetText("xocdia01"));
		// nextAsk must run after the response is sent, because it replaces currentAsk.
		nextAsk ();
    }
    
    public void disAcceptDatBienRequest () {
		//tu choi loi dat bien
		Debug.Log(" tu choi loi dat bien ");
		if (this.currentAsk.soloType == DATBIEN_CHAN) {
			Debug.Log(" so luong: " + this.currentAsk.amount + " cua id: " + this.currentAsk.idFrom);
		}
		XocDiaScreen.Instance.sendDatBienResponse (currentAsk, false);
		Toat2.Instance.ShowToat (LanguageManager.GetText("xocdia02"));
		nextAsk ();
    }
    
    //receive dat bien request
	public void receiveDatBienRequest (XocDiaDatBienModel model) {
		if (model.soloType == DATBIEN_CHAN) {
			Debug.Log("dat bien chan, so luong: " + model.amount + " cua id: " + model.idFrom);
		} else {
			Debug.Log("dat bien le, so luong: " + model.amount + " cua id: " + model.idFrom);
		}

		this.listAsk.Add (model);
		Debug.Log ("receive ask from: " + model.idFrom);

		// A request that arrives while another is showing waits in the queue.
		if (this.askRoutine == null) {
			this.askRoutine = StartCoroutine (updateAsk ());
		}
    }

	IEnumerator updateAsk() {
		bool hasAsk = true;
		this.currentAsk = this.listAsk [0];
		this.cooldownDisplay = TIME_DISPLAY_ASK;
		this.popup.gameObject.SetActive (true);
		this.popup.receiveRequest (this.currentAsk);
		this.impAsking = true;
		while(hasAsk) {
			if(this.listAsk.Count > 0) {
				this.cooldownDisplay -= Time.deltaTime;
				// The impAsking check stops an expired request from being declined twice. If the
				// decline's nextAsk finds another request, it sets impAsking again with a fresh
				// timer, so two queued requests time out at about 5 s and 10 s.
				if(this.cooldownDisplay < 0 && this.impAsking) {
					this.impAsking = false;
					disAcceptDatBienRequest();
					Debug.Log(" disaccept listAsk.Count: " + this.listAsk.Count);
				}
			} else {
				hasAsk = false;
				this.impAsking = false;
			}
			yield return null;
		}
		this.popup.gameObject.SetActive (false);
		this.askRoutine = null;
	}

	public void endDatBienTime() {
		if (impAsking) {
			if (this.askRoutine != null) {
				StopCoroutine (this.askRoutine);
				this.askRoutine = null;
			}
			XocDiaScreen.Instance.sendDatBienResponse (this.currentAsk, false);
			this.listAsk.Remove (this.currentAsk);
		}

		this.popup.gameObject.SetActive (false);
		// Takes the head, removes it and declines it, until the queue is empty.
		while (this.listAsk.Count > 0) {
			this.currentAsk = this.listAsk [0];
			this.listAsk.Remove (this.currentAsk);
			XocDiaScreen.Instance.sendDatBienResponse (this.currentAsk, false);
		}
		this.listAsk.Clear ();
	}
}

/// <summary>
/// Data for one request: idFrom names the sender in the popup, soloType picks the side and amount
/// is displayed.
/// </summary>
public class XocDiaDatBienModel
{
    public int idTo;
    public int idFrom;
    public int soloType;
    public long amount;
    public TID tidFrom;
    public TID tidTo;
}
