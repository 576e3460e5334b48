/*
 * Animates the plate for a round and lays out the four discs for its result. Every step starts
 * only from the previous iTween oncomplete callback, found by method name, so renaming a callback
 * method breaks the chain. Shaking runs as scale up, shake, scale down, and then reports
 * ShakeDiaFinished to XocDiaScreen. Opening starts in SetStartResult, which colors and scatters
 * the discs and then chains scale up, lift the lid and scale down. After that the screen is told 2
 * s later, and the lid drops back after 5 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DiaScript : MonoBehaviour {
	public AudioClip lacdia;
	public AudioClip moBat;

	public GameObject diaObj;
	public tk2dSprite upObj;
	/// <summary>
	/// Expected to hold four discs, because SetStartResult picks indices 0 to 3 and ResetPosition
	/// places each disc by its index in a 2x2 grid.
	/// </summary>
	public List<XocDiaItemChanLe> listResults = new List<XocDiaItemChanLe>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartXocDia(){
		ScaleUp ();
	}

	/// <summary>
	/// Tweens from 1 to 1.2 over 0.75 s; ValueUpdate applies each value to this object, and
	/// ScaleUpFinished begins the shake.
	/// </summary>
	public void ScaleUp(){
		//dia phong to
		iTween.ValueTo(diaObj, iTween.Hash("from", 1f, "to", 1.2f, "time", 0.75f, "oncompletetarget",gameObject,"oncomplete","ScaleUpFinished", "onupdate", "ValueUpdate", "onupdatetarget", gameObject));
	}

	public void ScaleUpFinished(){
		ShakeDia ();
	}

	/// <summary>
	/// The sound plays at 0.2 s, while the shake starts after a 0.5 s delay and moves diaObj by up
	/// to 50 units on x and y for 5 s.
	/// </summary>
	public void ShakeDia(){
		//sound lac dia
		Invoke ("SoundLacDia", 0.2f);
		
		iTween.ShakePosition (diaObj, iTween.Hash ("x", 50f, "y", 50f, "time", 5f, "delay", 0.5f));
	}

	public void SoundLacDia(){
		GetComponent<AudioSource> ().PlayOneShot (lacdia, Config.sound);
	}

	public void SoundMoBat(){
		GetComponent<AudioSource> ().PlayOneShot (moBat, Config.sound);
	}

	public void ShakeFinished(){
		// Sets the scale to 1.2 and the object to its rest position before stopping the tweens, so
		// ScaleDown starts from the scale that ScaleUp ended at.
		gameObject.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		gameObject.transform.localPosition = new Vector3 (0, 70, 550);
		iTween.Stop (diaObj);
		ScaleDown ();
	}

	/// <summary>
	/// Shared onupdate for every scale tween; it scales this gameObject, not diaObj, evenly on all
	/// axes.
	/// </summary>
	public void ValueUpdate(float value){
		gameObject.transform.localScale = new Vector3 (value, value, value);
	}

	public void ScaleDown(){
		iTween.ValueTo(diaObj, iTween.Hash("from", 1.2f, "to", 1f, "time", 0.75f, "oncompletetarget",gameObject,"oncomplete","ScaleDownFinished", "onupdate", "ValueUpdate", "onupdatetarget", gameObject));
	}

	//matech result = 4 tat ca trang
	//matech result = 3 1 do 3 trang
	//matech result = 2 2 do 2 trang
	//matech result = 1 3 do 1 trang
	//matech result = 0 tat ca do
    
	public void ScaleDownFinished(){
		Debug.Log ("ScaleDownFinished");
		if (XocDiaScreen.Instance != null) {
			XocDiaScreen.Instance.ShakeDiaFinished ();
		}
	}

	/// <summary>
	/// matchResult is the number of discs passed true: 4 sets all of them, 3 all but one random
	/// disc, 2 two random discs, 1 one random disc and 0 none. Any other value leaves the discs
	/// unchanged, but they are still scattered and the plate still opens.
	/// </summary>
	public void SetStartResult(int matchResult) {
		if (matchResult == 4) {
			for (int i = 0; i < listResults.Count; i++) {
				listResults [i].SetDoTrangTo (true);
			}
		} else if (matchResult == 3) {
			int n = Random.Range (0, 4);
			for (int i = 0; i < listResults.Count; i++) {
				if (i == n) {
					listResults [i].SetDoTrangTo (false);
				} else {
					listResults [i].SetDoTrangTo (true);
				}
			}
		} else if (matchResult == 2) {
			int n = Random.Range (0, 4);
			int m = Random.Range (0, 4);
			// On a collision m moves to the next index and wraps 3 to 0, so two distinct discs
			// change; for example, n=3 and m=3 give m=0.
			if (m == n) {
				m = n + 1;
				if (m == 4) {
					m = 0;
				}
			}

			for (int i = 0; i < listResults.Count; i++) {
				if (i == n || i == m) {
					listResults [i].SetDoTrangTo (false);
				} else {
					listResults [i].SetDoTrangTo (true);
				}
			}
		} else if (matchResult == 1) {
			int n = Random.Range (0, 4);
			for (int i = 0; i < listResults.Count; i++) {
				if (i == n) {
					listResults [i].SetDoTrangTo (true);
				} else {
					listResults [i].SetDoTrangTo (false);
				}
			}
		} else if (matchResult == 0) {
			for (int i = 0; i < listResults.Count; i++) {
				listResults [i].SetDoTrangTo (false);
			}
		}

		ResetPosition ();

		MoDia ();
	}

	public void ResetPosition() {
		for (int i = 0; i < listResults.Count; i++) {
			float x = Random.Range (-10f, 10f);
			float y = Random.Range (-10f, 10f);

			// Odd indices sit at x=15 and even ones at x=-15; indices 2 and up sit at y=15, and
			// the rest at -15. Each disc then gets up to ±10 jitter, so disc 3 lands near (15,15).
			int defaultx = -15;
			if (i % 2 == 1) {
				defaultx = 15;
			}
			int defaulty = -15;
			if (i >= 2) {
				defaulty = 15;
			}

			this.listResults [i].gameObject.transform.localPosition = new Vector3 (defaultx + x, defaulty + y, -1);
		}
	}

	public void MoDia(){
		MoDiaScaleUp ();
	}

	public void MoDiaScaleUp(){
		iTween.ValueTo(diaObj, iTween.Hash("from", 1f, "to", 1.2f, "time", 0.5f, "oncompletetarget",gameObject,"oncomplete","MoDiaScaleUpFinished", "onupdate", "ValueUpdate", "onupdatetarget", gameObject));
	}

	public void MoDiaScaleUpFinished(){
		MoveDiaOut ();
	}

	public void MoveDiaOut(){
		//sound mo bat
		SoundMoBat ();
		
		// Lifts the lid in local space to y 500 at z -2, linearly over 0.5 s after a 0.25 s delay.
		iTween.MoveTo (upObj.gameObject, iTween.Hash ("y", 500f, "z", -2, "time", 0.5f, "delay", 0.25f, "oncompletetarget", gameObject,"oncomplete", "MoDiaOutFinished", "easetype", iTween.EaseType.linear, "islocal", true));
	}

	public void MoDiaOutFinished(){
		MoDiaScaleDown ();
	}

	public void MoDiaScaleDown(){
		// The 1 s delay keeps the plate enlarged, with the discs showing, before it shrinks.
		iTween.ValueTo (diaObj, iTween.Hash ("from", 1.2f, "to", 1f, "time", 0.5f, "delay", 1f, "oncompletetarget", gameObject, "oncomplete", "MoDiaScaleDownFinished", "onupdate", "ValueUpdate", "onupdatetarget", gameObject));
	}

	public void MoDiaScaleDownFinished(){
		// Both timers start together: the screen is notified at 2 s and the lid drops back at 5 s.
		Invoke ("MoDiaIn", 5);
		StartCoroutine (moDiaFinished());
	}

	IEnumerator moDiaFinished(){
		yield return new WaitForSeconds (2f);
		XocDiaScreen.Instance.MoDiaFinished ();
	}

	public void MoDiaIn(){
		iTween.MoveTo (upObj.gameObject, iTween.Hash ("y", 0f, "z", -2, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "MoveDiaOutFinished", "islocal", true, "easetype",iTween.EaseType.linear));
	}
    
	//reset position
	public void ResetDia(){
		// Puts the lid back at once, at the same local position that MoDiaIn tweens it to.
		this.upObj.gameObject.transform.localPosition = new Vector3 (0, 0, -2);
	}
}
