/*
 * Record read from a binary stream as an item string, a status int, detail and time strings, and a
 * transaction id int, in that order.
 */
using System;
using System.IO;

using tofu.god.serialization;

public class DoiThuongHistory : TofuSerializable
{
	/// <summary>
	/// Named values for status; nothing in this class checks that a read status is one of them.
	/// </summary>
	public const int WAITING = 0;
	public const int SELECT_CARD = 1;
	public const int RECEIVED = 2;
	public const int REJECT = 3;
	
	public int id;
	public int transactionId;
	public String item;
	public int status;
	public string detail;
	public String time;

	#region TofuSerializable implementation

	public void Deserialize (BinaryReader input)
	{
		// The read order is item, status, detail, time, transactionId, which differs from the
		// field order. The sender's layout must match this order, and id is not read here.
		this.item = SerializationUtil.ReadString (input);
		this.status = SerializationUtil.ReadInt (input);
		this.detail = SerializationUtil.ReadString (input);
		this.time = SerializationUtil.ReadString (input);
		this.transactionId = SerializationUtil.ReadInt (input);
		
	}

	public void Serialize (BinaryWriter output)
	{

	}
	#endregion
}
