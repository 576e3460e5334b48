/*
 * Shows a singleton profile pop-up for one user. show activates it, sets the avatar and crops it
 * to a centered square, then fills the name, UID, gender, VIP background and balance. It then
 * locks the scene and requests statistics; getUserStat, called with the reply, unlocks the scene
 * and fills in the stats. Disabling resets the avatar to a default texture.
 */
using UnityEngine;

public class ShortInfoPopup : MonoBehaviour {

	public tk2dSprite bg;
	public tk2dSprite vipIcon;
	public tk2dSprite genderIcon;
	public Renderer avatar;
	public tk2dTextMesh textName;
	public tk2dTextMesh textLevel;
	public tk2dTextMesh textUid;
	public tk2dTextMesh textBalance;
	public tk2dTextMesh textPlayTime;
	public tk2dTextMesh textGameCount;
	public tk2dTextMesh textWinPercent;
	public tk2dTextMesh textBiggestWin;
	private tofu.god.model.User user;
	private static ShortInfoPopup instance;
	public static ShortInfoPopup Instance{
		get{
			return instance;
		}
	}

	/// <summary>
	/// Only one instance is kept: a newly awakened popup destroys the previous one's GameObject.
	/// </summary>
	void Awake(){
		if (instance != null) {
			Destroy(instance.gameObject);
		}
		instance = this;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void show(tofu.god.model.User _user, Renderer _avatar,long cash){
		this.gameObject.SetActive(true);
		// A new avatar is downloaded only for the first user or when the URL changes; otherwise
		// the texture is copied from the caller's renderer.
		if (user == null || !user.avatarUrl.Equals (_user.avatarUrl)) {
			StartCoroutine (Config.LoadAvatarURL (avatar,_user.avatarUrl));
		} else {
			avatar.material.mainTexture = _avatar.material.mainTexture;
		}
		user = _user;
		Texture img = avatar.material.mainTexture;
		float temp;
		if(img.width > img.height)
			temp = img.width;
		else temp = img.height;
		// Crops to a centered square: for a 200x100 image temp is 200, so the scale becomes (0.5,
		// 1) and the offset (0.25, 0), which shows the middle half of the width.
		avatar.material.mainTextureScale = new Vector2((float)img.height/(float)temp,(float)img.width/(float)temp);
		avatar.material.mainTextureOffset = new Vector2((temp-img.height)/(2f*temp),(temp-img.width)/(2f*temp));

		setUser ();

		// The balance is written only for currentMoney 1 or 2; any other value leaves the previous
		// text.
		if (Config.currentTable.info.currentMoney == 2) {
			textBalance.text = "©^Cffdb00ff"+Config.FormatGold(cash);
		} else if(Config.currentTable.info.currentMoney == 1){
			textBalance.text = "¶^Cffdb00ff"+Config.FormatGold(cash);
		}
		requestUserStat ();
	}

	public void hide(){
		this.gameObject.SetActive(false);
	}

	void OnDisable(){
		Texture2D temp = Resources.Load("DefaultAvatar/1", typeof(Texture2D)) as Texture2D;
		// Puts the default avatar on a fresh copy of the material, so the next show starts from
		// that texture.
		avatar.material = new Material(avatar.material);
		avatar.material.mainTexture = temp;
	}

	public void setUser(){
		textName.text =  user.name;
		textUid.text = "^Cff9102ffUID: ^Cffffffff" + user.id;

		if (user.gender == 0) {
			genderIcon.SetSprite("boy");
		} else {
			genderIcon.SetSprite("girl");
		}

		Config.SetVipIcon(user, vipIcon);
		if (vipIcon.gameObject.activeSelf) {
			bg.SetSprite("VIP");
		} else {
			bg.SetSprite("Thuong");
		}		
	}

	private void requestUserStat(){
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.requestUserStat (user.id);
	}
	
	public void getUserStat(tofu.god.model.UserStat stat){
		LockScene.Instance.gameObject.SetActive (false);
		textPlayTime.text = Config.FormatTimePlay (stat.timePlay);
		textGameCount.text = stat.gameCount + "";
		if (stat.gameCount == 0) {
			textWinPercent.text = "N/A";
		} else {
			// Uses float math and then truncates: 7 wins in 9 games gives 77.7, shown as 77%. Zero
			// games is handled above, so there is no division by zero.
			textWinPercent.text = (int)(100f * stat.winCount / stat.gameCount) + "%";
		}
		textBiggestWin.text = Config.FormatGold (stat.biggestWin) + "¶";
		textLevel.text = "^Cff9102ffLevel: ^Cffffffff" + stat.level;
	}

	public void sendRequestFriend(){
		ClientRequest.sendAddFriend (user.id);
	}
}
