/*
 * Holds one bingo round from a server message. Deserialize reads id, winnerId and cellResult, lets
 * BingoInfo read its nested record, and then reads the cells array, so the nested layout decides
 * where cells begins.
 */
using System.IO;
using UnityEngine;
using tofu.god.model;
using tofu.god.serialization;

public class Bingo : TofuSerializable
{
    public int id;
    public int[] cells;
    public int winnerId;
    public BingoInfo info;
    public int cellResult;

    public void Deserialize(BinaryReader input)
    {
        this.id = SerializationUtil.ReadInt(input);
        Debug.Log("id" + this.id);
        this.winnerId = SerializationUtil.ReadInt(input);
        this.cellResult = SerializationUtil.ReadInt(input);
        this.info = (BingoInfo)SerializationUtil.deserialize(input, typeof(BingoInfo));
        this.cells = SerializationUtil.deserializeIntArray(input);
    }

    public void Serialize(BinaryWriter output)
    {
    }


}
