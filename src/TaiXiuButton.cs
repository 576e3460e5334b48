/*
 * Single-instance button that loads the TaiXiuScreen prefab from Resources when none exists, then
 * hides itself; TaiXiuScreen.Close shows it again.
 */
using UnityEngine;

public class TaiXiuButton : MonoBehaviour
{
	private static TaiXiuButton instance;

	public static TaiXiuButton Instance {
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
		if (instance == this)
			instance = null;
	}

	public void Open ()
	{
		if (TaiXiuScreen.Instance == null) {
			Instantiate (Resources.Load ("TaiXiuScreen", typeof(TaiXiuScreen)));
		}
		gameObject.SetActive (false);
	}
}
