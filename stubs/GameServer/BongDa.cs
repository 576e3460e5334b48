// Stand-in for the game server: football bets (protocol.md §5.17). A short list of matches; a match whose start
// has passed gets a random score and its bets are settled. Bet types: 1 handicap (choose 1 home, 2 away),
// 2 over/under (choose 1 over, 2 under); a won bet pays bet × (1 + rate), claimed with 11005.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tofu.god.serialization;

namespace GameServer
{
	public class BongDa : Feature
	{
		private class Match
		{
			public int Id;
			public string Home, Away;
			public float Handicap, Line;
			public DateTime Start;
			public int HomeGoals = -1, AwayGoals;
		}

		private class Bet
		{
			public Match Match;
			public Account Owner;
			public int Type, Choose, Reward;
			public long Amount, Money;
		}

		private readonly List<Match> matches = new List<Match>();
		private readonly List<Bet> bets = new List<Bet>();

		public override void Register(Server server)
		{
			string[] teams = { "Hà Nội", "Hoàng Anh Gia Lai", "Sông Lam Nghệ An", "Becamex Bình Dương", "Thể Công Viettel", "Đông Á Thanh Hóa" };
			DateTime now = DateTime.Now;
			for (int i = 0; i < 5; i++)
				matches.Add(new Match { Id = i + 1, Home = teams[i], Away = teams[(i + 1) % teams.Length], Handicap = 0.5f * (i % 3), Line = 2.5f,
					Start = now.AddHours(2 * i - 1) });
			server.On(11000, (s, p) => SendMatches(s, (int)TofuCMD.CMD_BONG_DA_LIST, false));
			server.On(11004, (s, p) => SendMatches(s, (int)TofuCMD.CMD_BONG_DA_LIST_KET_QUA, true));
			server.On(11001, (s, p) => PlaceBet(s, p, 1));
			server.On(11002, (s, p) => PlaceBet(s, p, 2));
			server.On(11003, (s, p) =>
			{
				List<Bet> mine;
				lock (this)
				{
					Settle();
					mine = bets.Where(b => b.Owner == s.User).Reverse().ToList();
				}
				s.Send((int)TofuCMD.CMD_BONG_DA_LIST_BET, w => Wire.Array(w, mine, (o, b) =>
				{
					SerializationUtil.WriteInt(o, b.Match.Id);
					SerializationUtil.WriteInt(o, b.Match.HomeGoals < 0 ? 0 : 1);
					SerializationUtil.WriteInt(o, b.Reward);
					SerializationUtil.WriteLong(o, b.Amount);
					SerializationUtil.WriteInt(o, b.Type);
					o.Write(SerializationUtil.Serialize(new Wire(m => WriteMatch(m, b.Match))));
					SerializationUtil.WriteInt(o, b.Choose);
					SerializationUtil.WriteLong(o, b.Money);
				}));
			});
			server.On(11005, (s, p) =>
			{
				BinaryReader r = new BinaryReader(new MemoryStream(p.getBody()));
				int id = SerializationUtil.ReadInt(r), type = SerializationUtil.ReadInt(r), choose = SerializationUtil.ReadInt(r);
				lock (this)
				{
					foreach (Bet b in bets.Where(b => b.Owner == s.User && b.Match.Id == id && b.Type == type && b.Choose == choose && b.Reward == 1))
					{
						b.Owner.Gold += b.Money;
						b.Reward = 2;
					}
				}
				Login.SendBalance(s);
				s.Send((int)TofuCMD.CMD_BONG_DA_LHS, new byte[0]);
			});
		}

		private void SendMatches(Session s, int code, bool finished)
		{
			List<Match> list;
			lock (this)
			{
				Settle();
				list = matches.Where(m => (m.HomeGoals >= 0) == finished).ToList();
			}
			s.Send(code, w => Wire.Array(w, list, WriteMatch));
		}

		private static void WriteMatch(BinaryWriter o, Match m)
		{
			SerializationUtil.WriteString(o, m.Home);
			SerializationUtil.WriteString(o, string.Empty);
			SerializationUtil.WriteString(o, m.Away);
			SerializationUtil.WriteString(o, string.Empty);
			SerializationUtil.WriteString(o, m.Handicap.ToString("0.##"));
			SerializationUtil.WriteString(o, m.Line.ToString("0.##"));
			SerializationUtil.WriteString(o, m.Start.ToString("dd/MM HH:mm"));
			SerializationUtil.WriteInt(o, (int)(m.Start - DateTime.Now).TotalSeconds);
			SerializationUtil.WriteString(o, m.HomeGoals < 0 ? string.Empty : m.HomeGoals + " - " + m.AwayGoals);
			foreach (float rate in new[] { 0.9f, 0.95f, 0.9f, 0.95f })
				SerializationUtil.WriteFloat(o, rate);
			SerializationUtil.WriteInt(o, m.Id);
		}

		private void PlaceBet(Session s, Packet p, int type)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(p.getBody()));
			int id = SerializationUtil.ReadInt(r), choose = SerializationUtil.ReadInt(r);
			long amount = SerializationUtil.ReadLong(r);
			Account a = (Account)s.User;
			lock (this)
			{
				Settle();
				Match m = matches.FirstOrDefault(x => x.Id == id && x.HomeGoals < 0);
				if (m == null || amount <= 0 || (choose != 1 && choose != 2))
				{
					s.SendError(0, "Trận đấu đã bắt đầu hoặc cược không hợp lệ");
					return;
				}
				if (a.Gold < amount)
				{
					s.SendError(0, "Bạn không đủ chip");
					return;
				}
				a.Gold -= amount;
				bets.Add(new Bet { Match = m, Owner = a, Type = type, Choose = choose, Amount = amount });
			}
			Login.SendBalance(s);
			s.Send(11000 + type, new byte[0]);
		}

		// Gives a score to each match whose start has passed and settles its bets.
		private void Settle()
		{
			foreach (Match m in matches.Where(x => x.HomeGoals < 0 && x.Start <= DateTime.Now))
			{
				m.HomeGoals = Random.Shared.Next(5);
				m.AwayGoals = Random.Shared.Next(5);
				foreach (Bet b in bets.Where(x => x.Match == m))
				{
					float margin = b.Type == 1 ? m.HomeGoals - m.AwayGoals - m.Handicap : m.HomeGoals + m.AwayGoals - m.Line;
					if (margin != 0 && (margin > 0) == (b.Choose == 1))
					{
						b.Money = (long)(b.Amount * (1 + (b.Choose == 1 ? 0.9f : 0.95f)));
						b.Reward = 1;
					}
				}
			}
		}
	}
}
