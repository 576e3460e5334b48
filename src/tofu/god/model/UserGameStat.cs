/*
 * Reads one user's per-game statistics, then derives winPercent from the counts once every field
 * is in.
 */
using System;
using System.IO;

using System.Net.Sockets;

using UnityEngine;
using Object = UnityEngine.Object;

namespace tofu.god.model
{
	public class UserGameStat:tofu.god.serialization.TofuSerializable
	{
		public int userId;
		public string title;
		public int gameCount;
		public int winCount;
		public long totalWin;
		public string game;
		public int exp;
		public int level;
		public int rank;
		public long biggestWin;
		
		public float winPercent = -1f;
		
		public UserGameStat()
		{

		}
		
		public void Deserialize(BinaryReader input)
		{
			// The wire order is userId, game, title, then the counts and amounts, which differs
			// from the field declaration order.
			userId = tofu.god.serialization.SerializationUtil.ReadInt(input);
			game = tofu.god.serialization.SerializationUtil.ReadString(input);
			title = tofu.god.serialization.SerializationUtil.ReadString(input);
			gameCount = tofu.god.serialization.SerializationUtil.ReadInt(input);
			winCount = tofu.god.serialization.SerializationUtil.ReadInt(input);
			biggestWin = tofu.god.serialization.SerializationUtil.ReadLong(input);
			
			exp = tofu.god.serialization.SerializationUtil.ReadInt(input);
			level = tofu.god.serialization.SerializationUtil.ReadInt(input);
			rank = tofu.god.serialization.SerializationUtil.ReadInt(input);
			totalWin = tofu.god.serialization.SerializationUtil.ReadLong(input);
			
			// 100f makes the division float, so 1 win in 3 games gives 33.33 rather than 33. A
			// gameCount of 0 or less gives the -1 sentinel instead of the NaN or infinity that
			// float division by zero would produce.
			if(gameCount > 0){
				winPercent = 100f * winCount / gameCount;
			} else {
				winPercent = -1;
			}
		}
		
		public void Serialize(BinaryWriter output)
		{
		}
	};
}
