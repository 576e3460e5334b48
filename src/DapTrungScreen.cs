using UnityEngine;

public class DapTrungScreen : MonoBehaviour
{
	private static DapTrungScreen instance;

	public static DapTrungScreen Instance {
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
