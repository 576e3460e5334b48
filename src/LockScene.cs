using UnityEngine;

/// <summary>
/// Loads the screens (scenes) and is the lock shown over them while a request is pending: its own
/// GameObject is the lock. The lock hides itself after timeWait seconds.
/// </summary>
public class LockScene : MonoBehaviour {

	private static LockScene instance;
	public static LockScene Instance {
		get { return instance; }
	}

	public static string currentScreen = string.Empty;
	public static string lastScreen = string.Empty;
	public static int reconnectCount;

	/// <summary>
	/// The root object of the current screen, which popups are parented to.
	/// </summary>
	public static GameObject currentScreenObject {
		get { return GameObject.Find (currentScreen); }
	}

	public GameObject background;
	public tk2dTextMesh txtInfo;
	public float timeWait = 5f;
	private float timeShow;

	void Awake () {
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void OnEnable () {
		timeShow = 0;
	}

	void OnDisable () {
		txtInfo.text = string.Empty;
		background.SetActive (true);
		timeWait = 5f;
	}

	void Update () {
		timeShow += Time.deltaTime;
		if (timeShow >= timeWait) {
			gameObject.SetActive (false);
		}
	}

	public void LoadLevel (string name) {
		lastScreen = currentScreen;
		currentScreen = name;
		gameObject.SetActive (true);
		Application.LoadLevel (name);
	}

	public void LoadLevelBack () {
		LoadLevel (lastScreen);
	}

	public void ReloadLevel () {
		ThreadControl.QueueOnMainThread (() => {
			gameObject.SetActive (true);
			Application.LoadLevel (currentScreen);
		});
	}

	/// <summary>
	/// The lock still holds the screen but no longer darkens it.
	/// </summary>
	public void SetTransparent () {
		background.SetActive (false);
	}

	public void showInfoLoading (string text) {
		showInfoLoading (text, timeWait);
	}

	public void showInfoLoading (string text, float time) {
		txtInfo.text = text;
		timeWait = time;
		timeShow = 0;
		gameObject.SetActive (true);
	}

	/// <summary>
	/// Opens the popup loaded from Resources under the screen, or closes it when it is open (the in-table chat
	/// box and emotion list); returns what is open now.
	/// </summary>
	public static GameObject TogglePopup (GameObject shown, string path, Transform screen) {
		if (shown != null) {
			Destroy (shown);
			return null;
		}
		GameObject popup = Instantiate (Resources.Load (path)) as GameObject;
		popup.transform.parent = screen;
		return popup;
	}
}
