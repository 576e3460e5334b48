/*
 * Holds the settings of one bingo round from a server message. Deserialize reads id, four int
 * fields, the start and end times, a nested Gift prize and then waitTime; Serialize writes
 * nothing.
 */
using System.IO;
using tofu.god.model;
using tofu.god.serialization;
using UnityEngine;

public class BingoInfo : TofuSerializable
{
    public int id;
	public int cellPriceGem;
	public int cellPriceGold;
	public int cellCount;
	public int cellSelected;
	public long startTime;
	public long endTime;
	public Gift prize;
	public long waitTime; // waiting to start play 

    public void Deserialize(BinaryReader input)
    {
        this.id = SerializationUtil.ReadInt(input);
        Debug.Log("id : " + this.id);
        this.cellPriceGem = SerializationUtil.ReadInt(input);
        this.cellPriceGold = SerializationUtil.ReadInt(input);
        this.cellCount = SerializationUtil.ReadInt(input);
        this.cellSelected = SerializationUtil.ReadInt(input);
        this.startTime = SerializationUtil.ReadLong(input);
        this.endTime = SerializationUtil.ReadLong(input);
        // Gift is read in the middle of the stream, so waitTime lines up only if Gift reads
        // exactly its own bytes.
        this.prize = (Gift)SerializationUtil.deserialize(input, typeof(Gift));
        this.waitTime = SerializationUtil.ReadLong(input);
    }

    public void Serialize(BinaryWriter output)
    {
    }
}
