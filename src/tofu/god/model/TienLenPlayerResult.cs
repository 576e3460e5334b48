/*
 * Reads one player's result record from the server stream into public fields, with each int and
 * long decoded big-endian by SerializationUtil. The wire order is userId, rank, type,
 * remainingCards, then the four gold amounts, then four reserved ints. That differs from the
 * declaration order, so reads must follow the list in Deserialize, not the class layout.
 */
using System.Net.Sockets;
using System.IO;
using UnityEngine;

using tofu.god.serialization;
namespace tofu.god.model
{
	public class TienLenPlayerResult:tofu.god.serialization.TofuSerializable
	{
		/// <summary>
		/// Result kind codes in two groups, 0 to 6 and 100 to 102.
		/// </summary>
		public const int TYPE_NORMAL = 0;
		public const int TYPE_TOI_TRANG = 1;
		public const int TYPE_THUA_CONG = 2;
		public const int TYPE_THUI_HAI = 3;
		public const int TYPE_DEN_LANG = 4; 
		public const int TYPE_THANG_XAM = 5;
		public const int TYPE_THUA_XAM = 6;
		public const int TYPE_GIU_CHAN_THANH_CONG = 100;
		public const int TYPE_BAO_XAM_THAT_BAI = 101;
		public const int TYPE_BAO_XAM_THANH_CONG = 102;
		
		public int userId;
		public int remainingCards;
		public int rank;
		public long rankGold;
		public long thuiGold;
		public long congGold;
		public long totalGold;
		public int type;
		public int reserved1;
		public int reserved2;
		public int reserved3;
		public int reserved4;

		public TienLenPlayerResult()
		{

		}

		public void Deserialize(BinaryReader input)
		{
			userId = tofu.god.serialization.SerializationUtil.ReadInt(input);
			rank = tofu.god.serialization.SerializationUtil.ReadInt(input);
			type = tofu.god.serialization.SerializationUtil.ReadInt(input);
			remainingCards = tofu.god.serialization.SerializationUtil.ReadInt(input);

			rankGold = tofu.god.serialization.SerializationUtil.ReadLong(input);
			congGold = tofu.god.serialization.SerializationUtil.ReadLong(input);
			thuiGold = tofu.god.serialization.SerializationUtil.ReadLong(input);
			totalGold = tofu.god.serialization.SerializationUtil.ReadLong(input);

			// The four reserved ints (16 bytes) are consumed here. If they were left for the
			// caller's scan to the end marker, that scan would stop early at any reserved byte
			// equal to the marker.
			reserved1 = tofu.god.serialization.SerializationUtil.ReadInt(input);
			reserved2 = tofu.god.serialization.SerializationUtil.ReadInt(input);
			reserved3 = tofu.god.serialization.SerializationUtil.ReadInt(input);
			reserved4 = tofu.god.serialization.SerializationUtil.ReadInt(input);
		}

		public void Serialize(BinaryWriter output)
		{
		}
	}
}
