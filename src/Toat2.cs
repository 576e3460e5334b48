/*
 * Keeps one persistent instance that shows a text for timeShow seconds, then hides it; each Awake
 * destroys the previous instance's object.
 */
using UnityEngine;

/// <summary>
/// Second toast: shows a text for a few seconds.
/// </summary>
public class Toat2 : MonoBehaviour {

	private static Toat2 instance;
	public static Toat2 Instance {
		get { return instance; }
	}

	public tk2dTextMesh txtToat;
	public float timeShow = 3f;

	void Awake () {
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		txtToat.gameObject.SetActive (false);
	}

	public void ShowToat (string text) {
		ThreadControl.QueueOnMainThread (() => {
			txtToat.text = text;
			txtToat.gameObject.SetActive (true);
			// Restarts the timer so an earlier pending Close cannot hide a newer text.
			CancelInvoke ("Close");
			Invoke ("Close", timeShow);
		});
	}

	public void Close () {
		txtToat.gameObject.SetActive (false);
	}
}
