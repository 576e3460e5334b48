/*
 * Single persistent toast. ShowToat queues its work on ThreadControl, so callers off the main
 * thread can use it. Each new text restarts a hide timer of timeShow seconds.
 */
using UnityEngine;

/// <summary>
/// Toast: shows a text for a few seconds.
/// </summary>
public class Toat : MonoBehaviour {

	private static Toat instance;
	public static Toat Instance {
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
			CancelInvoke ("Close");
			Invoke ("Close", timeShow);
		});
	}

	public void ShowToat2 (string text) {
		ShowToat (text);
	}

	public void Close () {
		txtToat.gameObject.SetActive (false);
	}
}
