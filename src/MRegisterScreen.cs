/*
 * Runs the registration form, plus two buttons that call App360Plugin's InitFB and LoginGGPS.
 * touchRegister checks the name, the password, the confirmation and, when required, the phone
 * number, then sends ClientRequest.Register behind a loading overlay. On success, regisSuccess
 * sets the static rsSuccess and uname and signs in at once through AuthenticateMega with the same
 * name and password. That outcome arrives in authenFail or DataConfig. These queue their work onto
 * the main thread, and DataConfig saves the account, resets play counts for a new account and
 * moves on to checkVersionBundle, as the login screen does.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

public class MRegisterScreen : MonoBehaviour {

	public tk2dTextMesh txtVersion;
	public tk2dSprite spriteNotify;
	public GameObject googleButton;
	public Transform FBButton;
	public tk2dTextMesh title;
	public tk2dUITextInput textName; 
	public tk2dUITextInput textPass; 
	public tk2dUITextInput textPassCf; 
	public tk2dUITextInput textPhone; 
	public tk2dTextMesh textRegInfo; 
	public GameObject loading; 
	public GameObject textInfoPhone; 
	public static bool rsSuccess = false;
	public static string uname;
	public tk2dTextMesh txtInputName;
	public tk2dTextMesh txtInputPass1;
	public tk2dTextMesh txtInputPass2;

	public static MRegisterScreen instance=null;
	
	public static MRegisterScreen Instance{
		get{
			return instance;
		}
	}
	/// <summary>
	/// The newest instance replaces any earlier one. The phone field is shown only when
	/// ConfigKeyInfo's lock version list does not contain 212, and touchRegister uses the same test
	/// to decide whether a phone number is required.
	/// </summary>
	void Awake(){
		if(instance != null)
			Destroy(instance.gameObject);
		instance = this;

		List<int> arr = ConfigKeyInfo.getIOSLockVersion ();
		if (! arr.Contains (212)) {
			textPhone.gameObject.SetActive(true);
		}
	}

	void Start () {
		// This is the same version notice as the login screen: above 212, spriteNotify and text
		// 018 are kept; otherwise spriteNotify is hidden and text 019 is used.
		if(Config.serverVersion > 212) {
			txtVersion.text = LanguageManager.GetText("018") + Config.convertVersionString(212);
		}
		else {
			spriteNotify.gameObject.SetActive(false);
			txtVersion.text = LanguageManager.GetText("019") + Config.convertVersionString(212);
		}
		LockScene.Instance.gameObject.SetActive(false);
		// The static results are cleared on every entry, so a success from an earlier visit is not
		// carried over.
		rsSuccess = false;
		uname = string.Empty;
		textRegInfo.transform.parent.gameObject.SetActive(false);
	}
	void Update () {
		// This is checked every frame: textInfoPhone is visible exactly while the phone field is
		// empty.
		if(textPhone.Text.Equals(string.Empty)){
			textInfoPhone.SetActive(true);
		} else {
			textInfoPhone.SetActive(false);
		}
	}

	public void touchContact(){
		EnergyCount.Instance.setCallContact();
	}
	
	public void touchBack(){
		LockScene.Instance.LoadLevel("MMainLoginScreen");
	}
	
	public void touchRegister(){
		txtInputName.color = new Color (1, 1, 1,1);
		// The name must be 6 to 14 characters. An empty name gets regisError1 without the red
		// mark; any other out-of-range length gets regisError4 and a red label.
		if (textName.Text.Length < 6 || textName.Text.Length > 14) {
			if(textName.Text.Equals(string.Empty)){
				Toat.Instance.ShowToat2 (LanguageManager.GetText("regisError1"));
			}else {
				Toat.Instance.ShowToat2 (LanguageManager.GetText("regisError4"));
				txtInputName.color = new Color (1, 0,0,1);
			}

			return;
		}

		// Names of valid length are then passed through Config.checkInput, and a rejected name
		// shows regisError6.
		if (!Config.checkInput (textName.Text)) {
			Toat.Instance.ShowToat2 (LanguageManager.GetText("regisError6"));
			txtInputName.color = new Color (1, 0,0,1);
			return;
		}

		txtInputPass1.color = new Color (1, 1,1,1);
		txtInputPass2.color = new Color (1, 1,1,1);
		// An empty password only shows regisError2; Register is called only inside the else
		// branch, so nothing is sent.
		if (textPass.Text.Equals(string.Empty)) {
			Toat.Instance.ShowToat2 (LanguageManager.GetText("regisError2"));
		}else {
			// The password must be 6 to 12 characters and must match the confirmation field
			// exactly.
			if(textPass.Text.Length < 6 || textPass.Text.Length > 12) {
				Toat.Instance.ShowToat2 (LanguageManager.GetText("regisError5"));
				txtInputPass1.color = new Color (1, 0,0,1);
				return;	
			}

			if (! textPass.Text.Equals (textPassCf.Text)) {
				Toat.Instance.ShowToat2 (LanguageManager.GetText("regisError3"));
				txtInputPass2.color = new Color (1, 0,0,1);
				return;
			}
			List<int> arr = ConfigKeyInfo.getIOSLockVersion ();
			// The phone number needs at least 10 characters only when the field is shown; a
			// 9-character number then yields regisError7. When 212 is in the lock list, any phone
			// text passes, even an empty one.
			if (textPhone.Text.Length < 10 && ! arr.Contains (212)) {
				Toat.Instance.ShowToat2 (LanguageManager.GetText("regisError7"));
				return;
			} else{
				LockScene.Instance.showInfoLoading(LanguageManager.GetText("032"));
				ClientRequest.Register(textName.Text, textPass.Text,textPhone.Text);
			}			
		}	
	}

	public void touchLoginFB(){
		App360Plugin.Instance.InitFB();	
	}
	
	public void touchLoginGG(){
		Debug.Log("call play service login");
		App360Plugin.Instance.LoginGGPS();	
	}
	
	public void regisSuccess(int result,string uid){
		ThreadControl.QueueOnMainThread(delegate{ 
			LockScene.Instance.gameObject.SetActive(false);
			// A result of 1 means success; any other value shows the second argument as the error
			// text.
			if(result == 1){
				if(PlayerPrefs.HasKey("TAT_THONG_BAO")){
					PlayerPrefs.DeleteKey("TAT_THONG_BAO");
					PlayerPrefs.Save();
				}
				Toat.Instance.ShowToat2(LanguageManager.GetText("regisSuccess"));
				rsSuccess = true;
				uname = textName.Text;
				textRegInfo.transform.parent.gameObject.SetActive(true);
				Vector3 posCircle = loading.transform.localPosition;
				// The spinner is placed left of the info text: x is the text's x minus half its
				// width minus 40. For text at x 0 that is 200 wide, this puts the spinner at -140;
				// y and z stay as they were.
				loading.transform.localPosition = new Vector3(textRegInfo.transform.position.x - Config.GetWidthString(textRegInfo.text,textRegInfo)/2 - 40,posCircle.y,posCircle.z);
				LockScene.Instance.gameObject.SetActive(true);
				// Registration is followed immediately by a login with the same credentials, and
				// the overlay stays up until authenFail or DataConfig hides it.
				ClientRequest.AuthenticateMega(3,string.Empty,string.Empty,0,textName.Text, textPass.Text ,Config.defaultAvatar,string.Empty,string.Empty,string.Empty);
			}else {
				LockScene.Instance.gameObject.SetActive(false);
				textRegInfo.transform.parent.gameObject.SetActive(false);
				Toat.Instance.ShowToat2(uid);
			}
		});
	}
	
	public void authenFail(string msg){
		ThreadControl.QueueOnMainThread(delegate { 
			LockScene.Instance.gameObject.SetActive(false);
			textRegInfo.transform.parent.gameObject.SetActive(false);
			Toat.Instance.ShowToat2(msg);
			// On a failed login, the client falls back to guest state, with the stored user id and
			// account type zeroed.
			Config.isGuest = true;
			PlayerPrefs.SetString("IS_GUEST","true");
			PlayerPrefs.SetInt("MEGAWIN_USER_ID",0);
			PlayerPrefs.SetInt("OLD_ACCOUNT_TYPE",0);
			PlayerPrefs.Save();
		});
	}
	
	public void DataConfig(string userID){
		ThreadControl.QueueOnMainThread(delegate{ 
			PlayerPrefs.SetString("IS_GUEST","false");
			// The name and password are stored only when currentAuthenType is 3; for other values,
			// just IS_GUEST and the account type are saved.
			if(App360Plugin.currentAuthenType == 3){
				PlayerPrefs.SetString("MEGAWIN_USER_NAME",textName.Text);
				PlayerPrefs.SetString("MEGAWIN_PASSWORD",textPass.Text);
			}
			
			PlayerPrefs.SetInt("OLD_ACCOUNT_TYPE",App360Plugin.currentAuthenType);
			PlayerPrefs.Save();
			
			LockScene.Instance.gameObject.SetActive(false);
			Debug.Log("MRegisterScreen vao game");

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
			// This is the same check as on the login screen: when the text read from
			// lastHeroId.bytes (empty if absent) differs from userID, the five play counts are
			// reset to 0.
			if(lastHeroId.Equals(userID)){
			}else{
				PlayerPrefs.SetInt("tlmn",0);
				PlayerPrefs.SetInt("tldl",0);
				PlayerPrefs.SetInt("tlmb",0);
				PlayerPrefs.SetInt("xam",0);
				PlayerPrefs.SetInt("binh",0);
			}
			
			directoryPath = ConfigSQL.path + "/" + "lastHeroId.bytes";
			// The file gets Config.user.id, so the next login compares against this value.
			ConfigPlatform.WriteAllText(directoryPath,Config.user.id + string.Empty);
			
			directoryPath = ConfigSQL.path + "/" + "lastHeroSessionId.bytes";
			ConfigPlatform.WriteAllText(directoryPath,Config.sessionId + string.Empty);
			
			textRegInfo.transform.parent.gameObject.SetActive(false);
			LoadAssetFromAssetBundle.Instance.checkVersionBundle();
		});
	}

	public void updateVersion(){
		if (Config.serverVersion > 212) {
			// The link is opened through PluginAPI only when the server version is above 212.
			PluginAPI.Instance.OpenURL(Config.linkUpdateUrl);
		}
	}

	public void TouchTerm() {
		PluginAPI.Instance.OpenURL(ConfigKeyInfo.getRegisterPolicyUrl());
	}
}
