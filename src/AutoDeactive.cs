/*
 * Each time the object is enabled, the sprite is reset to opaque white and fades out over
 * deactiveTime seconds. The object is then deactivated, so it can be enabled and run the fade
 * again.
 */
using UnityEngine;
using System.Collections;

public class AutoDeactive : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}

	public tk2dSprite sprite;

	public float deactiveTime = 1f;

	void OnEnable ()
	{
		sprite.color = Color.white;
		// The delay is stopped before it is restarted, so re-enabling the object never leaves two
		// timers running.
		StopCoroutine("SetDeactive");
		StartCoroutine("SetDeactive");
	}
	
	IEnumerator SetDeactive ()
	{
		yield return new WaitForSeconds (deactiveTime);
		
		gameObject.SetActive (false);
	}
	
	void Update ()
	{
		Color c = sprite.color;
		
		c.a -= Time.deltaTime / deactiveTime;
		
		sprite.color = c;

	}
}
