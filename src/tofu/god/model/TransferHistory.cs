/*
 * Reads one transfer record in the order fromId, toId, fromName, toName, timestamp, amount. The
 * names and the timestamp are length-prefixed UTF-8 strings, and the amount is a 4-byte big-endian
 * int.
 */
using System.Net.Sockets;
using System.IO;
using UnityEngine;

namespace tofu.god.model
{
	public class TransferHistory:tofu.god.serialization.TofuSerializable {
		public int fromId;
		public int toId;
		public string fromName;
		public string toName;
		public string timestamp;
		public int amount;
		
		public TransferHistory()
		{

		}

		public void Deserialize(BinaryReader input){
			fromId = tofu.god.serialization.SerializationUtil.ReadInt(input);
			toId = tofu.god.serialization.SerializationUtil.ReadInt(input);
			fromName = tofu.god.serialization.SerializationUtil.ReadString(input);
			toName = tofu.god.serialization.SerializationUtil.ReadString(input);
			// The timestamp arrives as text, not as a number, and is stored unparsed.
			timestamp = tofu.god.serialization.SerializationUtil.ReadString(input);
			amount = tofu.god.serialization.SerializationUtil.ReadInt(input);
		}
		
		public void Serialize(BinaryWriter output){
		}
		
	};
}
