/*
 * Offer header read as id, userId, type, name, description and a long seconds count that becomes
 * the end time.
 */
using System;
using System.Collections.Generic;
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model {
	public class Offer : TofuSerializable {
		public const int TYPE_AUTO_SHOP = 3;
		public const int TYPE_PAYMENT = 1;
		public const int TYPE_QUEST = 2;
		
		public int id;
		public int userId;
		public int type;
		public string name;
		public string description;
		public string data;
		/// <summary>
		/// data and shopItemList are not read here and stay null unless set elsewhere.
		/// </summary>
		public List<ShopItem> shopItemList;
		public DateTime end;
		public long countSeconds;

		public Offer() {
		}

		public void Deserialize(BinaryReader input) {
			this.id = SerializationUtil.ReadInt(input);
			this.userId = SerializationUtil.ReadInt(input);
			this.type = SerializationUtil.ReadInt(input);
			this.name = SerializationUtil.ReadString(input);
			this.description = SerializationUtil.ReadString(input);

			this.countSeconds = SerializationUtil.ReadLong(input);
			// A zero count maps to DateTime(0), tick zero. Otherwise the seconds are added to a
			// UTC base seven hours past the Unix epoch, so 3600 gives eight hours past the epoch.
			if (countSeconds == 0)
				end = new DateTime(0);
			else {
				DateTime start = new DateTime(1970, 1, 1, 7, 0, 0, DateTimeKind.Utc);
				end = start.AddSeconds(this.countSeconds);
			}
		}

		public void Serialize(BinaryWriter output) {
			
		}
	}
}
