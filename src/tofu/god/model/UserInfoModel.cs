/*
 * Reads a user's profile summary: a nested User object, then level, play and win stats, gold,
 * addFriend, vRank, percent and gem, in that order.
 */
using System.Net.Sockets;
using System.IO;
using UnityEngine;

namespace tofu.god.model
{
	using tofu.god.serialization;
	public class UserInfoModel:TofuSerializable
	{
		/// <summary>
		/// The user.
		/// </summary>
		public  User user;
		public  int level;
		public  string favorites;
		public  long timeTotalSeconds;
		public  int gameCount;
		public  int winCount;
		public  long biggestWin;
		public  long gold;
		public  int addFriend;
		public long vRank;
		public int percent;
		public long gem;
		
		
		public  void Deserialize(BinaryReader input)
		{
			// The nested User is framed by marker bytes and read through deserialize. That returns
			// null on a NULL marker or on any exception, so user may be null after this line.
			user = (User)SerializationUtil.deserialize(input, typeof(User));
			level = SerializationUtil.ReadInt(input);
			favorites = SerializationUtil.ReadString(input);
			timeTotalSeconds = SerializationUtil.ReadLong(input);
			gameCount = SerializationUtil.ReadInt(input);
			winCount = SerializationUtil.ReadInt(input);
			biggestWin = SerializationUtil.ReadLong(input);
			gold = SerializationUtil.ReadLong(input);
			addFriend = SerializationUtil.ReadInt(input);
			vRank = SerializationUtil.ReadLong (input);
			percent = SerializationUtil.ReadInt (input);
			gem = SerializationUtil.ReadLong (input);
		}
		
		public  void Serialize(BinaryWriter output)
		{
		}
	};

}
