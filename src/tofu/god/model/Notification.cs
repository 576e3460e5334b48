/*
 * Announcement read from a binary stream as id, title, content, two long dates, and then the
 * button, url and urlImg strings.
 */
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model
{
	public class Notification : TofuSerializable
	{
		public int id;
		public long dateStart;
		public long dateEnd;
		/// <summary>
		/// Strings start empty rather than null, so a Notification that was never deserialized can
		/// still be shown or concatenated.
		/// </summary>
		public string title = string.Empty;
		public string content = string.Empty;
		public string button = string.Empty;
		public string url = string.Empty;
		public string urlImg = string.Empty;
		#region TofuSerializable implementation

		public void Deserialize (BinaryReader input)
		{
			this.id = SerializationUtil.ReadInt (input);
			this.title = SerializationUtil.ReadString (input);
			this.content = SerializationUtil.ReadString (input);
			// Both dates come after the two strings in the stream, not in field order.
			this.dateStart = SerializationUtil.ReadLong (input);
			this.dateEnd = SerializationUtil.ReadLong (input);
			this.button = SerializationUtil.ReadString (input);
			this.url = SerializationUtil.ReadString (input);
			this.urlImg = SerializationUtil.ReadString (input);

		}

		public void Serialize (BinaryWriter output)
		{

		}
		#endregion
	}
}
