// Stand-in for the game server: Liêng (protocol.md §5.10-5.11). Start 1020 takes the ante and deals
// three cards a seat; turns go round (1023); call/raise/all-in 1025 and fold 1024 are relayed; stand-in
// players call (fold when short); a real player silent for a turn folds. The end 1021 pays the pot to
// the best hand (sáp > liêng > ảnh > points) and pushes the balances (50); broke stand-ins leave, a broke
// player gets the quick top-up offer (60010) and no round starts until he tops up or leaves (95).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	/// <summary>
	/// Round state lives in t.Data from Start until End clears it, and a turn timer acts only if
	/// that same Round and its Step are still current, so a move made in time disarms it. Pay moves
	/// stakes from currentCash into Put, while cash and Gold or Gem change only in End, by the pot
	/// for the top Score minus each seat's own stake. A raise clears Acted for every other seat,
	/// and the turn passes to the next live seat, not all-in, that has not acted or put less than
	/// the most; with none, End runs.
	/// </summary>
	public class Lieng : Feature, ITableGame
	{
		class Round
		{
			public List<Card>[] Hands;
			public long[] Put;
			public bool[] In, Folded, AllIn, Acted;
			public int Turn, Step;
		}

		private static readonly int[] Raises = { 0, 1, 2, 5, 10 };

		// The deck of the next deal (three a seat from seat 0), for tests; null = shuffled.
		public static List<Card> NextDeck;

		public override void Register(Server server)
		{
			Tables.Games["lieng"] = this;
		}

		public void OnJoined(Table t, Session s)
		{
		}

		public void Handle(int code, Session s, Table t, Packet p)
		{
			int seat = Array.IndexOf(t.Sessions, s);
			Round r = t.Data as Round;
			if (code == 1020 && t.State == 0 && seat == t.Host && t.Players.Count(m => m != null) > 1 && t.Players.All(m => m == null || m.cash >= t.Info.minBet))
				Start(t);
			else if (r != null && seat == r.Turn && code == 1024)
				Act(t, r, seat, -1);
			else if (r != null && seat == r.Turn && code == 1025)
				Act(t, r, seat, SerializationUtil.ReadInt(new BinaryReader(new MemoryStream(p.getBody()))));
		}

		// My three cards, the turn, 3 raises left and who folded (-1) or called (1) as "uid#state|...".
		public void WriteReconnect(Table t, int seat, BinaryWriter w)
		{
			Round r = t.Data as Round;
			if (r == null)
			{
				Tables.ReconnectTail(t, w);
				return;
			}
			w.Write(SerializationUtil.SerializeArray((r.Hands[seat] ?? new List<Card>()).ToArray()));
			SerializationUtil.WriteInt(w, t.Players[r.Turn].user.id);
			SerializationUtil.WriteInt(w, 3);
			SerializationUtil.WriteString(w, string.Join("|", Enumerable.Range(0, r.In.Length)
				.Where(i => r.In[i] && t.Players[i] != null && (r.Folded[i] || r.Acted[i]))
				.Select(i => t.Players[i].user.id + "#" + (r.Folded[i] ? -1 : 1))));
		}

		private static void Start(Table t)
		{
			int n = t.Players.Length;
			List<Card> deck = NextDeck ?? Enumerable.Range(0, 52).Select(i => new Card(i / 4, i % 4)).OrderBy(c => Random.Shared.Next()).ToList();
			NextDeck = null;
			Round r = new Round { Hands = new List<Card>[n], Put = new long[n], In = new bool[n], Folded = new bool[n], AllIn = new bool[n], Acted = new bool[n] };
			t.State = 1;
			t.Data = r;
			for (int i = 0; i < n; i++)
			{
				if (t.Players[i] == null)
					continue;
				t.Players[i].state = 0;
				r.In[i] = true;
				r.Hands[i] = deck.GetRange(3 * i, 3);
				Pay(t, r, i, t.Info.minBet);
			}
			for (int i = 0; i < n; i++)
				t.Send(i, (int)TofuCMD.CMD_TABLE_START, w =>
				{
					SerializationUtil.WriteInt(w, t.Players[t.Host].user.id);
					w.Write(SerializationUtil.SerializeArray((r.Hands[i] ?? new List<Card>()).ToArray()));
				});
			Turn(t, r, t.Host);
		}

		private static void Pay(Table t, Round r, int seat, long amount)
		{
			r.Put[seat] += amount;
			t.Players[seat].currentCash -= amount;
			r.AllIn[seat] = t.Players[seat].currentCash <= 0;
		}

		private static void Turn(Table t, Round r, int seat)
		{
			r.Turn = seat;
			int step = ++r.Step;
			t.Broadcast((int)TofuCMD.CMD_TIMEOUT, w => { }, t.Tid(seat));
			bool bot = t.Sessions[seat] == null;
			Task.Delay(bot ? 1000 : 15000).ContinueWith(_ =>
			{
				lock (Tables.Sync)
				{
					if (t.Data == r && r.Step == step && t.Players[seat] != null)
						Act(t, r, seat, bot && r.Put.Max() - r.Put[seat] <= t.Players[seat].currentCash ? 0 : -1);
				}
			});
		}

		// typeBet: -1 fold, 0 call, 1..4 raise ×1/2/5/10 of the stake, 6 all-in (relayed as 5, LiengScreen.BET_TAT_TAY).
		private static void Act(Table t, Round r, int seat, int typeBet)
		{
			r.Acted[seat] = true;
			if (typeBet < 0)
			{
				r.Folded[seat] = true;
				t.Broadcast((int)TofuCMD.CMD_PASS, w => { }, t.Tid(seat));
			}
			else
			{
				long need = r.Put.Max() - r.Put[seat];
				long amount = typeBet == 6 ? t.Players[seat].currentCash : need + (typeBet <= 4 ? Raises[typeBet] : 0) * t.Info.minBet;
				amount = Math.Min(amount, t.Players[seat].currentCash);
				if (amount > need)
					for (int i = 0; i < r.Acted.Length; i++)
						r.Acted[i] = i == seat;
				Pay(t, r, seat, amount);
				t.Broadcast((int)TofuCMD.CMD_MATCH_CAST, w =>
				{
					SerializationUtil.WriteLong(w, amount);
					SerializationUtil.WriteInt(w, typeBet == 6 ? 5 : typeBet);
				}, t.Tid(seat));
			}
			int n = t.Players.Length;
			if (Enumerable.Range(0, n).Count(i => Live(t, r, i)) > 1)
				for (int k = 1; k <= n; k++)
				{
					int i = (seat + k) % n;
					if (Live(t, r, i) && !r.AllIn[i] && (!r.Acted[i] || r.Put[i] < r.Put.Max()))
					{
						Turn(t, r, i);
						return;
					}
				}
			End(t, r);
		}

		private static bool Live(Table t, Round r, int seat)
		{
			return r.In[seat] && !r.Folded[seat] && t.Players[seat] != null;
		}

		private static void End(Table t, Round r)
		{
			int n = t.Players.Length;
			long pot = r.Put.Sum();
			List<int> live = Enumerable.Range(0, n).Where(i => Live(t, r, i)).ToList();
			int winner = live.OrderByDescending(i => Score(r.Hands[i])).DefaultIfEmpty(-1).First();
			List<MatchPlayerResult> results = new List<MatchPlayerResult>();
			long[] nets = new long[n];
			for (int i = 0; i < n; i++)
			{
				if (!r.In[i] || t.Players[i] == null)
					continue;
				long net = nets[i] = (i == winner ? pot : 0) - r.Put[i];
				MatchPlayer m = t.Players[i];
				m.cash += net;
				m.currentCash = m.cash;
				Account a = m.user as Account;
				if (a != null && t.Info.currentMoney == TableInfo.TYPE_MEGA)
					a.Gem += (int)net;
				else if (a != null)
					a.Gold += net;
				results.Add(new MatchPlayerResult { userId = m.user.id, rank = i == winner ? 1 : 2, type = live.Count > 1 && live.Contains(i) ? Score(r.Hands[i]) / 1000 : 0, totalGold = net });
			}
			List<Hand> hands = live.Count < 2 ? new List<Hand>() : live.Select(i => new Hand
			{
				userID = t.Players[i].user.id, type = Score(r.Hands[i]) / 1000, rank = Score(r.Hands[i]), cards = r.Hands[i],
				leader = r.Hands[i].OrderBy(c => c.rank * 4 + c.suit).Last()
			}).ToList();
			t.Broadcast((int)TofuCMD.CMD_MATCH_END, w =>
			{
				Wire.Array(w, results, (o, x) =>
				{
					SerializationUtil.WriteInt(o, x.userId);
					SerializationUtil.WriteInt(o, x.rank);
					SerializationUtil.WriteInt(o, x.type);
					SerializationUtil.WriteLong(o, x.totalGold);
				});
				w.Write(SerializationUtil.SerializeArray(hands.ToArray()));
			});
			for (int i = 0; i < n; i++)
			{
				MatchPlayer m = t.Players[i];
				if (m == null)
					continue;
				Account a = m.user as Account;
				t.Broadcast((int)TofuCMD.CMD_BALANCE_GET, w => w.Write(SerializationUtil.Serialize(new Wire(o =>
				{
					SerializationUtil.WriteInt(o, m.user.id);
					SerializationUtil.WriteLong(o, a == null ? m.cash : a.Gold);
					SerializationUtil.WriteInt(o, a == null ? (int)m.cash : a.Gem);
					SerializationUtil.WriteInt(o, a == null ? 0 : a.VipPoint);
				}))));
			}
			Stats.Round(t, nets, Enumerable.Range(0, n).Where(i => r.In[i] && t.Players[i] != null));
			t.Data = null;
			Tables.MatchEnded(t);
			for (int i = 0; i < n; i++)
			{
				if (t.Players[i] != null && t.Players[i].cash < t.Info.minBet && t.Sessions[i] == null)
					Tables.Remove(t, i);
				else if (t.Players[i] != null && t.Players[i].cash < t.Info.minBet)
					t.Broadcast((int)TofuCMD.CMD_SEND_INVITE_KEY, w => { }, t.Tid(i));
			}
		}

		// Sáp (three of a rank) 3000+, liêng (three in a row, A-2-3 and Q-K-A too) 2000+, ảnh (J Q K only)
		// 1000+, else the points (sum of Card.RANK_VALUE_LIENG, mod 10) ×100; the highest card breaks ties.
		public static int Score(List<Card> hand)
		{
			int[] ranks = hand.Select(c => c.rank).OrderBy(x => x).ToArray();
			int high = hand.Max(c => c.rank * 4 + c.suit);
			if (ranks[0] == ranks[2])
				return 3000 + ranks[0];
			if ((ranks[1] == ranks[0] + 1 && ranks[2] == ranks[1] + 1) || (ranks[0] == Card.HAI && ranks[1] == Card.BA && ranks[2] == Card.AT))
				return 2000 + (ranks[2] == Card.AT && ranks[0] == Card.HAI ? Card.BA : ranks[2]);
			if (ranks[0] >= Card.J && ranks[2] <= Card.K)
				return 1000 + high;
			return hand.Sum(c => Card.RANK_VALUE_LIENG[c.rank]) % 10 * 100 + high;
		}
	}
}
