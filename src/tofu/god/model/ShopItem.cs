/*
 * Shop entry read from a binary stream as three ints, two Gift arrays, three prices, four strings,
 * a status and a seconds count turned into an end time. The two gift lists start empty and are
 * appended to, and the seconds count uses the same conversion as Offer.
 */
using System;
using System.Collections.Generic;
using System.IO;

using tofu.god.serialization;
using UnityEngine;

namespace tofu.god.model {
	public class ShopItem : TofuSerializable {
		public const int SHOP_GOLD = 1;
		public const int SHOP_GEM = 2;
		public const int SHOP_VIP = 3;
		public const int SHOP_ITEM = 4;

		public const int CATEGORY_SMS = 1;
		public const int CATEGORY_SMSPLUS = 2;
		public const int CATEGORY_CARD = 3;
		public const int CATEGORY_BANK = 4;
		public const int CATEGORY_IAP = 5;
		public const int CATEGORY_ITEM = 6;
        public const int CATEGORY_GOLD = 7;

		public const int SPECIAL_1TIME = 1;
		public const int SPECIAL_NEW = 2;
		public const int SPECIAL_HOT = 3;

		public int shopId;
		public int category;
		public int specialType;
		/// <summary>
		/// Both lists are created here and appended to by Deserialize, so deserializing twice into
		/// the same instance leaves each list holding both reads.
		/// </summary>
		public List<Gift> items = new List<Gift>();
		public List<Gift> bonusItems = new List<Gift>();
		public int priceGold;
		public int priceGem;
		public int priceVND;
		public string name;
		public string description;
		public string method;
		public string action;
		public int status;
		public long countSeconds;
		public DateTime end;

		public ShopItem() {
		}

		public void Deserialize(BinaryReader input) {

			this.shopId = SerializationUtil.ReadInt(input);
			this.category = SerializationUtil.ReadInt(input);
			this.specialType = SerializationUtil.ReadInt(input);

			TofuSerializable[] arrayitems = SerializationUtil.deserializeArray(input, typeof(Gift));
			for (int j = 0; j < arrayitems.Length; j++) {
				this.items.Add((Gift)arrayitems[j]);
			}
			TofuSerializable[] arraybonusItems = SerializationUtil.deserializeArray(input, typeof(Gift));
			// A null bonus array sets bonusItems to null, so readers of bonusItems must allow
			// null. items is never set to null here.
			if (arraybonusItems == null) {
				bonusItems = null;
			} else {
				for (int j = 0; j < arraybonusItems.Length; j++) {
					this.bonusItems.Add((Gift)arraybonusItems[j]);
				}
			}


			this.priceGold = SerializationUtil.ReadInt(input);
			this.priceGem = SerializationUtil.ReadInt(input);
			this.priceVND = SerializationUtil.ReadInt(input);

			this.name = SerializationUtil.ReadString(input);
			this.description = SerializationUtil.ReadString(input);
			this.method = SerializationUtil.ReadString(input);
			this.action = SerializationUtil.ReadString(input);

			this.status = SerializationUtil.ReadInt(input);

			// Zero maps to DateTime(0). Otherwise the count is added to a UTC base seven hours
			// past the Unix epoch; for example, 60 gives one minute past that base.
			long endSecs = SerializationUtil.ReadLong(input);
			this.countSeconds = endSecs;
			if (countSeconds == 0) {
				end = new DateTime(0);
			} else {
				DateTime start = new DateTime(1970, 1, 1, 7, 0, 0, DateTimeKind.Utc);
				end = start.AddSeconds(endSecs);
			}
			// Writes the computed end time to the Unity log on every read.
			Debug.Log("end=" + end);
		}

		public void Serialize(BinaryWriter output) {
		}
	}
}
