/*
 * Lets a guest choose a display name. Start splits a language string on '@' into name words and
 * fills the input with one to three random words. creatName checks the typed text, then locks the
 * scene and sends the name to the server with the stored user id.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using SimpleJSON;
using UnityEngine;
using tofu.god.model;
using ADSNetwork;
using ConnectSDKHelper;
public class InputNameGuest : MonoBehaviour
{
	public tk2dUITextInput textNameInput;
	private string[] randomNameArray;
	private static InputNameGuest instance;

	public InputNameGuest ()
	{
	}

	public static  InputNameGuest Instance {
		get { return instance; }
	}

	void Awake ()
	{
		// Loads the language file in Awake so that Start can read the randomName text.
		LanguageManager.LoadLanguageFile (Config.language);
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
	
	
	}

	void Start ()
	{
		randomNameArray = LanguageManager.GetText ("randomName").Split ('@');
		randomName ();

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void back ()
	{
		gameObject.SetActive (false);
	}

	public void creatName ()
	{
		if (textNameInput.Text.Equals (string.Empty)) {
			Toat.Instance.ShowToat2 (LanguageManager.GetText ("creatNameError"));
			return;
		}

		if (textNameInput.Text.Contains ("\n")) {
			Toat.Instance.ShowToat2 (LanguageManager.GetText ("creatNameError1"));
			return;
		}
		// Accepts lengths of 6 to 14 characters inclusive, so names of 5 or 15 characters are
		// rejected.
		if ((textNameInput.Text.Length < 6) || (textNameInput.Text.Length > 14)) {
			Toat.Instance.ShowToat2 (LanguageManager.GetText ("creatNameError2"));
			return;
		}
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.SendNewName (Config.megaUserId,textNameInput.Text);
	}
	
	public void randomName ()
	{
		// Unity's integer Range excludes its maximum, so this picks 1, 2 or 3 words.
		int numberName = UnityEngine.Random.Range (1, 4);
	
		int indexx;
		string rdName = string.Empty;
		for (int i = 0; i < numberName; i++) {
			indexx = UnityEngine.Random.Range (0, randomNameArray.Length);
			rdName += randomNameArray [indexx] + " ";

		}
		// Drops the trailing space added after the last word.
		rdName = rdName.Substring (0, rdName.Length - 1);
		textNameInput.Text = rdName;
	}
}
