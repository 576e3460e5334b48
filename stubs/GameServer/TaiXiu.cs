// Stand-in for the game server: Tài Xỉu (protocol.md §5.15). Rounds run on a timer: BetSeconds of betting,
// three random dice (NextDice, if set, is used once), bets on the winning side paid double, ResultSeconds
// of showing, then the next round. Sides: 1 tài (11-18), 2 xỉu (3-10). When betting closes, the part of the
// larger side's bets that the smaller side can't cover goes back to its bettors, pro rata (10529).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class TaiXiu : Feature
	{
		public const int BetSeconds = 15, ResultSeconds = 3;
		public static int[] NextDice;

		private readonly HashSet<Session> watchers = new HashSet<Session>();
		private readonly Dictionary<Account, long[]> bets = new Dictionary<Account, long[]>();
		private readonly Dictionary<Account, long> winnings = new Dictionary<Account, long>();
		private readonly List<string[]> history = new List<string[]>();
		private int id, remain;
		private bool betting;
		private int[] dice = new int[0];
		private Timer timer;
		private Server server;

		public override void Register(Server server)
		{
			this.server = server;
			server.On(10516, Open);
			server.On(10517, (s, p) => { lock (this) watchers.Remove(s); });
			server.On(10518, Bet);
			server.On(10530, (s, p) =>
			{
				List<string[]> logs;
				lock (this) logs = history.AsEnumerable().Reverse().Take(20).ToList();
				s.Send((int)TofuCMD.CMD_TAI_XIU_LIST_RESULT, w => Wire.Array(w, logs, (o, l) =>
				{
					SerializationUtil.WriteString(o, l[0]);
					SerializationUtil.WriteString(o, l[1]);
				}));
			});
			server.On(10531, (s, p) =>
			{
				List<KeyValuePair<Account, long>> top;
				lock (this) top = winnings.OrderByDescending(k => k.Value).ToList();
				int me = top.FindIndex(k => k.Key == s.User) + 1;
				s.Send((int)TofuCMD.CMD_TAI_XIU_RANK, w =>
				{
					SerializationUtil.WriteInt(w, me);
					Wire.Array(w, top.Take(10), (o, k) => WriteUserInfo(o, k.Key, k.Value));
				});
			});
		}

		// A UserInfoModel (Appendix A) of the account, with the given rank value.
		public static void WriteUserInfo(BinaryWriter o, Account a, long vRank)
		{
			o.Write(SerializationUtil.Serialize(a));
			SerializationUtil.WriteInt(o, a.level);
			SerializationUtil.WriteString(o, string.Empty);
			SerializationUtil.WriteLong(o, 0);
			SerializationUtil.WriteInt(o, 0);
			SerializationUtil.WriteInt(o, 0);
			SerializationUtil.WriteLong(o, 0);
			SerializationUtil.WriteLong(o, a.Gold);
			SerializationUtil.WriteInt(o, 0);
			SerializationUtil.WriteLong(o, vRank);
			SerializationUtil.WriteInt(o, 0);
			SerializationUtil.WriteLong(o, a.Gem);
		}

		private void Open(Session s, Packet p)
		{
			lock (this)
			{
				if (timer == null)
				{
					NewRound();
					timer = new Timer(_ => Tick(), null, 1000, 1000);
				}
				watchers.Add(s);
				long[] mine;
				bets.TryGetValue((Account)s.User, out mine);
				s.Send((int)TofuCMD.CMD_TAI_XIU_SESSION, w =>
				{
					w.Write(SerializationUtil.Serialize(new Wire(o =>
					{
						SerializationUtil.WriteInt(o, id);
						SerializationUtil.WriteInt(o, betting ? 0 : 1);
						SerializationUtil.WriteInt(o, Count(0));
						SerializationUtil.WriteInt(o, Count(1));
						SerializationUtil.WriteLong(o, Total(0));
						SerializationUtil.WriteLong(o, Total(1));
						SerializationUtil.WriteInt(o, betting ? remain : 0);
					})));
					SerializationUtil.WriteLong(w, mine == null ? 0 : mine[0]);
					SerializationUtil.WriteLong(w, mine == null ? 0 : mine[1]);
					w.Write(SerializationUtil.SerializeIntArray(betting ? new int[0] : dice));
				});
			}
		}

		private int Count(int side)
		{
			return bets.Values.Count(b => b[side] > 0);
		}

		private long Total(int side)
		{
			return bets.Values.Sum(b => b[side]);
		}

		private void Bet(Session s, Packet p)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(p.getBody()));
			int side = SerializationUtil.ReadInt(r);
			long amount = SerializationUtil.ReadLong(r);
			Account a = (Account)s.User;
			lock (this)
			{
				if (!betting || amount <= 0 || (side != 1 && side != 2))
				{
					s.SendError(0, "Đã hết thời gian đặt cược");
					return;
				}
				if (a.Gold < amount)
				{
					s.SendError(0, "Bạn không đủ chip");
					return;
				}
				long[] mine;
				if (!bets.TryGetValue(a, out mine))
					bets[a] = mine = new long[2];
				a.Gold -= amount;
				mine[side - 1] += amount;
				s.Send((int)TofuCMD.CMD_TAI_XIU_SESSION_BET, w =>
				{
					SerializationUtil.WriteInt(w, side);
					SerializationUtil.WriteLong(w, amount);
					SerializationUtil.WriteInt(w, (int)a.Gold);
					SerializationUtil.WriteLong(w, mine[side - 1]);
				});
				Login.SendBalance(s);
				foreach (Session v in watchers)
					v.Send((int)TofuCMD.CMD_TAI_XIU_SESSION_CLIENT_UPDATE, w =>
					{
						SerializationUtil.WriteInt(w, side);
						SerializationUtil.WriteInt(w, Count(side - 1));
						SerializationUtil.WriteLong(w, Total(0));
						SerializationUtil.WriteLong(w, Total(1));
					});
			}
		}

		private void NewRound()
		{
			id++;
			bets.Clear();
			betting = true;
			remain = BetSeconds;
		}

		private void Refund()
		{
			int big = Total(0) > Total(1) ? 0 : 1;
			long all = Total(big), excess = all - Total(1 - big);
			foreach (KeyValuePair<Account, long[]> b in excess > 0 ? bets.ToArray() : new KeyValuePair<Account, long[]>[0])
			{
				long back = b.Value[big] * excess / all;
				if (back <= 0)
					continue;
				b.Value[big] -= back;
				b.Key.Gold += back;
				foreach (Session v in watchers.Where(v => v.User == b.Key))
				{
					v.Send((int)TofuCMD.CMD_TAI_XIU_EXCESS_BET_RETURN, w =>
					{
						SerializationUtil.WriteInt(w, big + 1);
						SerializationUtil.WriteLong(w, back);
						SerializationUtil.WriteLong(w, 0);
					});
					Login.SendBalance(v);
				}
			}
		}

		private void Tick()
		{
			lock (this)
			{
				// the rounds wait while nobody is connected (as once the server has stopped)
				lock (server.Sessions)
					if (server.Sessions.Count == 0)
						return;
				if (--remain > 0)
					return;
				if (!betting)
				{
					NewRound();
					foreach (Session v in watchers)
						v.Send((int)TofuCMD.CMD_TAI_XIU_START, w => SerializationUtil.WriteInt(w, remain));
					return;
				}
				betting = false;
				remain = ResultSeconds;
				Refund();
				dice = NextDice ?? new[] { Random.Shared.Next(1, 7), Random.Shared.Next(1, 7), Random.Shared.Next(1, 7) };
				NextDice = null;
				int winner = dice.Sum() >= 11 ? 0 : 1;
				history.Add(new[] { DateTime.Now.ToString("HH:mm:ss"), string.Join("-", dice) + " = " + dice.Sum() + (winner == 0 ? " Tài" : " Xỉu") });
				foreach (KeyValuePair<Account, long[]> b in bets)
				{
					b.Key.Gold += 2 * b.Value[winner];
					long won;
					winnings.TryGetValue(b.Key, out won);
					winnings[b.Key] = won + b.Value[winner] - b.Value[1 - winner];
				}
				foreach (Session v in watchers)
				{
					v.Send((int)TofuCMD.CMD_TAI_XIU_RESULT, w => w.Write(SerializationUtil.SerializeIntArray(dice)));
					if (bets.ContainsKey((Account)v.User))
					{
						v.Send((int)TofuCMD.CMD_TAI_XIU_END, w => SerializationUtil.WriteLong(w, ((Account)v.User).Gold));
						Login.SendBalance(v);
					}
				}
			}
		}
	}
}
