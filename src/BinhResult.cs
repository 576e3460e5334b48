/*
 * Holds the result of a round read from a server message: userId, totalMoney, tienchiAt, an array
 * of BinhPlayerResultInfo, then maxSap. Exceptions are logged and swallowed, which leaves the
 * later fields at their old values.
 */
using System.IO;
using tofu.god.serialization;
using UnityEngine;

public class BinhResult : tofu.god.serialization.TofuSerializable
{


    public int userId;
    public long totalMoney;
    public long tienchiAt;



    public BinhPlayerResultInfo[] playerResults;

    public int maxSap;

    public BinhResult()
    {
    }


    public void Deserialize(BinaryReader input)
    {
        try
        {
            userId = SerializationUtil.ReadInt(input);
            this.totalMoney = SerializationUtil.ReadLong(input);
            this.tienchiAt = SerializationUtil.ReadLong(input);
            TofuSerializable[] playerResults = SerializationUtil.deserializeArray(input, typeof(BinhPlayerResultInfo));
            // When the array read is null, playerResults keeps its old value (null on a fresh
            // instance), and reading goes on with maxSap.
            if (playerResults != null)
            {
                this.playerResults = new BinhPlayerResultInfo[playerResults.Length];
                for (int i = 0; i < playerResults.Length; i++)
                {
                    this.playerResults[i] = (BinhPlayerResultInfo)playerResults[i];
                }
            }
            this.maxSap = SerializationUtil.ReadInt(input);

        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.StackTrace);
        }
    }

    public void Serialize(BinaryWriter output)
    {

    }
}
