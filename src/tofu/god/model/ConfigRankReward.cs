/*
 * String key with an int value, read from a binary stream with the string first and the int
 * second.
 */
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model
{
    public class ConfigRankReward : TofuSerializable
	{
        public string k;
        public int v;

		#region TofuSerializable implementation

		public void Deserialize (BinaryReader input)
		{
			this.k = SerializationUtil.ReadString (input);
			this.v = SerializationUtil.ReadInt (input);
		}

		public void Serialize (BinaryWriter output)
		{

		}
		#endregion
	}
}
