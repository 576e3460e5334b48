/*
 * Reads one frame from a network stream or a given reader and hands the decoded Packet to
 * PacketListener. A frame is four skipped bytes, then four big-endian ints (type, session, body
 * length, compressed length), then the body. decodePacket splits the body into two serialized TIDs
 * and the remaining bytes. Both entry points share the static reader.
 */
using System;
using System.IO;
using System.Net.Sockets;
using tofu.god.serialization;
using UnityEngine;

public class PacketReader
{
    public static BinaryReader reader;


    public PacketReader()
    {
    }


    public static void packetReader(NetworkStream stream)
    {
        // The reader is built only on the first call; later calls keep reading through it whatever
        // stream they pass.
        if (reader == null)
        {
            reader = new BinaryReader(stream);
        }
        byte[] header=   reader.ReadBytes(4);
        int packetType = ReadInt(reader);
        int sessionId = ReadInt(reader);
        int packetLength = ReadInt(reader);
        int compressedLength = ReadInt(reader);

        // Only negative lengths are rejected; zero reaches ReadBody, which returns an empty array.
        if (packetLength < 0)
        {
            throw new IOException("Invalid packet length: " + packetLength);
        }
        byte[] data = ReadBody(reader, packetLength);
        Packet packet = decodePacket(packetType, sessionId, data);
        PacketListener.packetListened(packet);
    }
    public static void packetReaderWP8(BinaryReader _reader)
    {
        // Replacing the shared reader means a later packetReader call reads from this reader
        // rather than building its own.
        if (reader != null)
        {
            reader = null;
        }
        reader = _reader;
        byte[] header = reader.ReadBytes(4);
        Debug.Log(" bilength "+header.Length);
        int packetType = ReadInt(reader);
		Debug.Log("nhan goi tin " + packetType);
        int sessionId = ReadInt(reader);
        int packetLength = ReadInt(reader);
        int compressedLength = ReadInt(reader);
        if (packetLength < 0)
        {
            throw new IOException("Invalid packet length: " + packetLength);
        }
        byte[] data = ReadBody(reader, packetLength);
        Packet packet = decodePacket(packetType, sessionId, data);
        PacketListener.packetListened(packet);
    }


    /// <summary>
    /// After the two TIDs are deserialized, ReadBytes asks for the full length but returns only
    /// what is left, so body holds the bytes after both TIDs.
    /// </summary>
    public static Packet decodePacket(int packetType, int sessionId, byte[] data)
    {

        int dataLength = data.Length;


        MemoryStream stream = new MemoryStream(data);
        BinaryReader input = new BinaryReader(stream);
        Packet packet = null;
        int packetOffset = 0;

        TID typeSignature = (TID)SerializationUtil.deserialize(input, typeof(TID));
        TID typeClass = (TID)SerializationUtil.deserialize(input, typeof(TID));

        byte[] body = input.ReadBytes(dataLength - packetOffset);
        packet = new Packet(packetType, sessionId, typeSignature, typeClass);
        packet.setBody(body);
        return packet;
    }
    /// <summary>
    /// Loops because one Read may return fewer bytes than asked; each pass asks for at most 8192
    /// and never more than is missing. For example, count 20000 needs at least three reads (8192,
    /// 8192, 3616).
    /// </summary>
    private static byte[] ReadBody(BinaryReader input, int count)
    {
        MemoryStream body = new MemoryStream();
        byte[] chunk = new byte[8192];
        while (body.Length < count)
        {
            int read = input.Read(chunk, 0, (int)Math.Min(chunk.Length, count - body.Length));
            if (read <= 0)
            {
                throw new EndOfStreamException("Connection closed before packet body was complete");
            }
            body.Write(chunk, 0, read);
        }
        return body.ToArray();
    }
    /// <summary>
    /// BitConverter uses the machine's byte order, so after the reverse a little-endian host reads
    /// the wire bytes 00 00 01 02 as 258.
    /// </summary>
    public static int ReadInt(BinaryReader input)
    {
        byte[] intData = input.ReadBytes(4);
        System.Array.Reverse(intData);
        return System.BitConverter.ToInt32(intData, 0);
    }
    public static string ReadString(BinaryReader input)
    {
        byte[] intData = input.ReadBytes(3);
        Debug.Log(intData[0]);
        return System.Text.Encoding.UTF8.GetString(intData, 0, intData.Length);
    }
}
