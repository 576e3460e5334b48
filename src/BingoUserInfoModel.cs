/// <summary>
/// A bingo cell owner's id, username and avatar URL, set by the constructor.
/// </summary>
public class BingoUserInfoModel
{
	public int id;
	public string username;
	public string avatarUrl;

	public BingoUserInfoModel (int id, string username, string avatarUrl)
	{
		this.id = id;
		this.username = username;
		this.avatarUrl = avatarUrl;
	}
}
