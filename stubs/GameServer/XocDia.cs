// Stand-in for the game server: Xóc Đĩa (protocol.md §5.13, 3000-3010). While a real player sits, rounds
// run on their own: 3000 opens the betting window (others can join during it); bets 3001 (double 3006, undo 3002, cancel 3003) are kept
// per door and seat and taken from the balance (50000); at the close a real banker may balance the odds
// (3007), four discs fall at random and 1021 pays the doors, the banker and the side bets (3009/3010).
// Banker: register / leave 3004, 3005, accept 3008. Stand-in players bet nothing. Bầu Cua derives from it.
// A real seat that bets nothing for two rounds is asked if still here (1051); the answer (1051) resets the count,
// one more idle round and the seat leaves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class XocDia : Feature, ITableGame
	{
		public class Game
		{
			public Dictionary<int, long[]> Bets = new Dictionary<int, long[]>();
			public Dictionary<int, Stack<long[]>> Undo = new Dictionary<int, Stack<long[]>>();
			public List<int> History = new List<int>();
			public List<long[]> Solo = new List<long[]>();
			public Dictionary<int, int> Idle = new Dictionary<int, int>();
			public int Boss, Session, Keo = -1;
			public bool Open;
			public DateTime Close;
		}

		public static int BetSeconds = 15, PauseSeconds = 10;
		// The next round's result, when a test sets it (else random).
		public static int NextRoll = -1;
		// Door odds: chẵn, lẻ, 4 trắng, 4 đỏ, 3 trắng 1 đỏ, 3 đỏ 1 trắng (result = white discs).
		private static readonly int[] Odds = { 1, 1, 12, 12, 3, 3 };

		protected virtual int Code { get { return 3000; } }
		protected virtual string Domain { get { return "xocdia"; } }

		public override void Register(Server server)
		{
			Tables.Games[Domain] = this;
		}

		public void OnJoined(Table t, Session s)
		{
			if (t.Data == null)
			{
				t.Data = new Game();
				Later(t, 2, Start);
			}
		}

		public void WriteTail(Table t, BinaryWriter w)
		{
			Game g = (Game)t.Data ?? new Game();
			SerializationUtil.WriteInt(w, g.Boss);
			w.Write(SerializationUtil.SerializeIntArray(g.History.ToArray()));
			w.Write(SerializationUtil.SerializeLongArray(Totals(g)));
			SerializationUtil.WriteInt(w, g.Open ? (int)(g.Close - DateTime.Now).TotalSeconds : 0);
		}

		// My bets on the doors (the totals and the time left are in the Table); a table whose rounds stopped while
		// nobody was there starts them again.
		public void WriteReconnect(Table t, int seat, BinaryWriter w)
		{
			Game g = t.Data as Game;
			long[] mine;
			w.Write(SerializationUtil.SerializeArray(new Card[0]));
			SerializationUtil.WriteInt(w, 0);
			w.Write(SerializationUtil.SerializeLongArray(g != null && g.Bets.TryGetValue(seat, out mine) ? mine : new long[6]));
			if (g == null)
				OnJoined(t, t.Sessions[seat]);
		}

		// A round goes on to its end while its real players are away (not once the server stops); the next one
		// starts only with one of them here.
		protected static void Later(Table t, double seconds, Action<Table> step)
		{
			object data = t.Data;
			Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(_ =>
			{
				lock (Tables.Sync)
				{
					if (t.Data == data && !t.Server.Stopped)
						step(t);
				}
			});
		}

		// A seated player still connected (a dropped one keeps his seat for a reconnect).
		public static bool Connected(Session s)
		{
			if (s == null)
				return false;
			lock (s.Server.Sessions)
				return s.Server.Sessions.Contains(s);
		}

		private static long[] Totals(Game g)
		{
			long[] sum = new long[6];
			foreach (long[] b in g.Bets.Values)
				for (int i = 0; i < 6; i++)
					sum[i] += b[i];
			return sum;
		}

		public static long Money(Table t, int seat)
		{
			Account a = t.Players[seat].user as Account;
			if (a == null)
				return t.Players[seat].cash;
			return t.Info.currentMoney == TableInfo.TYPE_MEGA ? a.Gem : a.Gold;
		}

		public static void AddMoney(Table t, int seat, long delta)
		{
			Account a = t.Players[seat].user as Account;
			if (a != null && t.Info.currentMoney == TableInfo.TYPE_MEGA)
				a.Gem += (int)delta;
			else if (a != null)
				a.Gold += delta;
			t.Players[seat].cash += delta;
			t.Players[seat].currentCash = t.Players[seat].cash;
			t.Send(seat, 50000, w => SerializationUtil.WriteInt(w, (int)Money(t, seat)));
		}

		private void Start(Table t)
		{
			Game g = (Game)t.Data;
			if (!t.Sessions.Any(Connected))
			{
				t.Data = null;
				return;
			}
			g.Bets.Clear();
			g.Undo.Clear();
			g.Solo.Clear();
			g.Keo = -1;
			g.Open = true;
			g.Close = DateTime.Now.AddSeconds(BetSeconds);
			t.Broadcast(Code, w => { });
			Later(t, BetSeconds, CloseBets);
		}

		// Each seat gets its own bets and the door totals.
		private void SendBets(Table t, int code, int id)
		{
			Game g = (Game)t.Data;
			long[] totals = Totals(g);
			for (int i = 0; i < t.Sessions.Length; i++)
			{
				long[] mine;
				if (!g.Bets.TryGetValue(i, out mine))
					mine = new long[6];
				t.Send(i, code, w =>
				{
					SerializationUtil.WriteInt(w, id);
					w.Write(SerializationUtil.SerializeLongArray(mine));
					w.Write(SerializationUtil.SerializeLongArray(totals));
				});
			}
		}

		public void Handle(int code, Session s, Table t, Packet p)
		{
			Game g = t.Data as Game;
			int seat = Array.IndexOf(t.Sessions, s);
			if (g == null || seat < 0)
				return;
			BinaryReader r = new BinaryReader(new MemoryStream(p.getBody()));
			int id = s.User.id;
			if (code == 1051)
				g.Idle.Remove(seat);
			switch (code - Code)
			{
				case 1:
					Bet(t, g, s, seat, SerializationUtil.deserializeLongArray(r));
					break;
				case 6:
					long[] now;
					if (g.Bets.TryGetValue(seat, out now))
						Bet(t, g, s, seat, (long[])now.Clone());
					break;
				case 2:
				case 3:
					Stack<long[]> undo;
					if (!g.Open || !g.Undo.TryGetValue(seat, out undo) || undo.Count == 0)
						break;
					do
					{
						long[] back = undo.Pop();
						for (int i = 0; i < 6; i++)
							g.Bets[seat][i] -= back[i];
						AddMoney(t, seat, back.Sum());
					} while (code - Code == 3 && undo.Count > 0);
					SendBets(t, code, id);
					break;
				case 4:
				case 5:
				case 8:
					bool want = code - Code == 4 ? r.BaseStream.Length == 0 || SerializationUtil.ReadInt(r) != 0
						: code - Code == 8 && SerializationUtil.ReadInt(r) == 1;
					if (want && g.Boss == 0 && (!g.Open || g.Bets.Count == 0))
						SetBoss(t, g, id);
					else if (!want && g.Boss == id && (!g.Open || g.Bets.Count == 0))
						SetBoss(t, g, 0);
					break;
				case 7:
					if (g.Boss == id)
						g.Keo = SerializationUtil.ReadInt(r);
					break;
				case 9:
					SerializationUtil.ReadInt(r);
					int side = SerializationUtil.ReadInt(r);
					long amount = SerializationUtil.ReadLong(r);
					int to = t.SeatOf(p.to.id);
					if (to < 0 || to == seat)
						break;
					if (t.Sessions[to] == null)
						s.Send(Code + 10, w => SerializationUtil.WriteInt(w, 0), p.to, s.User.tid);
					else
						t.Sessions[to].Send(Code + 9, w =>
						{
							SerializationUtil.WriteInt(w, side);
							SerializationUtil.WriteLong(w, amount);
						}, s.User.tid, t.Tid(to));
					break;
				case 10:
					int mySide = SerializationUtil.ReadInt(r); // the requester's side
					long bet = SerializationUtil.ReadLong(r);
					int accept = SerializationUtil.ReadInt(r);
					if (accept != 0)
						g.Solo.Add(new long[] { p.to.id, id, mySide, bet });
					for (int i = 0; i < t.Sessions.Length; i++)
						if (t.Sessions[i] != null)
							t.Sessions[i].Send(code, w =>
							{
								SerializationUtil.WriteInt(w, accept);
								if (accept != 0)
								{
									SerializationUtil.WriteInt(w, mySide);
									SerializationUtil.WriteLong(w, bet);
								}
							}, s.User.tid, p.to);
					break;
			}
		}

		private void Bet(Table t, Game g, Session s, int seat, long[] bets)
		{
			if (!g.Open || bets.Length < 6 || bets.Any(b => b < 0) || g.Boss == s.User.id || bets.Sum() > Money(t, seat))
			{
				s.SendError(Code == 3000 ? 104 : 105, "Không đặt cược được");
				return;
			}
			if (!g.Bets.ContainsKey(seat))
			{
				g.Bets[seat] = new long[6];
				g.Undo[seat] = new Stack<long[]>();
			}
			for (int i = 0; i < 6; i++)
				g.Bets[seat][i] += bets[i];
			g.Undo[seat].Push(bets.Take(6).ToArray());
			AddMoney(t, seat, -bets.Sum());
			SendBets(t, Code + 1, s.User.id);
		}

		private void SetBoss(Table t, Game g, int id)
		{
			g.Boss = id;
			t.Broadcast(Code + 4, w => SerializationUtil.WriteInt(w, id));
			if (id == 0)
				for (int i = 0; i < t.Sessions.Length; i++)
					t.Send(i, Code + 8, w => SerializationUtil.WriteInt(w, 1));
		}

		private void CloseBets(Table t)
		{
			Game g = (Game)t.Data;
			g.Open = false;
			t.State = 1;
			long[] totals = Totals(g);
			int boss = t.SeatOf(g.Boss);
			if (Code == 3000 && boss >= 0 && t.Sessions[boss] != null && totals[0] != totals[1])
			{
				t.Send(boss, Code + 7, w => { });
				Later(t, 3, Keo);
			}
			else
				Settle(t);
		}

		// The banker's answer: 1 cancels the even side (-100), 2 the odd side (-101), else he takes both (0).
		private void Keo(Table t)
		{
			Game g = (Game)t.Data;
			if (g.Keo == 1 || g.Keo == 2)
			{
				int door = g.Keo - 1;
				foreach (KeyValuePair<int, long[]> b in g.Bets.Where(x => t.Players[x.Key] != null))
				{
					AddMoney(t, b.Key, b.Value[door]);
					b.Value[door] = 0;
				}
				SendBets(t, Code + 1, door == 0 ? -100 : -101);
			}
			else
				t.Broadcast(Code + 1, w => SerializationUtil.WriteInt(w, 0));
			Settle(t);
		}

		// The result code kept in the history; the payout multiples (winnings per unit bet) of each door.
		protected virtual int Roll()
		{
			return Enumerable.Range(0, 4).Count(i => Random.Shared.Next(2) == 1);
		}

		protected virtual int[] Pays(int result)
		{
			int[] doors = { result % 2 == 0 ? 0 : 1, result == 4 ? 2 : result == 0 ? 3 : result == 3 ? 4 : result == 1 ? 5 : -1 };
			return Enumerable.Range(0, 6).Select(d => doors.Contains(d) ? Odds[d] : -1).ToArray();
		}

		private void Settle(Table t)
		{
			Game g = (Game)t.Data;
			int result = NextRoll >= 0 ? NextRoll : Roll();
			NextRoll = -1;
			int[] pays = Pays(result);
			g.History.Add(result);
			if (g.History.Count > 20)
				g.History.RemoveAt(0);
			long[] net = new long[t.Players.Length];
			int boss = t.SeatOf(g.Boss);
			foreach (KeyValuePair<int, long[]> b in g.Bets.Where(x => t.Players[x.Key] != null))
			{
				long back = Enumerable.Range(0, 6).Sum(d => pays[d] < 0 ? 0 : b.Value[d] * (pays[d] + 1));
				net[b.Key] += back - b.Value.Sum();
				if (boss >= 0)
					net[boss] -= back - b.Value.Sum();
				AddMoney(t, b.Key, back);
			}
			if (boss >= 0)
				AddMoney(t, boss, net[boss]);
			foreach (long[] solo in g.Solo)
			{
				int a = t.SeatOf((int)solo[0]), c = t.SeatOf((int)solo[1]);
				if (a < 0 || c < 0)
					continue;
				long win = result % 2 == solo[2] ? solo[3] : -solo[3];
				net[a] += win;
				net[c] -= win;
				AddMoney(t, a, win);
				AddMoney(t, c, -win);
			}
			g.Session++;
			t.Broadcast((int)TofuCMD.CMD_MATCH_END, w =>
			{
				SerializationUtil.WriteInt(w, g.Session);
				w.Write(SerializationUtil.SerializeIntArray(g.History.ToArray()));
				w.Write(SerializationUtil.SerializeLongArray(net));
			});
			Stats.Round(t, net, g.Bets.Keys.Concat(g.Solo.SelectMany(x => new[] { t.SeatOf((int)x[0]), t.SeatOf((int)x[1]) })).Append(boss).Where(i => i >= 0 && t.Players[i] != null));
			for (int i = 0; i < t.Sessions.Length; i++)
			{
				int idle = t.Sessions[i] == null || g.Bets.ContainsKey(i) || i == boss ? 0 : g.Idle.GetValueOrDefault(i) + 1;
				g.Idle[i] = idle > 2 ? 0 : idle;
				if (idle == 2)
					t.Send(i, (int)TofuCMD.CMD_XOCDIA_AFK_NOTIFY, w => { });
				else if (idle > 2)
					Tables.Remove(t, i);
			}
			g.Bets.Clear();
			Tables.MatchEnded(t);
			Tables.ShortOfMoney(t);
			Later(t, PauseSeconds, Start);
		}
	}
}
