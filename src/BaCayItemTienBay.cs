/*
 * Animates a floating money label. setup colours the text with a gold gradient or plain white and
 * writes the short-formatted amount. A coroutine then waits the delay, moves the label from one
 * point to the other over 2 seconds and destroys its GameObject.
 */
using UnityEngine;
using System.Collections;

public class BaCayItemTienBay : MonoBehaviour {
	
	public tk2dTextMesh valueT;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public void setup(bool addSign, bool color, long value, Vector3 from, Vector3 to){
		setup (addSign, color, value, from, to, 0);
	}
	
	public void setup(bool addSign, bool color, long value, Vector3 from, Vector3 to, float delay){
		float timeLength = 2f;

		// This local hides the valueT field and reads the text mesh on this same object.
		tk2dTextMesh valueT = GetComponent<tk2dTextMesh>();
		if(color) {
			valueT.useGradient = true;
			valueT.color = new Color(1f, 0.8627451f, 0.32156864f,1);
			valueT.color2 = new Color(1,0.6862745f,0,1);
		} else {
			valueT.useGradient = false;
			valueT.color = Color.white;
		}
		
		// With addSign set, the amount is shown as its absolute value, so losses and wins look the
		// same.
		if(addSign) {
			value = value < 0 ? -value : value;
		}
		
		valueT.text = "" + Config.ConvertAmountToShortText(value);
		
		transform.localScale = Vector3.one;
		StartCoroutine(runTienBay(from, to, timeLength, delay));
	}
	
	/// <summary>
	/// This overload has no delay; setup always uses the delayed one.
	/// </summary>
	IEnumerator runTienBay(Vector3 start, Vector3 end, float timeBay) {
		float t = 0;
		while(t < timeBay){
			t+= Time.deltaTime;
			// t / timeBay can pass 1 on the last frame, and Vector3.Lerp clamps it, so the label
			// stops exactly on the end point.
			transform.position = Vector3.Lerp(start, end, t/timeBay);
			yield return null;
		}
		Destroy(gameObject);
	}
	IEnumerator runTienBay(Vector3 start, Vector3 end, float timeBay, float delay){
		yield return new WaitForSeconds(delay);
		float t = 0;
		while(t < timeBay){
			t+= Time.deltaTime;
			transform.position = Vector3.Lerp(start, end, t/timeBay);
			yield return null;
		}
		Destroy(gameObject);
	}
}
