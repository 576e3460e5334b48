using UnityEngine;

public class MMainLoginScreen : MonoBehaviour
{
	public static MMainLoginScreen instance;
	public static bool isNewGuess;

	public static MMainLoginScreen Instance {
		get {
			return instance;
		}
	}

	void Awake ()
	{
		if (instance != null)
			Destroy (instance.gameObject);
		instance = this;
	}

	void OnDestroy ()
	{
		instance = null;
	}

	public void DataConfig (string userId)
	{
	}

	public void createNameSuccess (int result)
	{
	}

	public void authenFail (string response)
	{
	}
}
