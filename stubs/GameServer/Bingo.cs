// Stand-in for the game server: Bingo (protocol.md §5.16). Two open rounds of 50 cells (one paid in chip, one in
// gem). A bet takes free cells; a little later stand-in players take the rest and a cell is drawn: its owner wins
// the prize and a new round takes the place of the finished one.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Bingo : Feature
	{
		public const int Cells = 50, BotId = 900000;

		private class Round
		{
			public int Id, PriceGold, PriceGem, Winner, Result = -1;
			public long Prize;
			public int[] Cells = new int[Bingo.Cells];
			public bool Drawing;
			public readonly HashSet<Session> Viewers = new HashSet<Session>();
		}

		private readonly List<Round> rounds = new List<Round>();
		private Server server;
		private int lastId;

		public override void Register(Server server)
		{
			this.server = server;
			rounds.Add(NewRound(1000, 0));
			rounds.Add(NewRound(0, 1));
			server.On(10510, (s, p) =>
			{
				List<Round> open;
				lock (this) open = rounds.Where(r => r.Result < 0).ToList();
				s.Send((int)TofuCMD.CMD_BINGO_INFO_LIST, w =>
				{
					SerializationUtil.WriteString(w, "Chọn ô và đặt cược. Đủ 50 ô sẽ quay số trúng thưởng.");
					Wire.Array(w, open, WriteInfo);
				});
			});
			server.On(10511, (s, p) =>
			{
				Round r = Find(SerializationUtil.ReadInt(Body(p)));
				if (r == null)
					return;
				lock (this) r.Viewers.Add(s);
				s.Send((int)TofuCMD.CMD_BINGO_DETAIL, w => w.Write(SerializationUtil.Serialize(new Wire(o => WriteBingo(o, r)))));
			});
			server.On(77, UserInfo);
			server.On(10512, Bet);
			server.On(10514, (s, p) =>
			{
				List<Round> mine;
				lock (this) mine = rounds.Where(r => r.Cells.Contains(s.User.id)).Reverse().ToList();
				s.Send((int)TofuCMD.CMD_BINGO_INFO, w => Wire.Array(w, mine, WriteBingo));
			});
			server.On(10515, (s, p) =>
			{
				Round r = Find(SerializationUtil.ReadInt(Body(p)));
				if (r != null)
					lock (this) r.Viewers.Remove(s);
			});
		}

		private static BinaryReader Body(Packet p)
		{
			return new BinaryReader(new MemoryStream(p.getBody()));
		}

		private Round NewRound(int priceGold, int priceGem)
		{
			return new Round { Id = ++lastId, PriceGold = priceGold, PriceGem = priceGem, Prize = priceGold > 0 ? 40000 : 40 };
		}

		private Round Find(int id)
		{
			lock (this) return rounds.FirstOrDefault(r => r.Id == id);
		}

		private static void WriteInfo(BinaryWriter o, Round r)
		{
			SerializationUtil.WriteInt(o, r.Id);
			SerializationUtil.WriteInt(o, r.PriceGem);
			SerializationUtil.WriteInt(o, r.PriceGold);
			SerializationUtil.WriteInt(o, Cells);
			SerializationUtil.WriteInt(o, r.Cells.Count(c => c != 0));
			SerializationUtil.WriteLong(o, 0);
			SerializationUtil.WriteLong(o, 0);
			o.Write(SerializationUtil.Serialize(new Wire(g =>
			{
				SerializationUtil.WriteInt(g, 0);
				SerializationUtil.WriteInt(g, r.PriceGem > 0 ? Gift.GEM : Gift.GOLD);
				SerializationUtil.WriteLong(g, r.Prize);
			})));
			SerializationUtil.WriteLong(o, 0);
		}

		private static void WriteBingo(BinaryWriter o, Round r)
		{
			SerializationUtil.WriteInt(o, r.Id);
			SerializationUtil.WriteInt(o, r.Winner);
			SerializationUtil.WriteInt(o, r.Result);
			o.Write(SerializationUtil.Serialize(new Wire(i => WriteInfo(i, r))));
			o.Write(SerializationUtil.SerializeIntArray(r.Cells));
		}

		private void UserInfo(Session s, Packet p)
		{
			BinaryReader r = Body(p);
			int[] ids = SerializationUtil.deserializeIntArray(r);
			int[] fields = SerializationUtil.deserializeIntArray(r);
			Dictionary<int, User> users;
			lock (server.Accounts) users = server.Accounts.Values.GroupBy(u => u.id).ToDictionary(g => g.Key, g => g.First());
			s.Send((int)TofuCMD.CMD_BINGO_USER_INFO, w =>
			{
				w.Write(SerializationUtil.SerializeIntArray(ids));
				w.Write(SerializationUtil.SerializeIntArray(fields));
				foreach (int id in ids)
				{
					User u;
					users.TryGetValue(id, out u);
					foreach (int f in fields)
					{
						if (f == 1)
							SerializationUtil.WriteString(w, u == null ? "Bot" + (id - BotId) : u.name);
						else if (f == 2)
							SerializationUtil.WriteString(w, "tttp://" + (u == null ? 1 : u.avatarId + 1));
						else
							SerializationUtil.WriteInt(w, 0);
					}
				}
			});
		}

		private void Bet(Session s, Packet p)
		{
			BinaryReader br = Body(p);
			Round r = Find(SerializationUtil.ReadInt(br));
			int[] cells = SerializationUtil.deserializeIntArray(br);
			Account a = (Account)s.User;
			lock (this)
			{
				if (r == null || r.Result >= 0 || r.Drawing)
				{
					s.SendError(106, "Phiên bingo đã kết thúc");
					return;
				}
				int[] free = cells.Distinct().Where(c => c >= 0 && c < Cells && r.Cells[c] == 0).ToArray();
				if (r.PriceGold * free.Length > a.Gold || r.PriceGem * free.Length > a.Gem)
				{
					s.SendError(0, r.PriceGem > 0 ? "Bạn không đủ Mega" : "Bạn không đủ chip");
					return;
				}
				a.Gold -= r.PriceGold * free.Length;
				a.Gem -= r.PriceGem * free.Length;
				Take(r, free, a.id);
				Login.SendBalance(s);
				if (free.Length > 0 && !r.Drawing)
				{
					r.Drawing = true;
					Task.Delay(2000).ContinueWith(_ => Fill(r));
				}
			}
		}

		private void Take(Round r, int[] cells, int userId)
		{
			foreach (int c in cells)
				r.Cells[c] = userId;
			foreach (Session v in r.Viewers)
				v.Send((int)TofuCMD.CMD_BINGO_BET_RESULT, w => w.Write(SerializationUtil.SerializeIntArray(cells)), null, new TID(userId, TID.TYPE_PLAYER, string.Empty));
		}

		// Stand-in players take the free cells, then a cell is drawn.
		private void Fill(Round r)
		{
			lock (this)
			{
				int[] free = Enumerable.Range(0, Cells).Where(c => r.Cells[c] == 0).ToArray();
				for (int i = 0; i < free.Length; i += 10)
					Take(r, free.Skip(i).Take(10).ToArray(), BotId + 1 + i / 10);
			}
			Task.Delay(2000).ContinueWith(_ => Draw(r));
		}

		private void Draw(Round r)
		{
			lock (this)
			{
				r.Result = System.Random.Shared.Next(Cells);
				r.Winner = r.Cells[r.Result];
				lock (server.Accounts)
				{
					Account a = server.Accounts.Values.OfType<Account>().FirstOrDefault(x => x.id == r.Winner);
					if (a != null)
					{
						a.Gold += r.PriceGold > 0 ? r.Prize : 0;
						a.Gem += r.PriceGem > 0 ? (int)r.Prize : 0;
					}
				}
				foreach (Session v in r.Viewers)
				{
					v.Send((int)TofuCMD.CMD_USER_GET_BINGO_RESULT, w =>
					{
						SerializationUtil.WriteInt(w, r.Id);
						SerializationUtil.WriteInt(w, r.Result);
						SerializationUtil.WriteInt(w, r.Winner);
					});
					if (v.User.id == r.Winner)
						Login.SendBalance(v);
				}
				rounds.Add(NewRound(r.PriceGold, r.PriceGem));
			}
		}
	}
}
