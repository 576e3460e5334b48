using UnityEngine;

public class Emotion : MonoBehaviour
{
	public tk2dUIToggleButtonGroup group;
	public int spriteID;

	public tk2dUIScrollableArea scroll;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnEmotionIconClick ()
	{
		ClientRequest.sendChat (string.Empty, group.SelectedIndex);
		gameObject.SetActive(false);
		Destroy(gameObject,1);
	}
}
