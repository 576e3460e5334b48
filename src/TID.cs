/*
 * Holds an int id, an int type and a string domain, and writes and reads those three fields in
 * that fixed order through SerializationUtil.
 */
using tofu.god.serialization;

public class TID : TofuSerializable
{
	public const int TYPE_SERVER  = 0;
	public const int TYPE_PLAYER  = 1;
	public const int TYPE_TABLE   = 2;
	public const int TYPE_ROOM    = 3;
	
	public const string GAME_TLMN   = "tlmn";
	public const string GAME_TLMN_DEMLA   = "tldl";
	public const string GAME_TLMB   = "tlmb";
	public const string GAME_XAM   = "xam";
	public const string GAME_BINH   = "binh";
	public const string GAME_3_CAY   = "bacay";
	public const string GAME_PHOM   = "phom";
	public const string GAME_XOCDIA   = "xocdia";
	public const string GAME_POKER    = "poker";
	public const string GAME_TAIXIU   = "taixiu";
	public const string GAME_BAUCUA   = "baucua";
	public const string GAME_XITO     = "xito";
	public const string GAME_LIENG    = "lieng";
	public const string GAME_BINGO    = "bingo";
	public const string GAME_XOSO    = "xoso";
	public const string GAME_BONGDA  =  "bongda";
	
	public const string PARTS_SEPARATOR = "@";

	public int id;
	public int type;
	/// <summary>
	/// Starts empty rather than null for a TID built with the parameterless constructor; the
	/// three-argument constructor stores whatever it is given.
	/// </summary>
	public string domain = string.Empty;

	public TID()
	{
	}

	public TID(int id, int type, string domain)
	{
		this.id = id;
		this.type = type;
		this.domain = domain;
	}

	/// <summary>
	/// Returns id whatever type holds, so the result is a user id only when the caller already
	/// knows which kind of TID it has.
	/// </summary>
	public int getUserId()
	{
		return this.id;
	}

	/// <summary>
	/// Reads in the same order Serialize writes: id, type, then domain; reordering either method
	/// alone would misread every field from the first change onward.
	/// </summary>
	public void Deserialize(System.IO.BinaryReader input)
	{
		id = SerializationUtil.ReadInt(input);
		type = SerializationUtil.ReadInt(input);
		domain = SerializationUtil.ReadString(input);
	}

	public void Serialize(System.IO.BinaryWriter output)
	{
		SerializationUtil.WriteInt(output, id);
		SerializationUtil.WriteInt(output, type);
		SerializationUtil.WriteString(output, domain);
	}
}
