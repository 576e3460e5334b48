// Stand-in for the game server: rankings (protocol.md §5.6): the event-rank table (200) and a ranking of the
// accounts (73 or 79, the code of setup config's "rankPacket", answered with the code asked): by level for
// "ranklevel", else by gem (isRankMega 1) or chip. The rewards go to the first places: the event's reward list
// names the chip ranking's leaders, and the reward config (65) the leaders of the ranking the session last asked.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Rank : Feature
	{
		public static readonly int[] Prizes = { 1000000, 500000, 200000 };
		private static readonly Dictionary<Session, KeyValuePair<string, int>> asked = new Dictionary<Session, KeyValuePair<string, int>>();

		public override void Register(Server server)
		{
			server.On((int)TofuCMD.CMD_EVENT_RANK, (s, p) => s.Send((int)TofuCMD.CMD_EVENT_RANK, w => Wire.Array(w, new[] { 1 }, (o, i) =>
			{
				SerializationUtil.WriteInt(o, i);
				SerializationUtil.WriteString(o, "Đại gia");
				SerializationUtil.WriteString(o, "Đua top người chơi giàu nhất tuần");
				SerializationUtil.WriteString(o, "01/01");
				SerializationUtil.WriteString(o, "31/12");
				Account[] top = Top(s, "rankchip", 0);
				SerializationUtil.WriteString(o, "[" + string.Join(",", top.Select((a, k) => "{\"userId\":" + a.id + ",\"itemId\":2,\"amount\":" + Prizes[k] + "}")) + "]");
			})));
			server.On((int)TofuCMD.CMD_GET_RANK_REWARD_CONFIG, (s, p) =>
			{
				KeyValuePair<string, int> k;
				lock (asked)
					k = asked.GetValueOrDefault(s, new KeyValuePair<string, int>("rankchip", 0));
				Account[] top = Top(s, k.Key, k.Value);
				s.Send((int)TofuCMD.CMD_GET_RANK_REWARD_CONFIG, w => Wire.Array(w, Enumerable.Range(0, top.Length), (o, i) =>
				{
					SerializationUtil.WriteString(o, "Top " + (i + 1) + ": " + top[i].name);
					SerializationUtil.WriteInt(o, Prizes[i]);
				}));
			});
			server.On((int)TofuCMD.CMD_USER_GET_RANK, Ranking);
			server.On((int)TofuCMD.CMD_GET_RANK, Ranking);
		}

		private static void Ranking(Session s, Packet p)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(p.getBody()));
			string name = SerializationUtil.ReadString(r);
			int mega = SerializationUtil.ReadInt(r);
			lock (asked)
				asked[s] = new KeyValuePair<string, int>(name, mega);
			Account[] top;
			lock (s.Server.Accounts)
				top = s.Server.Accounts.Values.OfType<Account>().OrderByDescending(a => Value(a, name, mega)).Take(20).ToArray();
			s.Send(p.type, w =>
			{
				SerializationUtil.WriteInt(w, System.Array.IndexOf(top, s.User) + 1);
				Wire.Array(w, top, (o, a) => TaiXiu.WriteUserInfo(o, a, Value(a, name, mega)));
			});
		}

		private static Account[] Top(Session s, string name, int mega)
		{
			lock (s.Server.Accounts)
				return s.Server.Accounts.Values.OfType<Account>().OrderByDescending(a => Value(a, name, mega)).Take(Prizes.Length).ToArray();
		}

		private static long Value(Account a, string name, int mega)
		{
			return name == "ranklevel" ? a.level : mega == 1 ? a.Gem : a.Gold;
		}
	}
}
