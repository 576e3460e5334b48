// Stand-in for the game server: one client connection. Frames both ways with the client's own
// rule (ClientConnection.makeFrame/readFrame, protocol.md §1.6), greets first (§3.2), keeps the
// session key and the connection's state.
using System;
using System.IO;
using System.Net.Sockets;
using tofu.god.model;
using tofu.god.serialization;
using TCP;

namespace GameServer
{
	public class Session
	{
		public readonly Server Server;
		// The 6-byte XOR key; null until the key packet has gone out.
		public byte[] Key;
		public int SessionId;
		public User User;
		// Between the client's pause (14) and unpause (15): the app is in the background.
		public bool Paused;

		private readonly TcpClient client;
		private readonly NetworkStream stream;

		public Session(Server server, TcpClient client)
		{
			Server = server;
			this.client = client;
			client.NoDelay = true;
			stream = client.GetStream();
		}

		public void Run()
		{
			try
			{
				Send((int)TofuCMD.CMD_CONNECTED, new byte[0]);
				byte[] frame;
				while ((frame = ClientConnection.readFrame(stream)) != null)
					Server.Dispatch(this, Decode(frame, Key));
			}
			catch (Exception)
			{
			}
			Close();
		}

		public static Packet Decode(byte[] frame, byte[] key)
		{
			BinaryReader input = new BinaryReader(new MemoryStream(frame, 4, frame.Length - 4));
			int type = SerializationUtil.ReadInt(input);
			int sessionId = SerializationUtil.ReadInt(input) - type;
			int length = SerializationUtil.ReadInt(input) - 123;
			SerializationUtil.ReadInt(input);
			byte[] body = input.ReadBytes(length);
			if (type != 3 && type != 10 && length <= 1024 && key != null)
			{
				for (int i = 0; i < body.Length; i++)
					body[i] ^= key[i % key.Length];
			}
			input = new BinaryReader(new MemoryStream(body));
			TID from = null, to = null;
			if (type != 3)
			{
				from = (TID)SerializationUtil.deserialize(input, typeof(TID));
				to = (TID)SerializationUtil.deserialize(input, typeof(TID));
			}
			Packet pack = new Packet(type, sessionId, from, to);
			pack.setBody(input.ReadBytes(body.Length));
			return pack;
		}

		public void Send(int type, Action<BinaryWriter> write, TID from = null, TID to = null)
		{
			MemoryStream ms = new MemoryStream();
			write(new BinaryWriter(ms));
			Send(type, ms.ToArray(), from, to, SessionId);
		}

		public void Send(int type, byte[] payload, TID from = null, TID to = null)
		{
			Send(type, payload, from, to, SessionId);
		}

		public void Send(int type, byte[] payload, TID from, TID to, int sessionId)
		{
			byte[] frame = ClientConnection.makeFrame(type, sessionId, from, to, payload, Key);
			try
			{
				lock (stream)
					stream.Write(frame, 0, frame.Length);
			}
			catch (Exception)
			{
				Close();
			}
		}

		public void SendError(int code, string message)
		{
			Send((int)TofuCMD.CMD_ERROR, w =>
			{
				SerializationUtil.WriteInt(w, code);
				SerializationUtil.WriteString(w, message);
			});
		}

		public void Close()
		{
			client.Close();
			lock (Server.Sessions)
				Server.Sessions.Remove(this);
		}
	}
}
