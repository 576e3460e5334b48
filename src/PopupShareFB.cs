using UnityEngine;

public class PopupShareFB : MonoBehaviour
{
	private static PopupShareFB instance;

	public static PopupShareFB Instance {
		get {
			return instance;
		}
	}

	public Renderer photo;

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
		photo.material.mainTexture = snap;
	}

	// Nobody is signed in to Facebook here.
	void Share ()
	{
		Toat.Instance.ShowToat (LanguageManager.GetText ("NotAvailable"));
	}

	void Close ()
	{
		Destroy (gameObject);
	}
}
