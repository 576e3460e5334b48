/*
 * Reads one VIP entry from the stream: a length-prefixed UTF-8 action string followed by a 4-byte
 * big-endian gem count.
 */
using System.Net.Sockets;
using System.IO;
using UnityEngine;

namespace tofu.god.model
{
	public class VipItem:tofu.god.serialization.TofuSerializable
	{
		public string action = string.Empty ;
		public int gem = 0;

		public VipItem()
		{
		}

		public  void Deserialize(BinaryReader input)
		{
			action = tofu.god.serialization.SerializationUtil.ReadString(input);
			gem = tofu.god.serialization.SerializationUtil.ReadInt(input);
		}
		
		public  void Serialize(BinaryWriter output)
		{
		}
	};

}
