/*
 * Extended match result for one player. It reads the same four leading fields as
 * MatchPlayerResult, then an id and a long amount, then seven int or long arrays and finally a
 * list of Hands. The arrays come in a fixed interleaved order that the sender must share.
 */
using System.Collections.Generic;
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model {
	public class MatchPlayerResultBaCay : TofuSerializable {
		public const int TYPE_NORMAL = 0;
		public const int TYPE_U = 1;
		public const int TYPE_U_TRON = 2;
		public const int TYPE_U_KHAN = 3;
		public const int TYPE_MOM = 4;
		public const int TYPE_DEN_LANG = 5;

		public int userId;
		public int rank;
		public int type;
		public long totalGold;

		public long[] tienCuocVoiChuong;
		public int   idAnGa;
		public long   tienGa;
		public int[]  listIdDanhBien;
		public long[] listTienDanhBien;
		public int[]  listIdKeCua;
		public long[] listTienkeCua;
		public int[]	listIdRealPlayer;
		public long[]	listResultMoneyRealPlayer;
        public List<Hand> listHand;
		public MatchPlayerResultBaCay() {
		}

		public void Deserialize(BinaryReader input) {

			this.userId = SerializationUtil.ReadInt(input);
			this.rank = SerializationUtil.ReadInt(input);
			this.type = SerializationUtil.ReadInt(input);
			this.totalGold = SerializationUtil.ReadLong(input);
			this.idAnGa = SerializationUtil.ReadInt(input);
			this.tienGa = SerializationUtil.ReadLong(input);
			this.listIdDanhBien = SerializationUtil.deserializeIntArray(input);
			this.listTienDanhBien = SerializationUtil.deserializeLongArray(input);
			this.listIdKeCua = SerializationUtil.deserializeIntArray(input);
			this.listTienkeCua = SerializationUtil.deserializeLongArray(input);
			this.listIdRealPlayer = SerializationUtil.deserializeIntArray(input);
			// tienCuocVoiChuong is read here, after listIdRealPlayer, not where it is declared;
			// the stream order follows this read order, not the field order.
			this.tienCuocVoiChuong = SerializationUtil.deserializeLongArray(input);
			this.listResultMoneyRealPlayer = SerializationUtil.deserializeLongArray(input);
            // listHand is rebuilt from scratch with one Hand per array element, each read with
            // Hand's own layout.
            TofuSerializable[] array = SerializationUtil.deserializeArray(input, typeof(Hand));
            this.listHand = new List<Hand>();
			for (int i = 0; i < array.Length; i++) {
			this.listHand.Add((Hand)array[i]);
			}

		}

		public void Serialize(BinaryWriter output) {
		}
	}
}
