/*
 * Event entry read from a binary stream as an int id followed by five strings: name, description,
 * start, end and reward.
 */
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model
{
	public class EventRank : TofuSerializable
	{
		public int id;
		public string name;
		public string description;
		public string start;
		public string end;
		public string reward;
		/// <summary>
		/// Not read by Deserialize, so it stays null unless assigned elsewhere.
		/// </summary>
		public string icon;


		#region TofuSerializable implementation

		public void Deserialize (BinaryReader input)
		{
			this.id = SerializationUtil.ReadInt (input);
			this.name = SerializationUtil.ReadString (input);
			this.description = SerializationUtil.ReadString (input);
			this.start = SerializationUtil.ReadString (input);
			this.end = SerializationUtil.ReadString (input);
			this.reward = SerializationUtil.ReadString (input);
		}

		public void Serialize (BinaryWriter output)
		{

		}
		#endregion
	}
}
