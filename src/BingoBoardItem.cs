/*
 * One cell of a bingo board. setup marks the cell taken when the user id is nonzero, tints its
 * number yellow for this user's cell, shows the win mark on the winning cell once there is a
 * winner, and blanks the name and avatar of a free cell. setupImage fills the name and avatar from
 * the owner's info.
 */
using UnityEngine;

public class BingoBoardItem : MonoBehaviour
{
	public BingoBoardMainScript boardMainScript;
	public int idCell;
	public tk2dTextMesh idText;
	public tk2dTextMesh txtName;
	public Renderer avatar;
	public GameObject selectedMark;
	public GameObject winMark;
	public bool cellSelected;
	public bool hadRegis;

	public void setup (int userId, int cellResult, int winnerId)
	{
		gameObject.SetActive (true);
		hadRegis = userId != 0;
		unSelect ();
		idText.color = userId == Config.user.id ? new Color (1f, 0.85f, 0f, 1f) : Color.white;
		winMark.SetActive (winnerId != 0 && cellResult == idCell);
		if (!hadRegis) {
			txtName.text = string.Empty;
			avatar.gameObject.SetActive (false);
		}
	}

	public void setupImage (BingoUserInfoModel userInfo)
	{
		txtName.text = userInfo.username;
		avatar.gameObject.SetActive (!userInfo.avatarUrl.Equals (string.Empty));
		if (avatar.gameObject.activeSelf) {
			boardMainScript.LoadAvatarURL (avatar, userInfo.avatarUrl);
		}
	}

	public void OnClick ()
	{
		// Taken cells ignore clicks; a free cell toggles between register and unregister requests.
		if (hadRegis)
			return;
		if (cellSelected) {
			boardMainScript.unRegisBingoCell (this);
		} else {
			boardMainScript.regisBingoCell (this);
		}
	}

	public void select ()
	{
		cellSelected = true;
		selectedMark.SetActive (true);
	}

	public void unSelect ()
	{
		cellSelected = false;
		selectedMark.SetActive (false);
	}
}
