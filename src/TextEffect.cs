/*
 * Fades a UI object's text meshes and sprites in from half to full opacity each time it is
 * enabled, optionally with an elastic grow-in. OnEnable sets the starting alpha and restarts the
 * SetScaleAndTransparent coroutine; OnDisable cancels the tween and coroutine and restores the
 * scale recorded in Awake.
 */
using UnityEngine;
using System.Collections;

public class TextEffect : MonoBehaviour
{	
	public bool hasScale = true;
	private Vector3 firstScale;
	// Use this for initialization
	void Awake()
	{
		firstScale = transform.localScale;
	}

	void OnEnable()
	{
		tk2dTextMesh[] listTextMesh = gameObject.GetComponentsInChildren<tk2dTextMesh>();
		tk2dSprite[] listSprite = gameObject.GetComponentsInChildren<tk2dSprite>();
		for (int i = 0; i < listTextMesh.Length; i++) {
			listTextMesh[i].color = new Color(listTextMesh[i].color.r,listTextMesh[i].color.g,listTextMesh[i].color.b,0.5f);
		}
		for (int i = 0; i < listSprite.Length; i++) {
			// Children named LockScene keep their own color through the whole effect.
			if(!listSprite[i].gameObject.name.Equals("LockScene"))
				listSprite[i].color = new Color(listSprite[i].color.r,listSprite[i].color.g,listSprite[i].color.b,0.5f);
			
		}
		
		// Stopping by name first keeps a quick re-enable from running two fades at once, which
		// works because the coroutine is started by its string name.
		StopCoroutine("SetScaleAndTransparent");
		StartCoroutine("SetScaleAndTransparent",0.5f);
	}

	void OnDisable()
	{
		iTween.Stop(gameObject);
		StopAllCoroutines();
		// An interrupted ScaleFrom would leave a partial scale, so the Awake value is put back.
		gameObject.transform.localScale = firstScale;
	}
	void Start()
	{
	
	}
	void Update()
	{
	
	}

	public IEnumerator SetScaleAndTransparent(float scale)
	{
		yield return null;
		float timeRun = 1.15f;
		if(hasScale)
			iTween.ScaleFrom(gameObject, iTween.Hash("x", scale, "y", scale, "time", timeRun,"easeType",iTween.EaseType.easeOutElastic));
		float time = Time.time;
		float startTransparent = 0.5f;
		tk2dTextMesh[] listTextMesh = gameObject.GetComponentsInChildren<tk2dTextMesh>();
		tk2dSprite[] listSprite = gameObject.GetComponentsInChildren<tk2dSprite>();
		while (Time.time < (time + timeRun)) {
			// Each frame adds deltaTime over 1.15 s, so alpha rises by about one unit across the
			// run; the loops after it pin alpha to exactly 1.
			startTransparent+=(Time.deltaTime/timeRun);
			for (int i = 0; i < listTextMesh.Length; i++) {
				listTextMesh[i].color = new Color(listTextMesh[i].color.r,listTextMesh[i].color.g,listTextMesh[i].color.b,startTransparent);
			}
			for (int i = 0; i < listSprite.Length; i++) {
				if(!listSprite[i].gameObject.name.Equals("LockScene"))
					listSprite[i].color = new Color(listSprite[i].color.r,listSprite[i].color.g,listSprite[i].color.b,startTransparent);
			}
			yield return null;
		}
		for (int i = 0; i < listTextMesh.Length; i++) {
			listTextMesh[i].color = new Color(listTextMesh[i].color.r,listTextMesh[i].color.g,listTextMesh[i].color.b,1);
			}
		for (int i = 0; i < listSprite.Length; i++) {
			if(!listSprite[i].gameObject.name.Equals("LockScene"))	
				listSprite[i].color = new Color(listSprite[i].color.r,listSprite[i].color.g,listSprite[i].color.b,1);
		}
	}
}
