/*
 * Holds the client-side XoSo records. XoSo and XoSoHistory read themselves from the big-endian
 * stream through SerializationUtil. XoSoBet is a plain container filled through its constructor
 * and has no wire format here.
 */
using System.Net.Sockets;
using System.IO;
using UnityEngine;

namespace tofu.god.model
{
	public class XoSo:tofu.god.serialization.TofuSerializable
	{

		public int timeStart;
		
		public string jsonResult;
		
		public XoSo()
		{

		}

		public  void Deserialize(BinaryReader input)
		{
			timeStart = tofu.god.serialization.SerializationUtil.ReadInt(input);
			// jsonResult keeps the raw UTF-8 string read from the stream, and nothing here parses
			// it.
			jsonResult = tofu.god.serialization.SerializationUtil.ReadString(input);

		}
		
		public  void Serialize(BinaryWriter output)
		{
		}
		
		
	};
}
namespace tofu.god.model
{
	/// <summary>
	/// Not a TofuSerializable, so it cannot be passed to SerializationUtil's deserialize or
	/// Serialize methods.
	/// </summary>
	public class XoSoBet{
		public int id;
		public string name;
		public long time;
		public string value;
		public long money;
		public int type;
		
		public XoSoBet(){ }
		public XoSoBet(int _id, string _name, long _time, string _value, long _money, int _type){
			id = _id;
			name = _name;
			time = _time;
			value = _value;
			money = _money;
			type = _type;
		}

		
	}
	
}
namespace tofu.god.model
{
	public class XoSoHistory:tofu.god.serialization.TofuSerializable
	{			
		public int userId;
		public int xosoId;
		public long time;
		public int type;
		public long bet;
		public long award;
		public string data;
		/// <summary>
		/// status starts at 0, but Deserialize always overwrites it with the last int in the
		/// record.
		/// </summary>
		public int status = 0;
		
		public XoSoHistory()
		{

		}
		public  void Deserialize(BinaryReader input)
		{
			userId = tofu.god.serialization.SerializationUtil.ReadInt(input);
			xosoId = tofu.god.serialization.SerializationUtil.ReadInt(input);
			time = tofu.god.serialization.SerializationUtil.ReadLong(input);
			type = tofu.god.serialization.SerializationUtil.ReadInt(input);
			bet = tofu.god.serialization.SerializationUtil.ReadLong(input);
			award = tofu.god.serialization.SerializationUtil.ReadLong(input);
			data = tofu.god.serialization.SerializationUtil.ReadString(input);
			status = tofu.god.serialization.SerializationUtil.ReadInt(input);
			
		}
		public  void Serialize(BinaryWriter output)
		{
		}
		
		
	};
}
