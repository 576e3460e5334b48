// Stand-in for the game server: Phỏm / tá lả (protocol.md §5.10, §5.12). Start 1020 deals 10 cards to the
// starter and 9 to the others; a turn draws (1024, answered with the card) or eats the last discard (1060,
// paid with 1028, the eater's last discard moves over with 1063), may lay down (1064) and send (1061), then
// discards (1025). Ù (all cards in phỏm) wins at once (1026); after four discards each, the fewest points
// win (1021). Stand-in players draw, lay their phỏm on their third turn and discard a card outside them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Phom : Feature, ITableGame
	{
		class Match
		{
			public List<Card> Deck;
			public List<Card>[] Hands, Cast, Eaten;
			public List<List<Card>>[] Laid;
			public int[] Discards;
			public int Turn, Last = -1;
			public bool Took;
		}

		// The client's HandPhom as it writes it: the cards only.
		class PhomCards : TofuSerializable
		{
			public List<Card> Cards;

			public void Deserialize(BinaryReader input)
			{
				Cards = SerializationUtil.deserializeArray(input, typeof(Card)).Cast<Card>().ToList();
			}

			public void Serialize(BinaryWriter output)
			{
			}
		}

		// The deck of the next deal (dealt from the starter's seat on), for tests; null = shuffled.
		public static List<Card> NextDeck;

		public override void Register(Server server)
		{
			Tables.Games["phom"] = this;
		}

		public void OnJoined(Table t, Session s)
		{
		}

		public void WriteTail(Table t, BinaryWriter w)
		{
			if (t.State != 1)
				return;
			Match m = t.Data as Match ?? new Match { Hands = new List<Card>[0], Deck = new List<Card>() };
			List<int> seats = Enumerable.Range(0, m.Hands.Length).Where(i => m.Hands[i] != null).ToList();
			// each seat's discards, its eaten cards still in the hand, the deck's next card, cược lớn, the laid phỏm
			Wire.Array(w, seats, (o, i) => WritePhom(o, t, i, m.Cast[i]));
			Wire.Array(w, seats, (o, i) => WritePhom(o, t, i, m.Eaten[i].Where(m.Hands[i].Contains).ToList()));
			SerializationUtil.WriteInt(w, 52 - m.Deck.Count);
			SerializationUtil.WriteInt(w, t.Info.special1);
			Wire.Array(w, seats.SelectMany(i => m.Laid[i].Select(g => new { i, g })).ToList(), (o, x) => WritePhom(o, t, x.i, x.g));
		}

		public void WriteReconnect(Table t, int seat, BinaryWriter w)
		{
			Match m = t.Data as Match;
			w.Write(SerializationUtil.SerializeArray((m?.Hands[seat] ?? new List<Card>()).ToArray()));
			SerializationUtil.WriteInt(w, m == null ? 0 : t.Players[m.Turn].user.id);
		}

		public void Handle(int code, Session s, Table t, Packet p)
		{
			int seat = Array.IndexOf(t.Sessions, s);
			Match m = t.Data as Match;
			BinaryReader r = new BinaryReader(new MemoryStream(p.getBody()));
			if (code == 1020 && t.State == 0)
				Deal(t, seat);
			else if (m == null || m.Turn != seat)
				return;
			else if (code == 1024 && !m.Took)
				Draw(t, m, seat);
			else if (code == 1060 && !m.Took)
				Eat(t, m, seat, (Card)SerializationUtil.deserialize(r, typeof(Card)));
			else if (code == 1025 && m.Took)
				Discard(t, m, seat, (Card)SerializationUtil.deserialize(r, typeof(Card)));
			else if (code == 1064 && m.Took)
				Lay(t, m, seat, SerializationUtil.deserializeArray(r, typeof(PhomCards)).Select(x => ((PhomCards)x).Cards).ToList());
			else if (code == 1061 && m.Took)
				SendCards(t, m, seat, SerializationUtil.deserializeArray(r, typeof(Card)).Cast<Card>().ToList());
			if (t.Data == m && m != null)
				Count(t, m);
		}

		static void Deal(Table t, int first)
		{
			List<Card> deck = NextDeck ?? Enumerable.Range(0, 52).Select(i => new Card { rank = i % 13, suit = i / 13 })
				.OrderBy(c => Random.Shared.Next()).ToList();
			NextDeck = null;
			int n = t.Players.Length;
			Match m = new Match
			{
				Hands = new List<Card>[n], Cast = new List<Card>[n], Eaten = new List<Card>[n], Laid = new List<List<Card>>[n], Discards = new int[n], Turn = first, Took = true
			};
			for (int k = 0; k < n; k++)
			{
				int i = (first + k) % n;
				if (t.Players[i] == null)
					continue;
				int count = i == first ? 10 : 9;
				m.Hands[i] = deck.Take(count).ToList();
				deck.RemoveRange(0, count);
				m.Cast[i] = new List<Card>();
				m.Eaten[i] = new List<Card>();
				m.Laid[i] = new List<List<Card>>();
				t.Players[i].state = 0;
			}
			m.Deck = deck;
			t.Data = m;
			t.State = 1;
			for (int i = 0; i < n; i++)
			{
				List<Card> hand = m.Hands[i];
				if (hand != null)
					t.Send(i, (int)TofuCMD.CMD_TABLE_START, w =>
					{
						SerializationUtil.WriteInt(w, t.Players[first].user.id);
						w.Write(SerializationUtil.SerializeArray(hand.ToArray()));
						SerializationUtil.WriteInt(w, t.Info.special1);
					});
			}
			Turn(t, m, first);
		}

		// Each seat's card count, as the Table sends it.
		static void Count(Table t, Match m)
		{
			for (int i = 0; i < m.Hands.Length; i++)
				if (m.Hands[i] != null && t.Players[i] != null)
					t.Players[i].remainingCards = m.Hands[i].Count;
		}

		static void Turn(Table t, Match m, int seat)
		{
			m.Turn = seat;
			Count(t, m);
			t.Broadcast((int)TofuCMD.CMD_TIMEOUT, w => { }, t.Tid(seat));
			if (t.Sessions[seat] != null)
				return;
			if (!m.Took && !Draw(t, m, seat))
				return;
			List<Card> hand = m.Hands[seat];
			if (m.Discards[seat] == 2 && Groups(hand).Count > 0)
				Lay(t, m, seat, Groups(hand));
			List<Card> rest = Rest(hand);
			Discard(t, m, seat, (rest.Count > 0 ? rest : hand).OrderBy(Points).Last());
		}

		// The taken card is in the hand: Ù ends the match.
		static bool Took(Table t, Match m, int seat)
		{
			m.Took = true;
			if (m.Laid[seat].Count > 0 || Rest(m.Hands[seat]).Count > 1)
				return true;
			t.Broadcast((int)TofuCMD.CMD_MATCH_WIN, w =>
			{
				SerializationUtil.WriteInt(w, 1);
				SerializationUtil.WriteInt(w, 1);
			}, t.Tid(seat));
			End(t, m, seat);
			return false;
		}

		static bool Draw(Table t, Match m, int seat)
		{
			Card card = m.Deck[0];
			m.Deck.RemoveAt(0);
			m.Hands[seat].Add(card);
			t.Broadcast((int)TofuCMD.CMD_PASS, w => w.Write(SerializationUtil.Serialize(card)), t.Tid(seat));
			return Took(t, m, seat);
		}

		static void Eat(Table t, Match m, int seat, Card card)
		{
			int from = m.Last;
			if (from < 0 || !Same(m.Cast[from].LastOrDefault(), card))
				return;
			m.Cast[from].RemoveAt(m.Cast[from].Count - 1);
			m.Hands[seat].Add(card);
			m.Eaten[seat].Add(card);
			ToAll(t, (int)TofuCMD.CMD_MATCH_AN, w => w.Write(SerializationUtil.Serialize(card)), t.Tid(seat), t.Tid(from));
			long amount = t.Info.minBet * (t.Info.special1 == 1 ? 2 : 1);
			Pay(t, seat, amount);
			Pay(t, from, -amount);
			t.Broadcast((int)TofuCMD.CMD_PLAYER_MATCH_HAU, w =>
			{
				SerializationUtil.WriteInt(w, t.Players[seat].user.id);
				SerializationUtil.WriteInt(w, t.Players[from].user.id);
				SerializationUtil.WriteInt(w, (int)amount);
			}, t.Tid(seat));
			if (m.Cast[seat].Count > 0)
			{
				Card moved = m.Cast[seat].Last();
				m.Cast[seat].RemoveAt(m.Cast[seat].Count - 1);
				m.Cast[from].Add(moved);
				t.Broadcast((int)TofuCMD.CMD_MATCH_CHANGE, w =>
				{
					w.Write(SerializationUtil.Serialize(moved));
					SerializationUtil.WriteInt(w, t.Players[seat].user.id);
					SerializationUtil.WriteInt(w, t.Players[from].user.id);
				});
			}
			Took(t, m, seat);
		}

		static void Discard(Table t, Match m, int seat, Card card)
		{
			Card own = m.Hands[seat].FirstOrDefault(c => Same(c, card));
			if (own == null)
				return;
			m.Hands[seat].Remove(own);
			m.Cast[seat].Add(own);
			m.Discards[seat]++;
			m.Last = seat;
			m.Took = false;
			t.Broadcast((int)TofuCMD.CMD_MATCH_CAST, w => w.Write(SerializationUtil.Serialize(own)), t.Tid(seat));
			int next = seat;
			do
				next = (next + 1) % t.Players.Length;
			while (m.Hands[next] == null);
			if (m.Discards[next] >= 4 || m.Deck.Count == 0)
				End(t, m, -1);
			else
				Turn(t, m, next);
		}

		static void Lay(Table t, Match m, int seat, List<List<Card>> groups)
		{
			List<List<Card>> laid = new List<List<Card>>();
			foreach (List<Card> g in groups)
			{
				List<Card> own = g.Select(c => m.Hands[seat].FirstOrDefault(h => Same(h, c))).ToList();
				if (own.Contains(null) || !IsPhom(own))
					continue;
				m.Hands[seat].RemoveAll(own.Contains);
				laid.Add(own);
			}
			m.Laid[seat].AddRange(laid);
			t.Broadcast((int)TofuCMD.CMD_MATCH_HA, w => WritePhoms(w, t, seat, laid), t.Tid(seat));
		}

		static void SendCards(Table t, Match m, int seat, List<Card> cards)
		{
			HashSet<int> owners = new HashSet<int>();
			foreach (Card c in cards)
			{
				Card own = m.Hands[seat].FirstOrDefault(h => Same(h, c));
				for (int i = 0; i < t.Players.Length && own != null; i++)
				{
					List<Card> phom = i == seat || m.Laid[i] == null ? null : m.Laid[i].FirstOrDefault(g => IsPhom(g.Append(own).ToList()));
					if (phom == null)
						continue;
					phom.Add(own);
					m.Hands[seat].Remove(own);
					owners.Add(i);
					own = null;
				}
			}
			foreach (int i in owners)
				t.Broadcast((int)TofuCMD.CMD_MATCH_U, w => WritePhoms(w, t, i, m.Laid[i]), t.Tid(seat));
		}

		static void WritePhoms(BinaryWriter w, Table t, int seat, List<List<Card>> phoms)
		{
			Wire.Array(w, phoms, (o, g) => WritePhom(o, t, seat, g));
		}

		// A HandPhom: the seat's user id, type and rank 0, the first card, the cards.
		static void WritePhom(BinaryWriter o, Table t, int seat, List<Card> g)
		{
			SerializationUtil.WriteInt(o, t.Players[seat].user.id);
			SerializationUtil.WriteInt(o, 0);
			SerializationUtil.WriteInt(o, 0);
			o.Write(SerializationUtil.Serialize(g.FirstOrDefault()));
			o.Write(SerializationUtil.SerializeArray(g.ToArray()));
		}

		// Ù: the winner takes five stakes from each; else by points of the cards outside phỏm (no phỏm: móm,
		// last), each rank below the first pays one stake more (móm four) to the first.
		static void End(Table t, Match m, int u)
		{
			long bet = t.Info.minBet;
			List<int> seats = Enumerable.Range(0, m.Hands.Length).Where(i => m.Hands[i] != null).ToList();
			Func<int, bool> mom = i => m.Laid[i].Count == 0 && Rest(m.Hands[i]).Count == m.Hands[i].Count;
			Func<int, int> points = i => Rest(m.Hands[i]).Sum(Points);
			List<int> order = u >= 0 ? seats.OrderBy(i => i == u ? 0 : 1).ToList()
				: seats.OrderBy(i => mom(i) ? 1 : 0).ThenBy(points).ToList();
			long[] gold = new long[m.Hands.Length];
			for (int k = 1; k < order.Count; k++)
			{
				int i = order[k];
				gold[i] = -bet * (u >= 0 ? 5 : mom(i) ? 4 : k);
				gold[order[0]] -= gold[i];
			}
			t.Broadcast((int)TofuCMD.CMD_MATCH_END, w =>
			{
				Wire.Array(w, order, (o, i) =>
				{
					SerializationUtil.WriteInt(o, t.Players[i].user.id);
					SerializationUtil.WriteInt(o, order.IndexOf(i) + 1);
					SerializationUtil.WriteInt(o, i == u ? 1 : mom(i) ? 4 : 0);
					SerializationUtil.WriteLong(o, gold[i]);
				});
				w.Write(SerializationUtil.SerializeArray(order.Select(i => new Hand { userID = t.Players[i].user.id, cards = m.Hands[i] }).ToArray()));
			});
			foreach (int i in seats)
				Pay(t, i, gold[i]);
			Stats.Round(t, gold, seats);
			t.Data = null;
			Tables.MatchEnded(t);
			Tables.ShortOfMoney(t);
		}

		// The match's gain or loss: the seat's cash, and a real player's account in the table's money.
		public static void Pay(Table t, int seat, long amount)
		{
			t.Players[seat].cash += amount;
			t.Players[seat].currentCash = t.Players[seat].cash;
			if (t.Sessions[seat] == null)
				return;
			Account a = (Account)t.Sessions[seat].User;
			if (t.Info.currentMoney == TableInfo.TYPE_MEGA)
				a.Gem += (int)amount;
			else
				a.Gold += amount;
			Login.SendBalance(t.Sessions[seat]);
		}

		static void ToAll(Table t, int code, Action<BinaryWriter> write, TID from, TID to)
		{
			foreach (Session s in t.Sessions)
				if (s != null)
					s.Send(code, write, from, to);
		}

		static bool Same(Card a, Card b)
		{
			return a != null && b != null && a.rank == b.rank && a.suit == b.suit;
		}

		// A counts 1, 2..10 their value, J 11, Q 12, K 13; in a run A is low.
		static int Points(Card c)
		{
			return (c.rank + 1) % 13 + 1;
		}

		public static bool IsPhom(List<Card> g)
		{
			if (g.Count < 3)
				return false;
			if (g.All(c => c.rank == g[0].rank))
				return true;
			List<int> run = g.Select(Points).OrderBy(x => x).ToList();
			return g.All(c => c.suit == g[0].suit) && run.Last() - run[0] == g.Count - 1 && run.Distinct().Count() == g.Count;
		}

		// The phỏm of a hand: runs taken first, then sets of one rank.
		public static List<List<Card>> Groups(List<Card> hand)
		{
			List<List<Card>> groups = new List<List<Card>>();
			List<Card> rest = hand.OrderBy(c => c.suit).ThenBy(Points).ToList();
			for (int i = 0; i < rest.Count; i++)
			{
				int j = i;
				while (j + 1 < rest.Count && rest[j + 1].suit == rest[i].suit && Points(rest[j + 1]) == Points(rest[j]) + 1)
					j++;
				if (j - i >= 2)
				{
					groups.Add(rest.GetRange(i, j - i + 1));
					rest.RemoveRange(i, j - i + 1);
					i--;
				}
			}
			groups.AddRange(rest.GroupBy(c => c.rank).Where(g => g.Count() >= 3).Select(g => g.ToList()));
			return groups;
		}

		public static List<Card> Rest(List<Card> hand)
		{
			List<List<Card>> groups = Groups(hand);
			return hand.Where(c => !groups.Any(g => g.Contains(c))).ToList();
		}
	}
}
