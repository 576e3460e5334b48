// Stand-in for the game server: the event notifications (protocol.md §5.4, 2) and the announcement ticker
// (§5.19, 21) pushed to the logged-in sessions every cycle (10 s). The language change (-400) needs no reply
// (Connection.cs answers it with silence).
using System;
using System.Linq;
using System.Threading;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Notices : Feature
	{
		private Timer timer;
		private static readonly int[] Ids = { 1, 2 };
		public static int Count { get { return Ids.Length; } }

		public override void Register(Server server)
		{
			server.On((int)TofuCMD.CMD_LIST_NOTIFICATION, List);
			timer = new Timer(_ => Announce(server), null, 1000, 10000);
		}

		private void List(Session s, Packet p)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			s.Send((int)TofuCMD.CMD_LIST_NOTIFICATION, w => Wire.Array(w, Ids, (o, i) =>
			{
				SerializationUtil.WriteInt(o, i);
				SerializationUtil.WriteString(o, i == 1 ? "Đua top đại gia" : "Chào mừng");
				SerializationUtil.WriteString(o, i == 1 ? "Người chơi giàu nhất tuần nhận 1.000.000 chip." : "Chúc bạn chơi vui vẻ.");
				SerializationUtil.WriteLong(o, i == 1 ? now : 0);
				SerializationUtil.WriteLong(o, i == 1 ? now + 7 * 86400 : 0);
				SerializationUtil.WriteString(o, i == 1 ? "7" : string.Empty);
				SerializationUtil.WriteString(o, string.Empty);
				SerializationUtil.WriteString(o, string.Empty);
			}));
		}

		private void Announce(Server server)
		{
			Session[] online;
			lock (server.Sessions)
				online = server.Sessions.Where(x => x.User != null).ToArray();
			foreach (Session s in online)
				s.Send((int)TofuCMD.CMD_ANNOUNCEMENT, w => Wire.Array(w, new[] { 1 }, (o, i) =>
				{
					SerializationUtil.WriteInt(o, i);
					SerializationUtil.WriteLong(o, 10000);
					SerializationUtil.WriteLong(o, 3600000);
					SerializationUtil.WriteString(o, "Chào mừng bạn đến với sòng bài!");
				}));
		}
	}
}
