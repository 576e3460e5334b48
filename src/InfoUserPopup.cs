/*
 * Popup that fills its text meshes from a UserInfoModel: name, id, level, gold and gem through
 * Config.FormatGold, and wins over games played, e.g. 12/40.
 */
using UnityEngine;
using tofu.god.model;

public class InfoUserPopup : MonoBehaviour
{
	public tk2dTextMesh txtName;
	public tk2dTextMesh txtId;
	public tk2dTextMesh txtLevel;
	public tk2dTextMesh txtGold;
	public tk2dTextMesh txtGem;
	public tk2dTextMesh txtGame;
	public Renderer avatar;

	public void setUserInfo (UserInfoModel userInfo)
	{
		txtName.text = userInfo.user.name;
		txtId.text = LanguageManager.GetText ("userinfo20") + userInfo.user.id;
		txtLevel.text = "Level: " + userInfo.level;
		txtGold.text = Config.FormatGold (userInfo.gold);
		txtGem.text = Config.FormatGold (userInfo.gem);
		txtGame.text = userInfo.winCount + "/" + userInfo.gameCount;
		// An empty avatar URL skips the download and leaves the renderer's current texture.
		if (!userInfo.user.avatarUrl.Equals (string.Empty)) {
			StartCoroutine (Config.LoadAvatarURL (avatar, userInfo.user.avatarUrl));
		}
	}

	void Close ()
	{
		Destroy (gameObject);
	}
}
