/*
 * Displays one leaderboard row: its 1-based position, the player's name and rank value, and an
 * optional reward icon. Touching the row asks the event popup to open that player's info.
 * SetUserInfoModel must run before SetReward, because the icon choice depends on the stored index.
 */
using UnityEngine;

public class ItemRankGhepChu : MonoBehaviour {
	public tk2dTextMesh txtIndex;
	public tk2dTextMesh txtName;
	public tk2dTextMesh txtRank;
	public tofu.god.model.UserInfoModel userModel;
	public int index;
	public SpriteRenderer spritePhanThuong;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetUserInfoModel(int _index, tofu.god.model.UserInfoModel _userInfoModel){
		userModel = _userInfoModel;
		index = _index;
		SetContent(index, userModel.user.name, userModel.vRank);
	}
	
	public void SetContent (int index, string name, long rank)
	{
		// The top three rows are white, and positions 4 and up are orange (255, 145, 1).
		if (index > 3) {
			txtIndex.color = new Color (255 / 255f, 145 / 255f, 1 / 255f, 255 / 255f);
			txtName.color = new Color (255 / 255f, 145 / 255f, 1 / 255f, 255 / 255f);
			txtRank.color = new Color (255 / 255f, 145 / 255f, 1 / 255f, 255 / 255f);
		} else {
			txtIndex.color = new Color (255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
			txtName.color = new Color (255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
			txtRank.color = new Color (255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
		}
		txtIndex.text = "" + index;
		txtName.text = "" + name;
		txtRank.text = "" + rank;
	}

	public void TouchInfo ()
	{
		GhepChuPopup.Instance.ShowInfoRank (userModel);
	}

	public void UpdatePhanThuong (int _itemID)
	{
		spritePhanThuong.gameObject.SetActive (true);
		Texture2D spriteSuaChua = null;
		try {
			// The first place loads the texture named "b_" plus the item id, and all other places
			// load the plain id.
			if(index == 1){
				spriteSuaChua = LoadAssetFromAssetBundle.Instance.bundleItem.LoadAsset ("b_"+_itemID, typeof(Texture2D)) as Texture2D;
			}else{
				spriteSuaChua = LoadAssetFromAssetBundle.Instance.bundleItem.LoadAsset (""+_itemID, typeof(Texture2D)) as Texture2D;
			}
		} catch (System.Exception) {

		}
		
		if (spriteSuaChua != null) {
			// The sprite covers the whole texture, with its pivot centred, at 1 pixel per unit.
			spritePhanThuong.sprite = Sprite.Create (spriteSuaChua, new Rect (0, 0, spriteSuaChua.width, spriteSuaChua.height), new Vector2 (0.5f, 0.5f), 1);
		}
	}

	public void SetReward(tofu.god.model.Gift itemReward){
		UpdatePhanThuong(itemReward.itemId);
	}
}
