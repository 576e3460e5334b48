/*
 * Sends a chat line through ClientRequest.sendChat, either a preset toggle's label or typed text,
 * then hides the panel and destroys it a second later. Close instead slides the panel up and
 * destroys it when the tween ends.
 */
using UnityEngine;

public class Chat : MonoBehaviour
{
	public tk2dUIToggleButtonGroup group;
	public tk2dUITextInput inputText;

	public string chat = string.Empty;

	private int first = -1;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnChatIconClick ()
	{
		Debug.Log ("on chat icon click");
		// first starts at -1, so the first icon click only brings it to 0 and sends nothing; every
		// later click sends.
		first++;
		if(first != 0)
		{
			chat = group.ToggleBtns[group.SelectedIndex].gameObject.transform.GetChild(0).GetComponent<tk2dTextMesh>().text;
			Debug.Log(chat);
			ClientRequest.sendChat(chat,-1);
			gameObject.SetActive(false);
			Destroy(gameObject,1);
		}
	}

	void Close ()
	{
		SoundManager.Instance.close ();
		iTween.MoveTo(gameObject,iTween.Hash("y",1000,"time",0.3f,"easeType",iTween.EaseType.linear,"onComplete","CloseEnd"));
	}
	
	void CloseEnd ()
	{
		Destroy (gameObject);
	}

	void sendMessage ()
	{
		// Empty input sends nothing and leaves the panel open.
		if (inputText.Text != string.Empty) {
			chat = inputText.Text;
			ClientRequest.sendChat (chat, -1);
			gameObject.SetActive(false);
			Destroy(gameObject,1);
		}
	}
}
