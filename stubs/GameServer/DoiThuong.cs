// Stand-in for the game server: prize redemption, "đổi thưởng" (protocol.md §5.8). Phone-card prizes bought with
// chip; a request waits ApproveSeconds for approval, then asks for a card network (10408 takes it: received), then
// its prize is collected once (10409); each listed in the history.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class DoiThuong : Feature
	{
		private static readonly int[] Cards = { 10000, 20000, 50000, 100000 };

		public static int ApproveSeconds = 30;

		private readonly List<Tuple<Account, DoiThuongHistory, DateTime>> history = new List<Tuple<Account, DoiThuongHistory, DateTime>>();
		private readonly HashSet<int> collected = new HashSet<int>();

		// The request of this session's account by transaction id, moved on to its state now (under lock (this)).
		private DoiThuongHistory Find(Session s, int id)
		{
			foreach (var h in history.Where(h => h.Item1 == s.User))
				if (h.Item2.status == DoiThuongHistory.WAITING && (DateTime.Now - h.Item3).TotalSeconds >= ApproveSeconds)
					h.Item2.status = DoiThuongHistory.SELECT_CARD;
			return history.Where(h => h.Item1 == s.User && h.Item2.transactionId == id).Select(h => h.Item2).FirstOrDefault();
		}

		public override void Register(Server server)
		{
			server.On(10405, (s, p) => s.Send((int)TofuCMD.CMD_LIST_GIFTDAPTRUNG, w => Wire.Array(w, Enumerable.Range(0, Cards.Length), (o, i) =>
			{
				SerializationUtil.WriteInt(o, i + 1);
				SerializationUtil.WriteInt(o, ShopItem.CATEGORY_CARD);
				SerializationUtil.WriteInt(o, 0);
				Wire.Array(o, new Gift[0], (g, x) => { });
				Wire.Array(o, new Gift[0], (g, x) => { });
				SerializationUtil.WriteInt(o, Cards[i] * 5);
				SerializationUtil.WriteInt(o, 0);
				SerializationUtil.WriteInt(o, Cards[i]);
				SerializationUtil.WriteString(o, Name(i));
				SerializationUtil.WriteString(o, string.Empty);
				SerializationUtil.WriteString(o, string.Empty);
				SerializationUtil.WriteString(o, string.Empty);
				SerializationUtil.WriteInt(o, 1);
				SerializationUtil.WriteLong(o, 0);
			})));
			server.On(10407, (s, p) =>
			{
				int i = SerializationUtil.ReadInt(new BinaryReader(new MemoryStream(p.getBody()))) - 1;
				Account a = (Account)s.User;
				string result;
				lock (this)
				{
					if (i < 0 || i >= Cards.Length || a.Gold < Cards[i] * 5)
						result = "Bạn không đủ chip để đổi phần thưởng này";
					else
					{
						a.Gold -= Cards[i] * 5;
						history.Add(Tuple.Create(a, new DoiThuongHistory { item = Name(i), status = DoiThuongHistory.WAITING, detail = string.Empty,
							time = DateTime.Now.ToString("dd/MM/yyyy HH:mm"), transactionId = history.Count + 1 }, DateTime.Now));
						result = "Yêu cầu đổi " + Name(i) + " đang chờ duyệt";
					}
				}
				Login.SendBalance(s);
				s.Send((int)TofuCMD.CMD_WIN_GIFTDAPTRUNG, w =>
				{
					SerializationUtil.WriteInt(w, i + 1);
					SerializationUtil.WriteString(w, result);
				});
			});
			server.On(10406, (s, p) =>
			{
				List<DoiThuongHistory> mine;
				lock (this)
				{
					Find(s, 0);
					mine = history.Where(h => h.Item1 == s.User).Select(h => h.Item2).Reverse().ToList();
				}
				s.Send((int)TofuCMD.CMD_LIST_GIFTDAPTRUNG_HIS, w => Wire.Array(w, mine, (o, h) =>
				{
					SerializationUtil.WriteString(o, h.item);
					SerializationUtil.WriteInt(o, h.status);
					SerializationUtil.WriteString(o, h.detail);
					SerializationUtil.WriteString(o, h.time);
					SerializationUtil.WriteInt(o, h.transactionId);
				}));
			});
			server.On(10408, (s, p) =>
			{
				BinaryReader r = new BinaryReader(new MemoryStream(p.getBody()));
				int id = SerializationUtil.ReadInt(r);
				string card = SerializationUtil.ReadString(r), name, phone = string.Empty;
				lock (this)
				{
					DoiThuongHistory h = Find(s, id);
					if (h == null || h.status != DoiThuongHistory.SELECT_CARD)
						name = h == null || h.status == DoiThuongHistory.WAITING ? "Yêu cầu đang chờ duyệt" : "Yêu cầu đã chọn thẻ";
					else
					{
						h.status = DoiThuongHistory.RECEIVED;
						h.detail = card;
						name = h.item + " - " + card;
						phone = "Số điện thoại: " + (((Account)s.User).Phone ?? string.Empty);
					}
				}
				s.Send((int)TofuCMD.CMD_LIST_GIFTDAPTRUNG_SEND, w =>
				{
					SerializationUtil.WriteString(w, name);
					SerializationUtil.WriteString(w, phone);
				});
			});
			server.On(10409, (s, p) =>
			{
				int id = SerializationUtil.ReadInt(new BinaryReader(new MemoryStream(p.getBody())));
				string result;
				lock (this)
				{
					DoiThuongHistory h = Find(s, id);
					if (h == null || h.status != DoiThuongHistory.RECEIVED)
						result = "Yêu cầu chưa có phần thưởng để nhận";
					else if (!collected.Add(id * 1000 + s.User.id))
						result = "Phần thưởng này đã được nhận";
					else
						result = "Đã nhận " + h.item + " (" + h.detail + ")";
				}
				s.Send((int)TofuCMD.CMD_LIST_GIFTDAPTRUNG_MESS, w => SerializationUtil.WriteString(w, result));
			});
		}

		private static string Name(int i)
		{
			return "Thẻ cào " + Cards[i] / 1000 + "K";
		}
	}
}
