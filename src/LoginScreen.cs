using UnityEngine;

/// <summary>
/// The old login screen; ip and port are the server setting (the start sets them from its command line).
/// </summary>
public class LoginScreen : MonoBehaviour {

	public static string ip = "127.0.0.1";
	public static string port = "9000";

	private static LoginScreen instance;
	public static LoginScreen Instance {
		get { return instance; }
	}

	void Awake () {
		instance = this;
	}

	public void DataConfig (string userID) {
		ThreadControl.QueueOnMainThread (() => LoadAssetFromAssetBundle.Instance.checkVersionBundle ());
	}
}
