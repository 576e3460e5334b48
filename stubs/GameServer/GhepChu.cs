// Stand-in for the game server: the word-collecting event, "ghép chữ" (protocol.md §5.9, 10600-10602). The
// word's letters are collected one by one: opening the event gives the account one random letter (notice
// 10602); the leaderboard ranks accounts by letters held.
using System.Collections.Generic;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class GhepChu : Feature
	{
		private static readonly string[] Word = { "G", "H", "E", "P", "C", "H", "U" };

		private readonly Dictionary<Account, List<string>> owned = new Dictionary<Account, List<string>>();

		public override void Register(Server server)
		{
			server.On(10600, (s, p) =>
			{
				Account a = (Account)s.User;
				List<string> mine;
				string letter = Word[System.Random.Shared.Next(Word.Length)];
				lock (this)
				{
					if (!owned.TryGetValue(a, out mine))
						owned[a] = mine = new List<string>();
					mine.Add(letter);
					mine = mine.ToList();
				}
				s.Send((int)TofuCMD.CMD_USER_RECEIVE_BAT_CHU, w => SerializationUtil.WriteString(w, "Bạn nhận được chữ " + letter));
				int count = Word.GroupBy(l => l).Min(g => mine.Count(m => m == g.Key) / g.Count());
				s.Send((int)TofuCMD.CMD_INIT_BAT_CHU, w =>
				{
					SerializationUtil.WriteInt(w, 1);
					SerializationUtil.WriteString(w, string.Join("#", Word));
					SerializationUtil.WriteString(w, string.Join("#", mine));
					w.Write(SerializationUtil.Serialize(new Wire(o => WriteGift(o, 1000000))));
					SerializationUtil.WriteInt(w, count);
					SerializationUtil.WriteInt(w, count > 0 ? Rank(a) : -1);
				});
			});
			server.On(10601, (s, p) =>
			{
				List<KeyValuePair<Account, List<string>>> top;
				lock (this) top = owned.OrderByDescending(k => k.Value.Count).Take(10).ToList();
				s.Send((int)TofuCMD.CMD_INIT_BAT_CHU_XEP_HANG, w =>
				{
					SerializationUtil.WriteInt(w, 1);
					Wire.Array(w, top, (o, k) => TaiXiu.WriteUserInfo(o, k.Key, k.Value.Count));
					Wire.Array(w, new long[] { 1000000, 500000, 200000 }, WriteGift);
				});
			});
		}

		private int Rank(Account a)
		{
			lock (this) return owned.OrderByDescending(k => k.Value.Count).ToList().FindIndex(k => k.Key == a) + 1;
		}

		private static void WriteGift(System.IO.BinaryWriter o, long amount)
		{
			SerializationUtil.WriteInt(o, 0);
			SerializationUtil.WriteInt(o, Gift.GOLD);
			SerializationUtil.WriteLong(o, amount);
		}
	}
}
