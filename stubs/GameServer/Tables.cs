// Stand-in for the game server: tables per game domain and stake (protocol.md §5.10): play now 10801
// (error 101 when no table has room), create 10800, join 10803, leave 1012, the join/quit/host pushes
// 1010/1018/1006, and stand-in players in every empty seat.
// API for the game features (a game feature fills Tables.Games[domain] in its Register):
//   ITableGame.OnJoined(t, s)       a real player sat down (after his 1010 and the others' 1010).
//   ITableGame.Handle(code, s, t, p) an in-match request (codes in Routed) from a player seated at t.
//   ITableGame.WriteTail(t, w)      the domain part of the Table model (default: Tables.DefaultTail).
//   ITableGame.WriteReconnect(t, seat, w) CMD_RECONNECT after the Table: hand, turn uid, domain part
//                                   (default: Tables.ReconnectTail, an empty hand and no turn).
//   Every call, and every change of a table, runs under lock (Tables.Sync): game timers take it too.
//   Tables.Of(session) the table a session sits at; Tables.Seats[domain] seat count.
//   Table: Info (TableInfo: id, tid, minBet, currentMoney 2 chip/1 gem, special1 = chiAt/cuocLon),
//   Domain, State (0 free, 1 playing), Host (seat), Players (MatchPlayer, null = empty seat),
//   Sessions (null = stand-in player), Data (the game's own state), Broadcast/Send/Tid/Write.
//   Tables.MatchEnded(t): State 0, players who asked to leave during the match leave now.
//   Tables.ShortOfMoney(t): after it, stand-ins short of the stake leave, real players get the top-up notice.
//   Tables.Reconnect(s): when a signed-in user comes back (new session, User set): true when it sent
//   CMD_RECONNECT with his table, else the caller answers CMD_LOG_IN.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public interface ITableGame
	{
		void OnJoined(Table t, Session s);
		void Handle(int code, Session s, Table t, Packet p);
		void WriteTail(Table t, BinaryWriter w) => Tables.DefaultTail(t, w);
		void WriteReconnect(Table t, int seat, BinaryWriter w) => Tables.ReconnectTail(t, w);
	}

	public class Table
	{
		public Server Server;
		public TableInfo Info;
		public int State;
		public int Host;
		public MatchPlayer[] Players;
		public Session[] Sessions;
		public List<Card> Board = new List<Card>();
		public readonly HashSet<int> Leaving = new HashSet<int>();
		public object Data;
		// When the last round ended (or the table was made): a round's time at the table.
		public DateTime Since = DateTime.Now;

		public string Domain { get { return Info.tid.domain; } }

		public TID Tid(int seat)
		{
			return Players[seat].user.tid;
		}

		public int SeatOf(int userId)
		{
			return Array.FindIndex(Players, m => m != null && m.user.id == userId);
		}

		public void Send(int seat, int code, Action<BinaryWriter> write, TID from = null)
		{
			if (Sessions[seat] != null)
				Sessions[seat].Send(code, write, from, Info.tid);
		}

		public void Broadcast(int code, Action<BinaryWriter> write, TID from = null, int exceptSeat = -1)
		{
			for (int i = 0; i < Sessions.Length; i++)
				if (i != exceptSeat)
					Send(i, code, write, from);
		}

		// The Table model (Appendix A), with the game's tail.
		public void Write(BinaryWriter w)
		{
			w.Write(SerializationUtil.Serialize(new Wire(o =>
			{
				o.Write(SerializationUtil.Serialize(Info));
				SerializationUtil.WriteInt(o, State);
				SerializationUtil.WriteInt(o, Host);
				Tables.WritePlayer(o, Players[Host]);
				o.Write(SerializationUtil.SerializeArray(Players.Select(m => m == null ? null : (TofuSerializable)new Wire(x => Tables.WritePlayerFields(x, m))).ToArray()));
				o.Write(SerializationUtil.SerializeArray(Board.ToArray()));
				ITableGame g;
				if (Tables.Games.TryGetValue(Domain, out g))
					g.WriteTail(this, o);
				else
					Tables.DefaultTail(this, o);
			})));
		}
	}

	public class Tables : Feature
	{
		public static readonly object Sync = new object();
		public static readonly Dictionary<string, ITableGame> Games = new Dictionary<string, ITableGame>();
		public static readonly Dictionary<string, int> Seats = new Dictionary<string, int>
		{
			{ "xocdia", 6 }, { "baucua", 6 }, { "bacay", 6 }
		};
		public static readonly int[] Routed = new[] { 1020, 1024, 1025, 1029, 1031, 1051, 1060, 1061, 1062, 1063, 1064 }
			.Concat(Enumerable.Range(3000, 11)).Concat(Enumerable.Range(3100, 9)).Concat(Enumerable.Range(3200, 8)).ToArray();

		private static readonly List<Table> all = new List<Table>();
		private static readonly Dictionary<Session, Table> seated = new Dictionary<Session, Table>();
		private static int nextId;
		private static int nextBot = 900000;
		private static readonly string[] botNames = { "Tuấn", "Lan", "Hùng", "Mai", "Dũng", "Hoa", "Nam", "Thảo" };

		public override void Register(Server server)
		{
			server.On(10801, PlayNow);
			server.On(10800, Create);
			server.On(10803, Join);
			server.On(1012, Quit);
			server.On(1004, (s, p) => { });
			foreach (int code in Routed)
			{
				int c = code;
				server.On(c, (s, p) =>
				{
					lock (Sync)
					{
						Table t = Of(s);
						ITableGame g;
						if (t != null && Games.TryGetValue(t.Domain, out g))
							g.Handle(c, s, t, p);
					}
				});
			}
		}

		public static Table Of(Session s)
		{
			lock (Sync)
			{
				Table t;
				return seated.TryGetValue(s, out t) ? t : null;
			}
		}

		// A player seated at some table (a stand-in player too), by user id.
		public static User Player(int id)
		{
			lock (Sync)
				return all.SelectMany(t => t.Players).FirstOrDefault(m => m != null && m.user.id == id)?.user;
		}

		private static BinaryReader Body(Packet p)
		{
			return new BinaryReader(new MemoryStream(p.getBody()));
		}

		private static void PlayNow(Session s, Packet p)
		{
			BinaryReader r = Body(p);
			long bet = SerializationUtil.ReadLong(r);
			int money = SerializationUtil.ReadInt(r);
			int type = SerializationUtil.ReadInt(r);
			int size = SerializationUtil.ReadInt(r);
			string domain = p.to.domain;
			lock (Sync)
			{
				Table t = all.FirstOrDefault(x => x.Server == s.Server && x.Domain == domain && x.Info.minBet == bet
					&& x.Info.currentMoney == money && (size == 2) == (x.Players.Length == 2) && FreeSeat(x) >= 0);
				if (t == null)
					s.SendError(101, "Không tìm thấy bàn phù hợp");
				else
					Sit(t, s);
			}
		}

		private static void Create(Session s, Packet p)
		{
			BinaryReader r = Body(p);
			string domain = p.to.domain;
			long bet = SerializationUtil.ReadLong(r);
			int a = SerializationUtil.ReadInt(r), b = SerializationUtil.ReadInt(r);
			bool tl = domain != "binh" && domain != "phom";
			int money = tl ? a : b, size = tl ? b : 0;
			if (size <= 0)
				Seats.TryGetValue(domain, out size);
			if (size <= 0)
				size = 4;
			lock (Sync)
			{
				Table t = new Table { Server = s.Server, Players = new MatchPlayer[size], Sessions = new Session[size] };
				int id = Interlocked.Increment(ref nextId);
				t.Info = new TableInfo
				{
					id = id, tid = new TID(id, TID.TYPE_TABLE, domain), name = "", size = size, bigBlind = bet, minBet = bet,
					solo = size == 2 ? 1 : 0, maxNumberOfPlayer = size, special1 = tl ? 0 : a, currentMoney = money
				};
				for (int i = 1; i < size; i++)
					t.Players[i] = Bot(bet);
				all.Add(t);
				Sit(t, s);
			}
		}

		private static void Join(Session s, Packet p)
		{
			int id = SerializationUtil.ReadInt(Body(p));
			lock (Sync)
			{
				Table t = all.FirstOrDefault(x => x.Server == s.Server && x.Info.id == id);
				if (t == null)
					s.SendError(100, "Bàn chơi không còn");
				else if (FreeSeat(t) < 0)
					s.SendError(0, "Bàn đã đủ người");
				else
					Sit(t, s);
			}
		}

		private static MatchPlayer Bot(long bet)
		{
			int id = Interlocked.Increment(ref nextBot);
			User u = new User { id = id, name = botNames[id % botNames.Length] + id % 100, level = 1, tid = new TID(id, TID.TYPE_PLAYER, "") };
			return new MatchPlayer { user = u, cash = Math.Max(bet, 1) * 100, currentCash = Math.Max(bet, 1) * 100 };
		}

		// An empty seat, else a stand-in player's seat while no match runs.
		private static int FreeSeat(Table t)
		{
			int i = Array.IndexOf(t.Players, null);
			if (i < 0 && t.State == 0)
				i = Array.FindIndex(t.Sessions, x => x == null);
			return i;
		}

		private static void Sit(Table t, Session s)
		{
			Table old = Of(s);
			if (old != null)
				Remove(old, Array.IndexOf(old.Sessions, s));
			int seat = FreeSeat(t);
			if (t.Players[seat] != null)
			{
				TID bot = t.Tid(seat);
				t.Broadcast((int)TofuCMD.CMD_QUIT, w => { }, bot);
			}
			Account a = (Account)s.User;
			long cash = t.Info.currentMoney == TableInfo.TYPE_MEGA ? a.Gem : a.Gold;
			t.Players[seat] = new MatchPlayer { user = s.User, cash = cash, currentCash = cash, state = t.State == 1 ? -1 : 0 };
			t.Sessions[seat] = s;
			seated[s] = t;
			if (t.Sessions.Count(x => x != null) == 1)
				t.Host = seat;
			s.Send((int)TofuCMD.CMD_TABLE_JOIN, t.Write, s.User.tid, t.Info.tid);
			t.Broadcast((int)TofuCMD.CMD_TABLE_JOIN, w => WritePlayer(w, t.Players[seat]), s.User.tid, seat);
			ITableGame g;
			if (Games.TryGetValue(t.Domain, out g))
				g.OnJoined(t, s);
		}

		private static void Quit(Session s, Packet p)
		{
			lock (Sync)
			{
				Table t = Of(s);
				if (t == null)
					return;
				int seat = Array.IndexOf(t.Sessions, s);
				if (t.State == 1 && t.Players[seat].state == 0)
				{
					bool leave = t.Leaving.Add(seat);
					if (!leave)
						t.Leaving.Remove(seat);
					s.Send((int)TofuCMD.CMD_DK_QUIT, w => SerializationUtil.WriteInt(w, leave ? 1 : 0), s.User.tid, t.Info.tid);
					return;
				}
				Remove(t, seat);
			}
		}

		// The seat empties: 1018 (or the kick 51018) to everyone (the leaver too), a new host if needed; no real player
		// left ends the table.
		public static void Remove(Table t, int seat, int code = (int)TofuCMD.CMD_QUIT)
		{
			lock (Sync)
			{
				t.Broadcast(code, w => { }, t.Tid(seat));
				if (t.Sessions[seat] != null)
					seated.Remove(t.Sessions[seat]);
				t.Players[seat] = null;
				t.Sessions[seat] = null;
				t.Leaving.Remove(seat);
				if (!t.Sessions.Any(x => x != null))
				{
					all.Remove(t);
					return;
				}
				if (seat == t.Host)
				{
					t.Host = Array.FindIndex(t.Sessions, x => x != null);
					t.Broadcast((int)TofuCMD.CMD_PLAYER_MASTER, w => { }, t.Tid(t.Host));
				}
			}
		}

		public static void MatchEnded(Table t)
		{
			lock (Sync)
			{
				t.State = 0;
				foreach (int seat in t.Leaving.ToArray())
					Remove(t, seat);
			}
		}

		// After a match: a stand-in short of the stake leaves; a real player short of it gets the quick top-up notice
		// (60010) and is dropped when he cancels the offer (95).
		public static void ShortOfMoney(Table t)
		{
			for (int i = 0; i < t.Players.Length; i++)
			{
				if (t.Players[i] != null && t.Players[i].cash < t.Info.minBet && t.Sessions[i] == null)
					Remove(t, i);
				else if (t.Players[i] != null && t.Players[i].cash < t.Info.minBet)
					t.Broadcast((int)TofuCMD.CMD_SEND_INVITE_KEY, w => { }, t.Tid(i));
			}
		}

		public static bool Reconnect(Session s)
		{
			lock (Sync)
			{
				foreach (Table t in all)
				{
					int seat = t.Server == s.Server ? t.SeatOf(s.User.id) : -1;
					if (seat < 0 || t.Sessions[seat] == null)
						continue;
					seated.Remove(t.Sessions[seat]);
					t.Sessions[seat] = s;
					seated[s] = t;
					s.Send((int)TofuCMD.CMD_RECONNECT, w =>
					{
						w.Write(SerializationUtil.Serialize(s.User));
						t.Write(w);
						ITableGame g;
						if (Games.TryGetValue(t.Domain, out g))
							g.WriteReconnect(t, seat, w);
						else
							ReconnectTail(t, w);
					});
					return true;
				}
				return false;
			}
		}

		public static void ReconnectTail(Table t, BinaryWriter w)
		{
			w.Write(SerializationUtil.SerializeArray(new Card[0]));
			SerializationUtil.WriteInt(w, 0);
			switch (t.Domain)
			{
				case "lieng":
					SerializationUtil.WriteInt(w, 3);
					SerializationUtil.WriteString(w, "");
					break;
			}
		}

		public static void DefaultTail(Table t, BinaryWriter w)
		{
			switch (t.Domain)
			{
				case "xam":
					if (t.State == 1)
						SerializationUtil.WriteInt(w, 0);
					break;
				case "xocdia":
				case "baucua":
					SerializationUtil.WriteInt(w, t.Players[t.Host].user.id);
					w.Write(SerializationUtil.SerializeIntArray(new int[0]));
					w.Write(SerializationUtil.SerializeLongArray(new long[6]));
					SerializationUtil.WriteInt(w, 0);
					break;
				case "bacay":
					SerializationUtil.WriteInt(w, t.Players[t.Host].user.id);
					SerializationUtil.WriteInt(w, 0);
					break;
				case "binh":
					SerializationUtil.WriteInt(w, 0);
					break;
			}
		}

		public static void WritePlayer(BinaryWriter w, MatchPlayer m)
		{
			w.Write(SerializationUtil.Serialize(m == null ? null : new Wire(o => WritePlayerFields(o, m))));
		}

		public static void WritePlayerFields(BinaryWriter w, MatchPlayer m)
		{
			w.Write(SerializationUtil.Serialize(m.user));
			SerializationUtil.WriteLong(w, m.cash);
			SerializationUtil.WriteInt(w, m.state);
			SerializationUtil.WriteInt(w, m.rank);
			SerializationUtil.WriteInt(w, m.remainingCards);
			SerializationUtil.WriteLong(w, m.currentCash);
		}
	}
}
