// Stand-in for the game server: prize redemption, "đổi thưởng" (protocol.md §5.8). Phone-card prizes bought with
// chip; a request stays waiting for approval (the stand-in hands out no card) and is listed in the history.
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

		private readonly List<Tuple<Account, DoiThuongHistory>> history = new List<Tuple<Account, DoiThuongHistory>>();

		public override void Register(Server server)
		{
			server.On(10405, (s, p) => s.Send(10405, w => Wire.Array(w, Enumerable.Range(0, Cards.Length), (o, i) =>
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
							time = DateTime.Now.ToString("dd/MM/yyyy HH:mm"), transactionId = history.Count + 1 }));
						result = "Yêu cầu đổi " + Name(i) + " đang chờ duyệt";
					}
				}
				Login.SendBalance(s);
				s.Send(10407, w =>
				{
					SerializationUtil.WriteInt(w, i + 1);
					SerializationUtil.WriteString(w, result);
				});
			});
			server.On(10406, (s, p) =>
			{
				List<DoiThuongHistory> mine;
				lock (this) mine = history.Where(h => h.Item1 == s.User).Select(h => h.Item2).Reverse().ToList();
				s.Send(10406, w => Wire.Array(w, mine, (o, h) =>
				{
					SerializationUtil.WriteString(o, h.item);
					SerializationUtil.WriteInt(o, h.status);
					SerializationUtil.WriteString(o, h.detail);
					SerializationUtil.WriteString(o, h.time);
					SerializationUtil.WriteInt(o, h.transactionId);
				}));
			});
			server.On(10408, (s, p) => s.Send(10408, w =>
			{
				SerializationUtil.WriteString(w, "Yêu cầu đang chờ duyệt");
				SerializationUtil.WriteString(w, string.Empty);
			}));
			server.On(10409, (s, p) => s.Send(10409, w => SerializationUtil.WriteString(w, "Yêu cầu đang chờ duyệt")));
		}

		private static string Name(int i)
		{
			return "Thẻ cào " + Cards[i] / 1000 + "K";
		}
	}
}
