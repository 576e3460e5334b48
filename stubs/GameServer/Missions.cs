// Stand-in for the game server: missions (protocol.md §5.9). Every account has the same six missions, their
// progress from Stats (logged in today, Tiến Lên Miền Nam rounds won; no top-up is ever paid); like the fan page,
// vote and share are finished once the client says it did them (10103, 10104, 10105), and a finished one's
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
		private static readonly int[][] List = { new[] { 1, 1, 0, 1 }, new[] { 17, 1, 0, 10 }, new[] { 7, 0, 0, 1 },
			new[] { 118, 0, 0, 1 }, new[] { 119, 0, 0, 1 }, new[] { 120, 0, 0, 1 } };
		private static readonly string[] Names = { "Chào ngày mới", "Thần bài Tiến lên", "Nạp thẻ", "Thích trang", "Bình chọn", "Chia sẻ" };
		private static readonly string[] Texts = { "Đăng nhập hôm nay", "Thắng 10 ván Tiến lên miền Nam", "Nạp thẻ lần đầu",
			"Thích trang của game", "Bình chọn 5 sao cho game", "Chia sẻ game với bạn bè" };

		private readonly HashSet<string> claimed = new HashSet<string>();
		// "user:mission" of the missions done by the client's word (like the fan page 118, vote 119, share 120).
		private readonly HashSet<string> told = new HashSet<string>();

		private int Current(Session s, int[] m)
		{
			lock (told)
				return told.Contains(s.User.id + ":" + m[0]) ? m[3] : Progress(s.User, m);
		}

		public override void Register(Server server)
		{
			server.On(10100, (s, p) => s.Send((int)TofuCMD.CMD_GET_MISSION, w => Wire.Array(w, Enumerable.Range(0, List.Length), (o, i) =>
			{
				SerializationUtil.WriteInt(o, List[i][0]);
				SerializationUtil.WriteString(o, Names[i]);
				SerializationUtil.WriteString(o, Texts[i]);
				SerializationUtil.WriteString(o, "[{\"itemId\":\"2\",\"amount\":\"" + Reward + "\"}]");
				SerializationUtil.WriteInt(o, List[i][1]);
				SerializationUtil.WriteInt(o, Current(s, List[i]));
				SerializationUtil.WriteInt(o, List[i][3]);
				lock (claimed)
					SerializationUtil.WriteInt(o, claimed.Contains(s.User.id + ":" + List[i][0]) ? 1 : 0);
				SerializationUtil.WriteInt(o, 0);
				SerializationUtil.WriteInt(o, List[i][0]);
			})));
			for (int code = 10103; code <= 10105; code++)
			{
				int id = code - 10103 + 118;
				server.On(code, (s, p) =>
				{
					lock (told)
						told.Add(s.User.id + ":" + id);
				});
			}
			server.On(10101, (s, p) =>
			{
				int id = SerializationUtil.ReadInt(Shop.Read(p));
				int[] m = List.FirstOrDefault(x => x[0] == id);
				bool ok;
				lock (claimed)
					ok = m != null && Current(s, m) == m[3] && claimed.Add(s.User.id + ":" + id);
				if (!ok)
				{
					s.Send((int)TofuCMD.CMD_MISSION_GET_REWARD_FAIL, new byte[0]);
					return;
				}
				Account a = (Account)s.User;
				lock (a)
					a.Gold += Reward;
				Login.SendBalance(s);
				s.Send((int)TofuCMD.CMD_MISSION_GET_REWARD_RESULT, w =>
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
