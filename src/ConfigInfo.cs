/*
 * Key/value pair of strings read from a binary stream. Deserialize reads k and then v, so the
 * stream must hold them in that order.
 */
using System.IO;

using tofu.god.serialization;

public class ConfigInfo : TofuSerializable
{
	public string k;
    public string v;
	#region TofuSerializable implementation

	public void Deserialize (BinaryReader input)
	{
		this.k = SerializationUtil.ReadString (input);
		this.v = SerializationUtil.ReadString (input);
	}

	public void Serialize (BinaryWriter output)
	{

	}
	#endregion
}
