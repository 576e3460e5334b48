// Stand-in for the game server: writes the models whose own Serialize is empty (the ones only the
// server sends) inside the game's SerializationUtil object and array markers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tofu.god.serialization;

namespace GameServer
{
	public class Wire : TofuSerializable
	{
		private readonly Action<BinaryWriter> fields;

		public Wire(Action<BinaryWriter> fields)
		{
			this.fields = fields;
		}

		public void Serialize(BinaryWriter output)
		{
			fields(output);
		}

		public void Deserialize(BinaryReader input)
		{
		}

		public static void Array<T>(BinaryWriter output, IEnumerable<T> items, Action<BinaryWriter, T> fields)
		{
			output.Write(SerializationUtil.SerializeArray(items.Select(i => (TofuSerializable)new Wire(w => fields(w, i))).ToArray()));
		}
	}
}
