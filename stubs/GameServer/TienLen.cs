// Stand-in for the game server: Tiến Lên miền Nam, đếm lá, miền Bắc and Xâm (protocol.md §5.10-5.11).
// Start 1020 deals 13 cards a seat (Xâm 10), turns go round (1023), casts 1025 and passes 1024 are relayed,
// stand-in players pass after a second (or lead their lowest card); an empty hand ends the round (1021). Báo Sâm:
// 1029 is relayed, 1031 answered with 1030. A bomb on a 2 or on a bomb (chặt) is paid at once (1028); a dealt
// hand of four 2s wins at once (1026, tới trắng).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class TienLen : Feature, ITableGame
	{
		class Match
		{
			public List<Card>[] Hands;
			public bool[] Passed;
			public int Turn;
			public int LastCast = -1;
			public int BaoXam = -1;
			public int LastType, LastCount, Instant = -1;
		}

		// The deck of the next deal (dealt 13 a seat, Xâm 10, from seat 0), for tests; null = shuffled.
		public static List<Card> NextDeck;

		public override void Register(Server server)
		{
			foreach (string domain in new[] { "tlmn", "tldl", "tlmb", "xam" })
				Tables.Games[domain] = this;
		}

		public void OnJoined(Table t, Session s)
		{
		}

		public void Handle(int code, Session s, Table t, Packet p)
		{
			int seat = Array.IndexOf(t.Sessions, s);
			Match m = t.Data as Match;
			if (code == 1020 && t.State == 0)
				Deal(t, seat);
			else if (m == null)
				return;
			else if (code == 1025 && m.Turn == seat)
			{
				Array list = SerializationUtil.deserializeArray(new BinaryReader(new MemoryStream(p.getBody())), typeof(Card));
				Cast(t, m, seat, list.Cast<Card>().ToList());
			}
			else if (code == 1024 && m.Turn == seat)
				Pass(t, m, seat);
			else if (code == 1029 && m.BaoXam < 0)
			{
				m.BaoXam = seat;
				t.Broadcast((int)TofuCMD.CMD_MATCH_XAM, w => SerializationUtil.WriteInt(w, s.User.id), s.User.tid);
			}
			else if (code == 1031)
				t.Broadcast((int)TofuCMD.CMD_CARD_OPEN, w => SerializationUtil.WriteInt(w, s.User.id), s.User.tid);
		}

		public void WriteReconnect(Table t, int seat, BinaryWriter w)
		{
			Match m = t.Data as Match;
			w.Write(SerializationUtil.SerializeArray((m?.Hands[seat] ?? new List<Card>()).ToArray()));
			SerializationUtil.WriteInt(w, m == null ? 0 : t.Players[m.Turn].user.id);
		}

		static void Deal(Table t, int first)
		{
			List<Card> deck = NextDeck ?? Enumerable.Range(0, 52).Select(i => new Card { rank = i % 13, suit = i / 13 })
				.OrderBy(c => Random.Shared.Next()).ToList();
			NextDeck = null;
			Match m = new Match { Hands = new List<Card>[t.Players.Length], Passed = new bool[t.Players.Length] };
			int dealt = 0, count = t.Domain == "xam" ? 10 : 13;
			for (int i = 0; i < t.Players.Length; i++)
			{
				if (t.Players[i] == null)
					continue;
				m.Hands[i] = deck.Skip(count * dealt++).Take(count).OrderBy(c => (c.rank + 12) % 13).ThenBy(c => c.suit).ToList();
				t.Players[i].state = 0;
				t.Players[i].rank = 0;
			}
			t.Data = m;
			t.State = 1;
			for (int i = 0; i < t.Players.Length; i++)
			{
				List<Card> hand = m.Hands[i];
				t.Send(i, (int)TofuCMD.CMD_TABLE_START, w =>
				{
					SerializationUtil.WriteInt(w, t.Players[first].user.id);
					w.Write(SerializationUtil.SerializeArray(hand.ToArray()));
				});
			}
			m.Instant = Array.FindIndex(m.Hands, h => h != null && InstantWin(h) > 0);
			if (m.Instant < 0)
			{
				Turn(t, m, first);
				return;
			}
			t.Broadcast((int)TofuCMD.CMD_MATCH_WIN, w =>
			{
				SerializationUtil.WriteInt(w, 1);
				SerializationUtil.WriteInt(w, InstantWin(m.Hands[m.Instant]));
			}, t.Tid(m.Instant));
			End(t, m, m.Instant);
		}

		// Tới trắng: four 2s (1); else 0.
		static int InstantWin(List<Card> hand)
		{
			return hand.Count(c => c.rank == 0) == 4 ? 1 : 0;
		}

		static void Turn(Table t, Match m, int seat)
		{
			m.Turn = seat;
			t.Broadcast((int)TofuCMD.CMD_TIMEOUT, w => { }, t.Tid(seat));
			if (t.Sessions[seat] != null)
				return;
			Task.Delay(1000).ContinueWith(_ =>
			{
				lock (Tables.Sync)
				{
					if (t.Data != m || m.Turn != seat)
						return;
					if (m.LastCast < 0 || m.LastCast == seat)
						Cast(t, m, seat, m.Hands[seat].Take(1).ToList());
					else
						Pass(t, m, seat);
				}
			});
		}

		static void Next(Table t, Match m, int seat)
		{
			for (int k = 1; k <= m.Hands.Length; k++)
			{
				int i = (seat + k) % m.Hands.Length;
				if (m.Hands[i] == null || t.Players[i] == null)
					continue;
				if (i == m.LastCast)
				{
					m.Passed = new bool[m.Hands.Length];
					Turn(t, m, i);
					return;
				}
				if (!m.Passed[i])
				{
					Turn(t, m, i);
					return;
				}
			}
		}

		static void Pass(Table t, Match m, int seat)
		{
			m.Passed[seat] = true;
			t.Broadcast((int)TofuCMD.CMD_PASS, w => { }, t.Tid(seat));
			Next(t, m, seat);
		}

		static void Cast(Table t, Match m, int seat, List<Card> cards)
		{
			m.Hands[seat].RemoveAll(h => cards.Any(c => c.rank == h.rank && c.suit == h.suit));
			int type = TypeOf(cards);
			// Chặt: the chopped player pays the chopper a stake per chopped card.
			if (m.LastCast >= 0 && m.LastCast != seat && m.LastType >= 5 && type >= 5 && type <= 7)
			{
				int chopped = m.LastCast;
				long amount = t.Info.minBet * m.LastCount;
				Phom.Pay(t, seat, amount);
				Phom.Pay(t, chopped, -amount);
				t.Broadcast((int)TofuCMD.CMD_PLAYER_MATCH_HAU, w =>
				{
					SerializationUtil.WriteInt(w, t.Players[seat].user.id);
					SerializationUtil.WriteInt(w, t.Players[chopped].user.id);
					SerializationUtil.WriteInt(w, (int)amount);
				}, t.Tid(seat));
			}
			m.LastCast = seat;
			m.LastType = type;
			m.LastCount = cards.Count;
			t.Broadcast((int)TofuCMD.CMD_MATCH_CAST, w =>
			{
				w.Write(SerializationUtil.SerializeArray(cards.ToArray()));
				SerializationUtil.WriteInt(w, type);
			}, t.Tid(seat));
			if (m.Hands[seat].Count == 0)
				End(t, m, seat);
			else
				Next(t, m, seat);
		}

		// The cast's type in the client's numbering (TienLenMienNamScreen: RAC 0, DOI 1, SAMCO 2, SANH 3,
		// BADOITHONG 5, TUQUY 6, BONDOITHONG 7, HEO 8, DOIHEO 9).
		static int TypeOf(List<Card> cards)
		{
			int n = cards.Count;
			List<Card> sorted = cards.OrderBy(c => (c.rank + 12) % 13).ToList();
			if (cards.All(c => c.rank == cards[0].rank))
				return n == 1 ? (cards[0].rank == 0 ? 8 : 0) : n == 2 ? (cards[0].rank == 0 ? 9 : 1) : n == 3 ? 2 : 6;
			if (n >= 6 && n % 2 == 0 && Enumerable.Range(0, n / 2).All(i => sorted[2 * i].rank == sorted[2 * i + 1].rank))
				return n == 6 ? 5 : 7;
			return 3;
		}

		// Losers pay the stake (đếm lá: the stake per card left) to the winner; the rest rank by cards left.
		static void End(Table t, Match m, int winner)
		{
			long bet = t.Info.minBet, won = 0;
			List<int> seats = Enumerable.Range(0, m.Hands.Length).Where(i => m.Hands[i] != null)
				.OrderBy(i => m.Hands[i].Count).ToList();
			long[] gold = new long[m.Hands.Length];
			foreach (int i in seats.Where(i => i != winner))
			{
				gold[i] = -(t.Domain == "tldl" ? bet * m.Hands[i].Count : bet);
				won -= gold[i];
			}
			gold[winner] = won;
			t.Broadcast((int)TofuCMD.CMD_MATCH_END, w =>
			{
				Wire.Array(w, seats, (o, i) =>
				{
					SerializationUtil.WriteInt(o, t.Players[i].user.id);
					SerializationUtil.WriteInt(o, seats.IndexOf(i) + 1);
					SerializationUtil.WriteInt(o, i == winner && i == m.BaoXam ? 102 : i == m.BaoXam ? 101 : i == m.Instant ? 1 : 0);
					SerializationUtil.WriteInt(o, m.Hands[i].Count);
					SerializationUtil.WriteLong(o, gold[i]);
					SerializationUtil.WriteLong(o, 0);
					SerializationUtil.WriteLong(o, 0);
					SerializationUtil.WriteLong(o, gold[i]);
					for (int k = 0; k < 4; k++)
						SerializationUtil.WriteInt(o, 0);
				});
				w.Write(SerializationUtil.SerializeArray(seats.Select(i => new Hand { userID = t.Players[i].user.id, cards = m.Hands[i] }).ToArray()));
			});
			foreach (int i in seats)
				Phom.Pay(t, i, gold[i]);
			Stats.Round(t, gold, seats);
			t.Data = null;
			Tables.MatchEnded(t);
			Tables.ShortOfMoney(t);
		}
	}
}
