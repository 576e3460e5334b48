// Stand-in for the game server: the lobby (protocol.md §5.4, §5.10, §5.19): casino main info 10200
// with the players-online push 27, user stats 35 (from Stats), invitations 10802.
using System.IO;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	/// <summary>
	/// MainInfo gathers badge counts from MailBox, Stats, Notices and Tickets, then sends the
	/// logged-in session count. Stat finds the user by id among accounts, then seated players, else
	/// the caller. Its rank is one plus the accounts holding more Gold, or 1 when the user is no
	/// Account.
	/// </summary>
	public class Lobby : Feature
	{
		public override void Register(Server server)
		{
			server.On((int)TofuCMD.CMD_CASINO_MAIN_INFO, MainInfo);
			server.On((int)TofuCMD.CMD_USER_GET_STAT, Stat);
			server.On(10802, Invite);
		}

		private static void MainInfo(Session s, Packet p)
		{
			s.Send((int)TofuCMD.CMD_CASINO_MAIN_INFO, w =>
			{
				w.Write(SerializationUtil.Serialize(s.User));
				SerializationUtil.WriteLong(w, ((Account)s.User).Gold);
				SerializationUtil.WriteInt(w, MailBox.Count(s.User));
				SerializationUtil.WriteString(w, Stats.Of(s.User).Last ?? "tlmn");
				SerializationUtil.WriteInt(w, Notices.Count);
				SerializationUtil.WriteInt(w, Tickets.Unread(s));
			});
			int online;
			lock (s.Server.Sessions)
				online = s.Server.Sessions.Count(x => x.User != null);
			s.Send((int)TofuCMD.CMD_USER_COUNT_CHAT, w => SerializationUtil.WriteInt(w, online));
			if (s.Server.DailyGift)
				Gifts.Daily(s);
		}

		private static void Stat(Session s, Packet p)
		{
			int id = SerializationUtil.ReadInt(new BinaryReader(new MemoryStream(p.getBody())));
			User u;
			int rank;
			lock (s.Server.Accounts)
			{
				u = s.Server.Accounts.Values.FirstOrDefault(x => x.id == id) ?? Tables.Player(id) ?? s.User;
				rank = s.Server.Accounts.Values.OfType<Account>().Count(x => u is Account && x.Gold > ((Account)u).Gold) + 1;
			}
			Record r = Stats.Of(u);
			lock (r)
				s.Send((int)TofuCMD.CMD_USER_GET_STAT, w => w.Write(SerializationUtil.Serialize(new Wire(o =>
				{
					SerializationUtil.WriteInt(o, u.id);
					SerializationUtil.WriteInt(o, (int)r.Sum(0));
					SerializationUtil.WriteInt(o, (int)r.Sum(1));
					SerializationUtil.WriteLong(o, r.Games.Values.Select(g => g[2]).DefaultIfEmpty(0).Max());
					SerializationUtil.WriteInt(o, u.percenExp);
					SerializationUtil.WriteInt(o, u.level);
					SerializationUtil.WriteInt(o, rank);
					SerializationUtil.WriteLong(o, r.Millis);
				}))));
		}

		// The invitation goes to every other logged-in player who sits at no table.
		private static void Invite(Session s, Packet p)
		{
			TableInfo table = (TableInfo)SerializationUtil.deserialize(p.getBody(), typeof(TableInfo));
			Session[] idle;
			// the session list is let go before the tables are asked: a table's round takes the two the other way
			lock (s.Server.Sessions)
				idle = s.Server.Sessions.ToArray();
			idle = idle.Where(x => x != s && x.User != null && Tables.Of(x) == null).ToArray();
			foreach (Session x in idle)
				x.Send((int)TofuCMD.CMD_QUIT_TABLE_PLAYING, w =>
				{
					SerializationUtil.WriteString(w, s.User.name);
					w.Write(SerializationUtil.Serialize(table));
				}, s.User.tid, null);
		}
	}
}
