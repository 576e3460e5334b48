/*
 * Holds a bundle entry read from a server message: an int version and then a link string. link
 * stays empty until Deserialize runs, and Serialize writes nothing.
 */
namespace tofu.god.model
{
    using System.IO;
    using tofu.god.serialization;

    public class BundleFile : tofu.god.serialization.TofuSerializable
    {
        public int version;
        public string link = string.Empty;

        public void Deserialize(BinaryReader input)
        {
            version = SerializationUtil.ReadInt(input);
            link = SerializationUtil.ReadString(input);
        }

        public void Serialize(BinaryWriter output)
        {
            
        }
    }
}
