// Stand-in for the game server: friends between accounts (protocol.md §5.6): a request by user id (61,
// answered by the toast of error 40), accept or decline (62), the friend list (63), remove (66, answered by
// the new list). Pending requests are listed with the mail (45).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Friends : Feature
	{
		// (requester, asked) pairs; friends are kept both ways.
		private static readonly List<KeyValuePair<User, User>> requests = new List<KeyValuePair<User, User>>();
		private static readonly Dictionary<User, List<User>> friends = new Dictionary<User, List<User>>();

		public static User[] RequestsTo(User u)
		{
			lock (requests)
				return requests.Where(k => k.Value == u).Select(k => k.Key).ToArray();
		}

		private static List<User> Of(User u)
		{
			List<User> list;
			if (!friends.TryGetValue(u, out list))
				friends[u] = list = new List<User>();
			return list;
		}

		private static int[] Ints(Packet p, int count)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(p.getBody()));
			return Enumerable.Range(0, count).Select(i => SerializationUtil.ReadInt(r)).ToArray();
		}

		public override void Register(Server server)
		{
			server.On(61, (s, p) =>
			{
				int id = Ints(p, 1)[0];
				User to;
				lock (s.Server.Accounts)
					to = s.Server.Accounts.Values.FirstOrDefault(u => u.id == id && u != s.User);
				if (to == null)
				{
					s.SendError(40, "Không tìm thấy người chơi " + id);
					return;
				}
				lock (requests)
					if (!requests.Contains(new KeyValuePair<User, User>(s.User, to)) && !Of(s.User).Contains(to))
						requests.Add(new KeyValuePair<User, User>(s.User, to));
				s.SendError(40, "Đã gửi lời mời kết bạn tới " + to.name);
				MailBox.Notify(s.Server, to);
			});
			server.On((int)TofuCMD.CMD_FRIEND_ADDED, (s, p) =>
			{
				int[] a = Ints(p, 2);
				lock (requests)
				{
					KeyValuePair<User, User> k = requests.FirstOrDefault(x => x.Key.id == a[0] && x.Value == s.User);
					if (k.Key != null && requests.Remove(k) && a[1] == 1)
					{
						Of(k.Key).Add(s.User);
						Of(s.User).Add(k.Key);
					}
				}
				s.Send((int)TofuCMD.CMD_FRIEND_ADDED, new byte[0]);
			});
			server.On((int)TofuCMD.CMD_USER_GET_FRIENDS, List);
			server.On(66, (s, p) =>
			{
				int id = Ints(p, 1)[0];
				lock (requests)
				{
					User f = Of(s.User).FirstOrDefault(u => u.id == id);
					if (f != null)
					{
						Of(s.User).Remove(f);
						Of(f).Remove(s.User);
					}
				}
				List(s, p);
			});
		}

		private static void List(Session s, Packet p)
		{
			User[] list;
			lock (requests)
				list = Of(s.User).ToArray();
			s.Send((int)TofuCMD.CMD_USER_GET_FRIENDS, w => Wire.Array(w, list, (o, u) => TaiXiu.WriteUserInfo(o, (Account)u, 0)));
		}
	}
}
