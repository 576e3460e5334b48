using UnityEngine;

public class BingoBoardItem : MonoBehaviour
{
	public BingoBoardMainScript boardMainScript;
	public int idCell;
	public tk2dTextMesh idText;
	public bool cellSelected;
	public bool hadRegis;

	public void setup (int userId, int cellResult, int winnerId)
	{
	}

	public void setupImage (BingoUserInfoModel userInfo)
	{
	}

	public void select ()
	{
	}

	public void unSelect ()
	{
	}
}
