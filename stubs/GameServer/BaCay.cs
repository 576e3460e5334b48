// Stand-in for the game server: Ba Cây (protocol.md §5.14, 3200-3207). While a real player sits, rounds run
// on their own: 3207 names the banker and opens the betting window (bets and the "gà" pot 3200, side bets
// 3201/3202, backing another hand 3203), then three cards a seat are dealt (1022) and 1021 settles every
// hand against the banker (points = card values mod 10, three face cards highest). A real player who beats
// the banker is offered the bank (3205, answer 3207); the banker gives it up with 3204. Stand-ins bet nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class BaCay : Feature, ITableGame
	{
		class Game
		{
			public Dictionary<int, long> Bets = new Dictionary<int, long>(), Ga = new Dictionary<int, long>();
			public List<long[]> Bien = new List<long[]>(), KeCua = new List<long[]>();
			public int Boss, NextBoss;
			public bool Open;
			public DateTime Close;
			public List<Card>[] Dealt;
		}

		public static int BetSeconds = 10, ShowSeconds = 3, PauseSeconds = 8;
		// The next deal's cards, seat by seat, when a test sets them (else shuffled).
		public static List<Card> NextDeck;

		public override void Register(Server server)
		{
			Tables.Games["bacay"] = this;
		}

		public void OnJoined(Table t, Session s)
		{
			if (t.Data == null)
			{
				t.Data = new Game();
				Later(t, 2, Start);
			}
		}

		// A round goes on to its end while its real players are away (not once the server stops); the next one
		// starts only with one of them here.
		private static void Later(Table t, double seconds, Action<Table> step)
		{
			object data = t.Data;
			System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(_ =>
			{
				lock (Tables.Sync)
				{
					if (t.Data == data && !t.Server.Stopped)
						step(t);
				}
			});
		}

		// My cards once dealt, my bet and gà, my side bets (the other's id and the amount) and my kê cửa (whose
		// hand, the amount); a table whose rounds stopped while nobody was there starts them again.
		public void WriteReconnect(Table t, int seat, BinaryWriter w)
		{
			Game g = t.Data as Game ?? new Game();
			int me = t.Players[seat].user.id;
			long[][] bien = g.Bien.Where(x => x[0] == me || x[1] == me).Select(x => new[] { x[0] == me ? x[1] : x[0], x[2] }).ToArray();
			long[][] ke = g.KeCua.Where(x => x[0] == me).Select(x => new[] { x[1], x[2] }).ToArray();
			w.Write(SerializationUtil.SerializeArray((g.Dealt != null && g.Dealt[seat] != null ? g.Dealt[seat] : new List<Card>()).ToArray()));
			SerializationUtil.WriteInt(w, 0);
			SerializationUtil.WriteLong(w, g.Bets.GetValueOrDefault(seat));
			SerializationUtil.WriteLong(w, g.Ga.GetValueOrDefault(seat));
			w.Write(SerializationUtil.SerializeIntArray(bien.Select(x => (int)x[0]).ToArray()));
			w.Write(SerializationUtil.SerializeLongArray(bien.Select(x => x[1]).ToArray()));
			w.Write(SerializationUtil.SerializeIntArray(ke.Select(x => (int)x[0]).ToArray()));
			w.Write(SerializationUtil.SerializeLongArray(ke.Select(x => x[1]).ToArray()));
			if (t.Data == null)
				OnJoined(t, t.Sessions[seat]);
		}

		public void WriteTail(Table t, BinaryWriter w)
		{
			Game g = (Game)t.Data ?? new Game();
			SerializationUtil.WriteInt(w, g.Boss);
			SerializationUtil.WriteInt(w, g.Open ? (int)(g.Close - DateTime.Now).TotalSeconds : 0);
			if (t.State == 1)
			{
				int[] seats = Enumerable.Range(0, t.Players.Length).Where(i => t.Players[i] != null).ToArray();
				SerializationUtil.WriteLong(w, g.Ga.Values.Sum());
				w.Write(SerializationUtil.SerializeIntArray(seats.Select(i => t.Players[i].user.id).ToArray()));
				w.Write(SerializationUtil.SerializeLongArray(seats.Select(i => g.Bets.GetValueOrDefault(i)).ToArray()));
				w.Write(SerializationUtil.SerializeLongArray(seats.Select(i => g.Ga.GetValueOrDefault(i)).ToArray()));
			}
		}

		// The banker: the one named for this round if still seated, else the last stand-in (a joining player takes
		// the first one's seat), else the host. Others can join during the betting window.
		private static void Start(Table t)
		{
			Game g = (Game)t.Data;
			if (!t.Sessions.Any(XocDia.Connected))
			{
				t.Data = null;
				return;
			}
			g.Dealt = null;
			g.Bets.Clear();
			g.Ga.Clear();
			g.Bien.Clear();
			g.KeCua.Clear();
			if (t.SeatOf(g.NextBoss) < 0)
			{
				int bot = Enumerable.Range(0, t.Players.Length).Where(i => t.Players[i] != null && t.Sessions[i] == null).DefaultIfEmpty(t.Host).Last();
				g.NextBoss = t.Players[bot].user.id;
			}
			g.Boss = g.NextBoss;
			g.Open = true;
			g.Close = DateTime.Now.AddSeconds(BetSeconds);
			t.Broadcast((int)TofuCMD.CMD_BA_CAY_WAIT_CHANGE_BOSS, w =>
			{
				SerializationUtil.WriteInt(w, 0);
				SerializationUtil.WriteInt(w, g.Boss);
			});
			Later(t, BetSeconds, Deal);
		}

		public void Handle(int code, Session s, Table t, Packet p)
		{
			Game g = t.Data as Game;
			int seat = Array.IndexOf(t.Sessions, s);
			if (g == null || seat < 0)
				return;
			BinaryReader r = new BinaryReader(new MemoryStream(p.getBody()));
			int id = s.User.id;
			if (code == 3204 && id == g.Boss)
				g.NextBoss = 0;
			else if (code == 3207)
			{
				if (SerializationUtil.ReadInt(r) == 1)
					g.NextBoss = id;
			}
			else if (!g.Open || id == g.Boss)
				s.SendError(40, "Không đặt cược được lúc này");
			else if (code == 3200)
			{
				int type = SerializationUtil.ReadInt(r);
				long amount = type == 1 ? t.Info.minBet : SerializationUtil.ReadLong(r);
				if (amount <= 0 || amount > XocDia.Money(t, seat) || (type == 1 && g.Ga.ContainsKey(seat)))
				{
					s.SendError(40, "Không đặt cược được");
					return;
				}
				Dictionary<int, long> pot = type == 1 ? g.Ga : g.Bets;
				pot[seat] = pot.GetValueOrDefault(seat) + amount;
				XocDia.AddMoney(t, seat, -amount);
				t.Broadcast((int)TofuCMD.CMD_BACAY_TIENTUONG, w =>
				{
					SerializationUtil.WriteInt(w, id);
					SerializationUtil.WriteInt(w, type);
					SerializationUtil.WriteLong(w, pot[seat]);
				});
			}
			else if (code == 3201)
			{
				int to = t.SeatOf(SerializationUtil.ReadInt(r));
				long amount = SerializationUtil.ReadLong(r);
				if (to < 0 || to == seat || t.Players[to].user.id == g.Boss)
					return;
				if (t.Sessions[to] == null)
					s.Send((int)TofuCMD.CMD_BACAY_SOLO_RESPONSE, w => SerializationUtil.WriteInt(w, 0), t.Tid(to), s.User.tid);
				else
					t.Sessions[to].Send((int)TofuCMD.CMD_BACAY_SOLO_REQUEST, w => SerializationUtil.WriteLong(w, amount), s.User.tid, t.Tid(to));
			}
			else if (code == 3202)
			{
				long amount = SerializationUtil.ReadLong(r);
				int accept = SerializationUtil.ReadInt(r);
				if (accept != 0)
					g.Bien.Add(new long[] { p.to.id, id, amount });
				for (int i = 0; i < t.Sessions.Length; i++)
					if (t.Sessions[i] != null)
						t.Sessions[i].Send((int)TofuCMD.CMD_BACAY_SOLO_RESPONSE, w =>
						{
							SerializationUtil.WriteInt(w, accept);
							if (accept != 0)
								SerializationUtil.WriteLong(w, amount);
						}, s.User.tid, p.to);
			}
			else if (code == 3203)
			{
				int to = t.SeatOf(SerializationUtil.ReadInt(r));
				long amount = SerializationUtil.ReadLong(r);
				bool ok = to >= 0 && to != seat && t.Players[to].user.id != g.Boss && amount > 0;
				if (ok)
					g.KeCua.Add(new long[] { id, t.Players[to].user.id, amount });
				for (int i = 0; i < t.Sessions.Length; i++)
					if (t.Sessions[i] != null)
						t.Sessions[i].Send((int)TofuCMD.CMD_BA_CAY_KE_CUA_RESPONSE, w =>
						{
							SerializationUtil.WriteInt(w, ok ? 1 : 0);
							if (ok)
								SerializationUtil.WriteLong(w, amount);
						}, s.User.tid, ok ? t.Tid(to) : s.User.tid);
			}
		}

		private static void Deal(Table t)
		{
			Game g = (Game)t.Data;
			g.Open = false;
			t.State = 1;
			List<Card> deck = NextDeck ?? Enumerable.Range(0, 52).Select(i => new Card(i / 4, i % 4)).OrderBy(c => Random.Shared.Next()).ToList();
			NextDeck = null;
			List<Card>[] dealt = new List<Card>[t.Players.Length];
			for (int i = 0; i < dealt.Length; i++)
				if (t.Players[i] != null)
					dealt[i] = deck.GetRange(3 * i, 3);
			g.Dealt = dealt;
			int[] ids = Enumerable.Range(0, dealt.Length).Where(i => dealt[i] != null).Select(i => t.Players[i].user.id).ToArray();
			for (int i = 0; i < dealt.Length; i++)
				t.Send(i, (int)TofuCMD.CMD_TABLE_DEAL, w =>
				{
					w.Write(SerializationUtil.SerializeArray((dealt[i] ?? new List<Card>()).ToArray()));
					w.Write(SerializationUtil.SerializeIntArray(ids));
					SerializationUtil.WriteInt(w, 0);
				});
			Later(t, ShowSeconds, x => End(x, dealt));
		}

		// Three face cards beat all; else the points (card values mod 10); the highest card breaks ties.
		public static int Score(List<Card> hand)
		{
			int high = hand.Max(c => c.rank * 4 + c.suit);
			if (hand.All(c => c.rank >= Card.J && c.rank <= Card.K))
				return 1000 + high;
			return hand.Sum(c => Card.RANK_VALUE_LIENG[c.rank]) % 10 * 100 + high;
		}

		private static void End(Table t, List<Card>[] dealt)
		{
			Game g = (Game)t.Data;
			int n = t.Players.Length, boss = t.SeatOf(g.Boss);
			Func<int, int> score = i => i >= 0 && dealt[i] != null ? Score(dealt[i]) : -1;
			long[] net = new long[n], vsBoss = new long[n];
			Action<int, long> pay = (i, v) => { if (i >= 0 && t.Players[i] != null) { net[i] += v; XocDia.AddMoney(t, i, v); } };
			foreach (KeyValuePair<int, long> b in g.Bets.Where(x => t.Players[x.Key] != null))
			{
				long win = score(b.Key) > score(boss) ? b.Value : -b.Value;
				vsBoss[b.Key] = win;
				pay(b.Key, b.Value + win);
				net[b.Key] -= b.Value;
				pay(boss, -win);
			}
			int anGa = g.Ga.Count == 0 ? -1 : g.Ga.Keys.OrderByDescending(score).First();
			foreach (int i in g.Ga.Keys)
				net[i] -= g.Ga[i];
			if (anGa >= 0)
				pay(anGa, g.Ga.Values.Sum());
			foreach (long[] x in g.Bien.Concat(g.KeCua.Select(k => new long[] { k[0], g.Boss, k[2], k[1] })))
			{
				int a = t.SeatOf((int)x[0]), c = t.SeatOf((int)x[1]);
				int sa = score(x.Length > 3 ? t.SeatOf((int)x[3]) : a);
				long win = sa > score(c) ? x[2] : -x[2];
				pay(a, win);
				pay(c, -win);
			}
			int[] seats = Enumerable.Range(0, n).Where(i => dealt[i] != null && t.Players[i] != null).ToArray();
			List<Hand> hands = seats.Select(i => new Hand
			{
				userID = t.Players[i].user.id, type = score(i) / 100, rank = score(i), cards = dealt[i], leader = dealt[i].OrderBy(c => c.rank * 4 + c.suit).Last()
			}).ToList();
			for (int i = 0; i < n; i++)
			{
				if (t.Sessions[i] == null)
					continue;
				int me = t.Players[i].user.id, mine = i;
				long[][] bien = g.Bien.Where(x => x[0] == me || x[1] == me).Select(x => new[] { x[0] == me ? x[1] : x[0], x[2] }).ToArray();
				long[][] ke = g.KeCua.Where(x => x[0] == me).Select(x => new[] { x[1], x[2] }).ToArray();
				t.Send(i, (int)TofuCMD.CMD_MATCH_END, w => w.Write(SerializationUtil.Serialize(new Wire(o =>
				{
					SerializationUtil.WriteInt(o, me);
					SerializationUtil.WriteInt(o, mine == boss || vsBoss[mine] >= 0 ? 1 : 2);
					SerializationUtil.WriteInt(o, 0);
					SerializationUtil.WriteLong(o, net[mine]);
					SerializationUtil.WriteInt(o, anGa >= 0 ? t.Players[anGa].user.id : 0);
					SerializationUtil.WriteLong(o, g.Ga.Values.Sum());
					o.Write(SerializationUtil.SerializeIntArray(bien.Select(x => (int)x[0]).ToArray()));
					o.Write(SerializationUtil.SerializeLongArray(bien.Select(x => x[1]).ToArray()));
					o.Write(SerializationUtil.SerializeIntArray(ke.Select(x => (int)x[0]).ToArray()));
					o.Write(SerializationUtil.SerializeLongArray(ke.Select(x => x[1]).ToArray()));
					o.Write(SerializationUtil.SerializeIntArray(seats.Select(x => t.Players[x].user.id).ToArray()));
					o.Write(SerializationUtil.SerializeLongArray(seats.Select(x => vsBoss[x]).ToArray()));
					o.Write(SerializationUtil.SerializeLongArray(seats.Select(x => net[x]).ToArray()));
					o.Write(SerializationUtil.SerializeArray(hands.ToArray()));
				}))));
			}
			int best = seats.Where(i => t.Sessions[i] != null && i != boss && score(i) > score(boss)).OrderByDescending(score).DefaultIfEmpty(-1).First();
			if (best >= 0)
				t.Send(best, (int)TofuCMD.CMD_BA_CAY_NEW_BOSS, w => SerializationUtil.WriteInt(w, 1));
			Stats.Round(t, net, seats);
			Tables.MatchEnded(t);
			Tables.ShortOfMoney(t);
			Later(t, PauseSeconds, Start);
		}
	}
}
