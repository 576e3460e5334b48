/*
 * Past payment entry read as an int amount followed by six strings: timestamp, method, type,
 * serial, pin and sdt, in that order.
 */
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model
{
	public class PaymentHistory : TofuSerializable
	{
		public int amount;
		public string timestamp;
		public string method;
		public string type;
		public string serial;
		public string pin;
		public string sdt;
		#region TofuSerializable implementation

		public void Deserialize (BinaryReader input)
		{
			// amount is the only non-string field and comes first in the stream.
			this.amount = SerializationUtil.ReadInt (input);
			this.timestamp = SerializationUtil.ReadString (input);
			this.method = SerializationUtil.ReadString (input);
			this.type = SerializationUtil.ReadString (input);
			this.serial = SerializationUtil.ReadString (input);
			this.pin = SerializationUtil.ReadString (input);
			this.sdt = SerializationUtil.ReadString (input);
		}

		public void Serialize (BinaryWriter output)
		{
		}
		#endregion
	}
}
