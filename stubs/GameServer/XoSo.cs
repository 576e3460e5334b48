// Stand-in for the game server: lottery, "xổ số" (protocol.md §5.18). A stand-in bookmaker and the players who
// became one take bets on two-digit numbers; a draw every DrawSeconds (started by the first bet) settles the
// pending bets into the histories. Types: 1 lô, 2 đề, 3 ba càng, 4-6 xiên 2-4.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class XoSo : Feature
	{
		public const int DrawSeconds = 300, PageSize = 10;
		private static readonly int[] Counts = { 1, 1, 2, 6, 4, 6, 3, 4 }, Digits = { 5, 5, 5, 5, 4, 4, 3, 2 };
		private static readonly int[] Rates = { 0, 3, 70, 400, 10, 40, 100 };

		private class Boss
		{
			public int Id;
			public Account Owner;
			public string Name;
			public long Fund, Min = 1000, Max = 1000000;
		}

		private class Bet
		{
			public int id, type;
			public string name, value;
			public long time, money;
			public Account Owner;
			public Boss Boss;
		}

		private readonly List<Boss> bosses = new List<Boss> { new Boss { Id = 1, Name = "NhaCai", Fund = 100000000 } };
		private readonly List<Bet> pending = new List<Bet>();
		private readonly List<XoSoHistory> settled = new List<XoSoHistory>();
		private readonly List<tofu.god.model.XoSo> results = new List<tofu.god.model.XoSo>();
		private int lastBet;
		private Timer timer;

		public override void Register(Server server)
		{
			results.Add(Draw(DateTime.UtcNow.AddDays(-1)));
			server.On(10901, (s, p) =>
			{
				List<tofu.god.model.XoSo> list;
				lock (this) list = results.ToList();
				s.Send((int)TofuCMD.CMD_XO_SO_LIST, w => Wire.Array(w, list, (o, x) =>
				{
					SerializationUtil.WriteInt(o, x.timeStart);
					SerializationUtil.WriteString(o, x.jsonResult);
				}));
			});
			server.On(10902, PlaceBet);
			server.On(10903, (s, p) =>
			{
				int page = SerializationUtil.ReadInt(Body(p));
				List<XoSoHistory> list;
				lock (this) list = settled.Where(h => h.userId == s.User.id).Reverse().Skip(page * PageSize).Take(PageSize).ToList();
				s.Send((int)TofuCMD.CMD_XO_SO_GET_HISTORY_BOSS_SUCCESS, w =>
				{
					SerializationUtil.WriteInt(w, page);
					Wire.Array(w, list, (o, h) =>
					{
						SerializationUtil.WriteInt(o, h.userId);
						SerializationUtil.WriteInt(o, h.xosoId);
						SerializationUtil.WriteLong(o, h.time);
						SerializationUtil.WriteInt(o, h.type);
						SerializationUtil.WriteLong(o, h.bet);
						SerializationUtil.WriteLong(o, h.award);
						SerializationUtil.WriteString(o, h.data);
						SerializationUtil.WriteInt(o, h.status);
					});
				});
			});
			server.On(10904, (s, p) =>
			{
				long limit = SerializationUtil.ReadLong(Body(p));
				Account a = (Account)s.User;
				lock (this)
				{
					if (limit <= 0 || a.Gold < limit || bosses.Any(b => b.Owner == a))
					{
						s.SendError(0, "Không thể làm nhà cái với mức quỹ này");
						return;
					}
					a.Gold -= limit;
					bosses.Add(new Boss { Id = bosses.Max(b => b.Id) + 1, Owner = a, Name = a.name, Fund = limit });
				}
				Login.SendBalance(s);
				s.Send((int)TofuCMD.CMD_XO_SO_BOSS_SUCCESS, w => SerializationUtil.WriteInt(w, 1));
			});
			server.On(10905, (s, p) =>
			{
				int page = SerializationUtil.ReadInt(Body(p));
				List<Boss> list;
				lock (this) list = bosses.Skip(page * PageSize).Take(PageSize).ToList();
				s.Send((int)TofuCMD.CMD_XOSO_BOSS_LIST, w =>
				{
					SerializationUtil.WriteInt(w, page);
					Wire.Array(w, list, (o, b) =>
					{
						SerializationUtil.WriteInt(o, b.Id);
						SerializationUtil.WriteString(o, b.Name);
						SerializationUtil.WriteInt(o, pending.Where(x => x.Boss == b).Select(x => x.Owner).Distinct().Count());
						SerializationUtil.WriteLong(o, b.Fund);
						SerializationUtil.WriteLong(o, b.Min);
						SerializationUtil.WriteLong(o, b.Max);
					});
				});
			});
			server.On(10906, (s, p) => s.Send((int)TofuCMD.CMD_XO_SO_GET_BOSS_INFO_SUCCESS, new byte[0]));
			server.On(10907, (s, p) =>
			{
				int page = SerializationUtil.ReadInt(Body(p));
				bool boss;
				string json;
				lock (this)
				{
					boss = bosses.Any(b => b.Owner == s.User);
					json = Json(pending.Where(x => x.Boss.Owner == s.User), page);
				}
				s.Send((int)TofuCMD.CMD_XO_SO_BET_LIST_APPLY, w =>
				{
					SerializationUtil.WriteInt(w, boss ? 1 : 0);
					SerializationUtil.WriteInt(w, page);
					w.Write(SerializationUtil.SerializeStringArray(new[] { json }));
				});
			});
			server.On(10908, (s, p) =>
			{
				int id = SerializationUtil.ReadInt(Body(p));
				lock (this)
				{
					Bet b = pending.FirstOrDefault(x => x.id == id && x.Boss.Owner == s.User);
					if (b == null)
						return;
					pending.Remove(b);
					b.Owner.Gold += b.money;
				}
				s.Send((int)TofuCMD.CMD_XO_SO_BOSS_REJECT_SUCCESS, w => SerializationUtil.WriteInt(w, 1));
			});
			server.On(10909, (s, p) =>
			{
				int page = SerializationUtil.ReadInt(Body(p));
				string json;
				lock (this) json = Json(pending.Where(x => x.Owner == s.User), page);
				s.Send((int)TofuCMD.CMD_XO_SO_GET_BET_HISTORY_SUCCESS, w =>
				{
					SerializationUtil.WriteInt(w, page);
					w.Write(SerializationUtil.SerializeStringArray(new[] { json }));
				});
			});
		}

		private static BinaryReader Body(Packet p)
		{
			return new BinaryReader(new MemoryStream(p.getBody()));
		}

		private static string Json(IEnumerable<Bet> bets, int page)
		{
			return JsonSerializer.Serialize(bets.Reverse().Skip(page * PageSize).Take(PageSize)
				.Select(b => new { b.id, b.name, b.time, b.value, b.money, b.type }));
		}

		private static tofu.god.model.XoSo Draw(DateTime when)
		{
			Dictionary<string, string[]> prizes = new Dictionary<string, string[]>();
			for (int i = 0; i < 8; i++)
				prizes[i == 0 ? "8" : i + ""] = Enumerable.Range(0, Counts[i])
					.Select(_ => Random.Shared.Next((int)Math.Pow(10, Digits[i])).ToString("D" + Digits[i])).ToArray();
			return new tofu.god.model.XoSo { timeStart = (int)new DateTimeOffset(when).ToUnixTimeSeconds(), jsonResult = JsonSerializer.Serialize(prizes) };
		}

		private void PlaceBet(Session s, Packet p)
		{
			BinaryReader r = Body(p);
			int bossId = SerializationUtil.ReadInt(r), type = SerializationUtil.ReadInt(r);
			int[] values = SerializationUtil.deserializeIntArray(r);
			long money = SerializationUtil.ReadLong(r);
			Account a = (Account)s.User;
			lock (this)
			{
				Boss boss = bosses.FirstOrDefault(b => b.Id == bossId);
				int need = type >= 4 ? type - 2 : 1;
				if (boss == null || type < 1 || type > 6 || values.Length != need || values.Any(v => v < 0 || v > (type == 3 ? 999 : 99))
					|| money < boss.Min || money > boss.Max || money * Rates[type] > boss.Fund)
				{
					s.SendError(0, "Cược không hợp lệ");
					return;
				}
				if (a.Gold < money)
				{
					s.SendError(0, "Bạn không đủ chip");
					return;
				}
				a.Gold -= money;
				pending.Add(new Bet { id = ++lastBet, type = type, name = a.name, value = string.Join("#", values), money = money,
					time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), Owner = a, Boss = boss });
				if (timer == null)
					timer = new Timer(_ => Settle(), null, DrawSeconds * 1000, DrawSeconds * 1000);
			}
			Login.SendBalance(s);
			s.Send((int)TofuCMD.CMD_XO_SO_BET_SUCCESS, w => SerializationUtil.WriteInt(w, 1));
		}

		private void Settle()
		{
			lock (this)
			{
				tofu.god.model.XoSo draw = Draw(DateTime.UtcNow);
				results.Add(draw);
				Dictionary<string, string[]> prizes = JsonSerializer.Deserialize<Dictionary<string, string[]>>(draw.jsonResult);
				List<int> lo = prizes.Values.SelectMany(v => v).Select(n => int.Parse(n.Substring(n.Length - 2))).ToList();
				string special = prizes["8"][0];
				foreach (Bet b in pending)
				{
					int[] values = b.value.Split('#').Select(int.Parse).ToArray();
					bool won = b.type == 2 ? values[0] == int.Parse(special.Substring(3))
						: b.type == 3 ? values[0] == int.Parse(special.Substring(2)) : values.All(lo.Contains);
					long award = won ? b.money * Rates[b.type] : 0;
					b.Owner.Gold += award;
					b.Boss.Fund += b.money - award;
					settled.Add(new XoSoHistory { userId = b.Owner.id, xosoId = results.Count, time = b.time, type = b.type, bet = b.money, award = award, data = b.value, status = 1 });
				}
				pending.Clear();
			}
		}
	}
}
