/*
 * One player's match outcome, read as userId, rank, type and a long totalGold.
 */
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model {
	public class MatchPlayerResult : TofuSerializable {
		public const int TYPE_NORMAL = 0;
		public const int TYPE_U = 1;
		public const int TYPE_U_TRON = 2;
		public const int TYPE_U_KHAN = 3;
		public const int TYPE_MOM = 4;
		public const int TYPE_DEN_LANG = 5;

		/// <summary>
		/// These reuse the values 1 to 3 of TYPE_U, TYPE_U_TRON and TYPE_U_KHAN, so a type number
		/// only has meaning against the set its game uses.
		/// </summary>
		public const int TYPE_ANH = 1;
		public const int TYPE_LIENG = 2;
		public const int TYPE_SAP = 3;

		public int userId;
		public int rank;
		public int type;
		public long totalGold;

	
		public MatchPlayerResult() {
		}

		public void Deserialize(BinaryReader input) {

			this.userId = SerializationUtil.ReadInt(input);
			this.rank = SerializationUtil.ReadInt(input);
			this.type = SerializationUtil.ReadInt(input);
			this.totalGold = SerializationUtil.ReadLong(input);


		}

		public void Serialize(BinaryWriter output) {

		}
	}

}
