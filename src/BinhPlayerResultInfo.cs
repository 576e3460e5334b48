/*
 * Holds one player's settlement for a round, read from a server message. Deserialize reads userId,
 * the three money values, more longs, two ints and type, logs the record, and then reads the
 * nested BinhHand and the soChi array. Any exception is logged and swallowed: fields read before
 * the failure keep their new values and later ones keep their old ones.
 */
using System.IO;
using tofu.god.serialization;
using UnityEngine;

public class BinhPlayerResultInfo : tofu.god.serialization.TofuSerializable
{
    public int userId;
    public int type;
    public long[] money;
    public long firstWin;
    public long aceMoney;
    public long allLose;
    public long total;
    public long tienSapLang;

    public int isSap;
    public int batSapLang;

    public int[] soChi;

    public BinhHand hand;

    public BinhPlayerResultInfo()
    {

    }

    public void Deserialize(BinaryReader input)
    {
        try
        {
            this.money = new long[3];
            this.userId = SerializationUtil.ReadInt(input);
            this.money[0] = SerializationUtil.ReadLong(input);

            this.money[1] = SerializationUtil.ReadLong(input);
            this.money[2] = SerializationUtil.ReadLong(input);
            this.firstWin = SerializationUtil.ReadLong(input);
            this.aceMoney = SerializationUtil.ReadLong(input);
            // total is read before allLose, the reverse of their declaration order.
            this.total = SerializationUtil.ReadLong(input);
            this.allLose = SerializationUtil.ReadLong(input);
            this.tienSapLang = SerializationUtil.ReadLong(input);
            this.batSapLang = SerializationUtil.ReadInt(input);
            this.isSap = SerializationUtil.ReadInt(input); // Is sap
            this.type = SerializationUtil.ReadInt(input);
            Debug.Log(this.ToString());
            this.hand = (BinhHand)SerializationUtil.deserialize(input, typeof(BinhHand));
            this.soChi = SerializationUtil.deserializeIntArray(input);

        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.StackTrace);
        }
    }

    public void Serialize(BinaryWriter output)
    {

    }
    /// <summary>
    /// This method is not marked override, so only calls made through a BinhPlayerResultInfo
    /// reference, like the one in Deserialize, reach it. Its labels differ from the field names:
    /// tienAt shows aceMoney and tiensap shows allLose.
    /// </summary>
    public string ToString()
    {
        return "userid = " + this.userId + " - type = " + this.type
            + " - chi1 = " + this.money[0] + " - chi2 = " + this.money[1] + " - chi3 = " + this.money[2] + " - MauBinh = " + this.firstWin
            + "\n - tienAt = " + this.aceMoney + " - sap3chi = " + this.isSap + " - tiensap = " + this.allLose
            + " - batSapLang = " + this.batSapLang + " - tienSapLang = " + this.tienSapLang + " - total = " + this.total;
    }
}
