// Stand-in for the game server: gifts (protocol.md §5.7, §5.19). Each account's own gift code (10202); another
// account's code, entered once, gives chips (10201); the daily gold push (7) once a day; the chip bonus (56) when
// the account is nearly out of chips.
using System;
using System.Collections.Generic;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Gifts : Feature
	{
		public const long CodeGift = 20000, DailyGold = 5000, ChipBonus = 20000;

		private static readonly Dictionary<Account, DateTime> daily = new Dictionary<Account, DateTime>();
		private readonly HashSet<Account> usedCode = new HashSet<Account>();

		public override void Register(Server server)
		{
			server.On(10202, (s, p) => s.Send((int)TofuCMD.CMD_GET_MY_GIFTCODE, w => SerializationUtil.WriteString(w, Code(s.User.id))));
			server.On(10201, (s, p) =>
			{
				string code = SerializationUtil.ReadString(Shop.Read(p)).Trim().ToUpperInvariant();
				Account a = (Account)s.User;
				bool ok;
				lock (s.Server.Accounts)
				{
					bool known = false;
					foreach (User u in s.Server.Accounts.Values)
						known |= u != a && Code(u.id) == code;
					lock (usedCode)
						ok = known && usedCode.Add(a);
				}
				if (ok)
				{
					lock (a)
						a.Gold += CodeGift;
					Login.SendBalance(s);
				}
				s.Send((int)TofuCMD.CMD_GIFTCODE_INPUT_RESULT, w => SerializationUtil.WriteInt(w, ok ? 1 : 0));
			});
			server.On(56, (s, p) =>
			{
				Account a = (Account)s.User;
				long bonus = 0;
				lock (a)
					if (a.Gold < 1000)
						a.Gold += bonus = ChipBonus;
				if (bonus > 0)
					Login.SendBalance(s);
				s.Send((int)TofuCMD.CMD_CHIP_BONUS, w => SerializationUtil.WriteInt(w, (int)bonus));
			});
		}

		public static string Code(int id)
		{
			return "MG" + id.ToString("D6");
		}

		// The daily gold, for the login to push once a day.
		public static void Daily(Session s)
		{
			Account a = (Account)s.User;
			lock (daily)
			{
				DateTime last;
				if (daily.TryGetValue(a, out last) && last == DateTime.Today)
					return;
				daily[a] = DateTime.Today;
			}
			lock (a)
				a.Gold += DailyGold;
			s.Send((int)TofuCMD.CMD_GIFT_DAILY_RECEIVE, w => w.Write(SerializationUtil.SerializeArray(new TofuSerializable[] { Shop.Gift(a.id, Gift.GOLD_DAILY, DailyGold) })));
			Login.SendBalance(s);
		}
	}
}
