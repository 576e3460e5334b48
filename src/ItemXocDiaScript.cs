/*
 * Pulses chamObj by scaling it uniformly from 0 to 1 and back in linear 0.6-second tweens while
 * enabled. Each tween's oncomplete starts the opposite tween, so the loop runs until the component
 * is disabled.
 */
using UnityEngine;

public class ItemXocDiaScript : MonoBehaviour 
{
	public tk2dSprite chamObj;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void TweenEffectStart()
	{
		// The callbacks are looked up by name on this gameObject, so renaming these methods breaks
		// the loop.
		iTween.ValueTo(chamObj.gameObject, iTween.Hash("time", 0.6f, "from", 0f, "to", 1f, "onupdate", "UpdateTweenEffect", "onupdatetarget", gameObject
            , "oncomplete", "TweenEffectEnd", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
	}

	public void TweenEffectEnd()
	{
		iTween.ValueTo(chamObj.gameObject, iTween.Hash("time", 0.6f, "from", 1f, "to", 0f, "onupdate", "UpdateTweenEffect", "onupdatetarget", gameObject
            , "oncomplete", "TweenEffectStart", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
	}

	public void UpdateTweenEffect(float value)
	{
		chamObj.transform.localScale = new Vector3(value, value, value);
	}

	void OnEnable()
	{
		TweenEffectStart();
	}

	void OnDisable()
	{
		// This breaks the Start/End cycle, and re-enabling restarts it from scale 0.
		iTween.Stop(chamObj.gameObject);
	}
}
