// Stand-in for the game server: Mậu Binh (protocol.md §5.10-5.11). Start 1020 deals 13 cards a seat with the
// special hands of each (listHono); a player's three chi (1025) are kept and relayed (empty 1025); stand-in
// players submit their dealt order, a hand not submitted in time (ArrangeSeconds) goes in as dealt. When all
// have submitted, each pair compares chi by chi (one stake a
// chi, twice for sập 3 chi; binh lủng loses every chi, a special hand wins three) and 1021 brings the
// BinhResult.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class MauBinh : Feature, ITableGame
	{
		class Match
		{
			public List<Card>[] Hands;
			public List<Card>[][] Chi;
			public DateTime Close;
		}

		// The time to arrange: then the hands not yet submitted go in as dealt.
		public static int ArrangeSeconds = 60;

		// The deck of the next deal (13 a seat from seat 0), for tests; null = shuffled.
		public static List<Card> NextDeck;

		public override void Register(Server server)
		{
			Tables.Games["binh"] = this;
		}

		public void OnJoined(Table t, Session s)
		{
		}

		public void Handle(int code, Session s, Table t, Packet p)
		{
			int seat = Array.IndexOf(t.Sessions, s);
			Match m = t.Data as Match;
			if (code == 1020 && t.State == 0)
				Deal(t);
			else if (code == 1025 && m != null && m.Hands[seat] != null && m.Chi[seat] == null)
			{
				BinaryReader r = new BinaryReader(new MemoryStream(p.getBody()));
				Submit(t, m, seat, Enumerable.Range(0, 3).Select(i => ((Hand)SerializationUtil.deserialize(r, typeof(Hand))).cards).ToArray());
			}
		}

		// My cards (in my three chi once I submitted them), no turn, the seconds left to arrange, the players
		// and their states (1 submitted, 0 arranging).
		public void WriteReconnect(Table t, int seat, BinaryWriter w)
		{
			Match m = t.Data as Match;
			List<Card> hand = m == null ? new List<Card>() : m.Chi[seat] != null ? m.Chi[seat].SelectMany(c => c).ToList() : m.Hands[seat] ?? new List<Card>();
			int[] seats = m == null ? new int[0] : Enumerable.Range(0, m.Hands.Length).Where(i => m.Hands[i] != null && t.Players[i] != null).ToArray();
			w.Write(SerializationUtil.SerializeArray(hand.ToArray()));
			SerializationUtil.WriteInt(w, 0);
			SerializationUtil.WriteInt(w, m == null ? 0 : Math.Max(0, (int)(m.Close - DateTime.Now).TotalSeconds));
			w.Write(SerializationUtil.SerializeIntArray(seats.Select(i => t.Players[i].user.id).ToArray()));
			w.Write(SerializationUtil.SerializeIntArray(seats.Select(i => m.Chi[i] != null ? 1 : 0).ToArray()));
		}

		static void Deal(Table t)
		{
			List<Card> deck = NextDeck ?? Enumerable.Range(0, 52).Select(i => new Card { rank = i % 13, suit = i / 13 })
				.OrderBy(c => Random.Shared.Next()).ToList();
			NextDeck = null;
			int n = t.Players.Length, dealt = 0;
			Match m = new Match { Hands = new List<Card>[n], Chi = new List<Card>[n][], Close = DateTime.Now.AddSeconds(ArrangeSeconds) };
			System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(ArrangeSeconds)).ContinueWith(_ =>
			{
				lock (Tables.Sync)
					for (int i = 0; i < n && t.Data == m; i++)
						if (m.Hands[i] != null && m.Chi[i] == null)
							Submit(t, m, i, new[] { m.Hands[i].Take(5).ToList(), m.Hands[i].Skip(5).Take(5).ToList(), m.Hands[i].Skip(10).ToList() });
			});
			for (int i = 0; i < n; i++)
			{
				if (t.Players[i] == null)
					continue;
				m.Hands[i] = deck.Skip(13 * dealt++).Take(13).ToList();
				t.Players[i].state = 0;
			}
			t.Data = m;
			t.State = 1;
			int first = Array.FindIndex(t.Sessions, x => x != null);
			for (int i = 0; i < n; i++)
			{
				List<Card> hand = m.Hands[i];
				if (hand != null)
					t.Send(i, (int)TofuCMD.CMD_TABLE_START, w =>
					{
						SerializationUtil.WriteInt(w, t.Players[first].user.id);
						w.Write(SerializationUtil.SerializeArray(hand.ToArray()));
						w.Write(SerializationUtil.SerializeIntArray(Special(hand) > 0 ? new[] { Special(hand) } : new int[0]));
					});
			}
			for (int i = 0; i < n; i++)
				if (m.Hands[i] != null && t.Sessions[i] == null)
					Submit(t, m, i, new[] { m.Hands[i].Take(5).ToList(), m.Hands[i].Skip(5).Take(5).ToList(), m.Hands[i].Skip(10).ToList() });
		}

		static void Submit(Table t, Match m, int seat, List<Card>[] chi)
		{
			m.Chi[seat] = chi;
			t.Broadcast((int)TofuCMD.CMD_MATCH_CAST, w => { }, t.Tid(seat));
			if (Enumerable.Range(0, m.Hands.Length).All(i => m.Hands[i] == null || m.Chi[i] != null))
				End(t, m);
		}

		// A chi's strength: its kind (ConfigCardGameManager.checkBo), then its ranks by count and height.
		public static long Score(List<Card> chi)
		{
			long s = ConfigCardGameManager.checkBo(chi) % 100;
			List<int> ranks = chi.GroupBy(c => c.rank).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key)
				.SelectMany(g => g.Select(c => c.rank)).ToList();
			for (int k = 0; k < 5; k++)
				s = s * 13 + (k < ranks.Count ? ranks[k] : 0);
			return s;
		}

		public static bool Lung(List<Card>[] chi)
		{
			return Score(chi[0]) < Score(chi[1]) || Score(chi[1]) < Score(chi[2]);
		}

		// BinhHand's special kinds: sảnh rồng, 13 or 12 of one colour, lục phế bôn (six pairs).
		public static int Special(List<Card> hand)
		{
			int red = hand.Count(c => c.suit >= 2);
			if (hand.Select(c => c.rank).Distinct().Count() == 13)
				return BinhHand.SANH_RONG;
			if (red == 13 || red == 0)
				return BinhHand.DONG_MAU_13;
			if (red == 12 || red == 1)
				return BinhHand.DONG_MAU_12;
			if (hand.GroupBy(c => c.rank).Sum(g => g.Count() / 2) == 6)
				return BinhHand.LUC_PHE_BON;
			return BinhHand.NORMAL;
		}

		static void End(Table t, Match m)
		{
			long bet = t.Info.minBet;
			int n = m.Hands.Length;
			List<int> seats = Enumerable.Range(0, n).Where(i => m.Hands[i] != null).ToList();
			int[] type = new int[n];
			foreach (int i in seats)
				type[i] = Special(m.Hands[i]) > 0 ? Special(m.Hands[i]) : Lung(m.Chi[i]) ? BinhHand.BINH_LUNG : BinhHand.NORMAL;
			long[][] money = new long[n][];
			int[] sap = new int[n];
			foreach (int i in seats)
			{
				money[i] = new long[3];
				foreach (int j in seats.Where(j => j != i))
				{
					int[] won = new int[3];
					for (int k = 0; k < 3; k++)
						won[k] = type[i] != 0 || type[j] != 0 ? Math.Sign(type[i] - type[j]) : Math.Sign(Score(m.Chi[i][k]) - Score(m.Chi[j][k]));
					int times = won.All(x => x == 1) || won.All(x => x == -1) ? 2 : 1;
					if (won.All(x => x == -1) && type[i] == 0)
						sap[i] = 1;
					for (int k = 0; k < 3; k++)
						money[i][k] += won[k] * times * bet;
				}
			}
			for (int i = 0; i < n; i++)
			{
				if (t.Sessions[i] == null)
					continue;
				int me = i;
				t.Send(i, (int)TofuCMD.CMD_MATCH_END, w => w.Write(SerializationUtil.Serialize(new Wire(o =>
				{
					SerializationUtil.WriteInt(o, t.Players[me].user.id);
					SerializationUtil.WriteLong(o, money[me].Sum());
					SerializationUtil.WriteLong(o, 0);
					Wire.Array(o, seats, (x, j) => WriteInfo(x, t.Players[j].user.id, money[j], sap[j], type[j], m.Chi[j]));
					SerializationUtil.WriteInt(o, 0);
				}))));
			}
			foreach (int i in seats)
				Phom.Pay(t, i, money[i].Sum());
			Stats.Round(t, money.Select(x => x == null ? 0 : x.Sum()).ToArray(), seats);
			t.Data = null;
			Tables.MatchEnded(t);
			Tables.ShortOfMoney(t);
		}

		static void WriteInfo(BinaryWriter o, int userId, long[] money, int sap, int type, List<Card>[] chi)
		{
			SerializationUtil.WriteInt(o, userId);
			foreach (long x in money)
				SerializationUtil.WriteLong(o, x);
			SerializationUtil.WriteLong(o, 0);
			SerializationUtil.WriteLong(o, 0);
			SerializationUtil.WriteLong(o, money.Sum());
			SerializationUtil.WriteLong(o, 0);
			SerializationUtil.WriteLong(o, 0);
			SerializationUtil.WriteInt(o, 0);
			SerializationUtil.WriteInt(o, sap);
			SerializationUtil.WriteInt(o, type);
			o.Write(SerializationUtil.Serialize(new Wire(h =>
			{
				SerializationUtil.WriteInt(h, type);
				SerializationUtil.WriteInt(h, 0);
				h.Write(SerializationUtil.SerializeArray(chi.Select(c => new BinhChi { userID = userId, cards = c }).ToArray()));
			})));
			o.Write(SerializationUtil.SerializeIntArray(money.Select(x => Math.Sign(x)).ToArray()));
		}
	}
}
