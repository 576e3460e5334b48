/*
 * Keeps one TCP link to the game server on background workers: one connects, then starts a reader
 * that passes each complete frame to SecurePacketReader and a writer that drains a shared frame
 * queue. Callers set the host through getConnection, which calls reConnectSV; any reconnect closes
 * the old link first. The sendQueue lock guards the queue, the current client and the worker
 * handles, and it is also the monitor the writer sleeps on. Frames written while no client is set
 * are dropped, and closing clears whatever is still queued.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using tofu.god.serialization;
using UnityEngine;

namespace TCP
{
	/// <summary>
	/// Socket to the game server (protocol.md §1.6, §2). The server greets first with a type-10 packet
	/// (§3.2). Whole frames are read on getDataMain and handed to SecurePacketReader; writeMessage
	/// only queues, sendDataMain writes.
	/// </summary>
	public class ClientConnection
	{
		/// <summary>
		/// A loop on its own thread; Abort stops it (Thread.Abort is not supported on .NET 10).
		/// </summary>
		public class Worker
		{
			/// <summary>
			/// Volatile so the reader's loop sees it from another thread; it is set before the
			/// pulse so a woken writer sees it.
			/// </summary>
			public volatile bool aborted;
			private Thread thread;

			public Worker(Action<Worker> loop)
			{
				thread = new Thread(() => loop(this));
				thread.IsBackground = true;
				thread.Start();
			}

			public void Abort()
			{
				aborted = true;
				// Pulsing wakes a writer blocked waiting for frames; a reader blocked in Read only
				// stops once its socket is closed.
				lock (sendQueue)
					Monitor.PulseAll(sendQueue);
			}

			public void Join(int millis)
			{
				// A worker waiting on its own thread would only stall for the whole timeout, so
				// joining itself returns at once.
				if (thread != Thread.CurrentThread)
					thread.Join(millis);
			}
		}

		public static ClientConnection instance;
		public static bool runningGame;
		public static Worker getDataMain;
		public static Worker sendDataMain;
		public static Worker connectServer;

		public string domain;
		public int port;

		private static TcpClient client;
		private static readonly Queue<byte[]> sendQueue = new Queue<byte[]>();

		public static void getConnection(string ip, int port)
		{
			instance = new ClientConnection();
			instance.domain = ip;
			instance.port = port;
			reConnectSV();
		}

		public static void reConnectSV()
		{
			// Closing first aborts any earlier connect, so if that connect finishes later it sees
			// its abort flag and discards its socket.
			closeConnection();
			connectServer = new Worker(Connect);
		}

		public static void closeConnection()
		{
			lock (sendQueue)
			{
				if (connectServer != null) connectServer.Abort();
				if (getDataMain != null) getDataMain.Abort();
				if (sendDataMain != null) sendDataMain.Abort();
				// Closing the socket is what unblocks the reader's Read; queued frames are
				// dropped, not flushed.
				if (client != null) client.Close();
				client = null;
				sendQueue.Clear();
				runningGame = false;
			}
		}

		public static void writeMessage(int type, byte[] body, TID from, TID to)
		{
			writeMessage(type, body, from, to, Config.sessionId);
		}

		/// <summary>
		/// count goes into the header's session field. The frame is built outside the lock, so
		/// serialisation does not hold up the writer.
		/// </summary>
		public static void writeMessage(int type, byte[] body, TID from, TID to, int count)
		{
			try
			{
				byte[] frame = makeFrame(type, count, from, to, body, Config.sessionKey);
				lock (sendQueue)
				{
					if (client == null)
						return;
					sendQueue.Enqueue(frame);
					Monitor.PulseAll(sendQueue);
				}
			}
			catch (Exception ex)
			{
				Debug.Log("writeMessage " + type + ": " + ex.Message);
			}
		}

		/// <summary>
		/// magic | type | sessionId+type | bodyLength+123 | 0 | body. The body is from, to (not for
		/// type 3) and the payload, XORed with the key unless type 3 or 10 or over 1024 bytes.
		/// </summary>
		public static byte[] makeFrame(int type, int sessionId, TID from, TID to, byte[] payload, byte[] key)
		{
			MemoryStream ms = new MemoryStream();
			if (type != 3)
			{
				ms.Write(SerializationUtil.Serialize(from));
				ms.Write(SerializationUtil.Serialize(to));
			}
			ms.Write(payload);
			byte[] body = ms.ToArray();
			// Example: a 40-byte body of type 5 with a key is XORed byte by byte and marked with
			// the encrypted identifier; a 2000-byte body goes out plain with the ordinary
			// identifier.
			bool encrypt = type != 3 && type != 10 && body.Length <= 1024 && key != null;
			if (encrypt)
			{
				for (int i = 0; i < body.Length; i++)
					body[i] ^= key[i % key.Length];
			}
			MemoryStream frame = new MemoryStream();
			BinaryWriter output = new BinaryWriter(frame);
			output.Write(encrypt ? Packet.PROTOCOL_IDENTIFIER_ENCRYPTED : Packet.PROTOCOL_IDENTIFIER);
			SerializationUtil.WriteInt(output, type);
			SerializationUtil.WriteInt(output, sessionId + type);
			// A 50-byte body is written as 173, and readFrame subtracts the same 123.
			SerializationUtil.WriteInt(output, body.Length + 123);
			SerializationUtil.WriteInt(output, 0);
			output.Write(body);
			return frame.ToArray();
		}

		/// <summary>
		/// Reads one whole frame (20-byte header and its body); null when the stream ends.
		/// </summary>
		public static byte[] readFrame(Stream stream)
		{
			byte[] header = new byte[20];
			if (!readFully(stream, header, 0, 20))
				return null;
			// Bytes 12 to 15 are read as a big-endian length field: 173 gives a 50-byte body and a
			// 70-byte frame. A field below 123 gives a negative length and ends the connection
			// like end of stream.
			int length = (header[12] << 24 | header[13] << 16 | header[14] << 8 | header[15]) - 123;
			if (length < 0)
				return null;
			byte[] frame = new byte[20 + length];
			Buffer.BlockCopy(header, 0, frame, 0, 20);
			return readFully(stream, frame, 20, length) ? frame : null;
		}

		private static bool readFully(Stream stream, byte[] buffer, int offset, int count)
		{
			while (count > 0)
			{
				// Read may return fewer bytes than asked, so the loop continues until the count is
				// filled; 0 means the peer closed.
				int n = stream.Read(buffer, offset, count);
				if (n <= 0)
					return false;
				offset += n;
				count -= n;
			}
			return true;
		}

		private static void Connect(Worker self)
		{
			TcpClient c = new TcpClient();
			try
			{
				c.NoDelay = true;
				c.Connect(instance.domain, instance.port);
			}
			catch (Exception ex)
			{
				Debug.Log("connect failed: " + ex.Message);
				c.Close();
				return;
			}
			// Waits up to 3 seconds for the previous reader to finish, so it is not still handing
			// frames to SecurePacketReader when that reader is reset below.
			Worker oldReader = getDataMain;
			if (oldReader != null)
				oldReader.Join(3000);
			lock (sendQueue)
			{
				// This check runs under the same lock closeConnection takes, so a close during the
				// connect makes this socket get discarded instead of installed.
				if (self.aborted)
				{
					c.Close();
					return;
				}
				SecurePacketReader.resetReader();
				client = c;
				runningGame = true;
				getDataMain = new Worker(w => Receive(w, c));
				sendDataMain = new Worker(w => Send(w, c));
			}
		}

		private static void Receive(Worker self, TcpClient c)
		{
			try
			{
				NetworkStream stream = c.GetStream();
				byte[] frame;
				while (!self.aborted && (frame = readFrame(stream)) != null)
				{
					try
					{
						// An exception from handling one packet is logged and the loop goes on;
						// only stream failures or an abort end it.
						SecurePacketReader.packetReader(frame);
					}
					catch (Exception ex)
					{
						Debug.LogException(ex);
					}
				}
			}
			catch (Exception ex)
			{
				if (!self.aborted)
					Debug.Log("connection lost: " + ex.Message);
			}
			lock (sendQueue)
			{
				// Only the reader of the current socket clears shared state, while a reader left
				// from a replaced socket just closes its own. Aborting the writer wakes it so it
				// does not wait forever.
				if (client == c)
				{
					client = null;
					runningGame = false;
					sendQueue.Clear();
					sendDataMain.Abort();
				}
				c.Close();
			}
		}

		private static void Send(Worker self, TcpClient c)
		{
			try
			{
				NetworkStream stream = c.GetStream();
				while (true)
				{
					byte[] frame;
					lock (sendQueue)
					{
						// Waits in a loop because PulseAll wakes it for any new frame or abort; on
						// abort, the frames still queued are never written.
						while (sendQueue.Count == 0 && !self.aborted)
							Monitor.Wait(sendQueue);
						if (self.aborted)
							return;
						frame = sendQueue.Dequeue();
					}
					// Written outside the lock, so writeMessage callers are not blocked by a slow
					// network.
					stream.Write(frame, 0, frame.Length);
				}
			}
			catch (Exception ex)
			{
				if (!self.aborted)
					Debug.Log("send failed: " + ex.Message);
			}
		}
	}
}
