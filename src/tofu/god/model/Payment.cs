/*
 * Payment record whose Deserialize fills ten fields in this order: id, userId, shopId, completed,
 * code, amount, method, type, utmSource and utmMedium. The string constants name values for method
 * and type, and every other field keeps its default.
 */
using System;
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model {
	public class Payment : TofuSerializable {
		/// <summary>
		/// Named values for the method field.
		/// </summary>
		public const string METHOD_SMS = "sms";
		public const string METHOD_SMSPLUS = "smsplus";
		public const string METHOD_CARD = "card";
		public const string METHOD_BANK = "bank";
		public const string METHOD_IAP = "iap";
		public const string METHOD_GEM = "gem";
		public const string METHOD_CREDIT = "credit";

		/// <summary>
		/// Named values for the type field.
		/// </summary>
		public const string TYPE_VINAPHONE = "vinaphone";
		public const string TYPE_VIETTEL = "viettel";
		public const string TYPE_MOBIFONE = "mobifone";
		public const string TYPE_ZING = "zing";
		public const string TYPE_VCOIN = "vcoin";
		public const string TYPE_GATE = "gate";
		public const string TYPE_GARENA = "garena";
		public const string TYPE_IOS = "ios";
		public const string TYPE_ANDROID = "android";
		public const string TYPE_WINPHONE = "winphone";
		public const string TYPE_DEFAULT = "default";



		public int id;
		public int userId;
		/// <summary>
		/// Fields not read by Deserialize keep their defaults: 0 for numbers, false, null for the
		/// strings declared above, and the empty string for those initialised below.
		/// </summary>
		public int shopItemId;
		public int shopId;
		public string transactionId;
		public string transactionRef;
		public bool completed;
		public int amount;
		public float amountShareChannel;
		public float amountShareProvider;
		public int code;
		public DateTime timestamp;
		public string response;

		public string platform;
		public string platformVersion;
		public int clientVersion;
		public string clientInfo;
		public string utmSource;
		public string utmMedium;
		public long bonusAmount;
		/// <summary>
		/// These strings start empty rather than null. Of them only method and type are read from
		/// the stream; the rest stay empty unless set elsewhere.
		/// </summary>
		public string channel = string.Empty;
		public string refcode = string.Empty;
		public string method = string.Empty;
		public string provider = string.Empty;
		public string type = string.Empty;
		public string pin = string.Empty;
		public string serial = string.Empty;
		public string shortcode = string.Empty;
		public string msisdn = string.Empty;
		public string command = string.Empty;
		public string ott = string.Empty;

		public Payment() {
		}

		public void Deserialize(BinaryReader input) {
			this.id = SerializationUtil.ReadInt(input);
			this.userId = SerializationUtil.ReadInt(input);
			this.shopId = SerializationUtil.ReadInt(input);
			// The bool sits between shopId and code in the stream, and moving it would shift every
			// field read after it.
			this.completed = SerializationUtil.ReadBool(input);
			this.code = SerializationUtil.ReadInt(input);
			this.amount = SerializationUtil.ReadInt(input);
			this.method = SerializationUtil.ReadString(input);
			this.type = SerializationUtil.ReadString(input);
			this.utmSource = SerializationUtil.ReadString(input);
			this.utmMedium = SerializationUtil.ReadString(input);
		}

		public void Serialize(BinaryWriter output) {
		}
	}
}
