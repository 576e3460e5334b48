/*
 * Holds the settings for filtering the table list and converts the four filter values to and from
 * SerializationUtil's big-endian binary format. Serialize and Deserialize handle domain, channel,
 * oderByType and oderByArsc in the same order, so a new wire field must go at the same position in
 * both.
 */
using System.Net.Sockets;
using System.IO;
using UnityEngine;

namespace tofu.god.model
{
	public class TableFilter: tofu.god.serialization.TofuSerializable
	{

		public string domain = string.Empty;
		public int channel;
		public int oderByType;
		public bool oderByArsc;
		
		public long fromBet;
		public long toBet;
		
		public TableFilter(string _domain, int _channel, int _oderByType, bool _oderByArsc) {
			domain = _domain;
			channel = _channel;
			oderByType = _oderByType;
			oderByArsc = _oderByArsc;
		}
		
		public  void Deserialize(BinaryReader input)
		{
			domain = tofu.god.serialization.SerializationUtil.ReadString(input);
			channel = tofu.god.serialization.SerializationUtil.ReadInt(input);
			oderByType = tofu.god.serialization.SerializationUtil.ReadInt(input);
			// The bool takes exactly one byte on the wire, and any nonzero byte reads as true.
			oderByArsc = tofu.god.serialization.SerializationUtil.ReadBool(input);
		}
		
		public void Serialize(BinaryWriter output)
		{
			tofu.god.serialization.SerializationUtil.WriteString(output, domain);
			tofu.god.serialization.SerializationUtil.WriteInt(output, channel);
			tofu.god.serialization.SerializationUtil.WriteInt(output, oderByType);
			tofu.god.serialization.SerializationUtil.WriteBool(output, oderByArsc);
		}
	}
}
