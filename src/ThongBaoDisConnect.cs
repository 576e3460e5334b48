/*
 * Keeps a single disconnect notice alive across scenes, hidden until shown with either its splash
 * or its main panel, and on retry either reloads the splash scene after a full config reset or
 * reconnects the TCP client behind a loading message.
 */
using UnityEngine;

public class ThongBaoDisConnect : MonoBehaviour {
	// Singleton
	private static ThongBaoDisConnect instance;
	public static ThongBaoDisConnect Instance{
		get { return instance; }
	}
	
	public GameObject splash;
	public GameObject main;

	void Awake ()
	{
		// A newer instance replaces the older one, whose object is destroyed.
		if (instance != null ) {
			Destroy (instance.gameObject);	
		}
		instance = this;
		DontDestroyOnLoad(gameObject);	
		// Starts hidden; showInfo or showInfoMain reveal it.
		gameObject.SetActive (false);
	}
	
	// Use this for initialization
	void Start () {
		LockScene.Instance.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void showInfo(){
		gameObject.SetActive(true);
		splash.gameObject.SetActive (true);
		main.gameObject.SetActive (false);
	}

	public void showInfoMain(){
		gameObject.SetActive(true);
		splash.gameObject.SetActive (false);
		main.gameObject.SetActive (true);
	}
	
	public void tryAgainConnect(){
		WaitToReconnect ();
	}

	void WaitToReconnect()
	{
		// On the splash screen a full reset and reload is used; elsewhere only a mini reset and
		// reconnect.
		if (LockScene.currentScreen.Equals ("MSplash")) {
			Config.ResetConfig ();
			LockScene.Instance.LoadLevel("MSplash");
		} else {
			Config.ResetConfigMini ();
			TCP.ClientConnection.reConnectSV ();
			gameObject.SetActive(false);
			LockScene.Instance.showInfoLoading (LanguageManager.GetText ("gameplay05"));
				
		}
	}
	
	
	public void TouchExit(){
		Application.Quit ();
	}
}
