/*
 * Mailbox message read from a binary stream as id, type, status, title, content, a long time and
 * an item string.
 */
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model
{
	public class Mail : TofuSerializable
	{
		/// <summary>
		/// Named values for type.
		/// </summary>
		public const int TYPE_TEXT = 0;
		public const int TYPE_ITEM = 1;
		public const int TYPE_TOPUP = 2;
		public const int TYPE_TOPUP_PENDING = 3;
		public const int TYPE_AGENT = 4;

		public int id;
		public int type;
		public int status;
		public string title;
		public string content;
		public long time;
		public string item;
		/// <summary>
		/// Starts as an empty string and is not read by Deserialize, so it stays empty unless set
		/// elsewhere.
		/// </summary>
		public string theCao = string.Empty;

		public Mail ()
		{
		}

		#region TofuSerializable implementation

		public void Deserialize (BinaryReader input)
		{

			this.id = SerializationUtil.ReadInt (input);
			this.type = SerializationUtil.ReadInt (input);
			this.status = SerializationUtil.ReadInt (input);
			this.title = SerializationUtil.ReadString (input);
			this.content = SerializationUtil.ReadString (input);
			this.time = SerializationUtil.ReadLong (input);
			this.item = SerializationUtil.ReadString (input);

		}

		public void Serialize (BinaryWriter output)
		{
		}

		#endregion
	}


}
