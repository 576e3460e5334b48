// Stands in for the App360 sign-in bridge: a saved name-and-password account is handed to the game's own login; Facebook and
// Google sign in nobody.
using UnityEngine;

namespace App360 { }

public class App360Plugin : MonoBehaviour
{
	public static App360Plugin Instance;
	// The account type of a sign-in: name and password (3), the only one that signs in here.
	public static int currentAuthenType = 3;
	public bool lockApplicationPause;

	void Awake()
	{
		Instance = this;
	}

	// Signs in the saved account: a name and password through the game's login request, Facebook and Google not at all.
	public void authenticate()
	{
		int type = PlayerPrefs.GetInt("OLD_ACCOUNT_TYPE");
		if (type == 3 && PlayerPrefs.HasKey("MEGAWIN_USER_NAME"))
		{
			PlayerPrefs.SetString("SOLMENEX_USER_NAME", PlayerPrefs.GetString("MEGAWIN_USER_NAME"));
			MSplash.instance.setAutoLoginMega();
			ClientRequest.AuthenticateMega(3, string.Empty, string.Empty, 0, PlayerPrefs.GetString("MEGAWIN_USER_NAME"),
				PlayerPrefs.GetString("MEGAWIN_PASSWORD"), Config.defaultAvatar, string.Empty, string.Empty, string.Empty);
		}
		else if (type == 1 || type == 2)
			MSplash.instance.onAutoLoginFailure();
		else
			MSplash.instance.GotoMainLogin();
	}

	public void InitFB()
	{
		Debug.Log("Facebook: nobody is signed in");
	}

	public void LoginGGPS()
	{
		Debug.Log("Google Play: nobody is signed in");
	}

	// The sign-in ways the server allows per platform: nothing to set up for them here.
	public void getAuthenInfo(int allowIOS, int allowAndroid) { }

	// The retry button of ThongBao.ShowRetry: closes the notice and signs in again.
	public void StartInit()
	{
		ThongBao.Instance.Ok();
		authenticate();
	}
}
