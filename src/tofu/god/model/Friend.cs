/*
 * Friend entry read from a binary stream as an int id, then the name string, then the avatar URL
 * string.
 */
using System.IO;

using tofu.god.serialization;
using UnityEngine;

namespace tofu.god.model {
	public class Friend : TofuSerializable {
		public int id;
		public string nameFriend;
		public string avatarUrl;

		public Friend() {
		}

		public void Deserialize(BinaryReader input) {
			this.id = SerializationUtil.ReadInt(input);
			this.nameFriend = SerializationUtil.ReadString(input);
			this.avatarUrl = SerializationUtil.ReadString(input);
		}

		public void Serialize(BinaryWriter output) {
		}
	}
}
