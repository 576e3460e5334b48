// Stand-in for the game server: missions (protocol.md §5.9). Every account has the same three missions, their
// progress from Stats (logged in today, Tiến Lên Miền Nam rounds won; no top-up is ever paid); a finished one's
// reward (chips) is given once (10101, else the fail reply 60009).
using System;
using System.Collections.Generic;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Missions : Feature
	{
		public const long Reward = 10000;

		// {id, type, current (see Progress), max}.
		private static readonly int[][] List = { new[] { 1, 1, 0, 1 }, new[] { 17, 1, 0, 10 }, new[] { 7, 0, 0, 1 } };
		private static readonly string[] Names = { "Chào ngày mới", "Thần bài Tiến lên", "Nạp thẻ" };
		private static readonly string[] Texts = { "Đăng nhập hôm nay", "Thắng 10 ván Tiến lên miền Nam", "Nạp thẻ lần đầu" };

		private readonly HashSet<string> claimed = new HashSet<string>();

		public override void Register(Server server)
		{
			server.On(10100, (s, p) => s.Send(10100, w => Wire.Array(w, Enumerable.Range(0, List.Length), (o, i) =>
			{
				SerializationUtil.WriteInt(o, List[i][0]);
				SerializationUtil.WriteString(o, Names[i]);
				SerializationUtil.WriteString(o, Texts[i]);
				SerializationUtil.WriteString(o, "[{\"itemId\":\"2\",\"amount\":\"" + Reward + "\"}]");
				SerializationUtil.WriteInt(o, List[i][1]);
				SerializationUtil.WriteInt(o, Progress(s.User, List[i]));
				SerializationUtil.WriteInt(o, List[i][3]);
				lock (claimed)
					SerializationUtil.WriteInt(o, claimed.Contains(s.User.id + ":" + List[i][0]) ? 1 : 0);
				SerializationUtil.WriteInt(o, 0);
				SerializationUtil.WriteInt(o, List[i][0]);
			})));
			server.On(10101, (s, p) =>
			{
				int id = SerializationUtil.ReadInt(Shop.Read(p));
				int[] m = List.FirstOrDefault(x => x[0] == id);
				bool ok;
				lock (claimed)
					ok = m != null && Progress(s.User, m) == m[3] && claimed.Add(s.User.id + ":" + id);
				if (!ok)
				{
					s.Send(60009, new byte[0]);
					return;
				}
				Account a = (Account)s.User;
				lock (a)
					a.Gold += Reward;
				Login.SendBalance(s);
				s.Send(10101, w =>
				{
					SerializationUtil.WriteInt(w, 1);
					SerializationUtil.WriteInt(w, id);
				});
			});
		}

		private static int Progress(User u, int[] m)
		{
			Record r = Stats.Of(u);
			lock (r)
				return m[0] == 1 ? (r.LastLogin.Date == DateTime.Today ? 1 : 0)
					: m[0] == 17 ? (int)Math.Min(r.Of("tlmn")[1], m[3]) : m[2];
		}
	}
}
