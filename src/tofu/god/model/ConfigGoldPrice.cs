/*
 * Price entry read from a binary stream as id, gem, gold (a long), discount, type and vipDis (a
 * float), in that order. Any change to this read order must match the sender's layout.
 */
using System.IO;
using tofu.god.serialization;
using UnityEngine;

namespace tofu.god.model
{
	public class ConfigGoldPrice : TofuSerializable
	{
		public int id;
		public int gem;
		public long gold;
		public int discount;
		public int type;
		public float vipDis;

		public ConfigGoldPrice ()
		{
		}

		#region TofuSerializable implementation

		public void Deserialize (BinaryReader input)
		{
			this.id = SerializationUtil.ReadInt (input);
			this.gem = SerializationUtil.ReadInt (input);
			this.gold = SerializationUtil.ReadLong (input);
			this.discount = SerializationUtil.ReadInt (input);
			this.type = SerializationUtil.ReadInt (input);
			this.vipDis = SerializationUtil.ReadFloat (input);
		}

		public void Serialize (BinaryWriter output)
		{
		}
		#endregion
	}
}
