using System.IO;

namespace tofu.god.serialization
{
	/// <summary>
	/// TofuSerializable enforce objects that are serializable 
	/// to implement 2 binary stream methods:
	/// Deserialize and Serialize. 
	/// 
	/// Those methods define the typed values 
	/// to be stored and recovered.
	/// </summary>
	public interface TofuSerializable
	{
		void Deserialize(BinaryReader input);
		void Serialize(BinaryWriter output);
	}
}
