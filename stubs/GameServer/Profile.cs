// Stand-in for the game server: the profile (protocol.md §5.3, §5.4). Status, gender and phone (42), password
// (10012), link of a guest to a user name (10007, conflict 10008, wrong password 10013; Facebook and Google are
// never signed in), avatar upload kept with the account and in a file, answered with the file's URL (38),
// achievements per game (46) and match history (1050), both from the rounds Stats keeps. Register from the profile
// is Login's 10006.
using System.IO;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Profile : Feature
	{
		private static readonly string[][] Games = { new[] { "tlmn", "Tiến Lên Miền Nam" }, new[] { "tldl", "Tiến Lên Đếm Lá" },
			new[] { "tlmb", "Tiến Lên Miền Bắc" }, new[] { "xam", "Sâm Lốc" }, new[] { "binh", "Mậu Binh" }, new[] { "phom", "Phỏm" },
			new[] { "lieng", "Liêng" }, new[] { "bacay", "Ba Cây" }, new[] { "xocdia", "Xóc Đĩa" }, new[] { "baucua", "Bầu Cua" } };

		public override void Register(Server server)
		{
			server.On(42, (s, p) =>
			{
				BinaryReader r = Shop.Read(p);
				Account a = (Account)s.User;
				lock (a)
				{
					a.status = SerializationUtil.ReadString(r);
					a.gender = SerializationUtil.ReadInt(r);
					a.Phone = a.phone = SerializationUtil.ReadString(r);
				}
				s.Send((int)TofuCMD.CMD_USER_CHANGED_INFO, new byte[0]);
			});
			server.On(10012, (s, p) =>
			{
				BinaryReader r = Shop.Read(p);
				Account a = (Account)s.User;
				bool ok = SerializationUtil.ReadString(r) == a.Password;
				if (ok)
					a.Password = SerializationUtil.ReadString(r);
				s.Send((int)TofuCMD.CMD_CHANGE_PASSS_RESULT, w => SerializationUtil.WriteInt(w, ok ? 1 : 0));
			});
			server.On(10007, (s, p) => Link(s, p, false));
			server.On(10008, (s, p) => Link(s, p, true));
			// Uploaded avatars are kept as files in a folder of this server's own, answered with their file:// URL.
			string avatars = Path.Combine(Path.GetTempPath(), "game-server-avatars-" + System.Guid.NewGuid().ToString("N"));
			server.On(38, (s, p) =>
			{
				Account a = (Account)s.User;
				lock (a)
				{
					a.Avatar = p.getBody();
					string file = Path.Combine(Directory.CreateDirectory(avatars).FullName, a.id + ".png");
					File.WriteAllBytes(file, a.Avatar);
					a.avatarUrl = new System.Uri(file).AbsoluteUri;
				}
				s.Send((int)TofuCMD.CMD_CHANGE_AVATAR, w => SerializationUtil.WriteString(w, a.avatarUrl));
			});
			server.On(46, (s, p) =>
			{
				Record r = Stats.Of(s.User);
				lock (r)
					s.Send((int)TofuCMD.CMD_TOP_USERS, w => Wire.Array(w, Games, (o, g) =>
					{
						long[] x = r.Of(g[0]);
						SerializationUtil.WriteInt(o, s.User.id);
						SerializationUtil.WriteString(o, g[0]);
						SerializationUtil.WriteString(o, g[1]);
						SerializationUtil.WriteInt(o, (int)x[0]);
						SerializationUtil.WriteInt(o, (int)x[1]);
						SerializationUtil.WriteLong(o, x[2]);
						SerializationUtil.WriteInt(o, s.User.percenExp);
						SerializationUtil.WriteInt(o, s.User.level);
						SerializationUtil.WriteInt(o, 0);
						SerializationUtil.WriteLong(o, x[3]);
					}));
			});
			server.On(1050, (s, p) =>
			{
				string game = SerializationUtil.ReadString(Shop.Read(p));
				Record r = Stats.Of(s.User);
				MatchLog[] log;
				lock (r)
					log = r.Log.Where(x => x.Key == game).Select(x => x.Value).Reverse().ToArray();
				s.Send((int)TofuCMD.CMD_EVENT_TABLE, w =>
				{
					SerializationUtil.WriteString(w, game);
					Wire.Array(w, log, (o, m) =>
					{
						SerializationUtil.WriteString(o, m.timeLog);
						SerializationUtil.WriteString(o, m.gameLog);
					});
				});
			});
		}

		// 10007 links the user name to this account, or names the account that already holds it (10008);
		// 10008 (the user keeps this account) moves the name over.
		private static void Link(Session s, Packet p, bool keep)
		{
			BinaryReader r = Shop.Read(p);
			if (keep)
				SerializationUtil.ReadInt(r);
			int type = SerializationUtil.ReadInt(r);
			for (int i = 0; i < 3; i++)
				SerializationUtil.ReadString(r);
			string name = SerializationUtil.ReadString(r), password = SerializationUtil.ReadString(r);
			Account a = (Account)s.User;
			lock (s.Server.Accounts)
			{
				User held;
				s.Server.Accounts.TryGetValue(name, out held);
				if (type != 3 || held != null && ((Account)held).Password != password)
				{
					s.Send((int)TofuCMD.CMD_USERNAME_LINK_ERROR, w => SerializationUtil.WriteString(w, "Sai tên đăng nhập hoặc mật khẩu"));
					return;
				}
				if (held != null && held != a && !keep)
				{
					s.Send((int)TofuCMD.CMD_LINK_WITH_OBROTOR_CONFLICT, SerializationUtil.Serialize(held));
					return;
				}
				string guest = s.Server.Accounts.FirstOrDefault(x => x.Value == a).Key;
				s.Server.Accounts.Remove(guest);
				s.Server.Accounts[name] = a;
				a.Password = password;
			}
			s.Send((int)TofuCMD.CMD_LINK_WITH_OBROTOR_RESULT, SerializationUtil.Serialize(a));
		}
	}
}
