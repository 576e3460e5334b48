/*
 * Main login screen. touchGuest turns on the lock and authenticates with the stored guest id.
 * DataConfig, queued onto the main thread, saves the guest session to prefs and files. A new guest
 * is first asked for a name through inputNameGuest and createNameSuccess. Other users go straight
 * to the bundle check, whose reply loads the lobby from this screen.
 */
using UnityEngine;

public class MMainLoginScreen : MonoBehaviour
{
	public static MMainLoginScreen instance;
	public static bool isNewGuess;
	public InputNameGuest inputNameGuest;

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

	void Start ()
	{
		LockScene.Instance.gameObject.SetActive (false);
		inputNameGuest.gameObject.SetActive (false);
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	public void touchGuest ()
	{
		LockScene.Instance.showInfoLoading (LanguageManager.GetText ("label16"));
		// PlayerPrefs.GetInt returns 0 when GUEST_USER_ID was never saved, so the first guest
		// login sends id 0.
		ClientRequest.AuthenticateMega (0, string.Empty, string.Empty, PlayerPrefs.GetInt ("GUEST_USER_ID"), string.Empty, string.Empty, Config.defaultAvatar, string.Empty, string.Empty, string.Empty);
	}

	public void touchLogin ()
	{
		LockScene.Instance.LoadLevel ("MLoginScreen");
	}

	public void touchRegister ()
	{
		LockScene.Instance.LoadLevel ("MRegisterScreen");
	}

	public void touchLoginFB ()
	{
		App360Plugin.Instance.InitFB ();
	}

	public void touchLoginGG ()
	{
		App360Plugin.Instance.LoginGGPS ();
	}

	public void DataConfig (string userId)
	{
		ThreadControl.QueueOnMainThread (() => {
			LockScene.Instance.gameObject.SetActive (false);
			Config.isGuest = true;
			Config.megaUserId = userId;
			PlayerPrefs.SetString ("IS_GUEST", "true");
			// The guest id saved for the next touchGuest is Config.user.id, not the userId
			// argument.
			PlayerPrefs.SetInt ("GUEST_USER_ID", Config.user.id);
			PlayerPrefs.SetInt ("OLD_ACCOUNT_TYPE", 0);
			if (!ConfigPlatform.DirectoryExists (ConfigSQL.path))
				ConfigPlatform.CreateDirectory (ConfigSQL.path);
			string path = ConfigSQL.path + "/lastHeroId.bytes";
			if (!ConfigPlatform.Exists (path) || !ConfigPlatform.ReadAllText (path).Equals (userId)) {
				foreach (string game in new string[] { "tlmn", "tldl", "tlmb", "xam", "binh" })
					PlayerPrefs.SetInt (game, 0);
			}
			PlayerPrefs.Save ();
			ConfigPlatform.WriteAllText (path, userId);
			ConfigPlatform.WriteAllText (ConfigSQL.path + "/lastHeroSessionId.bytes", Config.sessionId + string.Empty);
			// isNewGuess is cleared here, so the name input opens only once each time the flag is
			// set.
			if (isNewGuess) {
				isNewGuess = false;
				inputNameGuest.gameObject.SetActive (true);
			} else {
				LoadAssetFromAssetBundle.Instance.checkVersionBundle ();
			}
		});
	}

	public void createNameSuccess (int result)
	{
		LockScene.Instance.gameObject.SetActive (false);
		// Only result 1 keeps the typed name and continues; any other result leaves the input open
		// and shows an error toast.
		if (result == 1) {
			Config.user.name = inputNameGuest.textNameInput.Text;
			inputNameGuest.gameObject.SetActive (false);
			LoadAssetFromAssetBundle.Instance.checkVersionBundle ();
		} else {
			Toat.Instance.ShowToat2 (LanguageManager.GetText ("creatNameError3"));
		}
	}

	public void authenFail (string response)
	{
		ThreadControl.QueueOnMainThread (() => {
			LockScene.Instance.gameObject.SetActive (false);
			Toat.Instance.ShowToat2 (response);
		});
	}
}
