// Stand-in for the game server: VIP and credit (protocol.md §5.7). VIP for 30 days bought with gem or VIP points
// (83), VIP level registered with VIP points (53), chips lent once (92) and repaid (93, after the push 93).
using System;
using System.Collections.Generic;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Vip : Feature
	{
		public const int GemPrice = 20, PointPrice = 100, Days = 30, Loan = 50000;

		private readonly Dictionary<int, long> debts = new Dictionary<int, long>();

		public override void Register(Server server)
		{
			server.On(83, (s, p) =>
			{
				bool gem = SerializationUtil.ReadString(Shop.Read(p)) == "gem";
				Account a = (Account)s.User;
				lock (a)
				{
					if (gem ? a.Gem < GemPrice : a.VipPoint < PointPrice)
					{
						s.SendError(gem ? 51 : 0, gem ? "Bạn không đủ Mega để mua VIP" : "Bạn không đủ điểm VIP");
						return;
					}
					if (gem)
						a.Gem -= GemPrice;
					else
						a.VipPoint -= PointPrice;
					DateTime epoch = new DateTime(1970, 1, 1, 7, 0, 0, DateTimeKind.Utc);
					a.vipDay = (long)(new DateTime(Math.Max(DateTime.UtcNow.Ticks, epoch.AddSeconds(a.vipDay).Ticks)).AddDays(Days) - epoch).TotalSeconds;
					a.vip = Math.Max(a.vip, 1);
				}
				Login.SendBalance(s);
				s.Send(83, w =>
				{
					SerializationUtil.WriteLong(w, a.vipDay);
					SerializationUtil.WriteInt(w, 0);
				});
			});
			server.On(53, (s, p) =>
			{
				int level = SerializationUtil.ReadInt(Shop.Read(p));
				Account a = (Account)s.User;
				lock (a)
				{
					if (a.VipPoint < level * PointPrice)
					{
						s.SendError(0, "Bạn không đủ điểm VIP");
						return;
					}
					a.vip = level;
				}
				s.Send(53, w =>
				{
					w.Write(SerializationUtil.Serialize(a));
					w.Write(SerializationUtil.Serialize(Shop.Gift(a.id, Gift.VIP_REGISTER, 0)));
				});
			});
			server.On(92, (s, p) =>
			{
				Account a = (Account)s.User;
				long debt;
				lock (debts)
				{
					debts.TryGetValue(a.id, out debt);
					if (debt == 0)
						debts[a.id] = Loan;
				}
				if (debt > 0)
				{
					s.Send(93, w =>
					{
						SerializationUtil.WriteLong(w, debt);
						SerializationUtil.WriteString(w, "Bạn đang nợ " + debt + " Chip. Trả nợ ngay?");
					});
					return;
				}
				lock (a)
					a.Gold += Loan;
				Login.SendBalance(s);
			});
			server.On(93, (s, p) =>
			{
				Account a = (Account)s.User;
				lock (debts)
				{
					long debt;
					debts.TryGetValue(a.id, out debt);
					if (debt == 0 || a.Gold < debt)
					{
						s.SendError(0, debt == 0 ? "Bạn không có khoản nợ nào" : "Bạn không đủ Chip để trả nợ");
						return;
					}
					lock (a)
						a.Gold -= debt;
					debts.Remove(a.id);
				}
				Login.SendBalance(s);
			});
		}
	}
}
