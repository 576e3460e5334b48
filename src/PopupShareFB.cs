using UnityEngine;

public class PopupShareFB : MonoBehaviour
{
	private static PopupShareFB instance;

	public static PopupShareFB Instance {
		get {
			return instance;
		}
	}

	void Awake ()
	{
		if (instance != null)
			GameObject.Destroy (instance.gameObject);
		instance = this;
	}

	void OnDestroy ()
	{
		instance = null;
	}

	public void SetScreenShot (Texture2D snap)
	{
	}
}
