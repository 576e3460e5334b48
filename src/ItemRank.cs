/*
 * Ranking row showing position, name and score; a touch opens the player's info through RankPopup.
 */
using UnityEngine;
using tofu.god.model;

public class ItemRank : MonoBehaviour
{
	public UserInfoModel userInfo;
	public tk2dTextMesh txtIndex;
	public tk2dTextMesh txtName;
	public tk2dTextMesh txtValue;

	public void setUserRank (int index, UserInfoModel _userInfo, string gameString, bool isRankEvent, int isRankMega)
	{
		userInfo = _userInfo;
		txtIndex.text = string.Empty + index;
		txtName.text = userInfo.user.name;
		// The level ranking shows vRank as a plain number; other rankings format it as gold.
		txtValue.text = gameString.Equals (RankPopup.RANK_LEVEL) ? string.Empty + userInfo.vRank : Config.FormatGold (userInfo.vRank);
	}

	public void TouchInfo ()
	{
		RankPopup.Instance.ShowInfoRank (userInfo);
	}
}
