/*
 * Holds one record read from a server message: idBoss, username, acc, then the three longs amount,
 * minbet and maxbet, read in that order by Deserialize. Serialize writes nothing, so this record
 * only flows from server to client.
 */
namespace tofu.god.model
{
    using System.IO;
    using tofu.god.serialization;

    public class BossXoSo : tofu.god.serialization.TofuSerializable
    {
        public int idBoss;
        public string username;
        public int acc;
        public long amount;
        public long minbet;
        public long maxbet;


        public void Deserialize(BinaryReader input)
        {
            this.idBoss = SerializationUtil.ReadInt(input);
            this.username = SerializationUtil.ReadString(input);
            this.acc = SerializationUtil.ReadInt(input);
            this.amount = SerializationUtil.ReadLong(input);
            this.minbet = SerializationUtil.ReadLong(input);
            this.maxbet = SerializationUtil.ReadLong(input);
        }

        public void Serialize(BinaryWriter output)
        {

        }
    }
}
