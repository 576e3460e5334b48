/*
 * Holds one announcement read from a server message: an int id, two longs, then the message text,
 * read in that order by Deserialize; Serialize writes nothing.
 */
namespace tofu.god.model
{
    using System.IO;
    using tofu.god.serialization;

    public class AnnouncementModel : tofu.god.serialization.TofuSerializable {
        public int id;
        public long timeCycle;
        public long timetoEnd;
        public string message;

        public void Deserialize(BinaryReader input)
        {
            this.id = SerializationUtil.ReadInt(input);
            // Both longs are stored exactly as read, with no conversion.
            this.timeCycle = SerializationUtil.ReadLong(input);
            this.timetoEnd = SerializationUtil.ReadLong(input);
            this.message = SerializationUtil.ReadString(input);
        }

        public void Serialize(BinaryWriter output)
        {

        }
    }
}
