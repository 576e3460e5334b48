/*
 * Drives the player profile screen. Each time the object is enabled it fills name, balance, avatar
 * and play statistics from the shared Config state. It also hosts popups for linking a guest
 * account to Facebook, Google game services or an id/password account, for registering, for
 * editing profile fields and the password, and for browsing per-game records and match history.
 * Button handlers check input, show LockScene as a busy overlay and send a ClientRequest; the
 * matching result methods hide the overlay and update Config and the UI. The static linkType, set
 * before a link request, picks the provider branch that later confirm and success methods take.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using tofu;
using tofu.god.model;
using PaymentIAPPlugin;
using Facebook.Unity;

public class UserInfo : MonoBehaviour
{
	/// <summary>
	/// Sampling modes for ResizeTexture; the shown code only ever passes Average.
	/// </summary>
	public enum ImageFilterMode
	{
		Nearest = 0,
		Biliner = 1,
		Average = 2
	}

	public GameObject popupConnect;

	public GameObject groupLogin;

	public GameObject groupRegis;

	public GameObject vipInfo;

	public GameObject popupChangeInfo;

	public GameObject groupChangeInfo;

	public GameObject groupChangePass;

	public GameObject popupRecord;

	public GameObject popupHistory;

	public tk2dUITextInput inputStatus;

	public tk2dUITextInput inputSDT;

	public tk2dUITextInput rgMegaId;

	public tk2dUITextInput rgMegaPass;

	public tk2dUITextInput rgMegaPassCf;

	public tk2dUITextInput rgMegaPhone;

	public tk2dUITextInput mgId;

	public tk2dUITextInput mgPass;

	public tk2dUITextInput oldPass;

	public tk2dUITextInput newPass;

	public tk2dUITextInput newPassCf;

	public tk2dTextMesh name;

	public tk2dTextMesh level;

	public tk2dTextMesh textStatus;

	public tk2dTextMesh info1;

	public tk2dTextMesh chip;

	public tk2dTextMesh diamond;

	public tk2dTextMesh textPlayTime;

	public tk2dTextMesh textGameCount;

	public tk2dTextMesh textWinPercent;

	public tk2dTextMesh textBiggestWin;

	public tk2dTextMesh textConnect;

	public tk2dTextMesh textSDT;

	public tk2dTextMesh textLinkTit;

	public tk2dTextMesh textLinkInfo;

	public tk2dTextMesh textUName1;

	public tk2dTextMesh textUName2;

	public tk2dTextMesh textCfLink;

	public tk2dTextMesh textNameCfLink;

	public tk2dTextMesh textVipInfo;

	public tk2dTextMesh txtInputName;

	public tk2dTextMesh txtInputPass1;

	public tk2dTextMesh txtInputPass2;

	public tk2dTextMesh textBonusFF;

	public tk2dTextMesh textBonusGG;

	public tk2dTextMesh textBonusMG;

	public tk2dTextMesh textHistoryTitle;

	public tk2dUIToggleButtonGroup genderGroup;

	public tk2dUIToggleButtonGroup linkBtGroup;

	public Renderer avatar;

	public Renderer avatar1;

	public Renderer avatar2;

	public Renderer avatarCfLink;

	public tk2dUIScrollableArea scrollableArea;

	public tk2dClippedSprite expBar;

	public GameObject btConnectAcc;

	public GameObject btRecord;

	public GameObject btLink;

	public GameObject textLoadingLink;

	public GameObject btLinkGG;

	public GameObject btLinkMega;

	public GameObject btCfLink;

	public GameObject textLoadingCfLink;

	public GameObject btChangePass;

	public GameObject btChangeInfo;

	public tk2dSprite genderIcon;

	public tk2dSprite btVip;

	/// <summary>
	/// Default-avatar number picked in OnClick (selected index plus one); changeInfoSuccess writes
	/// it to Config.user.avatarId only when it is above zero.
	/// </summary>
	private int ava;

	/// <summary>
	/// Account returned for a link conflict in choseAccountLink; selectLinkAccount reads its name
	/// for the hint text.
	/// </summary>
	private tofu.god.model.User userLink;

	/// <summary>
	/// Set by loadAvatarFB when the provider avatar finishes downloading; WaitForAvatar polls it
	/// until it is non-null.
	/// </summary>
	private Texture2D textureDownload;

	/// <summary>
	/// Provider of the pending link: 1 uses the Facebook SDK, 2 uses UM_GameServiceManager, 3 uses
	/// the mgId/mgPass fields. OnEnable resets it to 0, and connectMegaId sets it to 3 before
	/// sending.
	/// </summary>
	public static int linkType;

	public tk2dUILayout thanhtichItemTemp;

	public tk2dUILayout matchLogItem;

	public tk2dUILayout matchLogItem1;

	public tk2dUILayout matchLogItem2;

	/// <summary>
	/// Cached record list. Null means it has not been fetched yet, so showThanhTich sends a request
	/// instead of redrawing. The sort methods reorder this list in place.
	/// </summary>
	private List<UserGameStat> listUserGameStat;

	public tk2dUIScrollableArea gameStatArea;

	public tk2dUIScrollableArea gameHistoryArea;

	public Transform buttonThanhTic;

	public Transform buttonChiaSe;

	public GameObject buttonChuyenMega;

	public GameObject buttonNapChip;

	public GameObject buttonNapMega;

	public GameObject textInfoPhone;

	private static UserInfo instance;

	public tk2dTextMesh txtUID;

	private bool tangdanGameCount;

	private bool tangdanWinPercent;

	public tk2dUIToggleButtonGroup groupSortBt;

	/// <summary>
	/// Index of the last sorted column (0 game count, 1 win percent, 2 total win; -1 none). A
	/// direction flag flips only when the same column is tapped again.
	/// </summary>
	private int lastTangGiam = -1;

	/// <summary>
	/// Starts true, unlike the other two flags, so the first tap on total win sorts descending
	/// while the first tap on the other columns sorts ascending.
	/// </summary>
	private bool tangdanTotalWin = true;

	public static UserInfo Instance
	{
		get
		{
			return UserInfo.instance;
		}
	}

	/// <summary>
	/// Keeps one live screen: any earlier instance's whole GameObject is destroyed before this one
	/// takes the static slot.
	/// </summary>
	private void Awake()
	{
		if (UserInfo.instance != null)
		{
			UnityEngine.Object.Destroy(UserInfo.instance.gameObject);
		}
		UserInfo.instance = this;
		List<int> iOSLockVersion = ConfigKeyInfo.getIOSLockVersion();
		// The registration phone field is shown only when the lock-version list from ConfigKeyInfo
		// lacks 212. regisMegaId applies the same test before requiring a phone number.
		if (!iOSLockVersion.Contains(212))
		{
			this.rgMegaPhone.gameObject.SetActive(true);
		}
	}

	private void Start()
	{
		List<int> iOSLockVersion = ConfigKeyInfo.getIOSLockVersion();
		if (!iOSLockVersion.Contains(212))
		{
			// With a gem balance at or above the agent-popup threshold, the record and share
			// buttons shift left to make room for the transfer button.
			if (Config.balance.gem >= ConfigKeyInfo.getAgentPopup())
			{
				this.buttonThanhTic.localPosition = new Vector3(-250f, -260f, -10f);
				this.buttonChiaSe.localPosition = new Vector3(0f, -260f, -10f);
				this.buttonChuyenMega.SetActive(true);
			}
			this.buttonNapMega.SetActive(true);
			this.buttonNapChip.SetActive(true);
			// The top-up buttons' parent colliders are enabled and moved into view only in this
			// branch, so under the lock version they stay hidden and untappable.
			this.buttonNapMega.transform.parent.GetComponent<Collider>().enabled = true;
			this.buttonNapChip.transform.parent.GetComponent<Collider>().enabled = true;
			this.buttonNapMega.transform.parent.localPosition = new Vector3(441f, 174f, -10f);
			this.buttonNapChip.transform.parent.localPosition = new Vector3(441f, 98f, -10f);
		}
	}

	/// <summary>
	/// Polled every frame, so the phone hint shows whenever the registration phone field is empty,
	/// including after showGroupRegis clears it.
	/// </summary>
	private void Update()
	{
		if (this.rgMegaPhone.Text.Equals(string.Empty))
		{
			this.textInfoPhone.SetActive(true);
		}
		else
		{
			this.textInfoPhone.SetActive(false);
		}
	}

	private void OnDestroy()
	{
		// Clears the static slot only if it still points here, so destroying an older instance in
		// Awake does not wipe the newer one.
		if (UserInfo.instance == this)
		{
			UserInfo.instance = null;
		}
	}

	private void OnDisable()
	{
	}

	private void OnEnable()
	{
		// LockScene is shown and then hidden at once by getUserStat, which runs synchronously on
		// the cached Config.userStat.
		this.InitUserInfo();
		LockScene.Instance.gameObject.SetActive(true);
		this.getUserStat(Config.userStat);
		UserInfo.linkType = 0;
	}

	/// <summary>
	/// Renders a UserStat and hides the busy overlay. It is public, so it can also take stats other
	/// than the cached Config.userStat.
	/// </summary>
	public void getUserStat(UserStat stat)
	{
		LockScene.Instance.gameObject.SetActive(false);
		this.textPlayTime.text = Config.FormatTimePlay(stat.timePlay);
		this.textGameCount.text = stat.gameCount + string.Empty;
		// A zero game count shows "N/A" and avoids dividing by zero.
		if (stat.gameCount == 0)
		{
			this.textWinPercent.text = "N/A";
		}
		else
		{
			// Float multiply, then truncate: 7 wins of 9 games gives 700/9 = 77.7, shown as "77%".
			this.textWinPercent.text = (int)(100f * stat.winCount / stat.gameCount) + "%";
		}
		this.textBiggestWin.text = Config.FormatGold(stat.biggestWin) + "¶";
		UnityEngine.Debug.Log("exp percent = " + stat.percentExp);
		// percentExp is 0 to 100 and scaled to a 0 to 1 clip width, so 45 reveals 45% of the bar.
		this.expBar.ClipRect = new Rect(0f, 0f, stat.percentExp * 0.01f, 1f);
		this.level.text = "^Cff9102ffLevel: ^Cffffffff" + stat.level;
	}

	/// <summary>
	/// Copies the cached Config.user fields into the labels. The ^C prefixes are tk2d inline color
	/// codes: orange for the caption, white for the value.
	/// </summary>
	private void InitUserInfo()
	{
		this.name.text = Config.user.name;
		this.setBalance();
		// Config.avatar caches the downloaded avatar texture; without it the URL is loaded by a
		// coroutine.
		if (Config.avatar == null)
		{
			base.StartCoroutine(Config.LoadAvatarURL(this.avatar, Config.user.avatarUrl, true));
		}
		else
		{
			this.avatar.material.mainTexture = Config.avatar;
		}
		this.SetRatio(this.avatar);
		if (!Config.user.name.Equals(string.Empty))
		{
			this.name.text = string.Empty + Config.user.name;
		}
		this.textStatus.text = "^Cff9102ff" + LanguageManager.GetText("userinfo02") + " ^Cffffffff" + Config.user.status;
		if (!Config.user.phone.Equals(string.Empty))
		{
			// Only the last three phone characters are masked, through hideNumber.
			this.textSDT.text = "^Cff9102ff" + LanguageManager.GetText("userinfo01") + " ^Cffffffff" + this.hideNumber(Config.user.phone, 3);
		}
		else
		{
			this.textSDT.text = "^Cff9102ff" + LanguageManager.GetText("userinfo01") + " ^CffffffffN/A";
		}
		UnityEngine.Debug.Log("---" + Config.user.taiphuTitle);
		this.info1.text = "^Cff9102ff" + LanguageManager.GetText("userinfo03") + " ^Cffffffff" + Config.user.taiphuTitle;
		this.txtUID.text = "^Cff9102ff" + LanguageManager.GetText("userinfo20") + " ^Cffffffff" + Config.user.id;
		if (Config.isGuest)
		{
			this.btConnectAcc.gameObject.SetActive(true);
			this.btRecord.gameObject.SetActive(true);
		}
		else
		{
			this.btConnectAcc.gameObject.SetActive(false);
			this.btRecord.gameObject.SetActive(true);
		}
		this.setGender();
		Config.SetVipIcon(Config.user, this.btVip);
	}

	/// <summary>
	/// Gender 0 is shown as "boy"; every other value is shown as "girl".
	/// </summary>
	private void setGender()
	{
		this.genderGroup.SelectedIndex = Config.user.gender;
		if (Config.user.gender == 0)
		{
			this.genderIcon.SetSprite("boy");
		}
		else
		{
			this.genderIcon.SetSprite("girl");
		}
	}

	public void setBalance()
	{
		this.chip.text = "©^Cffdb00ff" + Config.FormatGold(Config.balance.gold);
		this.diamond.text = "¶^Cffdb00ff" + Config.FormatGold(Config.balance.gem);
	}

	/// <summary>
	/// Replaces the last hideLength characters with '*', so "0912345678" with 3 becomes
	/// "0912345***". A string shorter than hideLength, such as "12", becomes all stars: "**".
	/// </summary>
	private string hideNumber(string org, int hideLength)
	{
		string text = string.Empty;
		if (org.Length < hideLength)
		{
			for (int i = 0; i < org.Length; i++)
			{
				text += "*";
			}
		}
		else
		{
			text = org.Substring(0, org.Length - hideLength);
			for (int j = 0; j < hideLength; j++)
			{
				text += "*";
			}
		}
		return text;
	}

	private void OnEditAvatarButtonClick()
	{
		this.scrollableArea.gameObject.SetActive(true);
	}

	private void OnClick()
	{
		// The toggle index is zero-based and the resource names start at 1, so index 0 loads
		// "DefaultAvatar/1". The choice is shown locally and only sent to Config.user in
		// changeInfoSuccess.
		this.ava = this.scrollableArea.contentContainer.GetComponent<tk2dUIToggleButtonGroup>().SelectedIndex + 1;
		Texture2D mainTexture = Resources.Load("DefaultAvatar/" + this.ava, typeof(Texture2D)) as Texture2D;
		this.avatar.material.mainTexture = mainTexture;
		this.SetRatio(this.avatar);
		this.scrollableArea.gameObject.SetActive(false);
	}

	private void back()
	{
		base.gameObject.SetActive(false);
	}

	public void gotoVipScreen()
	{
		base.gameObject.SetActive(false);
		LockScene.Instance.LoadLevel("VipScreen");
	}

	/// <summary>
	/// Opens the connect popup on its provider-choice view. Each provider's bonus label shows only
	/// when its configured bonus is positive.
	/// </summary>
	public void showGroupConnectAccount()
	{
		Config.showIAP = true;
		this.popupConnect.gameObject.SetActive(true);
		int fbLoginBonus = ConfigKeyInfo.getFbLoginBonus();
		if (fbLoginBonus > 0)
		{
			this.textBonusFF.gameObject.SetActive(true);
			this.textBonusFF.text = "+" + Config.ConvertAmountToShortText(fbLoginBonus);
		}
		else
		{
			this.textBonusFF.gameObject.SetActive(false);
		}
		int megaLoginBonus = ConfigKeyInfo.getMegaLoginBonus();
		if (megaLoginBonus > 0)
		{
			this.textBonusMG.gameObject.SetActive(true);
			this.textBonusMG.text = "+" + Config.ConvertAmountToShortText(megaLoginBonus);
		}
		else
		{
			this.textBonusMG.gameObject.SetActive(false);
		}
		int gGLoginBonus = ConfigKeyInfo.getGGLoginBonus();
		if (gGLoginBonus > 0)
		{
			this.textBonusGG.gameObject.SetActive(true);
			this.textBonusGG.text = "+" + Config.ConvertAmountToShortText(gGLoginBonus);
		}
		else
		{
			this.textBonusGG.gameObject.SetActive(false);
		}
		this.textConnect.gameObject.SetActive(true);
		this.groupRegis.gameObject.SetActive(false);
		this.groupLogin.gameObject.SetActive(false);
	}

	/// <summary>
	/// Every hide method uses the same pattern: tween the popup up to y 1000 over half a second,
	/// then a named callback on this object deactivates it and puts it back at its resting position
	/// so the next show starts in place.
	/// </summary>
	public void hideGroupConnect()
	{
		iTween.MoveTo(this.popupConnect.gameObject, iTween.Hash(new object[]
		{
			"y",
			1000,
			"time",
			0.5f,
			"easeType",
			iTween.EaseType.easeInQuad,
			"onComplete",
			"resetPopupConnectPosition",
			"oncompletetarget",
			base.gameObject
		}));
	}

	private void resetPopupConnectPosition()
	{
		Config.showIAP = false;
		this.popupConnect.gameObject.SetActive(false);
		this.groupLogin.gameObject.SetActive(false);
		this.groupRegis.gameObject.SetActive(false);
		this.textLinkTit.gameObject.SetActive(false);
		this.textCfLink.gameObject.SetActive(false);
		this.popupConnect.transform.localPosition = new Vector3(0f, 0f, -50f);
	}

	/// <summary>
	/// Shows the confirm-link view for the provider in linkType. Facebook and Google load their
	/// avatar from the saved URL through loadAvatarFB; the id/password case reuses the cached
	/// Config.avatar.
	/// </summary>
	public void showComfirmLink()
	{
		LockScene.Instance.gameObject.SetActive(false);
		this.textConnect.gameObject.SetActive(false);
		this.groupLogin.gameObject.SetActive(false);
		this.textCfLink.gameObject.SetActive(true);
		this.textCfLink.text = string.Format(LanguageManager.GetText("userinfo04"), Config.user.name);
		string arg = string.Empty;
		switch (UserInfo.linkType)
		{
		case 1:
			// The coroutine is started by name, so it runs on this MonoBehaviour and its result
			// also lands in textureDownload.
			base.StartCoroutine("loadAvatarFB", this.avatarCfLink);
			arg = PlayerPrefs.GetString("FACEBOOK_NAME");
			break;
		case 2:
			base.StartCoroutine("loadAvatarFB", this.avatarCfLink);
			arg = SA_Singleton<UM_GameServiceManager>.instance.player.Name;
			break;
		case 3:
			this.avatarCfLink.material.mainTexture = Config.avatar;
			this.SetRatio(this.avatarCfLink);
			arg = this.mgId.Text;
			break;
		}
		this.textNameCfLink.text = string.Format("Lv." + Config.user.level + " {0}", arg);
		this.btCfLink.gameObject.SetActive(true);
		this.textLoadingCfLink.gameObject.SetActive(false);
	}

	/// <summary>
	/// Sends the link request for the confirmed provider. The loading label replaces the confirm
	/// button until a result method handles the reply.
	/// </summary>
	public void comfirmLinkAccount()
	{
		LockScene.Instance.SetTransparent();
		LockScene.Instance.gameObject.SetActive(true);
		this.textLoadingCfLink.gameObject.SetActive(true);
		this.btCfLink.gameObject.SetActive(false);
		switch (UserInfo.linkType)
		{
		case 1:
		{
			global::Facebook.Unity.AccessToken currentAccessToken = global::Facebook.Unity.AccessToken.CurrentAccessToken;
			// The Facebook link sends the SDK user id, app id and access token, along with the
			// name, avatar URL and email saved in PlayerPrefs.
			ClientRequest.choseLinkAccount(Config.user.id, UserInfo.linkType, currentAccessToken.UserId, PlayerPrefs.GetString("FACEBOOK_NAME"), PlayerPrefs.GetString("SAVE_AVATAR_URL"), string.Empty, string.Empty, global::Facebook.Unity.FB.AppId, currentAccessToken.TokenString, PlayerPrefs.GetString("FACEBOOK_EMAIL"));
			break;
		}
		case 2:
			ClientRequest.choseLinkAccount(Config.user.id, UserInfo.linkType, SA_Singleton<UM_GameServiceManager>.instance.player.PlayerId, SA_Singleton<UM_GameServiceManager>.instance.player.Name, PlayerPrefs.GetString("SAVE_AVATAR_URL"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			break;
		case 3:
			ClientRequest.choseLinkAccount(Config.user.id, UserInfo.linkType, string.Empty, string.Empty, Config.user.avatarUrl, this.mgId.Text, this.mgPass.Text, string.Empty, string.Empty, string.Empty);
			break;
		}
	}

	public void showGroupRegis()
	{
		this.groupLogin.gameObject.SetActive(false);
		this.groupRegis.gameObject.SetActive(true);
		this.rgMegaId.Text = string.Empty;
		this.rgMegaPass.Text = string.Empty;
		this.rgMegaPassCf.Text = string.Empty;
		this.rgMegaPhone.Text = string.Empty;
	}

	public void hideGroupRegis()
	{
		this.groupLogin.gameObject.SetActive(true);
		this.groupRegis.gameObject.SetActive(false);
		this.mgId.Text = string.Empty;
		this.mgPass.Text = string.Empty;
	}

	public void showGroupLogin()
	{
		this.textConnect.gameObject.SetActive(false);
		this.groupLogin.gameObject.SetActive(true);
		this.mgId.Text = string.Empty;
		this.mgPass.Text = string.Empty;
	}

	public void hideGroupLogin()
	{
		this.textConnect.gameObject.SetActive(true);
		this.groupLogin.gameObject.SetActive(false);
	}

	/// <summary>
	/// Checks the id (6 to 14 characters), then the password (6 to 12). An empty field shows
	/// loginError1; a wrong length shows loginError2 and turns that label red. Labels are reset to
	/// white first, so a fixed field loses its red.
	/// </summary>
	public void connectMegaId()
	{
		this.mgId.inputLabel.color = new Color(1f, 1f, 1f, 1f);
		if (this.mgId.Text.Length == 0)
		{
			Toat.Instance.ShowToat(LanguageManager.GetText("loginError1"));
		}
		else if (this.mgId.Text.Length < 6 || this.mgId.Text.Length > 14)
		{
			Toat.Instance.ShowToat(LanguageManager.GetText("loginError2"));
			this.mgId.inputLabel.color = new Color(1f, 0f, 0f, 1f);
		}
		else
		{
			this.mgPass.inputLabel.color = new Color(1f, 1f, 1f, 1f);
			if (this.mgPass.Text.Length == 0)
			{
				Toat.Instance.ShowToat(LanguageManager.GetText("loginError1"));
			}
			else if (this.mgPass.Text.Length < 6 || this.mgPass.Text.Length > 12)
			{
				Toat.Instance.ShowToat(LanguageManager.GetText("loginError2"));
				this.mgPass.inputLabel.color = new Color(1f, 0f, 0f, 1f);
			}
			else
			{
				LockScene.Instance.gameObject.SetActive(true);
				// linkType must be set before the request, because the later choseAccountLink,
				// showComfirmLink and connectAccountSuccess branch on it.
				UserInfo.linkType = 3;
				ClientRequest.sendLinkInfo(UserInfo.linkType, string.Empty, string.Empty, string.Empty, this.mgId.Text, this.mgPass.Text, string.Empty, string.Empty, string.Empty);
			}
		}
	}

	/// <summary>
	/// Checks run in order and stop at the first failure: id length 6 to 14, id characters
	/// (Config.checkInput), password length 6 to 12, confirmation match, then phone. Only the first
	/// failing rule gets a toast.
	/// </summary>
	public void regisMegaId()
	{
		this.txtInputName.color = new Color(1f, 1f, 1f, 1f);
		if (this.rgMegaId.Text.Length < 6 || this.rgMegaId.Text.Length > 14)
		{
			if (this.rgMegaId.Text.Equals(string.Empty))
			{
				Toat.Instance.ShowToat(LanguageManager.GetText("regisError1"));
			}
			else
			{
				Toat.Instance.ShowToat(LanguageManager.GetText("regisError4"));
				this.txtInputName.color = new Color(1f, 0f, 0f, 1f);
			}
		}
		else if (!Config.checkInput(this.rgMegaId.Text))
		{
			Toat.Instance.ShowToat(LanguageManager.GetText("regisError6"));
			this.txtInputName.color = new Color(1f, 0f, 0f, 1f);
		}
		else
		{
			this.txtInputPass1.color = new Color(1f, 1f, 1f, 1f);
			this.txtInputPass2.color = new Color(1f, 1f, 1f, 1f);
			if (this.rgMegaPass.Text.Equals(string.Empty))
			{
				Toat.Instance.ShowToat(LanguageManager.GetText("regisError2"));
			}
			else if (this.rgMegaPass.Text.Length < 6 || this.rgMegaPass.Text.Length > 12)
			{
				Toat.Instance.ShowToat(LanguageManager.GetText("regisError5"));
				this.txtInputPass1.color = new Color(1f, 0f, 0f, 1f);
			}
			else if (!this.rgMegaPass.Text.Equals(this.rgMegaPassCf.Text))
			{
				Toat.Instance.ShowToat(LanguageManager.GetText("regisError3"));
				this.txtInputPass2.color = new Color(1f, 0f, 0f, 1f);
			}
			else
			{
				List<int> iOSLockVersion = ConfigKeyInfo.getIOSLockVersion();
				// The phone must be at least 10 characters, except under the lock version:
				// "091234567" (9 characters) fails with regisError7.
				if (this.rgMegaPhone.Text.Length < 10 && !iOSLockVersion.Contains(212))
				{
					Toat.Instance.ShowToat(LanguageManager.GetText("regisError7"));
				}
				else
				{
					LockScene.Instance.showInfoLoading(LanguageManager.GetText("userinfo05"));
					ClientRequest.Register(this.rgMegaId.Text, this.rgMegaPass.Text, this.rgMegaPhone.Text);
				}
			}
		}
	}

	/// <summary>
	/// result 1 means success. On failure the second argument holds the message to show, despite
	/// its name.
	/// </summary>
	public void regisMegaIdSuccess(int result, string uid)
	{
		LockScene.Instance.gameObject.SetActive(false);
		if (result == 1)
		{
			// hideGroupRegis clears mgId and mgPass, so the new credentials must be copied in
			// after it to prefill the login form.
			this.hideGroupRegis();
			this.mgId.Text = this.rgMegaId.Text;
			this.mgPass.Text = this.rgMegaPass.Text;
		}
		else
		{
			Toat.Instance.ShowToat(uid);
		}
	}

	public void connectFB()
	{
		App360Plugin.Instance.InitFB();
	}

	public void connectGG()
	{
		App360Plugin.Instance.LoginGGPS();
	}

	/// <summary>
	/// Completes a link: the guest flags are cleared in PlayerPrefs, the provider becomes
	/// OLD_ACCOUNT_TYPE, and the server's id and avatar URL go into Config.user before the display
	/// name is taken from the provider.
	/// </summary>
	public void connectAccountSuccess(tofu.god.model.User user)
	{
		LockScene.Instance.gameObject.SetActive(false);
		Toat.Instance.ShowToat(LanguageManager.GetText("linkSuccess"));
		UnityEngine.Debug.Log("link success, new name = " + user.name);
		this.hideGroupConnect();
		this.btConnectAcc.gameObject.SetActive(false);
		Config.isGuest = false;
		PlayerPrefs.SetString("IS_GUEST", "false");
		PlayerPrefs.SetInt("GUEST_USER_ID", 0);
		PlayerPrefs.SetInt("OLD_ACCOUNT_TYPE", UserInfo.linkType);
		PlayerPrefs.Save();
		Config.user.id = user.id;
		Config.user.avatarUrl = user.avatarUrl;
		switch (UserInfo.linkType)
		{
		case 1:
			// If loadAvatarFB has already finished, its texture is used now; otherwise
			// WaitForAvatar applies it once the download lands.
			if (this.textureDownload != null)
			{
				Config.avatar = this.textureDownload;
				this.avatar.material.mainTexture = Config.avatar;
				this.SetRatio(this.avatar);
			}
			else
			{
				base.StartCoroutine("WaitForAvatar");
			}
			Config.user.name = PlayerPrefs.GetString("FACEBOOK_NAME");
			break;
		case 2:
			if (this.textureDownload != null)
			{
				Config.avatar = this.textureDownload;
				this.avatar.material.mainTexture = Config.avatar;
				this.SetRatio(this.avatar);
			}
			else
			{
				base.StartCoroutine("WaitForAvatar");
			}
			Config.user.name = SA_Singleton<UM_GameServiceManager>.instance.player.Name;
			break;
		case 3:
			// Only the id/password provider saves its credentials and user id for later logins.
			PlayerPrefs.SetString("MEGAWIN_USER_NAME", this.mgId.Text);
			PlayerPrefs.SetString("MEGAWIN_PASSWORD", this.mgPass.Text);
			PlayerPrefs.SetInt("MEGAWIN_USER_ID", user.id);
			PlayerPrefs.Save();
			Config.user.name = this.mgId.Text;
			break;
		}
		// The other screens that may be open are told about the link so they can refresh; each is
		// skipped when it has no instance.
		if (ListGameScreen.Instance != null)
		{
			ListGameScreen.Instance.connectSuccess();
		}
		if (ManageTableScreen.Instance != null)
		{
			ManageTableScreen.Instance.connectSuccess();
		}
		this.name.text = Config.user.name;
		this.btConnectAcc.gameObject.SetActive(false);
		this.btRecord.gameObject.SetActive(true);
		UnityEngine.Debug.LogError("link account success");
	}

	/// <summary>
	/// Polls once per frame until loadAvatarFB has set textureDownload, then applies it and
	/// notifies the other screens. This can wait indefinitely if that download never starts.
	/// </summary>
	private IEnumerator WaitForAvatar()
	{
		while (this.textureDownload == null)
		{
			yield return null;
		}
		Config.avatar = this.textureDownload;
		this.avatar.material.mainTexture = Config.avatar;
		this.SetRatio(this.avatar);
		if (ListGameScreen.Instance != null)
		{
			ListGameScreen.Instance.connectSuccess();
		}
		if (ManageTableScreen.Instance != null)
		{
			ManageTableScreen.Instance.connectSuccess();
		}
		yield break;
	}

	/// <summary>
	/// Downloads the avatar URL saved in PlayerPrefs. A fresh Material copy is assigned before the
	/// texture is set, so other renderers sharing the original material keep their texture.
	/// </summary>
	private IEnumerator loadAvatarFB(Renderer ava)
	{
		WWW www = new WWW(PlayerPrefs.GetString("SAVE_AVATAR_URL"));
		yield return www;
		this.textureDownload = www.textureNonReadable;
		ava.material = new Material(ava.material);
		ava.material.mainTexture = this.textureDownload;
		this.SetRatio(ava);
		yield break;
	}

	/// <summary>
	/// vipDay is seconds added to a base seven hours after the Unix epoch in UTC, then compared
	/// with local now. An active VIP toasts the expiry hour, minute, day, month and year; otherwise
	/// a dialog offers to buy, with muaVip as its button callback.
	/// </summary>
	public void showVipInfo()
	{
		long vipDay = Config.user.vipDay;
		DateTime dateTime = new DateTime(1970, 1, 1, 7, 0, 0, DateTimeKind.Utc);
		DateTime dateTime2 = dateTime.AddSeconds((double)vipDay);
		TimeSpan timeSpan = dateTime2 - DateTime.Now;
		if (vipDay > 0L && timeSpan.TotalMinutes > 0.0)
		{
			this.btVip.gameObject.SetActive(true);
			Toat2.Instance.ShowToat(string.Format(LanguageManager.GetText("userinfo06"), new object[]
			{
				dateTime2.Hour,
				dateTime2.Minute,
				dateTime2.Day,
				dateTime2.Month,
				dateTime2.Year
			}));
		}
		else
		{
			ThongBao.Instance.ShowInfo(LanguageManager.GetText("userinfo07"), LanguageManager.GetText("button17"), LanguageManager.GetText("button11"), base.gameObject, "muaVip");
		}
	}

	/// <summary>
	/// Every shop-opening method uses the same pattern: create TheNewShop from Resources only when
	/// none exists, parent it to the current screen, then select a tab (0 gems, 1 chips, 2 here, 3
	/// in chuyenMega) and call ChangeTab.
	/// </summary>
	private void muaVip()
	{
		ThongBao.Instance.gameObject.SetActive(false);
		List<int> iOSLockVersion = ConfigKeyInfo.getIOSLockVersion();
		if (iOSLockVersion.Contains(212))
		{
			return;
		}
		if (TheNewShop.Instance == null)
		{
			TheNewShop theNewShop = UnityEngine.Object.Instantiate(Resources.Load("theNewShop", typeof(TheNewShop)), new Vector3(0f, 0f, 150f), Quaternion.identity) as TheNewShop;
			theNewShop.transform.parent = LockScene.currentScreenObject.transform;
		}
		TheNewShop.Instance.listTab.SelectedIndex = 2;
		TheNewShop.Instance.ChangeTab();
	}

	private void chuyenMega()
	{
		ThongBao.Instance.gameObject.SetActive(false);
		if (TheNewShop.Instance == null)
		{
			TheNewShop theNewShop = UnityEngine.Object.Instantiate(Resources.Load("theNewShop", typeof(TheNewShop)), new Vector3(0f, 0f, 150f), Quaternion.identity) as TheNewShop;
			theNewShop.transform.parent = LockScene.currentScreenObject.transform;
		}
		TheNewShop.Instance.listTab.SelectedIndex = 3;
		TheNewShop.Instance.ChangeTab();
	}

	public void hideVipInfo()
	{
		iTween.MoveTo(this.vipInfo.gameObject, iTween.Hash(new object[]
		{
			"y",
			1000,
			"time",
			0.5f,
			"easeType",
			iTween.EaseType.easeInQuad,
			"onComplete",
			"resetPopupVipPosition",
			"oncompletetarget",
			base.gameObject
		}));
	}

	private void resetPopupVipPosition()
	{
		this.vipInfo.gameObject.SetActive(false);
		this.vipInfo.transform.localPosition = new Vector3(0f, 0f, -50f);
	}

	public void showChangeInfo()
	{
		this.popupChangeInfo.gameObject.SetActive(true);
		this.groupChangeInfo.gameObject.SetActive(true);
		this.groupChangePass.gameObject.SetActive(false);
		UnityEngine.Debug.LogError(Config.user.phone + " ___ " + Config.user.status + " ___ " + Config.user.gender);
		this.inputSDT.Text = Config.user.phone;
		this.inputStatus.Text = Config.user.status;
		this.genderGroup.SelectedIndex = Config.user.gender;
		// The change-password button appears only for a non-guest whose saved account type is 3;
		// then the two buttons sit 130 units either side of center, otherwise the single info
		// button is centered.
		if (!Config.isGuest && PlayerPrefs.GetInt("OLD_ACCOUNT_TYPE") == 3)
		{
			this.btChangeInfo.gameObject.SetActive(true);
			this.btChangePass.gameObject.SetActive(true);
			this.btChangeInfo.transform.localPosition = new Vector3(130f, -180f, -1f);
			this.btChangePass.transform.localPosition = new Vector3(-130f, -180f, -1f);
		}
		else
		{
			this.btChangeInfo.gameObject.SetActive(true);
			this.btChangePass.gameObject.SetActive(false);
			this.btChangeInfo.transform.localPosition = new Vector3(0f, -180f, -1f);
		}
	}

	public void hideChangeInfo()
	{
		iTween.MoveTo(this.popupChangeInfo.gameObject, iTween.Hash(new object[]
		{
			"y",
			1000,
			"time",
			0.5f,
			"easeType",
			iTween.EaseType.easeInQuad,
			"onComplete",
			"resetPopupChangeInfoPosition",
			"oncompletetarget",
			base.gameObject
		}));
	}

	private void resetPopupChangeInfoPosition()
	{
		this.popupChangeInfo.gameObject.SetActive(false);
		this.popupChangeInfo.transform.localPosition = new Vector3(0f, 0f, -50f);
		// After one frame the inputs are refilled from Config.user, which throws away edits that
		// were never confirmed.
		base.StartCoroutine("setInfoToChange");
	}

	private IEnumerator setInfoToChange()
	{
		yield return null;
		this.inputSDT.Text = Config.user.phone;
		this.inputStatus.Text = Config.user.status;
		this.genderGroup.SelectedIndex = Config.user.gender;
		yield break;
	}

	/// <summary>
	/// Config.user is left alone here; changeInfoSuccess commits the fields only after the server
	/// accepts them.
	/// </summary>
	public void confirmChangeInfo()
	{
		LockScene.Instance.gameObject.SetActive(true);
		ClientRequest.UpdateUserInfo(this.inputStatus.Text, this.genderGroup.SelectedIndex, this.inputSDT.Text);
	}

	public void changeInfoSuccess()
	{
		LockScene.Instance.gameObject.SetActive(false);
		Config.user.status = this.inputStatus.Text;
		Config.user.gender = this.genderGroup.SelectedIndex;
		Config.user.phone = this.inputSDT.Text;
		if (this.ava > 0)
		{
			Config.user.avatarId = this.ava;
		}
		if (!Config.user.phone.Equals(string.Empty))
		{
			this.inputSDT.Text = Config.user.phone;
			this.textSDT.text = "^Cff9102ff" + LanguageManager.GetText("userinfo01") + " ^Cffffffff" + this.hideNumber(Config.user.phone, 3);
		}
		else
		{
			this.textSDT.text = "^Cff9102ff" + LanguageManager.GetText("userinfo01") + " ^CffffffffN/A";
		}
		this.textStatus.text = "^Cff9102ff" + LanguageManager.GetText("userinfo02") + " ^Cffffffff" + Config.user.status;
		this.hideChangeInfo();
		this.setGender();
	}

	public void showChangePass()
	{
		this.groupChangeInfo.gameObject.SetActive(false);
		this.groupChangePass.gameObject.SetActive(true);
		this.oldPass.Text = string.Empty;
		this.newPass.Text = string.Empty;
		this.newPassCf.Text = string.Empty;
	}

	public void hideChangePass()
	{
		this.groupChangeInfo.gameObject.SetActive(true);
		this.groupChangePass.gameObject.SetActive(false);
	}

	/// <summary>
	/// The old password must be 6 to 12 characters. The new password must be non-empty, 6 to 12
	/// characters and equal to its confirmation. As at registration, only the first failing check
	/// is reported.
	/// </summary>
	public void comfirmChangePass()
	{
		this.oldPass.inputLabel.color = new Color(1f, 1f, 1f, 1f);
		if (this.oldPass.Text.Length < 6 || this.oldPass.Text.Length > 12)
		{
			if (this.oldPass.Text.Equals(string.Empty))
			{
				Toat.Instance.ShowToat(LanguageManager.GetText("changePassError1"));
			}
			else
			{
				Toat.Instance.ShowToat(LanguageManager.GetText("changePassError2"));
				this.oldPass.inputLabel.color = new Color(1f, 0f, 0f, 1f);
			}
		}
		else
		{
			this.newPass.inputLabel.color = new Color(1f, 1f, 1f, 1f);
			this.newPassCf.inputLabel.color = new Color(1f, 1f, 1f, 1f);
			if (this.newPass.Text.Equals(string.Empty))
			{
				Toat.Instance.ShowToat(LanguageManager.GetText("changePassError1"));
			}
			else if (this.newPass.Text.Length < 6 || this.newPass.Text.Length > 12)
			{
				Toat.Instance.ShowToat(LanguageManager.GetText("changePassError2"));
				this.newPass.inputLabel.color = new Color(1f, 0f, 0f, 1f);
			}
			else if (!this.newPass.Text.Equals(this.newPassCf.Text))
			{
				Toat.Instance.ShowToat(LanguageManager.GetText("regisError3"));
				this.newPassCf.inputLabel.color = new Color(1f, 0f, 0f, 1f);
			}
			else
			{
				LockScene.Instance.showInfoLoading(LanguageManager.GetText("userinfo08"));
				ClientRequest.changePassword(this.oldPass.Text, this.newPass.Text);
			}
		}
	}

	public void changePassSuccess(int result)
	{
		LockScene.Instance.gameObject.SetActive(false);
		if (result == 1)
		{
			Toat.Instance.ShowToat(LanguageManager.GetText("userinfo21"));
			this.hideChangePass();
			// The saved password is replaced so the stored credentials keep matching the account.
			PlayerPrefs.SetString("MEGAWIN_PASSWORD", this.newPass.Text);
			PlayerPrefs.Save();
		}
		else
		{
			Toat.Instance.ShowToat(LanguageManager.GetText("userinfo22"));
		}
	}

	/// <summary>
	/// Shows a link conflict: the current account (avatar1, textUName1) beside the provider's
	/// account (avatar2, textUName2). Option 0 is preselected, so sendAccountLink has a choice even
	/// if none is tapped.
	/// </summary>
	public void choseAccountLink(tofu.god.model.User user)
	{
		this.userLink = user;
		LockScene.Instance.gameObject.SetActive(false);
		this.textConnect.gameObject.SetActive(false);
		this.groupLogin.gameObject.SetActive(false);
		this.textLinkTit.gameObject.SetActive(true);
		string arg = string.Empty;
		switch (UserInfo.linkType)
		{
		case 1:
			arg = "Facebook";
			break;
		case 2:
			arg = "Google";
			break;
		case 3:
			arg = "MegaWin";
			break;
		}
		this.textLinkTit.text = string.Format(LanguageManager.GetText("userinfo23"), arg);
		this.avatar1.material.mainTexture = this.avatar.material.mainTexture;
		this.SetRatio(this.avatar1);
		this.textUName1.text = string.Concat(new object[]
		{
			"Lv.",
			Config.user.level,
			" ",
			Config.user.name
		});
		switch (UserInfo.linkType)
		{
		case 1:
			base.StartCoroutine("loadAvatarFB", this.avatar2);
			break;
		case 2:
			base.StartCoroutine("loadAvatarFB", this.avatar2);
			break;
		case 3:
			base.StartCoroutine(Config.LoadAvatarURL(this.avatar2, user.avatarUrl, false));
			break;
		}
		this.textUName2.text = string.Concat(new object[]
		{
			"Lv.",
			user.level,
			" ",
			user.name
		});
		this.linkBtGroup.SelectedIndex = 0;
	}

	/// <summary>
	/// Selection -1 clears the hint, 0 names the other account through userinfo24, and 1 shows
	/// userinfo09.
	/// </summary>
	public void selectLinkAccount()
	{
		switch (this.linkBtGroup.SelectedIndex)
		{
		case -1:
			this.textLinkInfo.text = string.Empty;
			break;
		case 0:
			this.textLinkInfo.text = string.Format(LanguageManager.GetText("userinfo24"), this.userLink.name);
			break;
		case 1:
			this.textLinkInfo.text = LanguageManager.GetText("userinfo09");
			break;
		}
	}

	public void backSelectLinkType()
	{
		this.textConnect.gameObject.SetActive(true);
		this.textLinkTit.gameObject.SetActive(false);
		this.textCfLink.gameObject.SetActive(false);
	}

	/// <summary>
	/// Option 0 sends the link request and swaps avatar2's shader while it is pending;
	/// LinkUserError swaps it back. Option 1 signs out of the provider, marks the session as guest,
	/// drops the cached avatar and reloads the login scene.
	/// </summary>
	public void sendAccountLink()
	{
		if (this.linkBtGroup.SelectedIndex == -1)
		{
			Toat.Instance.ShowToat(LanguageManager.GetText("userinfo10"));
		}
		else
		{
			switch (this.linkBtGroup.SelectedIndex)
			{
			case 0:
				LockScene.Instance.gameObject.SetActive(true);
				LockScene.Instance.SetTransparent();
				switch (UserInfo.linkType)
				{
				case 1:
				{
					global::Facebook.Unity.AccessToken currentAccessToken = global::Facebook.Unity.AccessToken.CurrentAccessToken;
					ClientRequest.choseLinkAccount(Config.user.id, UserInfo.linkType, currentAccessToken.UserId, PlayerPrefs.GetString("FACEBOOK_NAME"), PlayerPrefs.GetString("SAVE_AVATAR_URL"), string.Empty, string.Empty, global::Facebook.Unity.FB.AppId, currentAccessToken.TokenString, PlayerPrefs.GetString("FACEBOOK_EMAIL"));
					break;
				}
				case 2:
					ClientRequest.choseLinkAccount(Config.user.id, UserInfo.linkType, SA_Singleton<UM_GameServiceManager>.instance.player.PlayerId, SA_Singleton<UM_GameServiceManager>.instance.player.Name, PlayerPrefs.GetString("SAVE_AVATAR_URL"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
					break;
				case 3:
					ClientRequest.choseLinkAccount(Config.user.id, UserInfo.linkType, string.Empty, string.Empty, string.Empty, this.mgId.Text, this.mgPass.Text, string.Empty, string.Empty, string.Empty);
					break;
				}
				this.btLink.gameObject.SetActive(false);
				this.textLoadingLink.gameObject.SetActive(true);
				this.avatar2.material.shader = Shader.Find("tk2d/LitBlendVertexColor");
				break;
			case 1:
				switch (UserInfo.linkType)
				{
				case 1:
					global::Facebook.Unity.FB.LogOut();
					break;
				case 2:
					SA_Singleton<UM_GameServiceManager>.instance.Disconnect();
					break;
				}
				UnityEngine.Debug.LogError("dang nhap lai");
				// The current avatar URL is saved over the provider's before leaving.
				PlayerPrefs.SetString("SAVE_AVATAR_URL", Config.user.avatarUrl);
				PlayerPrefs.Save();
				Config.isGuest = true;
				Config.avatar = null;
				LockScene.Instance.LoadLevel("MMainLoginScreen");
				break;
			}
		}
	}

	public void goToShopGem()
	{
		if (TheNewShop.Instance == null)
		{
			TheNewShop theNewShop = UnityEngine.Object.Instantiate(Resources.Load("theNewShop", typeof(TheNewShop)), new Vector3(0f, 0f, 150f), Quaternion.identity) as TheNewShop;
			theNewShop.transform.parent = LockScene.currentScreenObject.transform;
		}
		TheNewShop.Instance.listTab.SelectedIndex = 0;
		TheNewShop.Instance.ChangeTab();
	}

	public void goToShopChip()
	{
		if (TheNewShop.Instance == null)
		{
			TheNewShop theNewShop = UnityEngine.Object.Instantiate(Resources.Load("theNewShop", typeof(TheNewShop)), new Vector3(0f, 0f, 150f), Quaternion.identity) as TheNewShop;
			theNewShop.transform.parent = LockScene.currentScreenObject.transform;
		}
		TheNewShop.Instance.listTab.SelectedIndex = 1;
		TheNewShop.Instance.ChangeTab();
	}

	/// <summary>
	/// Undoes the pending state from sendAccountLink: it restores the link button, hides the
	/// loading label, resets avatar2's shader and shows the server message.
	/// </summary>
	public void LinkUserError(string msg)
	{
		LockScene.Instance.gameObject.SetActive(false);
		Toat.Instance.ShowToat(msg);
		this.btLink.gameObject.SetActive(true);
		this.textLoadingLink.gameObject.SetActive(false);
		this.avatar2.material.shader = Shader.Find("Unlit/Transparent");
	}

	public void showThanhTich()
	{
		// Old rows are destroyed before the popup opens; Destroy takes effect at the end of the
		// frame.
		foreach (Transform transform in this.gameStatArea.contentContainer.transform)
		{
			if (transform != null)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}
		this.popupRecord.gameObject.SetActive(true);
		if (this.listUserGameStat == null)
		{
			LockScene.Instance.gameObject.SetActive(true);
			ClientRequest.requestUserGameStat();
		}
		else
		{
			this.getListUserGameStat(this.listUserGameStat);
		}
	}

	public void hideThanhTich()
	{
		iTween.MoveTo(this.popupRecord.gameObject, iTween.Hash(new object[]
		{
			"y",
			1000,
			"time",
			0.5f,
			"easeType",
			iTween.EaseType.easeInQuad,
			"onComplete",
			"resetPopupRecordPosition",
			"oncompletetarget",
			base.gameObject
		}));
	}

	private void resetPopupRecordPosition()
	{
		this.popupRecord.gameObject.SetActive(false);
		this.popupRecord.transform.localPosition = new Vector3(0f, 0f, -50f);
	}

	/// <summary>
	/// Rebuilds the record rows from scratch. Layout entries are removed as well as GameObjects, so
	/// ItemCount restarts at 0 and each AddLayoutAtIndex at ItemCount appends in list order.
	/// </summary>
	public void getListUserGameStat(List<UserGameStat> _listUserGameStat)
	{
		LockScene.Instance.gameObject.SetActive(false);
		this.listUserGameStat = _listUserGameStat;
		foreach (Transform transform in this.gameStatArea.contentContainer.transform)
		{
			if (transform != null)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}
		this.gameStatArea.ContentLayoutContainer.layoutItems.RemoveRange(0, this.gameStatArea.ContentLayoutContainer.ItemCount);
		UnityEngine.Debug.Log("listUserGameStat::::::" + this.listUserGameStat.Count);
		for (int i = 0; i < this.listUserGameStat.Count; i++)
		{
			tk2dUILayout item = UnityEngine.Object.Instantiate<tk2dUILayout>(this.thanhtichItemTemp);
			item.gameObject.SetActive(true);
			this.gameStatArea.ContentLayoutContainer.AddLayoutAtIndex(item, tk2dUILayoutItem.FixedSizeLayoutItem(), this.gameStatArea.ContentLayoutContainer.ItemCount);
			Vector3 localPosition = item.transform.localPosition;
			// z is reset to 0 so each instantiated row sits in the container's plane.
			localPosition.z = 0f;
			item.transform.localPosition = localPosition;
			ThanhTichItem component = item.gameObject.GetComponent<ThanhTichItem>();
			component.setThanhTich(this.listUserGameStat[i], i);
		}
	}

	/// <summary>
	/// A true flag sorts descending: the comparer returns 1 when the first item is smaller, so
	/// counts 3, 9, 5 become 9, 5, 3. The arrow button's y scale of -1 marks ascending. List.Sort
	/// is not stable, so equal values may swap.
	/// </summary>
	public void sortGameCount()
	{
		if (this.lastTangGiam == 0)
		{
			this.tangdanGameCount = !this.tangdanGameCount;
		}
		if (this.tangdanGameCount)
		{
			this.groupSortBt.ToggleBtns[0].transform.localScale = new Vector3(1f, 1f, 1f);
			this.listUserGameStat.Sort(delegate(UserGameStat ugs1, UserGameStat ugs2)
			{
				if (ugs1.gameCount < ugs2.gameCount)
				{
					return 1;
				}
				if (ugs1.gameCount > ugs2.gameCount)
				{
					return -1;
				}
				return 0;
			});
		}
		else
		{
			this.groupSortBt.ToggleBtns[0].transform.localScale = new Vector3(1f, -1f, 1f);
			this.listUserGameStat.Sort(delegate(UserGameStat ugs1, UserGameStat ugs2)
			{
				if (ugs2.gameCount < ugs1.gameCount)
				{
					return 1;
				}
				if (ugs2.gameCount > ugs1.gameCount)
				{
					return -1;
				}
				return 0;
			});
		}
		this.lastTangGiam = 0;
		this.getListUserGameStat(this.listUserGameStat);
	}

	/// <summary>
	/// Same scheme as sortGameCount, on winPercent and toggle button 1.
	/// </summary>
	public void sortWinPercent()
	{
		if (this.lastTangGiam == 1)
		{
			this.tangdanWinPercent = !this.tangdanWinPercent;
		}
		if (this.tangdanWinPercent)
		{
			this.groupSortBt.ToggleBtns[1].transform.localScale = new Vector3(1f, 1f, 1f);
			this.listUserGameStat.Sort(delegate(UserGameStat ugs1, UserGameStat ugs2)
			{
				if (ugs1.winPercent < ugs2.winPercent)
				{
					return 1;
				}
				if (ugs1.winPercent > ugs2.winPercent)
				{
					return -1;
				}
				return 0;
			});
		}
		else
		{
			this.groupSortBt.ToggleBtns[1].transform.localScale = new Vector3(1f, -1f, 1f);
			this.listUserGameStat.Sort(delegate(UserGameStat ugs1, UserGameStat ugs2)
			{
				if (ugs2.winPercent < ugs1.winPercent)
				{
					return 1;
				}
				if (ugs2.winPercent > ugs1.winPercent)
				{
					return -1;
				}
				return 0;
			});
		}
		this.lastTangGiam = 1;
		this.getListUserGameStat(this.listUserGameStat);
	}

	/// <summary>
	/// Same scheme on totalWin and toggle button 2. Because its flag starts true, the first tap on
	/// this column sorts descending.
	/// </summary>
	public void sortTotalWin()
	{
		if (this.lastTangGiam == 2)
		{
			this.tangdanTotalWin = !this.tangdanTotalWin;
		}
		if (this.tangdanTotalWin)
		{
			this.groupSortBt.ToggleBtns[2].transform.localScale = new Vector3(1f, 1f, 1f);
			this.listUserGameStat.Sort(delegate(UserGameStat ugs1, UserGameStat ugs2)
			{
				if (ugs1.totalWin < ugs2.totalWin)
				{
					return 1;
				}
				if (ugs1.totalWin > ugs2.totalWin)
				{
					return -1;
				}
				return 0;
			});
		}
		else
		{
			this.groupSortBt.ToggleBtns[2].transform.localScale = new Vector3(1f, -1f, 1f);
			this.listUserGameStat.Sort(delegate(UserGameStat ugs1, UserGameStat ugs2)
			{
				if (ugs2.totalWin < ugs1.totalWin)
				{
					return 1;
				}
				if (ugs2.totalWin > ugs1.totalWin)
				{
					return -1;
				}
				return 0;
			});
		}
		this.lastTangGiam = 2;
		this.getListUserGameStat(this.listUserGameStat);
	}

	/// <summary>
	/// Hands the logs to the currently selected record item, then draws them in the history popup.
	/// </summary>
	public void getGameHistory(string gameDomain, List<MatchLog> listGameMatchLog)
	{
		ThanhTichItem.currentSelect.getListMatchLog(listGameMatchLog);
		this.setGameHistory(gameDomain, listGameMatchLog);
	}

	public void setGameHistory(string game, List<MatchLog> listGameMatchLog)
	{
		foreach (Transform transform in this.gameHistoryArea.contentContainer.transform)
		{
			if (transform != null)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}
		this.popupHistory.gameObject.SetActive(true);
		UnityEngine.Debug.LogError(listGameMatchLog.Count);
		// Sets the popup title from the game key. A key not in this chain leaves the previous
		// title in place.
		if (game.Equals("tlmn"))
		{
			this.textHistoryTitle.text = LanguageManager.GetText("userinfo11");
		}
		else if (game.Equals("tldl"))
		{
			this.textHistoryTitle.text = LanguageManager.GetText("userinfo12");
		}
		else if (game.Equals("tlmb"))
		{
			this.textHistoryTitle.text = LanguageManager.GetText("userinfo13");
		}
		else if (game.Equals("xam"))
		{
			this.textHistoryTitle.text = LanguageManager.GetText("userinfo14");
		}
		else if (game.Equals("binh"))
		{
			this.textHistoryTitle.text = LanguageManager.GetText("userinfo15");
		}
		else if (game.Equals("phom"))
		{
			this.textHistoryTitle.text = LanguageManager.GetText("userinfo16");
		}
		else if (game.Equals("xocdia"))
		{
			this.textHistoryTitle.text = LanguageManager.GetText("userinfo17");
		}
		else if (game.Equals("baucua"))
		{
			this.textHistoryTitle.text = LanguageManager.GetText("userinfo18");
		}
		else if (game.Equals("bacay"))
		{
			this.textHistoryTitle.text = LanguageManager.GetText("userinfo29");
		}
		else if (game.Equals("taixiu"))
		{
			this.textHistoryTitle.text = LanguageManager.GetText("userinfo19");
		}
		else if (game.Equals("lieng"))
		{
			this.textHistoryTitle.text = LanguageManager.GetText("userinfo28");
		}
		this.gameHistoryArea.ContentLayoutContainer.layoutItems.RemoveRange(0, this.gameHistoryArea.ContentLayoutContainer.ItemCount);
		for (int i = 0; i < listGameMatchLog.Count; i++)
		{
			tk2dUILayout item;
			// Row templates grow with log length: up to 100 characters uses matchLogItem, 101 to
			// 150 uses matchLogItem1, and longer uses matchLogItem2. A 120-character log gets
			// matchLogItem1.
			if (listGameMatchLog[i].gameLog.Length <= 100)
			{
				item = UnityEngine.Object.Instantiate<tk2dUILayout>(this.matchLogItem);
			}
			else if (listGameMatchLog[i].gameLog.Length > 100 && listGameMatchLog[i].gameLog.Length <= 150)
			{
				item = UnityEngine.Object.Instantiate<tk2dUILayout>(this.matchLogItem1);
			}
			else
			{
				item = UnityEngine.Object.Instantiate<tk2dUILayout>(this.matchLogItem2);
			}
			item.gameObject.SetActive(true);
			this.gameHistoryArea.ContentLayoutContainer.AddLayoutAtIndex(item, tk2dUILayoutItem.FixedSizeLayoutItem(), this.gameHistoryArea.ContentLayoutContainer.ItemCount);
			Vector3 localPosition = item.transform.localPosition;
			localPosition.z = 0f;
			item.transform.localPosition = localPosition;
			MatchLogItem component = item.gameObject.GetComponent<MatchLogItem>();
			component.setMatchLog(listGameMatchLog[i], i);
		}
	}

	public void hideHistory()
	{
		iTween.MoveTo(this.popupHistory.gameObject, iTween.Hash(new object[]
		{
			"y",
			1000,
			"time",
			0.5f,
			"easeType",
			iTween.EaseType.easeInQuad,
			"onComplete",
			"resetPopupHistoryPosition",
			"oncompletetarget",
			base.gameObject
		}));
	}

	private void resetPopupHistoryPosition()
	{
		this.popupHistory.gameObject.SetActive(false);
		// This popup rests at z -80, unlike the -50 of the others.
		this.popupHistory.transform.localPosition = new Vector3(0f, 0f, -80f);
	}

	public void UpdateUserInfoVipTaiphu()
	{
		Config.SetVipIcon(Config.user, this.btVip);
		this.info1.text = string.Empty + Config.user.taiphuTitle;
	}

	/// <summary>
	/// Center-crops the texture to a square through UV scale and offset. For 200 by 100, maxSide is
	/// 200, scale is (0.5, 1) and offset is (0.25, 0), so the middle 100 columns fill the quad.
	/// </summary>
	private void SetRatio(Renderer _avatar)
	{
		Texture mainTexture = _avatar.material.mainTexture;
		float maxSide;
		if (mainTexture.width > mainTexture.height)
		{
			maxSide = (float)mainTexture.width;
		}
		else
		{
			maxSide = (float)mainTexture.height;
		}
		_avatar.material.mainTextureScale = new Vector2((float)mainTexture.height / maxSide, (float)mainTexture.width / maxSide);
		_avatar.material.mainTextureOffset = new Vector2((maxSide - (float)mainTexture.height) / (2f * maxSide), (maxSide - (float)mainTexture.width) / (2f * maxSide));
	}

	public void TouchShare()
	{
		LockScene.Instance.gameObject.SetActive(true);
		base.StartCoroutine(this.ScreenShotFB());
	}

	public IEnumerator ScreenShotFB()
	{
		// Waiting for the end of the frame lets ReadPixels copy the finished frame, not a
		// half-drawn one.
		yield return new WaitForEndOfFrame();
		Texture2D snap = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		snap.ReadPixels(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), 0, 0);
		snap.Apply();
		yield return new WaitForSeconds(1f);
		if (PopupShareFB.Instance == null)
		{
			PopupShareFB popupShareFB = null;
			// The share popup's depth depends on the current screen: 200 on the game list, 170 on
			// the table screen.
			if (LockScene.currentScreen.Equals("ListGameScreen"))
			{
				popupShareFB = (UnityEngine.Object.Instantiate(Resources.Load("PopupShareFB", typeof(PopupShareFB)), new Vector3(0f, 0f, 200f), Quaternion.identity) as PopupShareFB);
			}
			else if (LockScene.currentScreen.Equals("ManageTableScreen"))
			{
				popupShareFB = (UnityEngine.Object.Instantiate(Resources.Load("PopupShareFB", typeof(PopupShareFB)), new Vector3(0f, 0f, 170f), Quaternion.identity) as PopupShareFB);
			}
			popupShareFB.SetScreenShot(snap);
			popupShareFB.transform.parent = base.transform.parent;
		}
		LockScene.Instance.gameObject.SetActive(false);
		yield break;
	}

	public void ChangeAvatar()
	{
		App360Plugin.Instance.lockApplicationPause = true;
		PluginAPI.Instance.GetImageFromGallery();
	}

	/// <summary>
	/// Scales the short side to 200 with box averaging, then center-crops to 200 by 200 and uploads
	/// it as PNG. For 800 by 400, the scale is 0.5, giving 400 by 200, and the crop starts at x
	/// 100, y 0.
	/// </summary>
	public void AndroidImageAvatar(Texture2D texture2D)
	{
		if (texture2D.width >= texture2D.height)
		{
			texture2D = UserInfo.ResizeTexture(texture2D, UserInfo.ImageFilterMode.Average, 200f / (float)texture2D.height);
		}
		else
		{
			texture2D = UserInfo.ResizeTexture(texture2D, UserInfo.ImageFilterMode.Average, 200f / (float)texture2D.width);
		}
		texture2D = this.CropTexture(texture2D, 200, 200);
		ClientRequest.UploadAvatar(texture2D.EncodeToPNG());
	}

	/// <summary>
	/// Copies a width by height block centered in the source. The source must be at least that
	/// large on both axes.
	/// </summary>
	private Texture2D CropTexture(Texture2D texture, int width, int height)
	{
		int sourceWidth = texture.width;
		int sourceHeight = texture.height;
		int x = (sourceWidth - width) / 2;
		int y = (sourceHeight - height) / 2;
		Texture2D texture2D = new Texture2D(width, height, TextureFormat.RGB24, false);
		Color[] pixels = texture.GetPixels(x, y, width, height);
		texture2D.SetPixels(pixels);
		texture2D.Apply();
		return texture2D;
	}

	/// <summary>
	/// Builds each output pixel from its proportional source position; the source array from
	/// GetPixels is row-major with index y times width plus x. Average mode sums a box one pixel
	/// step wide around that point, clamped to the image. At scale 0.5 the step is 2, so output
	/// column 10 maps to source x 20 and averages columns 19 and 20.
	/// </summary>
	public static Texture2D ResizeTexture(Texture2D pSource, UserInfo.ImageFilterMode pFilterMode, float pScale)
	{
		Color[] sourcePixels = pSource.GetPixels(0);
		Vector2 sourceSize = new Vector2((float)pSource.width, (float)pSource.height);
		float newWidth = Mathf.RoundToInt((float)pSource.width * pScale);
		float newHeight = Mathf.RoundToInt((float)pSource.height * pScale);
		Texture2D result = new Texture2D((int)newWidth, (int)newHeight, TextureFormat.RGBA32, false);
		int pixelCount = (int)newWidth * (int)newHeight;
		Color[] newPixels = new Color[pixelCount];
		Vector2 pixelStep = new Vector2(sourceSize.x / newWidth, sourceSize.y / newHeight);
		Vector2 sourcePoint = default(Vector2);
		for (int i = 0; i < pixelCount; i++)
		{
			// Output index to column and row: with newWidth 200, index 405 is column 5 of row 2.
			float column = (float)(i % (int)newWidth);
			float row = Mathf.Floor((float)(i / (int)newWidth));
			sourcePoint.x = column / newWidth * sourceSize.x;
			sourcePoint.y = row / newHeight * sourceSize.y;
			if (pFilterMode == UserInfo.ImageFilterMode.Nearest)
			{
				sourcePoint.x = Mathf.Round(sourcePoint.x);
				sourcePoint.y = Mathf.Round(sourcePoint.y);
				int nearestIndex = (int)(sourcePoint.y * sourceSize.x + sourcePoint.x);
				newPixels[i] = sourcePixels[nearestIndex];
			}
			else if (pFilterMode == UserInfo.ImageFilterMode.Biliner)
			{
				float tx = sourcePoint.x - Mathf.Floor(sourcePoint.x);
				float ty = sourcePoint.y - Mathf.Floor(sourcePoint.y);
				// Biliner mode blends the four neighbours around the fractional point: tx across
				// each row pair, then ty between the rows.
				int topLeft = (int)(Mathf.Floor(sourcePoint.y) * sourceSize.x + Mathf.Floor(sourcePoint.x));
				int topRight = (int)(Mathf.Floor(sourcePoint.y) * sourceSize.x + Mathf.Ceil(sourcePoint.x));
				int bottomLeft = (int)(Mathf.Ceil(sourcePoint.y) * sourceSize.x + Mathf.Floor(sourcePoint.x));
				int bottomRight = (int)(Mathf.Ceil(sourcePoint.y) * sourceSize.x + Mathf.Ceil(sourcePoint.x));
				newPixels[i] = Color.Lerp(Color.Lerp(sourcePixels[topLeft], sourcePixels[topRight], tx), Color.Lerp(sourcePixels[bottomLeft], sourcePixels[bottomRight], tx), ty);
			}
			else if (pFilterMode == UserInfo.ImageFilterMode.Average)
			{
				int minX = (int)Mathf.Max(Mathf.Floor(sourcePoint.x - pixelStep.x * 0.5f), 0f);
				int maxX = (int)Mathf.Min(Mathf.Ceil(sourcePoint.x + pixelStep.x * 0.5f), sourceSize.x);
				int minY = (int)Mathf.Max(Mathf.Floor(sourcePoint.y - pixelStep.y * 0.5f), 0f);
				int maxY = (int)Mathf.Min(Mathf.Ceil(sourcePoint.y + pixelStep.y * 0.5f), sourceSize.y);
				Color color = default(Color);
				float count = 0f;
				for (int j = minY; j < maxY; j++)
				{
					for (int k = minX; k < maxX; k++)
					{
						color += sourcePixels[(int)((float)j * sourceSize.x + (float)k)];
						count += 1f;
					}
				}
				newPixels[i] = color / count;
			}
		}
		result.SetPixels(newPixels);
		result.Apply();
		return result;
	}
}
