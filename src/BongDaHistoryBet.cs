/*
 * Holds one bet history entry read from a server message, including the nested BongDa match it
 * refers to. Several of the values read are also written to the Unity log.
 */
using System.IO;
using tofu.god.serialization;
using UnityEngine;

public class BongDaHistoryBet : tofu.god.serialization.TofuSerializable
{
    public int matchID;
    public int matchStatus;
    public int reward;
    public long bet;
    public int choose;
    public int type;

    public BongDa bongda;

    public long money;
    public BongDaHistoryBet()
    {
    }

    public void Deserialize(BinaryReader input)
    {
        
        this.matchID = SerializationUtil.ReadInt(input);
        this.matchStatus = SerializationUtil.ReadInt(input);
        this.reward = SerializationUtil.ReadInt(input);
        this.bet = SerializationUtil.ReadLong(input);
        this.type = SerializationUtil.ReadInt(input);
        // The nested BongDa reads its own fourteen values here. Because of that, choose and money
        // are read only after it, and type is read before it even though it is declared after
        // choose.
        this.bongda = (BongDa)SerializationUtil.deserialize(input, typeof(BongDa));
        this.choose = SerializationUtil.ReadInt(input);

        this.money = SerializationUtil.ReadLong(input);



        Debug.Log("matchID" + this.matchID);
        Debug.Log("matchStatus" + this.matchStatus);
        Debug.Log("reward" + this.reward);
        Debug.Log("bet" + this.bet);
        Debug.Log("type" + this.type);
    }

    public void Serialize(BinaryWriter output)
    {
      
    }
}
