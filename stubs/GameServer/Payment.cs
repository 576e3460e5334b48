// Stand-in for the game server: payments for money (protocol.md §5.7). Card (58), in-app (59), SMS (55) and bank
// (54) are all answered as not paid through the client's error path, and each gets a top-up mail; nothing is
// credited. Card attempts are kept, unpaid, in the payment history (101).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class Payments : Feature
	{
		public const string NotPaid = "Giao dịch chưa được thanh toán";

		private readonly List<KeyValuePair<int, PaymentHistory>> history = new List<KeyValuePair<int, PaymentHistory>>();

		public override void Register(Server server)
		{
			server.On(58, (s, p) =>
			{
				BinaryReader r = Shop.Read(p);
				string type = SerializationUtil.ReadString(r), pin = SerializationUtil.ReadString(r), serial = SerializationUtil.ReadString(r);
				lock (history)
					history.Add(new KeyValuePair<int, PaymentHistory>(s.User.id, new PaymentHistory { amount = 0, method = "card", type = type,
						pin = pin, serial = serial, sdt = ((Account)s.User).Phone ?? string.Empty, timestamp = DateTime.Now.ToString("dd/MM/yyyy HH:mm") }));
				Unpaid(s, 60, "thẻ " + type);
			});
			server.On(59, (s, p) => Unpaid(s, 60, "trong ứng dụng"));
			server.On(54, (s, p) => Unpaid(s, 60, "qua ngân hàng"));
			server.On(55, (s, p) => Unpaid(s, 63, "qua SMS"));
			server.On(101, (s, p) =>
			{
				List<PaymentHistory> mine;
				lock (history)
					mine = history.Where(h => h.Key == s.User.id).Select(h => h.Value).Reverse().ToList();
				s.Send(101, w => Wire.Array(w, mine, (o, h) =>
				{
					SerializationUtil.WriteInt(o, h.amount);
					SerializationUtil.WriteString(o, h.timestamp);
					SerializationUtil.WriteString(o, h.method);
					SerializationUtil.WriteString(o, h.type);
					SerializationUtil.WriteString(o, h.serial);
					SerializationUtil.WriteString(o, h.pin);
					SerializationUtil.WriteString(o, h.sdt);
				}));
			});
		}

		private static void Unpaid(Session s, int code, string how)
		{
			MailBox.Send(s.Server, s.User, Mail.TYPE_TOPUP, "Thông báo nạp tiền", "Yêu cầu nạp " + how + " chưa được thanh toán. Chọn loại thẻ để nhận khi giao dịch hoàn tất.");
			s.SendError(code, NotPaid);
		}
	}
}
