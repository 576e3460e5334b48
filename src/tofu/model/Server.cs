/*
 * Holds one server entry, an int id plus name, ip and port all read as strings, filled by
 * Deserialize in that order from a binary stream.
 */
using System.IO;
using tofu.god.serialization;

namespace tofu.model
{
	public class Server : TofuSerializable
	{
		public int id;
		public string name;
		public string ip;
		public string port;

		public Server ()
		{
		}

		public void Deserialize(BinaryReader input)
		{
			id = SerializationUtil.ReadInt(input);
			name = SerializationUtil.ReadString(input);
			ip = SerializationUtil.ReadString(input);
			port = SerializationUtil.ReadString(input);
		}

		public void Serialize(BinaryWriter output)
		{
		}
	}
}
