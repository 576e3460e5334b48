/*
 * Parses a fixed sample layout from a byte array: a 4-byte value, a 4-byte float, then two byte
 * strings, each prefixed by a 2-byte length. Every multi-byte field is big-endian and is reversed
 * before conversion, and the decoded values stay in locals.
 */
using UnityEngine;
using System.IO;
namespace tofu.god.serialization {
	class Serialization {
		
		public Serialization ()
		{
			
			
			
		}
		
		
		public static void getTest(byte[] bytes){
			Stream stream = new MemoryStream(bytes);
			BinaryReader input = new BinaryReader(stream);
			
			var timer = input.ReadBytes(4);
			System.Array.Reverse(timer);
			
			var balance = input.ReadBytes(4);
			System.Array.Reverse(balance);
			var balanceFloat = System.BitConverter.ToSingle(balance, 0);
			
			var len = input.ReadBytes(2);
			System.Array.Reverse(len);
			
			var firstname = input.ReadBytes(System.BitConverter.ToInt16(len, 0));
			
			len = input.ReadBytes(2);
			System.Array.Reverse(len);
			
			var lastname = input.ReadBytes(System.BitConverter.ToInt16(len, 0));
		}
	}
}
