/*
 * Popup showing a screenshot with a share button; only the newest instance is kept, and Share
 * posts the configured link through the Facebook SDK.
 */
using System;
using Facebook.Unity;
using UnityEngine;

public class PopupShareFB : MonoBehaviour
{
	private static PopupShareFB instance;

	public static PopupShareFB Instance {
		get {
			return instance;
		}
	}

	public Renderer photo;

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	public void SetScreenShot (Texture2D snap)
	{
		photo.material.mainTexture = snap;
	}

	// Shares the game's page on the player's Facebook; a refusal (nobody signed in) is shown.
	void Share ()
	{
		FB.ShareLink (new Uri (ConfigKeyInfo.GetConfigByKey ("shareUrl")), string.Empty, string.Empty, null, result => {
			// Only a result that carries an error message shows a toast; otherwise nothing is
			// shown.
			if (!string.IsNullOrEmpty (result.Error)) {
				Toat.Instance.ShowToat (LanguageManager.GetText ("shareFB01"));
			}
		});
	}

	void Close ()
	{
		Destroy (gameObject);
	}
}
