/*
 * Implements the binary wire format shared by the model classes. Primitives are big-endian: each
 * Read reverses the bytes before BitConverter decodes them, and each Write reverses them after
 * encoding. Objects and arrays start with a NULL or NOT_NULL marker byte. Objects end with
 * SIG_OBJ_END, and after a model's Deserialize returns, the readers skip any bytes up to that
 * marker, so a record may carry trailing bytes the model never reads. Object arrays add a 4-byte
 * count and a closing end marker; primitive arrays carry only the count.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace tofu.god.serialization
{
	class SerializationUtil
	{
		/// <summary>
		/// NULL or NOT_NULL comes before each object and array, and SIG_OBJ_END closes each object
		/// and each object array.
		/// </summary>
		public const sbyte NULL = 93;
		public const sbyte NOT_NULL = 125; 
		public const sbyte SIG_MAP = 48; 
		public const sbyte SIG_OBJ_END = 57;
		
		public SerializationUtil ()
		{
			
		}




		public static TofuSerializable deserialize(byte[] data, System.Type c)
		{
			BinaryReader input = new BinaryReader(new MemoryStream(data));

			return deserialize(input, c);
		}
		
		/// <summary>
		/// Returns null for a NULL marker, and treats any other first byte as present, not only
		/// NOT_NULL. c must be a TofuSerializable type with a public parameterless constructor,
		/// because Activator.CreateInstance builds the instance before Deserialize fills it. Any
		/// exception, including a read past the end of the stream, is logged and turned into null,
		/// so the caller cannot tell a failure from a null object.
		/// </summary>
		public static TofuSerializable deserialize(BinaryReader input, System.Type c)
		{
            try
            {
                if (input.ReadSByte() == NULL)
                {
                    return null;
                }
                TofuSerializable obj = (TofuSerializable)Activator.CreateInstance(c);
                obj.Deserialize(input);
				// Skips whatever the model left unread, up to and including the end marker. If no
				// end marker remains, ReadSByte throws EndOfStreamException, and the catch turns
				// that into null.
				sbyte checkSymbol;
				do 
				{
					checkSymbol = input.ReadSByte();
				}
				while(checkSymbol != SIG_OBJ_END);
				
                return obj;
            }
            catch (System.Exception ex)
            {
				Debug.LogException(ex);
                return null;
            }
		}
		
		public static TofuSerializable[] deserializeArray(byte[] data, System.Type c)
		{
			BinaryReader input = new BinaryReader(new MemoryStream(data));
            return deserializeArray(input, c);
		}
		
		/// <summary>
		/// Unlike deserialize, this returns null for any first byte other than NOT_NULL, and it
		/// rethrows exceptions from elements instead of swallowing them. For two elements with the
		/// second one null, the bytes are: NOT_NULL, the count 2 as four bytes, NOT_NULL, the first
		/// element's fields, SIG_OBJ_END, NULL, then the closing SIG_OBJ_END.
		/// </summary>
		public static TofuSerializable[] deserializeArray(BinaryReader input, System.Type c)
		{
			TofuSerializable[] retVal = null;
            sbyte nullByte = input.ReadSByte();
            if (nullByte == NOT_NULL)
            {
                // Each element takes at least its one marker byte, so 1 is the smallest element
                // size for the length check.
                int len = ReadLength(input, 1);
				retVal = new TofuSerializable[len];
                for (int i = 0; i < len; i++)
                {
						// A failure is logged and passed on to the caller, since the stream
						// position is then unknown.
						try {
							if(input.ReadSByte() == NOT_NULL)
							{
								TofuSerializable obj = (TofuSerializable)Activator.CreateInstance(c);
				                obj.Deserialize(input);
				
				                retVal[i] = obj;
								sbyte checkSymbol;
								do 
								{
									checkSymbol = input.ReadSByte();
								}
								while(checkSymbol != SIG_OBJ_END);
							}
							else {
								retVal[i] = null;
							}
				        }
				        catch (Exception ex)
				        {
							Debug.LogException(ex);
							throw;
				        }
                }
            }
            else
            {
                return null;
            }


			// Consumes the closing end marker that SerializeArray writes after the last element. A
			// null array never has one, which is why the NULL path returns before this loop.
			sbyte checkSymbol1;
			do 
			{
				checkSymbol1 = input.ReadSByte();
			}
			while(checkSymbol1 != SIG_OBJ_END);
			
            return retVal;
		}
		
		public static float[] deserializeFloatArray(byte[] data)
		{
			BinaryReader input = new BinaryReader(new MemoryStream(data));
			return deserializeFloatArray(input);
		}
		
		/// <summary>
		/// NULL returns null. NOT_NULL is followed by a 4-byte count and that many 4-byte floats,
		/// with no end marker. Any other marker also returns null.
		/// </summary>
		public static float[] deserializeFloatArray(BinaryReader input)
		{
			sbyte nullByte = input.ReadSByte();
            if (nullByte == NULL)
            {
                return null;
            }
            if (nullByte == NOT_NULL)
			{
				int len = ReadLength(input, 4);
                float[] arr = new float[len];
                for (int i = 0; i < len; i++)
                {
                    arr[i] = SerializationUtil.ReadFloat(input);
                }
                return arr;
			}
			return null;
		}
		
		public static int[] deserializeIntArray(byte[] data)
		{
			BinaryReader input = new BinaryReader(new MemoryStream(data));
			return deserializeIntArray(input);
		}
		
		public static int[] deserializeIntArray(BinaryReader input)
		{
			sbyte nullByte = input.ReadSByte();
            if (nullByte == NULL)
            {
                return null;
            }
            if (nullByte == NOT_NULL)
			{
				int len = ReadLength(input, 4);
                int[] arr = new int[len];
                for (int i = 0; i < len; i++)
                {
                	arr[i] = SerializationUtil.ReadInt(input);
                }
                return arr;
			}
			return null;
		}
		
		public static long[] deserializeLongArray(byte[] data)
		{
			BinaryReader input = new BinaryReader(new MemoryStream(data));
			return deserializeLongArray(input);
		}
		
		/// <summary>
		/// Same layout as the float reader, but with 8-byte longs, so the length check divides the
		/// remaining bytes by 8.
		/// </summary>
		public static long[] deserializeLongArray(BinaryReader input)
		{
			sbyte nullByte = input.ReadSByte();
            if (nullByte == NULL)
            {
                return null;
            }
            if (nullByte == NOT_NULL)
			{
				int len = ReadLength(input, 8);
                long[] arr = new long[len];
                for (int i = 0; i < len; i++)
                {
                	arr[i] = SerializationUtil.ReadLong(input);
                }
                return arr;
			}
			return null;
		}
		
		public static string[] deserializeStringArray(byte[] data)
		{
			BinaryReader input = new BinaryReader(new MemoryStream(data));
			return deserializeStringArray(input);
		}
		
		/// <summary>
		/// Same layout with strings. Each string has at least its 2-byte length prefix, hence the
		/// minimum element size of 2.
		/// </summary>
		public static string[] deserializeStringArray(BinaryReader input)
		{
			sbyte nullByte = input.ReadSByte();
            if (nullByte == NULL)
            {
                return null;
            }
            if (nullByte == NOT_NULL)
			{
				int len = ReadLength(input, 2);
				
                string[] arr = new string[len];
                for (int i = 0; i < len; i++)
                {
                	arr[i] = SerializationUtil.ReadString(input);

                }
                return arr;
			}
			return null;
		}
		
		/// <summary>
		/// Frames one object as NULL alone, or as NOT_NULL, its fields, then SIG_OBJ_END. The
		/// result is exactly the input deserialize expects, and it is what TableInfo and User embed
		/// for tid.
		/// </summary>
		public static byte[] Serialize(TofuSerializable obj)
		{
			MemoryStream ms = new MemoryStream();
            BinaryWriter output = new BinaryWriter(ms);
            if (obj == null)
            {
                output.Write(NULL);
            }
            else
            {
                output.Write(NOT_NULL);
                obj.Serialize(output);
                output.Write(SIG_OBJ_END);
            }
			return ms.ToArray();
		}
		
		/// <summary>
		/// Writes NOT_NULL, the count, and each element framed as in Serialize (or a lone NULL for
		/// a null entry), then a closing SIG_OBJ_END that deserializeArray consumes after its loop.
		/// </summary>
		public static byte[] SerializeArray(TofuSerializable[] arr)
		{
			MemoryStream ms = new MemoryStream();
            BinaryWriter output = new BinaryWriter(ms);
            if (arr == null)
            {
                output.Write(NULL);
            }
            else
            {
                output.Write(NOT_NULL);
                WriteInt(output, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
					if(arr[i] != null) {
						output.Write(NOT_NULL);
	                    arr[i].Serialize(output);
              			output.Write(SIG_OBJ_END);
					} else {
                     output.Write(NULL);
               		}
                }
                output.Write(SIG_OBJ_END);
            }
			return ms.ToArray();
		}
		
    	/// <summary>
    	/// Writes NULL alone, or NOT_NULL, a 4-byte count and the floats. There is no end marker,
    	/// which matches deserializeFloatArray.
    	/// </summary>
    	public static byte[] SerializeFloatArray(float[] arr)
    	{
    		MemoryStream ms = new MemoryStream();
            BinaryWriter output = new BinaryWriter(ms);
            if (arr == null)
            {
                output.Write(NULL);
            }
            else
            {
                output.Write(NOT_NULL);
                WriteInt(output, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    WriteFloat(output, arr[i]);
                }
            }
            return ms.ToArray();
    	}
    	
    	public static byte[] SerializeIntArray(int[] arr)
    	{
    		MemoryStream ms = new MemoryStream();
            BinaryWriter output = new BinaryWriter(ms);
            if (arr == null)
            {
                output.Write(NULL);
            }
            else
            {
                output.Write(NOT_NULL);
                WriteInt(output, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                   	WriteInt(output, arr[i]);
                }
            }
			return ms.ToArray();
    	}
    	
    	public static byte[] SerializeLongArray(long[] arr)
    	{
    		MemoryStream ms = new MemoryStream();
            BinaryWriter output = new BinaryWriter(ms);
            if (arr == null)
            {
                output.Write(NULL);
            }
            else
            {
                output.Write(NOT_NULL);
                WriteInt(output, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                   	WriteLong(output, arr[i]);
                }
            }
			return ms.ToArray();
    	}
    	
    	/// <summary>
    	/// Each element goes through WriteString, so no element may be null.
    	/// </summary>
    	public static byte[] SerializeStringArray(string[] arr)
    	{
    		MemoryStream ms = new MemoryStream();
            BinaryWriter output = new BinaryWriter(ms);
            if (arr == null)
            {
                output.Write(NULL);
            }
            else
            {
                output.Write(NOT_NULL);
                WriteInt(output, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                   	WriteString(output, arr[i]);
                }
            }
			return ms.ToArray();    		
    	}
		
		/// <summary>
		/// Reads one byte. Reversing a single byte changes nothing, and BitConverter treats any
		/// nonzero byte as true.
		/// </summary>
		public static bool ReadBool(BinaryReader input)
		{
			byte[] b = input.ReadBytes(1);
			Array.Reverse(b);
			
			return BitConverter.ToBoolean(b, 0);	
		}
		
		public static void WriteBool(BinaryWriter output, bool value)
		{
			byte[] b = BitConverter.GetBytes(value);
			Array.Reverse(b);					

			output.Write(b);
		}
		
		/// <summary>
		/// Reverses the 4 big-endian bytes for BitConverter: 00 00 01 2C becomes 2C 01 00 00, which
		/// decodes as 300 on a little-endian host. With fewer than 4 bytes left, ReadBytes returns
		/// a short array and ToInt32 throws ArgumentException.
		/// </summary>
		public static int ReadInt(BinaryReader input)
		{
			byte[] b = input.ReadBytes(4);
			Array.Reverse(b);
			
			return BitConverter.ToInt32(b, 0);	
		}
		
		/// <summary>
		/// Reads a 4-byte count and rejects it before any array is allocated if it is negative or,
		/// on a seekable stream, larger than the remaining bytes could hold at minElementSize each.
		/// For example, 10 bytes left with minElementSize 4 allows at most 10 / 4 = 2, so a count
		/// of 3 throws IOException. Non-seekable streams get only the negative check.
		/// </summary>
		private static int ReadLength(BinaryReader input, int minElementSize)
		{
			int len = ReadInt(input);
			Stream s = input.BaseStream;
			if (len < 0 || (s.CanSeek && len > (s.Length - s.Position) / minElementSize))
			{
				throw new IOException("Array length out of range: " + len);
			}
			return len;
		}
		
		public static void WriteInt(BinaryWriter output, int value)
		{
			byte[] b = BitConverter.GetBytes(value);
			Array.Reverse(b);					

			output.Write(b);
		}
		
		public static float ReadFloat(BinaryReader input)
		{
			byte[] b = input.ReadBytes(4);
			Array.Reverse(b);
			
		    float x = BitConverter.ToSingle(b, 0);
			return x;	
		}
		
		public static void WriteFloat(BinaryWriter output, float value)
		{
			byte[] b = BitConverter.GetBytes(value);
			Array.Reverse(b);					

			output.Write(b);
		}
		
		/// <summary>
		/// Reads a 2-byte big-endian signed length, then that many bytes as UTF-8. A length with
		/// the top bit set decodes as negative, and ReadBytes throws. If the stream ends early, the
		/// fewer bytes are decoded without an error.
		/// </summary>
		public static string ReadString(BinaryReader input)
		{
			var len = input.ReadBytes(2);
			Array.Reverse(len);
			
			var bytes = input.ReadBytes(BitConverter.ToInt16(len, 0));
			return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
		}
		
		public static void WriteShort(BinaryWriter output, short value)
		{
			byte[] b = BitConverter.GetBytes(value);
			Array.Reverse(b);					

			output.Write(b);
		}		

		/// <summary>
		/// Writes the UTF-8 byte count, not the character count, as a 2-byte big-endian short, so
		/// "ab" becomes 00 02 61 62. value must not be null, since GetBytes throws
		/// ArgumentNullException on null.
		/// </summary>
		public static void WriteString(BinaryWriter output, string value)
		{
			var bytes = Encoding.UTF8.GetBytes(value);
			WriteShort(output, (short)bytes.Length);
			output.Write(bytes);
		}
		
		
		
		public static void WriteLong(BinaryWriter output, long value)
		{
			byte[] b = BitConverter.GetBytes(value);
			Array.Reverse(b);					

			output.Write(b);
		}

		/// <summary>
		/// Reverses the 8 big-endian bytes before ToInt64, the same way ReadInt handles 4.
		/// </summary>
		public static long ReadLong(BinaryReader input){

			var bytes = input.ReadBytes(8);
			Array.Reverse(bytes);
			return BitConverter.ToInt64(bytes, 0);
		}
	}
}
