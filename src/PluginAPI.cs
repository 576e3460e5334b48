using System;
using UnityEngine;
using tofu.god.model;

/// <summary>
/// The game's side of the native bridge, on this machine: device info, brightness, links and SMS
/// (logged); the gallery's picture goes to the profile's avatar upload; the like, vote and share
/// missions open the page the setup config gives (fanPageUrl, voteUrl, shareUrl) and tell the server.
/// </summary>
public class PluginAPI : MonoBehaviour {

	private static PluginAPI instance;
	public static PluginAPI Instance {
		get { return instance; }
	}

	private float brightness = 1f;

	void Awake () {
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		if (PlayerPrefs.HasKey (Config.BRIGHTNESS)) {
			brightness = PlayerPrefs.GetFloat (Config.BRIGHTNESS);
		}
		// platform@device@client version@os@device id@package@channel@ref code@language
		Config.ClientInfo = Application.platform + "@" + Environment.MachineName + "@212@" + Environment.OSVersion + "@"
			+ Environment.MachineName + "@game.client@" + Config.ChanelId + "@" + Config.RefCode + "@" + Config.language;
	}

	public void setBrightness (float value) {
		brightness = value;
	}

	public float getBrightness () {
		return brightness;
	}

	public void Vibrate () {
	}

	public void OpenURL (string url) {
		Application.OpenURL (url);
	}

	public void MessageComposer (string to, string content) {
		Debug.Log ("SMS to " + to + ": " + content);
	}

	public void GetImageFromGallery () {
		AndroidCamera.Instance.OnImagePicked += OnImagePicked;
		AndroidCamera.Instance.GetImageFromGallery ();
	}

	void OnImagePicked (AndroidImagePickResult result) {
		AndroidCamera.Instance.OnImagePicked -= OnImagePicked;
		if (result.IsSucceeded && UserInfo.Instance != null) {
			UserInfo.Instance.AndroidImageAvatar (result.Image);
		}
	}

	public void MissionLikeFanPage () {
		Application.OpenURL (ConfigKeyInfo.GetConfigByKey ("fanPageUrl"));
		ClientRequest.SendMissionLikeFanpage ();
	}

	public void MissionVote () {
		Application.OpenURL (ConfigKeyInfo.GetConfigByKey ("voteUrl"));
		ClientRequest.SendMissionVote ();
	}

	public void MissionShare () {
		Application.OpenURL (ConfigKeyInfo.GetConfigByKey ("shareUrl"));
		ClientRequest.SendMissionShare ();
	}

	public void TrackPayment (Payment payment) {
		Debug.Log ("TrackPayment " + payment);
	}

	public void requestNruInfo () {
		ClientRequest.SendNruInfo (Application.platform.ToString (), Environment.MachineName, string.Empty, string.Empty);
	}
}
