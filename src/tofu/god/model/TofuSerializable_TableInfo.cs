/*
 * Decodes table descriptions and a TaiXiu summary from the server's binary stream. TableInfo can
 * also write itself back out in the same field order, with its tid embedded as a nested object
 * framed by SerializationUtil's marker bytes, so the reader and writer must stay in step field by
 * field. TaiXiu only reads, then logs its counts, totals and bet time through Unity's Debug.Log.
 */
using System.Net.Sockets;
using System.IO;
using UnityEngine;

namespace tofu.god.model
{
	public class TableInfo:tofu.god.serialization.TofuSerializable
	{
		public  int id;
		
		public TID tid;
		public  string name;
		
		public  int tableType;
		public  int size;
		public  long bigBlind;
		public  long minBet;
		/// <summary>
		/// These defaults (0, and 4 players) apply only to instances never passed to Deserialize,
		/// because Deserialize overwrites every one of them.
		/// </summary>
		public int vip = 0;
		public int solo = 0;
		public int maxNumberOfPlayer = 4;
		
		public int special1 = 0;
		public int currentMoney=0;
		
		public TableInfo()
		{

		}

		public  void Deserialize(BinaryReader input)
		{
			id = tofu.god.serialization.SerializationUtil.ReadInt(input);
			// tid is a nested object: deserialize reads its marker and its fields, then skips to
			// its end marker. On a NULL marker or any exception it yields null instead of
			// throwing.
			tid = (TID)tofu.god.serialization.SerializationUtil.deserialize(input, typeof(TID)) ;
			name = tofu.god.serialization.SerializationUtil.ReadString(input);
			tableType = tofu.god.serialization.SerializationUtil.ReadInt(input);
			size = tofu.god.serialization.SerializationUtil.ReadInt(input);
			bigBlind = tofu.god.serialization.SerializationUtil.ReadLong(input);
			minBet = tofu.god.serialization.SerializationUtil.ReadLong(input);
			vip = tofu.god.serialization.SerializationUtil.ReadInt (input);
			solo = tofu.god.serialization.SerializationUtil.ReadInt (input);
			maxNumberOfPlayer = tofu.god.serialization.SerializationUtil.ReadInt (input);
			special1 = tofu.god.serialization.SerializationUtil.ReadInt (input);
			// currentMoney is a 4-byte int on the wire, unlike the 8-byte bigBlind and minBet.
			currentMoney = tofu.god.serialization.SerializationUtil.ReadInt (input);
			
		}
		
		public  void Serialize(BinaryWriter output)
		{
			tofu.god.serialization.SerializationUtil.WriteInt(output, id);
			// Serialize(tid) returns the nested object already framed with its marker bytes, so
			// the raw array is written as is to match the nested read in Deserialize.
			output.Write(tofu.god.serialization.SerializationUtil.Serialize(tid));
			tofu.god.serialization.SerializationUtil.WriteString(output, name);
			tofu.god.serialization.SerializationUtil.WriteInt(output, tableType);
			tofu.god.serialization.SerializationUtil.WriteInt(output, size);
			tofu.god.serialization.SerializationUtil.WriteLong(output, bigBlind);
			tofu.god.serialization.SerializationUtil.WriteLong(output, minBet);
			tofu.god.serialization.SerializationUtil.WriteInt (output, vip);
			tofu.god.serialization.SerializationUtil.WriteInt (output, solo);
			tofu.god.serialization.SerializationUtil.WriteInt (output, maxNumberOfPlayer);
			tofu.god.serialization.SerializationUtil.WriteInt (output, special1);
			tofu.god.serialization.SerializationUtil.WriteInt (output, currentMoney);
		}

		public const int TYPE_CHIP = 2;
		public const int TYPE_MEGA = 1;
		
	};

}

/// <summary>
/// TaiXiu is declared in the global namespace, outside tofu.god.model.
/// </summary>
public class TaiXiu : tofu.god.serialization.TofuSerializable
{

	public int id;
	public int state;
	public int countTai;
	public int countXiu;
	public long totalTai;
	public long totalXiu;
	public int betTime;

	public TaiXiu()
	{
		
	}
	public void Deserialize(System.IO.BinaryReader input)
	{
		id = tofu.god.serialization.SerializationUtil.ReadInt(input);
		state = tofu.god.serialization.SerializationUtil.ReadInt(input);
		countTai = tofu.god.serialization.SerializationUtil.ReadInt(input);
		countXiu = tofu.god.serialization.SerializationUtil.ReadInt(input);
		totalTai = tofu.god.serialization.SerializationUtil.ReadLong(input);
		totalXiu = tofu.god.serialization.SerializationUtil.ReadLong(input);
		betTime = tofu.god.serialization.SerializationUtil.ReadInt(input);

		// Logs the decoded values to the Unity console on every Deserialize call.
		Debug.Log("countTai = " + countTai + "");
		Debug.Log("countXiu = " + countXiu + "");
		Debug.Log("totalTai = " + totalTai + "");
		Debug.Log("totalXiu = " + totalXiu + "");
		Debug.Log("betTime = " + betTime + "");


	}
	public void Serialize(System.IO.BinaryWriter output)
	{
	}
	
}
