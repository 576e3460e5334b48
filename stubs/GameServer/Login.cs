// Stand-in for the game server: accounts and sign-in (protocol.md §5.3): log in by name and password or as
// a guest (10004), register (10006), password recovery (44), display name (10014). Accounts live in
// Server.Accounts by login name; the session's User is its Account (cast to reach password and balance).
using System;
using System.IO;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	/// <summary>
	/// Authenticate looks accounts up in Server.Accounts: type 3 by login name with a password
	/// match, type 0 by "guest" plus the sent user id, creating a guest account and sending a token
	/// reply when none exists; any other type fails. On success the session takes the account and
	/// its other sessions get error 19. Then the account, the balance and, when no device is stored
	/// yet, the device request follow. Create numbers accounts one above the highest id under the
	/// Accounts lock and posts the welcome mails.
	/// </summary>
	public class Account : User
	{
		public string Password;
		public string Phone;
		public long Gold = 100000;
		public int Gem = 100;
		public int VipPoint;
		// The device the account was first used on (platform, device id, ads id, IMEI), from the client's answer to 69.
		public string[] Device;
		// The avatar picture the client uploaded (38), served at avatarUrl.
		public byte[] Avatar;
	}

	public class Login : Feature
	{
		public override void Register(Server server)
		{
			server.On(10004, Authenticate);
			server.On((int)TofuCMD.CMD_REGISTER_RESULT, SignUp);
			server.On((int)TofuCMD.CMD_USER_UPDATE_NRU, (s, p) =>
			{
				BinaryReader r = Body(p);
				if (s.User is Account a)
					a.Device = new[] { SerializationUtil.ReadString(r), SerializationUtil.ReadString(r), SerializationUtil.ReadString(r), SerializationUtil.ReadString(r) };
			});
			server.On(44, (s, p) =>
			{
				Account a = Find(s.Server, SerializationUtil.ReadString(Body(p)));
				s.Send((int)TofuCMD.CMD_RETRIEVE_POPUP, w => SerializationUtil.WriteString(w, a == null ? "Tài khoản không tồn tại"
					: "Mật khẩu đã được gửi tới số điện thoại " + a.Phone));
			});
			server.On((int)TofuCMD.CMD_CHECK_CHANGE_NAME_RESULT, (s, p) =>
			{
				BinaryReader r = Body(p);
				string id = SerializationUtil.ReadString(r), name = SerializationUtil.ReadString(r);
				int result = 0;
				lock (s.Server.Accounts)
				{
					Account a = s.Server.Accounts.Values.OfType<Account>().FirstOrDefault(x => x.id + "" == id);
					if (a != null && !s.Server.Accounts.Values.Any(x => x.name == name))
					{
						a.name = name;
						result = 1;
					}
				}
				s.Send((int)TofuCMD.CMD_CHECK_CHANGE_NAME_RESULT, w => SerializationUtil.WriteInt(w, result));
			});
		}

		// Sends the account's balance (50); other features call it after a change.
		public static void SendBalance(Session s)
		{
			Account a = (Account)s.User;
			s.Send((int)TofuCMD.CMD_BALANCE_GET, w => w.Write(SerializationUtil.Serialize(new Wire(o =>
			{
				SerializationUtil.WriteInt(o, a.id);
				SerializationUtil.WriteLong(o, a.Gold);
				SerializationUtil.WriteInt(o, a.Gem);
				SerializationUtil.WriteInt(o, a.VipPoint);
			}))));
		}

		private static BinaryReader Body(Packet p)
		{
			return new BinaryReader(new MemoryStream(p.getBody()));
		}

		private static Account Find(Server server, string name)
		{
			lock (server.Accounts)
			{
				User u;
				return server.Accounts.TryGetValue(name, out u) ? (Account)u : null;
			}
		}

		private static Account Create(Server server, string login, string password, string phone)
		{
			lock (server.Accounts)
			{
				Account a = new Account { id = server.Accounts.Values.Select(u => u.id).DefaultIfEmpty(0).Max() + 1, Password = password, Phone = phone, level = 1, percenExp = 0, avatarId = 0 };
				a.name = login ?? "Khach" + a.id;
				a.tid = new TID(a.id, TID.TYPE_PLAYER, string.Empty);
				server.Accounts[login ?? "guest" + a.id] = a;
				MailBox.Welcome(server, a);
				return a;
			}
		}

		private static void Authenticate(Session s, Packet p)
		{
			BinaryReader r = Body(p);
			int type = SerializationUtil.ReadInt(r);
			SerializationUtil.ReadString(r);
			SerializationUtil.ReadString(r);
			int userId = SerializationUtil.ReadInt(r);
			string name = SerializationUtil.ReadString(r), password = SerializationUtil.ReadString(r);
			Account a = type == 3 ? Find(s.Server, name) : type == 0 ? Find(s.Server, "guest" + userId) : null;
			if (type == 0 && a == null)
			{
				a = Create(s.Server, null, string.Empty, string.Empty);
				s.Send((int)TofuCMD.CMD_GET_TOKEN, w =>
				{
					SerializationUtil.WriteInt(w, 0);
					SerializationUtil.WriteInt(w, 0);
					SerializationUtil.WriteString(w, string.Empty);
					SerializationUtil.WriteInt(w, 0);
				});
			}
			if (a == null || a.Password != password && type == 3)
			{
				s.Send((int)TofuCMD.CMD_AUTHEN_FAIL, w => SerializationUtil.WriteString(w, "Sai tên đăng nhập hoặc mật khẩu"));
				return;
			}
			s.User = a;
			Stats.Of(a).LastLogin = DateTime.Now;
			s.SessionId = 1000 + a.id;
			lock (s.Server.Sessions)
				foreach (Session older in s.Server.Sessions.Where(x => x != s && x.User == a).ToArray())
					older.SendError(19, "Tài khoản của bạn vừa đăng nhập trên máy khác");
			s.Send((int)TofuCMD.CMD_LOG_IN, SerializationUtil.Serialize(a));
			SendBalance(s);
			if (s.Server.ForceUpdate)
				Connection.SendVersion(s, (int)TofuCMD.CMD_CHECK_VERSION_FROM_UPDATE);
			if (a.Device == null)
				s.Send((int)TofuCMD.CMD_USER_UPDATE_NRU, new byte[0]);
		}

		private static void SignUp(Session s, Packet p)
		{
			BinaryReader r = Body(p);
			string name = SerializationUtil.ReadString(r), password = SerializationUtil.ReadString(r), phone = SerializationUtil.ReadString(r);
			Account a = Find(s.Server, name) == null ? Create(s.Server, name, password, phone) : null;
			s.Send((int)TofuCMD.CMD_REGISTER_RESULT, w =>
			{
				SerializationUtil.WriteInt(w, a == null ? 0 : 1);
				SerializationUtil.WriteString(w, a == null ? "Tên tài khoản đã tồn tại" : a.id + string.Empty);
			});
		}
	}
}
