/*
 * Holds one player's result for a round, read from a server message. Deserialize follows wire
 * order, not declaration order: the three Chi arrays and soAt come before the hands, and chiThang,
 * chiSap, sapArr, totalChi and totalGold come last. Serialize writes nothing.
 */
using System.IO;
using tofu.god.serialization;

public class BinhPlayerResult : tofu.god.serialization.TofuSerializable
{
    public const int TYPE_NORMAL = 0;
    public const int TYPE_MAU_BINH = 1;
    public const int TYPE_BINH_LUNG = 2;

    public int userId;
    public int type;
    public int chiThang;
    public int chiSap;
    public int totalChi;
    public int totalGold;


    /// <summary>
    /// These four-element arrays are only starting values; Deserialize replaces each with the array
    /// it reads, whose length follows the message. opponentHands is the exception and is filled in
    /// place, so it holds at most four hands.
    /// </summary>
    public int[] soAt = new int[4];
    public BinhHand[] opponentHands = new BinhHand[4];
    public long[] totalGoldArr = new long[4];

    public int[] Chi1 = new int[4];
    public int[] Chi2 = new int[4];
    public int[] Chi3 = new int[4];
    public int[] sapArr = new int[4];
    public BinhPlayerResult()
    {
    }

    public void Deserialize(BinaryReader input)
    {
        userId = SerializationUtil.ReadInt(input);
        type = SerializationUtil.ReadInt(input);
        Chi1 = SerializationUtil.deserializeIntArray(input);
        Chi2 = SerializationUtil.deserializeIntArray(input);
        Chi3 = SerializationUtil.deserializeIntArray(input);
        soAt = SerializationUtil.deserializeIntArray(input);
        TofuSerializable[] hands = SerializationUtil.deserializeArray(input, typeof(BinhHand));
        for (int i = 0; i < hands.Length; i++)
        {
            this.opponentHands[i] = (BinhHand)hands[i];
        }
        totalGoldArr = SerializationUtil.deserializeLongArray(input);
        chiThang = SerializationUtil.ReadInt(input);
        chiSap = SerializationUtil.ReadInt(input);
        sapArr = SerializationUtil.deserializeIntArray(input);
        totalChi = SerializationUtil.ReadInt(input);
        // totalGold is read as an int, while totalGoldArr holds longs.
        totalGold = SerializationUtil.ReadInt(input);
    }

    public void Serialize(BinaryWriter output)
    {

    }
}
