/*
 * Holds one balance snapshot read from a server message in the order userId, gold, gem, vipPoint;
 * only gold is a 64-bit long and the rest are ints. Serialize writes nothing.
 */
namespace tofu.god.model
{
    using System.IO;
    using tofu.god.serialization;
	public class Balance : tofu.god.serialization.TofuSerializable {
		public int userId;
		public long gold;
		public int gem;
		public int vipPoint;

		public void Deserialize(BinaryReader input)
		{
			this.userId = SerializationUtil.ReadInt(input);
			this.gold = SerializationUtil.ReadLong(input);
			this.gem = SerializationUtil.ReadInt(input);
			this.vipPoint = SerializationUtil.ReadInt(input);
		}
		
		public void Serialize(BinaryWriter output)
		{
			
		}
	}	
}
