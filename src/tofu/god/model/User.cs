/*
 * Mirrors a user profile exchanged with the server. Deserialize and Serialize handle the same
 * sixteen fields in the same order, with tid nested as a framed object, so the writer's output
 * lines up with the reader field for field. The copy constructor repeats that field list, so an
 * added field has to be added in all three places at the matching position.
 */
using System.Net.Sockets;
using System.IO;
using UnityEngine;

namespace tofu.god.model
{
	public class User:tofu.god.serialization.TofuSerializable
	{
		public  int id;
		/// <summary>
		/// The non-null defaults matter: WriteString passes the value to Encoding.UTF8.GetBytes,
		/// which throws on null, so an instance serialized before Deserialize writes empty strings
		/// instead. level, percenExp and avatarId start at -1 until they are read.
		/// </summary>
		public  string name= string.Empty;
		public  int level = -1;
		public  int percenExp = -1;
		public  int avatarId = -1;
		public TID tid;
		public  string status = string.Empty;

		public  int gender;
		public  string phone = string.Empty;
		public  string birthDay = string.Empty;
		public  int vip;
		public  string avatarUrl = string.Empty;
		public  int taiphu;
		public  string taiphuTitle = string.Empty;
		public  long vipDay;
		public  string myCode = string.Empty;
		
		public  User()
		{
		}
		/// <summary>
		/// Copies each field by assignment. copy must not be null, or the first access throws
		/// NullReferenceException.
		/// </summary>
		public User(User copy)
		{
			this.id = copy.id;
			this.name = copy.name;
			this.level = copy.level;
			this.percenExp = copy.percenExp;
			this.avatarId = copy.avatarId;
			this.tid = copy.tid;
			this.status = copy.status;
			
			this.gender = copy.gender;
			this.phone = copy.phone;
			this.birthDay = copy.birthDay;
			this.vip = copy.vip;
			this.avatarUrl = copy.avatarUrl;
			this.taiphu = copy.taiphu;
			this.taiphuTitle = copy.taiphuTitle;
			this.vipDay = copy.vipDay;
			this.myCode = copy.myCode;
		}
		public  void Deserialize(BinaryReader input)
		{
			id = tofu.god.serialization.SerializationUtil.ReadInt(input);
			name = tofu.god.serialization.SerializationUtil.ReadString(input);
			level = tofu.god.serialization.SerializationUtil.ReadInt(input);
			percenExp = tofu.god.serialization.SerializationUtil.ReadInt(input);
			avatarId = tofu.god.serialization.SerializationUtil.ReadInt(input);
			// A NULL-marked or failed nested tid leaves tid null rather than aborting the read,
			// because deserialize catches and logs its own exceptions.
			tid = (TID)tofu.god.serialization.SerializationUtil.deserialize(input, typeof(TID)) ;
			status = tofu.god.serialization.SerializationUtil.ReadString(input);
			gender = tofu.god.serialization.SerializationUtil.ReadInt(input);
			phone = tofu.god.serialization.SerializationUtil.ReadString(input);
			birthDay = tofu.god.serialization.SerializationUtil.ReadString(input);
			vip = tofu.god.serialization.SerializationUtil.ReadInt(input);
			avatarUrl = tofu.god.serialization.SerializationUtil.ReadString(input);
			taiphu = tofu.god.serialization.SerializationUtil.ReadInt(input);
			taiphuTitle = tofu.god.serialization.SerializationUtil.ReadString(input);
			// vipDay is the only 8-byte field in the record.
			vipDay = tofu.god.serialization.SerializationUtil.ReadLong(input);
			myCode = tofu.god.serialization.SerializationUtil.ReadString(input);
		}
		
		public  void Serialize(BinaryWriter output)
		{
			tofu.god.serialization.SerializationUtil.WriteInt(output, id);
			tofu.god.serialization.SerializationUtil.WriteString(output, name);
			tofu.god.serialization.SerializationUtil.WriteInt(output, level);
			tofu.god.serialization.SerializationUtil.WriteInt(output, percenExp);
			tofu.god.serialization.SerializationUtil.WriteInt(output, avatarId);
			// Writes tid with its own marker and end byte, matching the nested read in
			// Deserialize.
			output.Write(tofu.god.serialization.SerializationUtil.Serialize(tid));
			tofu.god.serialization.SerializationUtil.WriteString(output, status);
			
			tofu.god.serialization.SerializationUtil.WriteInt(output, gender);
			tofu.god.serialization.SerializationUtil.WriteString(output, phone);
			tofu.god.serialization.SerializationUtil.WriteString(output, birthDay);
			tofu.god.serialization.SerializationUtil.WriteInt(output, vip);
			tofu.god.serialization.SerializationUtil.WriteString(output, avatarUrl);
			tofu.god.serialization.SerializationUtil.WriteInt(output, taiphu);
			tofu.god.serialization.SerializationUtil.WriteString(output, taiphuTitle);
			tofu.god.serialization.SerializationUtil.WriteLong(output, vipDay);
			tofu.god.serialization.SerializationUtil.WriteString(output, myCode);
			
		}
	};
	}
