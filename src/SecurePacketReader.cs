/*
 * Reassembles frames from byte chunks that may split them anywhere, then decodes and dispatches
 * each complete one. Static state carries across calls: dataOld keeps unconsumed bytes, and
 * indexRead names the next expected field. It counts down from 6 (four skipped bytes) through
 * type, session, length and compressed length to 1 (body), then returns to 6. Each call prepends
 * the leftover bytes to the new chunk and consumes as many whole frames as it can. Session and
 * length arrive offset and are corrected here, and some bodies are XOR-decoded with
 * Config.sessionKey before their TIDs are read.
 */
using System;
using System.IO;
using System.Net.Sockets;
using tofu.god.serialization;
using UnityEngine;

public class SecurePacketReader
{
    private static byte[] dataOld;
    /// <summary>
    /// Stage codes: 6 skip bytes, 5 type, 4 session, 3 length, 2 compressed length, 1 body.
    /// </summary>
    private static int indexRead=6;
    private static int packetType;
    private static int sessionId;
    private static int packetLength;
    public SecurePacketReader()
    {
    }
    /// <summary>
    /// After this, the next chunk is parsed as the start of a frame, with no buffered bytes.
    /// </summary>
    public static void resetReader ()
    {
        dataOld = null;
        indexRead = 6;
        packetType = 0;
        sessionId = 0;
        packetLength = 0;
    }
    public static void packetReader(byte[] data)
    {

        // Joining the leftover bytes with the new ones lets a field split across two calls be read
        // whole.
        if (dataOld != null)
        {
            byte[] buffer = new byte[dataOld.Length + data.Length];
            System.Buffer.BlockCopy(dataOld, 0, buffer, 0, dataOld.Length);
            System.Buffer.BlockCopy(data, 0, buffer, dataOld.Length, data.Length);
            data = buffer;

        }

        byte[] tempData = null;

        bool isRead = true;
        // Each stage runs only if indexRead matches it and enough bytes remain, so a call resumes
        // where the last one stopped. The array is copied after every field to drop the consumed
        // bytes.
        while (isRead)
        {
            if (data.Length >= 4)
            {
                if (indexRead == 6)
                {
                    byte[] buffer = new byte[4];
                    System.Buffer.BlockCopy(data, 0, buffer, 0, 4);
                    tempData = new byte[data.Length - 4];
                    System.Buffer.BlockCopy(data, 4, tempData, 0, tempData.Length);
                    
                    indexRead = 5;
                    data = tempData;
                }

                if (data.Length >= 4)
                {
                    if (indexRead == 5)
                    {
                        packetType = ReadInt(data);
                        tempData = new byte[data.Length - 4];
                        System.Buffer.BlockCopy(data, 4, tempData, 0, tempData.Length);
                        indexRead = 4;
                        data = tempData;
                    }
                    if (data.Length >= 4)
                    {

                        if (indexRead == 4)
                        {
                            // The session is sent with the packet type added: raw 107 with type 7
                            // gives session 100.
                            sessionId = ReadInt(data) - packetType;
                            tempData = new byte[data.Length - 4];
                            System.Buffer.BlockCopy(data, 4, tempData, 0, tempData.Length);
                            indexRead = 3;
                            data = tempData; 
                        }
                        if (data.Length >= 4)
                        {

                            if (indexRead == 3)
                            {
                                // The wire length carries an offset of 123: raw 223 means a
                                // 100-byte body.
                                packetLength = ReadInt(data) - 123;
                                if (packetLength < 0)
                                {
                                    int invalidLength = packetLength;
                                    // Buffered bytes are cleared before throwing, so the next call
                                    // does not resume inside the same frame.
                                    resetReader();
                                    throw new IOException("Invalid packet length: " + invalidLength);
                                }
                                tempData = new byte[data.Length - 4];
                                System.Buffer.BlockCopy(data, 4, tempData, 0, tempData.Length);
                                indexRead = 2;
                                data = tempData;

                            }
							if (data.Length >= 4)
							{

								if (indexRead == 2)
								{
									int compressedLength = ReadInt(data);
									tempData = new byte[data.Length - 4];
									System.Buffer.BlockCopy(data, 4, tempData, 0, tempData.Length);
									indexRead = 1;
									data = tempData;

								}
								// The body is taken only once all packetLength bytes are present;
								// otherwise the remainder is stored for the next chunk to
								// complete.
								if (data.Length >= packetLength)
								{

									if (indexRead == 1)
									{
										byte[] buffer = new byte[packetLength];
                                    System.Buffer.BlockCopy(data, 0, buffer, 0, packetLength);


                                    tempData = new byte[data.Length - packetLength];
                                    System.Buffer.BlockCopy(data, packetLength, tempData, 0, tempData.Length);

                                    Packet packet = decodePacket(packetType, sessionId, buffer);
                                    PacketListener.packetListened(packet);
                                    // Returning to stage 6 lets another frame be parsed from bytes
                                    // left in the same chunk.
                                    indexRead = 6;
                                    data = tempData;
                                }
								} else 
								{
									indexRead = 1; 
									dataOld = data;
									break;
								}
							} else 
							{
								indexRead = 2; 
								dataOld = data;
								break;
							}
                        } else
                        {
                            indexRead = 3;
                            dataOld = data;
                            break;
                        }

                    }
                    else
                    {
                        indexRead = 4;
                        dataOld = data;
                        break;
                    }
                }
                else
                {
                    indexRead = 5;
                    dataOld = data;
                    break;
                }
                // Stops when the chunk was consumed exactly; shorter leftovers leave through the
                // breaks above.
                if (data.Length <= 0)
                {
                    isRead = false;
                }

            }
            else
            {
                dataOld = data;
                break;
            }
			
        }
        // Whatever is left, possibly an empty array, is kept for the next call.
        dataOld = data;

    }



