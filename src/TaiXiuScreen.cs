using UnityEngine;

public class TaiXiuScreen : MonoBehaviour
{
	private static TaiXiuScreen instance;

	public static TaiXiuScreen Instance {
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
}
