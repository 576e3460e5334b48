using UnityEngine;
using tofu.god.model;

public class ItemRank : MonoBehaviour
{
	public void setUserRank (int index, UserInfoModel userInfo, string gameString, bool isRankEvent, int isRankMega)
	{
	}
}
