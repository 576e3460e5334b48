/*
 * Item grant read from a binary stream as userId, itemId and a long amount. The constants give
 * named int codes for items and grant kinds.
 */
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model {
	public class Gift : TofuSerializable {
		public const int GOLD = 2;
		public const int GEM = 1;

		public const int VIP_REGISTER = 10;
		public const int GOLD_DAILY = 11;
		public const int MONEY_EXCHANGE = 12;

		public int userId;
		public int itemId;
		public long amount;
		/// <summary>
		/// Not read by Deserialize, so it stays 0 unless set elsewhere.
		/// </summary>
		public int prob;

		public Gift() {
		}

		public void Deserialize(BinaryReader input) {
			this.userId = SerializationUtil.ReadInt(input);
			this.itemId = SerializationUtil.ReadInt(input);
			this.amount = SerializationUtil.ReadLong(input);
		}

		public void Serialize(BinaryWriter output) {
		}
	}
}
