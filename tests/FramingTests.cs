/*
 * Builds frames with ClientConnection.makeFrame and reads them back with readFrame and
 * SecurePacketReader. BE and Int convert between ints and 4-byte big-endian arrays for checking
 * header fields. Trickle forces readFrame to gather a frame over many short reads.
 * SecurePacketReader reads the static Config.sessionKey, so each test sets it before decoding.
 */
using System;
using System.IO;
using System.Linq;
using GameServer;
using TCP;
using Xunit;

public class FramingTests
{
	static readonly byte[] Key = { 11, 22, 33, 44, 55, 66 };

	/// <summary>
	/// Reads a big-endian int, e.g. bytes 0, 0, 0, 70 give 70.
	/// </summary>
	static int BE(byte[] b, int at)
	{
		return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
	}

	static byte[] Int(int v)
	{
		// Writes v high byte first, e.g. 4242 gives 0, 0, 16, 146.
		return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
	}

	// Returns at most 3 bytes per Read, as a slow socket may.
	class Trickle : MemoryStream
	{
		public Trickle(byte[] data) : base(data) { }
		public override int Read(byte[] buffer, int offset, int count)
		{
			return base.Read(buffer, offset, Math.Min(count, 3));
		}
	}

	[Fact]
	public void HeaderCarriesTypeSessionPlusTypeAndLengthPlus123()
	{
		// The header is 20 bytes: a 4-byte magic, then the type, session plus type (5 + 70 = 75),
		// body length plus 123, and a zero field.
		byte[] frame = ClientConnection.makeFrame(70, 5, null, null, Int(1), Key);
		Assert.Equal(70, BE(frame, 4));
		Assert.Equal(5 + 70, BE(frame, 8));
		Assert.Equal(frame.Length - 20 + 123, BE(frame, 12));
		Assert.Equal(0, BE(frame, 16));
	}

	[Theory]
	[InlineData(27, 4, true)]
	[InlineData(27, 1100, false)]
	[InlineData(3, 4, false)]
	[InlineData(10, 4, false)]
	public void OnlyShortBodiesOfOtherTypesAreXored(int type, int size, bool xored)
	{
		// Payload bytes 1, 2, 3…; for size 1100 the cast wraps past 255.
		byte[] payload = Enumerable.Range(1, size).Select(i => (byte)i).ToArray();
		byte[] frame = ClientConnection.makeFrame(type, 9, null, null, payload, Key);
		// For type 3 the unxored body is the bare payload; for the other types it is two bytes of
		// 93 followed by the payload.
		byte[] clear = type == 3 ? payload : new byte[] { 93, 93 }.Concat(payload).ToArray();
		byte[] body = frame.Skip(20).ToArray();

		// Per the cases, only type 27 with a 4-byte payload is xored; the 1100-byte body and types
		// 3 and 10 stay clear.
		Assert.Equal(xored, !body.SequenceEqual(clear));
		Assert.Equal(xored ? "T0FX" : "TOFU", System.Text.Encoding.ASCII.GetString(frame, 0, 4));

		Config.sessionKey = Key;
		// Decoding must recover the payload in every case, xored or not.
		Packet read = SecurePacketReader.decodePacket(type, 9, body);
		Assert.Equal(payload, read.getBody());
	}

	[Fact]
	public void FramesSplitAcrossReadsReachTheGameReaderWhole()
	{
		Config.sessionKey = Key;
		// Clears the reader's static state so frames from earlier tests don't carry over.
		SecurePacketReader.resetReader();
		byte[] stream = ClientConnection.makeFrame(27, 0, null, null, Int(4242), Key)
			.Concat(ClientConnection.makeFrame(27, 0, null, null, Int(77), Key)).ToArray();
		Trickle input = new Trickle(stream);

		// Each readFrame must assemble a whole frame from 3-byte reads; the game reader then
		// stores the frame's int in Config.ccu, 4242 and then 77.
		SecurePacketReader.packetReader(ClientConnection.readFrame(input));
		Assert.Equal(4242, Config.ccu);
		SecurePacketReader.packetReader(ClientConnection.readFrame(input));
		Assert.Equal(77, Config.ccu);
		// At the end of the stream readFrame returns null.
		Assert.Null(ClientConnection.readFrame(input));
	}
}
