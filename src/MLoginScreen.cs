/*
 * Runs the account login form and its password-recovery popup. touchLogin checks name and password
 * lengths, keeps them in Config.preLoginName and preLoginPass, shows a loading overlay and sends
 * AuthenticateMega. The outcome comes back through authenFail or DataConfig, which queue their
 * work onto the main thread through ThreadControl. On success, DataConfig saves the credentials,
 * resets the per-game counts when the account differs from the one on disk, writes the id and
 * session files, and hands off to checkVersionBundle. Leaving for another screen clears the
 * pre-login fields, so they are not prefilled again.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;

public class MLoginScreen : MonoBehaviour {

	public tk2dUITextInput inputName;
	public tk2dUITextInput inputPass;
	public tk2dTextMesh textLoginInfo;
	public static MLoginScreen instance;
	public tk2dTextMesh txtVersion;
	public tk2dSprite spriteNotify;
	public tk2dTextMesh txtInputName;
	public tk2dTextMesh txtInputPass;

	public GameObject popUpRetrieve;
	public tk2dUITextInput inputAcc;

	public static MLoginScreen Instance{
		get{
			return instance;
		}
	}

	/// <summary>
	/// An earlier instance is destroyed, so the static reference follows the newest screen.
	/// </summary>
	void Awake(){
		if(instance != null)
			Destroy(instance.gameObject);
		instance = this;
	}

	void Start () {
		// When the server reports a version above 212, text 018 is shown and spriteNotify stays
		// visible; updateVersion uses the same test before opening the update link.
		if(Config.serverVersion > 212) {
			txtVersion.text = LanguageManager.GetText("018") + Config.convertVersionString(212);
		}
		else {
			spriteNotify.gameObject.SetActive(false);
			txtVersion.text = LanguageManager.GetText("019") + Config.convertVersionString(212);
		}

		LockScene.Instance.gameObject.SetActive(false);
		textLoginInfo.transform.parent.gameObject.SetActive(false);
		// The fields are refilled from the Config values kept by a previous touchLogin, unless
		// resetTextPreLogin emptied them.
		if(!Config.preLoginName.Equals(string.Empty)){
			inputName.Text = Config.preLoginName;
		}
		if(!Config.preLoginPass.Equals(string.Empty)){
			inputPass.Text = Config.preLoginPass;
		}
	}

	void Update(){
	}

	public void touchContact(){
		EnergyCount.Instance.setCallContact();
	}

	public void touchBack(){
		resetTextPreLogin();
		LockScene.Instance.LoadLevel("MMainLoginScreen");
	}

	public void touchLogin(){
		// Labels are reset to white first, so a red mark from an earlier failed try is cleared.
		txtInputName.color = new Color (1, 1, 1,1);
		if (inputName.Text.Length == 0) {
			Toat.Instance.ShowToat2 (LanguageManager.GetText("loginError1"));
			return;
		}else {
			// The name must be 6 to 14 characters; a 5-character name shows loginError2 and turns
			// its label red.
			if(inputName.Text.Length < 6 || inputName.Text.Length > 14) {
				Toat.Instance.ShowToat2 (LanguageManager.GetText("loginError2"));
				txtInputName.color = new Color (1, 0,0,1);
				return;	
			}	
		}

		txtInputPass.color = new Color (1, 1,1,1);
		if (inputPass.Text.Length == 0) {
			Toat.Instance.ShowToat2 (LanguageManager.GetText("loginError1"));
			return;
		}else {
			// The password range is tighter, 6 to 12 characters, so a 13-character password is
			// rejected even though such a name would pass.
			if(inputPass.Text.Length < 6 || inputPass.Text.Length > 12) {
				Toat.Instance.ShowToat2 (LanguageManager.GetText("loginError2"));
				txtInputPass.color = new Color (1, 0,0,1);
				return;	
			}
		}
		Config.preLoginName = inputName.Text;
		Config.preLoginPass = inputPass.Text;
		LockScene.Instance.showInfoLoading(LanguageManager.GetText("label16"));
		ClientRequest.AuthenticateMega(3,string.Empty,string.Empty,0,inputName.Text, inputPass.Text , Config.defaultAvatar,string.Empty,string.Empty,string.Empty);
	}
	
	public void authenFail(string msg){
		// The delegate is queued to run on the main thread, where Unity objects and PlayerPrefs
		// may be used.
		ThreadControl.QueueOnMainThread(delegate { 
			LockScene.Instance.gameObject.SetActive(false);
			resetTextPreLogin();
			textLoginInfo.transform.parent.gameObject.SetActive(false);
			Toat.Instance.ShowToat2(msg);
			
			// A failed login falls back to guest state: the stored user id and account type are
			// zeroed and saved at once.
			Config.isGuest = true;
			PlayerPrefs.SetString("IS_GUEST","true");
			PlayerPrefs.SetInt("MEGAWIN_USER_ID",0);
			PlayerPrefs.SetInt("OLD_ACCOUNT_TYPE",0);
			PlayerPrefs.Save();
		});
	}
	
	public void DataConfig(string userID){
		ThreadControl.QueueOnMainThread(delegate { 
			PlayerPrefs.SetString("IS_GUEST","false");
			PlayerPrefs.SetString("MEGAWIN_USER_NAME",inputName.Text);
			PlayerPrefs.SetString("MEGAWIN_PASSWORD",inputPass.Text);
			PlayerPrefs.SetInt("OLD_ACCOUNT_TYPE",App360Plugin.currentAuthenType);
			PlayerPrefs.Save();
			
			LockScene.Instance.gameObject.SetActive(false);
			Debug.Log("MLoginScreen vao game");

				// The folder must exist before the id and session files are written into it.
				string directoryPath = ConfigSQL.path;
			bool isDirectory = ConfigPlatform.DirectoryExists(directoryPath);
			if (! isDirectory) {			
				ConfigPlatform.CreateDirectory(directoryPath);
			}

			// chuyen session id
			directoryPath = ConfigSQL.path + "/" + "lastHeroId.bytes";
			string lastHeroId = string.Empty;
			if(ConfigPlatform.Exists(directoryPath)){
				lastHeroId = ConfigPlatform.ReadAllText(directoryPath);
			}
			// The text read (empty when the file is absent) is compared with userID. On a
			// mismatch, the five play counts that ShowHayChoi reads are reset to 0, so counts from
			// the previous account are not listed.
			if(lastHeroId.Equals(userID)){
			}else{
				PlayerPrefs.SetInt("tlmn",0);
				PlayerPrefs.SetInt("tldl",0);
				PlayerPrefs.SetInt("tlmb",0);
				PlayerPrefs.SetInt("xam",0);
				PlayerPrefs.SetInt("binh",0);
			}

			directoryPath = ConfigSQL.path + "/" + "lastHeroId.bytes";
			// The saved id comes from Config.user.id, not from userID, and the session id is
			// stored beside it.
			ConfigPlatform.WriteAllText(directoryPath,Config.user.id + string.Empty);

			directoryPath = ConfigSQL.path + "/" + "lastHeroSessionId.bytes";
			ConfigPlatform.WriteAllText(directoryPath,Config.sessionId + string.Empty);

			textLoginInfo.transform.parent.gameObject.SetActive(false);
			resetTextPreLogin();			
			LoadAssetFromAssetBundle.Instance.checkVersionBundle();
		});
	}
	
	public void updateVersion(){
		if (Config.serverVersion > 212) {
			Application.OpenURL(Config.linkUpdateUrl);
		}
	}
	
	public void TouchRegister(){
		resetTextPreLogin();
		LockScene.Instance.LoadLevel("MRegisterScreen");
	}

	public void resetTextPreLogin(){
		Config.preLoginName = string.Empty;
		Config.preLoginPass = string.Empty;
	}
	//retrieve password

	void retrievePassword(){
		// Whitespace-only input counts as empty. Otherwise the raw text is sent, and the lock
		// overlay stays up until showText hides it.
		if(inputAcc.Text.Trim().Equals(string.Empty)){
			Toat.Instance.ShowToat("Chưa nhập tên tài khoản");
			return;
		}
		string username = inputAcc.Text.ToString();
		ClientRequest.retrieveAcc(username);
		LockScene.Instance.gameObject.SetActive(true);
	}

	void openPopUp(){
		popUpRetrieve.gameObject.SetActive(true);
		inputAcc.Text = string.Empty;
	}

	public void showText(string s){
		LockScene.Instance.gameObject.SetActive(false);
		popUpRetrieve.SetActive(false);
		ThongBao.Instance.ShowInfo(s);
	}

	void close(){
		popUpRetrieve.SetActive(false);
	}
}
