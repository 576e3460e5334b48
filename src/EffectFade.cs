/*
 * Alternates a tk2d sprite between the fade1 and fade2 sprite names every half second, starting
 * half a second after Start, and setInfo shows a number in the text mesh.
 */
using UnityEngine;

public class EffectFade : MonoBehaviour {
	
	public string fade1;

	public string fade2;

	tk2dSprite spriteFade;

	public tk2dTextMesh txtInfo;

	bool isFade = false;

	// Use this for initialization
	void Start () {
		spriteFade = this.gameObject.GetComponent<tk2dSprite>();

		InvokeRepeating("Fade", 0.5f, 0.5f);
	}

	public void setInfo(int _countInfo)
	{
		txtInfo.text = string.Empty + _countInfo;
	}

	// Update is called once per frame
	void Update () {
	
	}	

	public void Fade()
	{
		isFade = !isFade;

		if(isFade)
		{
			spriteFade.SetSprite(fade1);
		}
		else 
		{
			spriteFade.SetSprite(fade2);
		}
	}
}
