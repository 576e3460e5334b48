/*
 * Reads one mission entry from the stream: missionId, the three strings name, des and gift, then
 * six ints from type to avatar, all big-endian.
 */
using System.Net.Sockets;
using System.IO;
using UnityEngine;

namespace tofu.god.model
{
	public class UserMission:tofu.god.serialization.TofuSerializable
	{
		/// <summary>
		/// Values 1 to 3. Nothing in this class checks type against them.
		/// </summary>
		public const int TYPE_LIFETIME 	= 1;
		public const int TYPE_DAILY    	= 2;
		public const int TYPE_SURPRISE 	= 3;
		
		public int missionId;
		/// <summary>
		/// The strings default to empty, so code reading an instance that was never deserialized
		/// sees empty strings, not null.
		/// </summary>
		public string name = string.Empty;
		public string des = string.Empty;
		public string gift = string.Empty;
		
		public int type;
		public int currentPoint;
		public int maxPoint;
		public int reward;
		public int tick;
		public int avatar;

		public UserMission()
		{

		}
		
		public  void Deserialize(BinaryReader input)
		{
			missionId = tofu.god.serialization.SerializationUtil.ReadInt(input);
			name = tofu.god.serialization.SerializationUtil.ReadString(input);
			des = tofu.god.serialization.SerializationUtil.ReadString(input);
			gift = tofu.god.serialization.SerializationUtil.ReadString(input);
			
			type = tofu.god.serialization.SerializationUtil.ReadInt(input);
			currentPoint = tofu.god.serialization.SerializationUtil.ReadInt(input);
			maxPoint = tofu.god.serialization.SerializationUtil.ReadInt(input);
			reward = tofu.god.serialization.SerializationUtil.ReadInt(input);
			tick = tofu.god.serialization.SerializationUtil.ReadInt(input);
			avatar = tofu.god.serialization.SerializationUtil.ReadInt(input);
		}
		
		public  void Serialize(BinaryWriter output)
		{
		}
	}
}
