/*
 * Guide entry of three strings (key, title and content) read from a binary stream in that order.
 */
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model
{
	public class Guide : TofuSerializable
	{
		public string k;
		public string title;
		public string content;
		#region TofuSerializable implementation

		public void Deserialize (BinaryReader input)
		{
			this.k = SerializationUtil.ReadString (input);
			this.title = SerializationUtil.ReadString (input);
			this.content = SerializationUtil.ReadString (input);
		}

		public void Serialize (BinaryWriter output)
		{
		}

		#endregion
	}
}
