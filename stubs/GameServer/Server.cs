// Stand-in for the game server: the listener, the handler table and the shared in-memory state.
// Features (one file each, a subclass of Feature) are found by reflection and register their
// handlers by command code, so a new feature adds a file and touches nothing here.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using tofu.god.model;

namespace GameServer
{
	public abstract class Feature
	{
		public abstract void Register(Server server);
	}

	public class Server
	{
		public int Version = 212;
		public bool ForceUpdate;
		public bool Maintenance;
		public bool DailyGift;
		public int Port;
		public bool Stopped;

		// Accounts by user name, kept in memory; filled by the login feature.
		public readonly Dictionary<string, User> Accounts = new Dictionary<string, User>();
		public readonly List<Session> Sessions = new List<Session>();

		private readonly Dictionary<int, Action<Session, Packet>> handlers = new Dictionary<int, Action<Session, Packet>>();
		private TcpListener listener;

		public Server()
		{
			foreach (Type t in typeof(Server).Assembly.GetTypes())
				if (t.IsSubclassOf(typeof(Feature)) && !t.IsAbstract)
					((Feature)Activator.CreateInstance(t)).Register(this);
		}

		public void On(int code, Action<Session, Packet> handler)
		{
			handlers[code] = handler;
		}

		public int Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread accept = new Thread(() =>
			{
				try
				{
					while (true)
					{
						Session s = new Session(this, listener.AcceptTcpClient());
						lock (Sessions)
							Sessions.Add(s);
						new Thread(s.Run) { IsBackground = true }.Start();
					}
				}
				catch (Exception)
				{
				}
			});
			accept.IsBackground = true;
			accept.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			return Port;
		}

		public void Stop()
		{
			Stopped = true;
			listener.Stop();
			lock (Sessions)
			{
				foreach (Session s in Sessions.ToArray())
					s.Close();
			}
		}

		public void Dispatch(Session session, Packet pack)
		{
			Action<Session, Packet> handler;
			if (!handlers.TryGetValue(pack.type, out handler))
			{
				Console.WriteLine("no handler for " + pack.type);
				return;
			}
			try
			{
				handler(session, pack);
			}
			catch (Exception ex)
			{
				Console.WriteLine("handler " + pack.type + ": " + ex);
			}
		}
	}
}
