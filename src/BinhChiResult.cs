/*
 * Holds one player's results read from a server message: userId, an int results array, then an
 * array of BinhChi hands.
 */
using System.IO;
using tofu.god.serialization;

public class BinhChiResult : tofu.god.serialization.TofuSerializable
{
    public int userId;
    public int chi;

    public int[] results = new int[4];
    public BinhChi[] hands = new BinhChi[4];


    public BinhChiResult()
    {

    }

    public BinhChiResult(int userId, int chi)
    {

        this.userId = userId;
        this.chi = chi;

    }

    public void Deserialize(BinaryReader input)
    {
        this.userId = SerializationUtil.ReadInt(input);
        results = SerializationUtil.deserializeIntArray(input);
        // Hands are copied into the four-slot hands array, so the message must carry at most four;
        // with fewer, the trailing slots stay null.
        TofuSerializable[] hands = SerializationUtil.deserializeArray(input, typeof(BinhChi));
        for (int i = 0; i < hands.Length; i++)
        {
            this.hands[i] = (BinhChi)hands[i];
        }

    }

    public void Serialize(BinaryWriter output)
    {

    }
}
