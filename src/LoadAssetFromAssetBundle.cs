using System.Collections.Generic;
using UnityEngine;
using tofu.god.model;

/// <summary>
/// Asks the server for the asset bundle list after login and keeps it (nothing is downloaded),
/// then moves on from the login screens to the lobby.
/// </summary>
public class LoadAssetFromAssetBundle : MonoBehaviour {

	private static LoadAssetFromAssetBundle instance;
	public static LoadAssetFromAssetBundle Instance {
		get { return instance; }
	}

	public AssetBundle bundleItem;
	public AssetBundle bundleMission;
	public List<BundleFile> listBundle = new List<BundleFile> ();

	void Awake () {
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void checkVersionBundle () {
		ClientRequest.SendGetBundleInfo ();
	}

	public void receiveBundleInfo (List<BundleFile> listFile) {
		listBundle = listFile;
		if (LockScene.currentScreen.Equals ("MSplash") || LockScene.currentScreen.Equals ("MMainLoginScreen")
			|| LockScene.currentScreen.Equals ("MLoginScreen") || LockScene.currentScreen.Equals ("MRegisterScreen")
			|| LockScene.currentScreen.Equals ("LoginScreen")) {
			LockScene.Instance.LoadLevel ("ListGameScreen");
		}
	}
}
