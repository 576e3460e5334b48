/*
 * Reads a user's overall statistics in a fixed order: id, the game and win counts, biggestWin,
 * percentExp, level, rank and timePlay. biggestWin and timePlay are 8-byte longs; the rest are
 * 4-byte ints, all big-endian.
 */
using System.Net.Sockets;
using System.IO;
using UnityEngine;

namespace tofu.god.model
{
      public class UserStat:tofu.god.serialization.TofuSerializable
    {
        public int id;
		public int	gameCount;
		public int	winCount;
		public long	biggestWin;
		public int	percentExp;
		public int	level;
		public int	rank;
		public long timePlay;

		public UserStat()
		{
		}

		public  void Deserialize(BinaryReader input)
		{
			id = tofu.god.serialization.SerializationUtil.ReadInt(input);
			gameCount = tofu.god.serialization.SerializationUtil.ReadInt(input);
			winCount = tofu.god.serialization.SerializationUtil.ReadInt(input);
			biggestWin = tofu.god.serialization.SerializationUtil.ReadLong(input);
			percentExp = tofu.god.serialization.SerializationUtil.ReadInt(input);
			level = tofu.god.serialization.SerializationUtil.ReadInt(input);
			rank = tofu.god.serialization.SerializationUtil.ReadInt(input);
			// timePlay is the last 8 bytes of the record before the caller scans to the end
			// marker.
			timePlay = tofu.god.serialization.SerializationUtil.ReadLong(input);
		}

		public  void Serialize(BinaryWriter output)
		{
		}
	};
}
