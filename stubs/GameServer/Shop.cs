// Stand-in for the game server: the shop (protocol.md §5.7). Item lists (85 gem, 86 chip, 88 VIP, 84 tài phú,
// 99 agents, 89 special offers: two for money, or one mission offer to who has bought nothing, 90-91 none),
// gem to chip by the chip list (81)
// or by price table (51), transfers of gem between accounts (52) and their history (102). Money is never taken:
// items priced in VND are only ever answered by Payment.cs as not paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Shop : Feature
	{
		// Chip tab paid in gem: {gem, chip} (and a loan, Vip.cs); the price table of 51: {id, gem, chip}.
		public static readonly int[][] ChipForGem = { new[] { 10, 100000 }, new[] { 50, 550000 }, new[] { 100, 1200000 } };
		public static readonly int[][] PriceTable = { new[] { 1, 20, 200000 }, new[] { 2, 200, 2500000 } };
		private static readonly int[][] GemForVnd = { new[] { 10000, 10 }, new[] { 50000, 55 }, new[] { 100000, 120 } };

		private readonly List<TransferHistory> transfers = new List<TransferHistory>();
		// The accounts that have bought something in the shop (an exchange of gem for chip).
		private static readonly HashSet<Account> buyers = new HashSet<Account>();

		public override void Register(Server server)
		{
			server.On(85, (s, p) =>
			{
				string method = SerializationUtil.ReadString(Read(p));
				s.Send(85, w => Items(w, GemForVnd.Select(g => Item(g[1] / 10, 1, g[1], 0, g[0], method))));
			});
			server.On(86, (s, p) =>
			{
				string method = SerializationUtil.ReadString(Read(p));
				List<ShopItem> items = ChipForGem.Select(g => method == "gem" ? Item(g[0], 2, g[1], g[0], 0, method)
					: Item(g[0], 2, g[1], 0, g[0] * 1000, method)).ToList();
				if (method == "gem")
					items.Add(Item(9, 2, Vip.Loan, 0, 0, "credit"));
				s.Send(86, w => Items(w, items));
			});
			server.On(88, (s, p) => s.Send(88, w => Items(w, new[] { Item(1, 3, Vip.Days, Vip.GemPrice, 0, "gem", "VIP " + Vip.Days + " ngày", "¶" + Vip.GemPrice),
				Item(2, 3, Vip.Days, 0, 0, "vippoint", "VIP " + Vip.Days + " ngày", Vip.PointPrice + " điểm VIP") })));
			server.On(84, (s, p) => s.Send(84, w =>
			{
				SerializationUtil.WriteInt(w, 500000);
				SerializationUtil.WriteString(w, "Đại gia");
				Items(w, new[] { Item(1, 2, 1000000, 0, 0, string.Empty, "Phú hộ") });
			}));
			server.On(99, (s, p) => s.Send(99, w => Wire.Array(w, new[] { "Đại lý Mega" }, (o, name) =>
			{
				SerializationUtil.WriteInt(o, 1);
				SerializationUtil.WriteInt(o, 1);
				SerializationUtil.WriteString(o, name);
				SerializationUtil.WriteString(o, "0900000000");
				SerializationUtil.WriteString(o, "Hà Nội");
				SerializationUtil.WriteString(o, string.Empty);
				SerializationUtil.WriteString(o, string.Empty);
			})));
			server.On(89, (s, p) =>
			{
				bool bought;
				lock (buyers)
					bought = buyers.Contains((Account)s.User);
				// A first exchange's reward, not yet collectable (status 0) since nothing was bought.
				ShopItem first = Item(22, 2, 10000, 0, 0, "quest", "Lần đổi đầu tiên", "Đổi Mega lấy Chip lần đầu để nhận 10.000 Chip");
				first.status = 0;
				s.Send(89, w => Items(w, bought ? new[] { Item(20, 1, 30, 0, 20000, "card"), Item(21, 1, 80, 0, 50000, "card") } : new[] { first }));
			});
			server.On(90, (s, p) => s.Send(90, w => w.Write(SerializationUtil.Serialize(null))));
			server.On(94, (s, p) => s.Send(94, new byte[0]));
			server.On(97, (s, p) => { });
			server.On(81, (s, p) =>
			{
				int gem = SerializationUtil.ReadInt(Read(p));
				int[] row = ChipForGem.FirstOrDefault(g => g[0] == gem);
				if (row != null)
					Exchange(s, row[0], row[1], true);
			});
			server.On(51, (s, p) =>
			{
				int id = SerializationUtil.ReadInt(Read(p));
				int[] row = PriceTable.FirstOrDefault(g => g[0] == id);
				if (row != null && Exchange(s, row[1], row[2], false))
					s.Send(51, w => w.Write(SerializationUtil.Serialize(Gift(s.User.id, tofu.god.model.Gift.MONEY_EXCHANGE, row[2]))));
			});
			server.On(52, Transfer);
			server.On(102, (s, p) =>
			{
				List<TransferHistory> mine;
				lock (transfers)
					mine = transfers.Where(t => t.fromId == s.User.id || t.toId == s.User.id).Reverse().ToList();
				s.Send(102, w => Wire.Array(w, mine, (o, t) =>
				{
					SerializationUtil.WriteInt(o, t.fromId);
					SerializationUtil.WriteInt(o, t.toId);
					SerializationUtil.WriteString(o, t.fromName);
					SerializationUtil.WriteString(o, t.toName);
					SerializationUtil.WriteString(o, t.timestamp);
					SerializationUtil.WriteInt(o, t.amount);
				}));
			});
		}

		// Gem for chip: the balance, then the purchase effect (57) for the exchange list.
		private static bool Exchange(Session s, int gem, int chip, bool effect)
		{
			Account a = (Account)s.User;
			lock (a)
			{
				if (a.Gem < gem)
				{
					s.SendError(51, "Bạn không đủ Mega để đổi");
					return false;
				}
				a.Gem -= gem;
				a.Gold += chip;
			}
			lock (buyers)
				buyers.Add(a);
			Login.SendBalance(s);
			if (effect)
				s.Send(57, new byte[0]);
			return true;
		}

		private void Transfer(Session s, Packet p)
		{
			BinaryReader r = Read(p);
			int uid = SerializationUtil.ReadInt(r);
			long amount = SerializationUtil.ReadLong(r);
			Account from = (Account)s.User, to;
			lock (s.Server.Accounts)
				to = s.Server.Accounts.Values.OfType<Account>().FirstOrDefault(x => x.id == uid);
			if (to == null || to == from || amount <= 0 || amount > from.Gem)
			{
				s.SendError(60, to == null ? "Tài khoản nhận không tồn tại" : "Số Mega chuyển không hợp lệ");
				return;
			}
			lock (from)
				from.Gem -= (int)amount;
			lock (to)
				to.Gem += (int)amount;
			lock (transfers)
				transfers.Add(new TransferHistory { fromId = from.id, toId = to.id, fromName = from.name, toName = to.name,
					timestamp = DateTime.Now.ToString("dd/MM/yyyy HH:mm"), amount = (int)amount });
			Login.SendBalance(s);
			Session other;
			lock (s.Server.Sessions)
				other = s.Server.Sessions.FirstOrDefault(x => x.User == to);
			if (other != null)
				Login.SendBalance(other);
			s.Send(52, new byte[0]);
		}

		public static BinaryReader Read(Packet p)
		{
			return new BinaryReader(new MemoryStream(p.getBody()));
		}

		public static Wire Gift(int userId, int itemId, long amount)
		{
			return new Wire(o =>
			{
				SerializationUtil.WriteInt(o, userId);
				SerializationUtil.WriteInt(o, itemId);
				SerializationUtil.WriteLong(o, amount);
			});
		}

		private static ShopItem Item(int id, int itemId, long amount, int priceGem, int priceVnd, string method, string name = "", string description = "")
		{
			ShopItem item = new ShopItem { shopId = id, priceGem = priceGem, priceVND = priceVnd, method = method, action = "item." + id, name = name, description = description, status = 1 };
			item.items.Add(new Gift { itemId = itemId, amount = amount });
			return item;
		}

		private static void Items(BinaryWriter w, IEnumerable<ShopItem> items)
		{
			Wire.Array(w, items, (o, i) =>
			{
				SerializationUtil.WriteInt(o, i.shopId);
				SerializationUtil.WriteInt(o, 0);
				SerializationUtil.WriteInt(o, 0);
				o.Write(SerializationUtil.SerializeArray(i.items.Select(x => (TofuSerializable)Gift(0, x.itemId, x.amount)).ToArray()));
				o.Write(SerializationUtil.Serialize(null));
				SerializationUtil.WriteInt(o, i.priceGold);
				SerializationUtil.WriteInt(o, i.priceGem);
				SerializationUtil.WriteInt(o, i.priceVND);
				SerializationUtil.WriteString(o, i.name);
				SerializationUtil.WriteString(o, i.description);
				SerializationUtil.WriteString(o, i.method);
				SerializationUtil.WriteString(o, i.action);
				SerializationUtil.WriteInt(o, i.status);
				SerializationUtil.WriteLong(o, 0);
			});
		}
	}
}
