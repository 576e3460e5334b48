/*
 * Log entry of two strings, timeLog then gameLog, read from a binary stream in that order.
 */
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model
{
	public class MatchLog : TofuSerializable
	{
        public string timeLog;
		public string gameLog;
		public MatchLog ()
		{
		}
		public void Deserialize (BinaryReader input)
		{
            this.timeLog = SerializationUtil.ReadString(input);
            this.gameLog = SerializationUtil.ReadString(input);
		}

		public void Serialize (BinaryWriter output)
		{
		}
	}
}
