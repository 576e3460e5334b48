/*
 * Holds one agent record read from a server message; Deserialize fills the fields and Serialize
 * writes nothing.
 */
namespace tofu.god.model
{
    using System.IO;
    using tofu.god.serialization;

    public class Agent : tofu.god.serialization.TofuSerializable
    {

        public int id;
        public string name = string.Empty;
        public string phone = string.Empty;
        public string region = string.Empty;
        public int status = 1;
        public string fb = string.Empty;
        public string url = string.Empty;

        public void Deserialize(BinaryReader input)
        {
            id = SerializationUtil.ReadInt(input);
            // Status comes second on the wire, before the five strings, even though it is declared
            // after them; its default of 1 holds only until Deserialize runs.
            status = SerializationUtil.ReadInt(input);
            name = SerializationUtil.ReadString(input);
            phone = SerializationUtil.ReadString(input);
            region = SerializationUtil.ReadString(input);
            fb = SerializationUtil.ReadString(input);
            url = SerializationUtil.ReadString(input);
        }

        public void Serialize(BinaryWriter output)
        {
        }
    }


}