    public static Packet decodePacket(int packetType, int sessionId, byte[] data)
    {

        int dataLength = data.Length;
		// Types 10 and 3 and bodies over 1024 bytes skip decoding, as does everything while
		// Config.sessionKey is null.
		if (packetType != 10 && packetType != 3 && dataLength <= 1024) {
			if (Config.sessionKey != null) {
				data = decrypt (data);
			}

		}

        MemoryStream stream = new MemoryStream(data);
        BinaryReader input = new BinaryReader(stream);
        Packet packet = null;
        int packetOffset = 0;

        TID typeSignature = null;
        TID typeClass = null;
        // Type 3 carries no TIDs: both stay null and the whole data becomes the body.
        if (packetType != 3)
        {
            typeSignature = (TID)SerializationUtil.deserialize(input, typeof(TID));
            typeClass = (TID)SerializationUtil.deserialize(input, typeof(TID));
        }

        byte[] body = input.ReadBytes(dataLength - packetOffset);

        packet = new Packet(packetType, sessionId, typeSignature, typeClass);
        packet.setBody(body);
        return packet;
    }
	/// <summary>
	/// XORs each byte with the key, repeating the key: with a 16-byte key, byte 17 uses key byte 1.
	/// Applying it twice returns the input.
	/// </summary>
	public static byte[] decrypt(byte[] data)
	{
		byte[] buffer = new byte[data.Length];
		for(int i = 0; i < data.Length; i++)
		{
			buffer[i] = (byte)(data[i] ^ Config.sessionKey[i % Config.sessionKey.Length]);
		}
		return buffer;
	}
    public static int ReadInt(BinaryReader input)
    {
        byte[] intData = input.ReadBytes(4);
        System.Array.Reverse(intData);
        return System.BitConverter.ToInt32(intData, 0);
    }
    /// <summary>
    /// Reads the first four bytes big-endian; the callers above check that at least four are
    /// present.
    /// </summary>
    public static int ReadInt(byte[] data)
    {
        byte[] intData = new byte[4];
        System.Buffer.BlockCopy(data, 0, intData, 0, 4);
        System.Array.Reverse(intData);
        return System.BitConverter.ToInt32(intData, 0);
    }
    /// <summary>
    /// Reads exactly three bytes, logs the first, and decodes all three as UTF-8.
    /// </summary>
    public static string ReadString(BinaryReader input)
    {
        byte[] intData = input.ReadBytes(3);
        Debug.Log(intData[0]);
        return System.Text.Encoding.UTF8.GetString(intData, 0, intData.Length);
    }

}
