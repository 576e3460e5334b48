/*
 * Shows one support message, displaying only the text that follows its first colon and the next
 * character.
 */
using UnityEngine;
using tofu.god.model;

public class ItemSuppportDetail : MonoBehaviour {
	public tk2dTextMesh txtContent;
	private string supportMessage;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetSupportMessage(string _supportMessage){
		supportMessage = _supportMessage;
		SetContent (supportMessage);
	}

	public void SetContent(string message){
		Debug.Log ("message:   " + message);
		string content = string.Empty;
		// A message without a colon leaves the previous text unchanged; "Admin: ok" shows "ok".
		if (message.IndexOf (":") != -1) {
			content = message.Substring((message.IndexOf(":") + 2), message.Length - message.IndexOf(":") - 2);
			txtContent.text = content;
		}
	}


}
