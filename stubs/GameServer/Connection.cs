// Stand-in for the game server: connection and start-up requests (protocol.md §3, §5.1, §5.2):
// key exchange, ping echo, version, setup config, bundle info; silence for the background requests.
using System;
using System.Collections.Generic;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Connection : Feature
	{
		// The setup-config pairs ConfigKeyInfo reads, with sample values; the per-game ones once per domain.
		private static readonly string[] Common =
		{
			"iosLockVersion", "0", "bauCuaReq", "5", "xocDiaReq", "5", "baCayReq", "5", "agentPopup", "1000",
			"taiXiuActive", "true", "liengMaxCountTo", "3", "registerPolicyUrl", "http://game.example/policy",
			"hotLine", "19001234", "rankPacket", "79", "rankTitle", "Top tuần",
			"questFriendInfo", "Mời bạn bè cùng chơi để nhận thưởng", "questFriendValue", "1.000",
			"fbLoginBonus", "1000", "megaLoginBonus", "1000", "ggLoginBonus", "1000", "mamoi", "true",
			"fanPageUrl", "http://game.example/fanpage", "voteUrl", "http://game.example/vote", "shareUrl", "http://game.example/share"
		};
		private static readonly string[] PerGame =
		{
			"listBetChip_", "100#500#1000#5000#10000", "listBetMega_", "1#5#10#50#100", "maxChip_", "10",
			"maxMega_", "10", "rangeChip_", "2", "rangeMega_", "2", "onOffChip_", "true", "onOffMega_", "true"
		};
		private static readonly string[] Domains = { "tlmn", "tldl", "tlmb", "xam", "binh", "phom", "xocdia", "baucua", "bacay", "lieng" };

		public override void Register(Server server)
		{
			server.On((int)TofuCMD.CMD_CONNECTED, Connect);
			server.On((int)TofuCMD.CMD_PING, (s, p) => s.Send((int)TofuCMD.CMD_PING, new byte[0], null, null, p.sessionId));
			server.On((int)TofuCMD.CMD_CHECK_VERSION, Version);
			server.On((int)TofuCMD.CMD_GET_SETUP_CONFIGS, Setup);
			server.On(100, Bundle);
			server.On(-100, Bundle);
			server.On(14, (s, p) => s.Paused = true);
			server.On(15, (s, p) => s.Paused = false);
			foreach (int code in new int[] { 10702, 20001, -400, -300, -500, 10804 })
				server.On(code, (s, p) => { });
		}

		// The key K goes out as K0 K3 K4 K1 K5 K2: the client stores it in that order (§3.2).
		private static void Connect(Session s, Packet p)
		{
			byte[] k = new byte[6];
			Random.Shared.NextBytes(k);
			s.Send((int)TofuCMD.CMD_CONNECTED, new byte[] { k[0], k[3], k[4], k[1], k[5], k[2] });
			s.Key = k;
			User u = null;
			if (p.from != null)
				lock (s.Server.Accounts)
					u = s.Server.Accounts.Values.FirstOrDefault(a => a.id == p.from.id && 1000 + a.id == p.sessionId);
			if (u != null)
			{
				s.User = u;
				s.SessionId = p.sessionId;
				if (!Tables.Reconnect(s))
				{
					s.Send((int)TofuCMD.CMD_LOG_IN, SerializationUtil.Serialize(u));
					Login.SendBalance(s);
				}
				else
					Login.SendBalance(s);
			}
		}

		private static void Version(Session s, Packet p)
		{
			if (s.Server.Maintenance)
			{
				s.SendError(30, "Máy chủ đang bảo trì, mời bạn quay lại sau@30 phút");
				return;
			}
			SendVersion(s, (int)TofuCMD.CMD_CHECK_VERSION);
		}

		// The version check's answer (70), and the forced update pushed to a logged-in client (72).
		public static void SendVersion(Session s, int code)
		{
			s.Send(code, w =>
			{
				SerializationUtil.WriteInt(w, s.Server.ForceUpdate ? 1 : 0);
				SerializationUtil.WriteInt(w, s.Server.Version);
				SerializationUtil.WriteString(w, "https://example.com/update");
				SerializationUtil.WriteString(w, "Sửa lỗi, chạy nhanh hơn");
				SerializationUtil.WriteString(w, "Đã có phiên bản mới, mời bạn cập nhật");
			});
		}

		private static void Setup(Session s, Packet p)
		{
			List<ConfigInfo> pairs = new List<ConfigInfo>();
			for (int i = 0; i < Common.Length; i += 2)
				pairs.Add(new ConfigInfo { k = Common[i], v = Common[i + 1] });
			foreach (string d in Domains)
				for (int i = 0; i < PerGame.Length; i += 2)
					pairs.Add(new ConfigInfo { k = PerGame[i] + d, v = PerGame[i + 1] });
			s.Send((int)TofuCMD.CMD_GET_SETUP_CONFIGS, w =>
			{
				SerializationUtil.WriteInt(w, 1);
				Wire.Array(w, pairs, (o, c) =>
				{
					SerializationUtil.WriteString(o, c.k);
					SerializationUtil.WriteString(o, c.v);
				});
			});
		}

		private static void Bundle(Session s, Packet p)
		{
			s.Send((int)TofuCMD.CMD_GET_BUNDLE_INFO, w => Wire.Array(w, new BundleFile[0], (o, b) =>
			{
				SerializationUtil.WriteInt(o, b.version);
				SerializationUtil.WriteString(o, b.link);
			}));
		}
	}
}
