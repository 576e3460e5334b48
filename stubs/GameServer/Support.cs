// Stand-in for the game server: support tickets (protocol.md §5.9). A ticket (10401) and each message (10402)
// get a staff answer at once; the list (10400) and a ticket's messages (10403, own lines start "@@: ").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Tickets : Feature
	{
		public const string Answer = "CSKH: Chúng tôi đã nhận yêu cầu và sẽ xử lý sớm.";

		private class Ticket
		{
			public int Id, Owner;
			public string Title, Date;
			// A staff answer not yet seen (10403 shows it).
			public bool Unread;
			public readonly List<string> Messages = new List<string>();
		}

		private readonly List<Ticket> tickets = new List<Ticket>();
		private static readonly Dictionary<Server, Tickets> of = new Dictionary<Server, Tickets>();

		// The lobby's support badge: the account's tickets with an answer not yet seen.
		public static int Unread(Session s)
		{
			Tickets x;
			lock (of)
				x = of.GetValueOrDefault(s.Server);
			if (x == null)
				return 0;
			lock (x.tickets)
				return x.tickets.Count(t => t.Owner == s.User.id && t.Unread);
		}

		public override void Register(Server server)
		{
			lock (of)
				of[server] = this;
			server.On(10400, (s, p) =>
			{
				List<Ticket> mine;
				lock (tickets)
					mine = tickets.Where(t => t.Owner == s.User.id).ToList();
				s.Send((int)TofuCMD.CMD_SUPPORT_LIST, w => Wire.Array(w, mine, (o, t) =>
				{
					SerializationUtil.WriteInt(o, t.Id);
					SerializationUtil.WriteString(o, t.Title);
					SerializationUtil.WriteInt(o, 1);
					lock (tickets)
						SerializationUtil.WriteString(o, t.Messages.Last());
					SerializationUtil.WriteString(o, t.Date.Substring(0, 10));
					SerializationUtil.WriteString(o, t.Date.Substring(11));
					SerializationUtil.WriteInt(o, 1);
				}));
			});
			server.On(10401, (s, p) =>
			{
				BinaryReader r = Shop.Read(p);
				string title = SerializationUtil.ReadString(r);
				SerializationUtil.ReadString(r);
				Ticket t;
				lock (tickets)
				{
					t = new Ticket { Id = tickets.Count + 1, Owner = s.User.id, Title = title, Date = DateTime.Now.ToString("dd/MM/yyyy HH:mm") };
					t.Messages.Add("@@: " + SerializationUtil.ReadString(r));
					t.Messages.Add(Answer);
					t.Unread = true;
					tickets.Add(t);
				}
				s.Send((int)TofuCMD.CMD_SEND_SUPPORT_RESULT, w =>
				{
					SerializationUtil.WriteInt(w, 1);
					SerializationUtil.WriteInt(w, t.Id);
				});
			});
			server.On(10402, (s, p) =>
			{
				BinaryReader r = Shop.Read(p);
				Ticket t = Find(s, SerializationUtil.ReadInt(r));
				if (t != null)
					lock (tickets)
						t.Messages.Add("@@: " + SerializationUtil.ReadString(r));
				s.Send((int)TofuCMD.CMD_SEND_SUPPORT_MESSAGE_RESULT, w => SerializationUtil.WriteInt(w, t == null ? 0 : 1));
				if (t != null)
				{
					lock (tickets)
					{
						t.Messages.Add(Answer);
						t.Unread = true;
					}
					s.Send((int)TofuCMD.CMD_SEND_DRIECT_MESSAGE, w =>
					{
						SerializationUtil.WriteInt(w, t.Id);
						SerializationUtil.WriteString(w, Answer);
					});
				}
			});
			server.On(10403, (s, p) =>
			{
				Ticket t = Find(s, SerializationUtil.ReadInt(Shop.Read(p)));
				string[] lines;
				lock (tickets)
				{
					lines = t == null ? null : t.Messages.ToArray();
					if (t != null)
						t.Unread = false;
				}
				s.Send((int)TofuCMD.CMD_SEND_SUPPORT_VIEW_RESULT, w =>
				{
					SerializationUtil.WriteInt(w, t == null ? 0 : 1);
					if (t != null)
						w.Write(SerializationUtil.SerializeStringArray(lines));
				});
			});
		}

		private Ticket Find(Session s, int id)
		{
			lock (tickets)
				return tickets.FirstOrDefault(t => t.Id == id && t.Owner == s.User.id);
		}
	}
}
