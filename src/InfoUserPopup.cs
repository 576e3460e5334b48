using UnityEngine;
using tofu.god.model;

public class InfoUserPopup : MonoBehaviour
{
	public void setUserInfo (UserInfoModel userInfo)
	{
	}
}
