// Stand-in for the game server: mail kept per account (protocol.md §5.5): the mailbox with the pending
// friend requests (45), read / delete / claim (48), the top-up prize mail (98: answered unpaid, the card
// request stays pending and no card is given). A new account gets a welcome, a gift and an agent mail; each
// unpaid top-up request gets a top-up mail (Payments).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class MailBox : Feature
	{
		private static readonly Dictionary<User, List<Mail>> boxes = new Dictionary<User, List<Mail>>();
		private static int lastId;

		// Puts a mail in the account's box (a type-1 mail's item is the chip it gives when claimed) and
		// tells the account's open sessions (48, type 3).
		public static Mail Send(Server server, User to, int type, string title, string content, string item = "")
		{
			Mail m = new Mail { id = Interlocked.Increment(ref lastId), type = type, title = title, content = content, item = item, time = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
			lock (boxes)
				Of(to).Add(m);
			Session[] online;
			lock (server.Sessions)
				online = server.Sessions.Where(x => x.User == to).ToArray();
			foreach (Session x in online)
				x.Send((int)TofuCMD.CMD_ALARM_NEW_MAIL, w =>
				{
					SerializationUtil.WriteInt(w, 3);
					SerializationUtil.WriteString(w, title);
				});
			Notify(server, to);
			return m;
		}

		// The lobby's mail badge: unread mails and pending friend requests.
		public static int Count(User u)
		{
			lock (boxes)
				return Of(u).Count(m => m.status == 0) + Friends.RequestsTo(u).Length;
		}

		// Pushes the badge (10203) to the account's open sessions.
		public static void Notify(Server server, User to)
		{
			Session[] online;
			lock (server.Sessions)
				online = server.Sessions.Where(x => x.User == to).ToArray();
			foreach (Session x in online)
				x.Send((int)TofuCMD.CMD_CASINO_NOTIFY, w => SerializationUtil.WriteInt(w, Count(to)));
		}

		public const string GiftChip = "50000";

		public static void Welcome(Server server, User to)
		{
			Send(server, to, Mail.TYPE_TEXT, "Thư chào mừng", "Chào bạn mới! Hộp thư còn một món quà tân thủ cho bạn.");
			Send(server, to, Mail.TYPE_ITEM, "Quà tặng tân thủ", "Nhận " + GiftChip + " chip tặng người chơi mới", GiftChip);
			Send(server, to, Mail.TYPE_AGENT, "Đại lý chính thức", "Mua bán chip qua đại lý: liên hệ mục Hỗ trợ, mã tài khoản " + to.id + ".");
		}

		public static List<Mail> Of(User u)
		{
			lock (boxes)
			{
				List<Mail> box;
				if (!boxes.TryGetValue(u, out box))
					boxes[u] = box = new List<Mail>();
				return box;
			}
		}

		public override void Register(Server server)
		{
			server.On((int)TofuCMD.CMD_LIST_MAIL, List);
			server.On((int)TofuCMD.CMD_ALARM_NEW_MAIL, Change);
			server.On((int)TofuCMD.CMD_TOPUP_MAIL_SEND_SUCCESS, (s, p) =>
			{
				Mail m = Find(s, SerializationUtil.ReadInt(new BinaryReader(new MemoryStream(p.getBody()))));
				if (m != null)
					m.type = Mail.TYPE_TOPUP_PENDING;
				s.Send((int)TofuCMD.CMD_TOPUP_MAIL_SEND_SUCCESS, new byte[0]);
			});
		}

		private static Mail Find(Session s, int id)
		{
			lock (boxes)
				return Of(s.User).FirstOrDefault(m => m.id == id);
		}

		private static void List(Session s, Packet p)
		{
			Mail[] mails;
			lock (boxes)
				mails = Of(s.User).ToArray();
			s.Send((int)TofuCMD.CMD_LIST_MAIL, w =>
			{
				Wire.Array(w, mails, (o, m) =>
				{
					SerializationUtil.WriteInt(o, m.id);
					SerializationUtil.WriteInt(o, m.type);
					SerializationUtil.WriteInt(o, m.status);
					SerializationUtil.WriteString(o, m.title);
					SerializationUtil.WriteString(o, m.content);
					SerializationUtil.WriteLong(o, m.time);
					SerializationUtil.WriteString(o, m.item);
				});
				Wire.Array(w, Friends.RequestsTo(s.User), (o, u) =>
				{
					SerializationUtil.WriteInt(o, u.id);
					SerializationUtil.WriteString(o, u.name);
					SerializationUtil.WriteString(o, u.avatarUrl);
				});
				w.Write(SerializationUtil.SerializeStringArray(new string[0]));
			});
		}

		// op 1 read, 2 delete, 3 claim (a type-1 mail gives its chip once).
		private static void Change(Session s, Packet p)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(p.getBody()));
			int id = SerializationUtil.ReadInt(r), op = SerializationUtil.ReadInt(r);
			Mail m = Find(s, id);
			if (m == null)
				return;
			bool gain = op == 3 && m.type == Mail.TYPE_ITEM && m.status != 3;
			lock (boxes)
			{
				if (op == 2)
					Of(s.User).Remove(m);
				else
					m.status = op;
			}
			if (gain)
			{
				((Account)s.User).Gold += long.Parse(m.item);
				Login.SendBalance(s);
			}
		}
	}
}
