/*
 * Support ticket read as id, title, status, lastMessage, dateCreated, timeCreated and unread, in
 * that exact order of mixed int and string fields.
 */
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model
{
	public class Support : TofuSerializable
	{
		public int id;
		public string title;
		public int status;
		public string lastMessage;
		public string dateCreated;
		public string timeCreated;
		public int unread;
		#region TofuSerializable implementation

		public void Deserialize (BinaryReader input)
		{
			this.id = SerializationUtil.ReadInt (input);
			this.title = SerializationUtil.ReadString (input);
			this.status = SerializationUtil.ReadInt (input);
			this.lastMessage = SerializationUtil.ReadString (input);
			this.dateCreated = SerializationUtil.ReadString (input);
			this.timeCreated = SerializationUtil.ReadString (input);
			this.unread = SerializationUtil.ReadInt (input);

		}

		public void Serialize (BinaryWriter output)
		{

		}
		#endregion
	}
}
