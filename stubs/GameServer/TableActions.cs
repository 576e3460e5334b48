// Stand-in for the game server: actions inside any table (protocol.md §5.7, §5.10): chat and emotions
// broadcast to the table (67), the quick top-up offer (91) and its cancel (95: the player short of
// money is told why (error 102) and kicked from the table (51018)). Friend requests (61) are Friends.cs's, user stats (35) and invites (10802) Lobby.cs's.
using System;
using System.IO;
using tofu.god.model;
using tofu.god.serialization;

namespace GameServer
{
	public class TableActions : Feature
	{
		public override void Register(Server server)
		{
			server.On((int)TofuCMD.CMD_CHAT_EMOTION, Chat);
			server.On((int)TofuCMD.CMD_MINI_OFFER_POPUP_INFO, QuickShop);
			server.On(95, (s, p) =>
			{
				lock (Tables.Sync)
				{
					Table t = Tables.Of(s);
					if (t != null)
					{
						s.SendError(102, "Bạn bị mời khỏi bàn vì không đủ tiền cược");
						Tables.Remove(t, Array.IndexOf(t.Sessions, s), (int)TofuCMD.CMD_FORCE_QUIT);
					}
				}
			});
		}

		private static void Chat(Session s, Packet p)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(p.getBody()));
			string text = SerializationUtil.ReadString(r);
			int emotion = SerializationUtil.ReadInt(r);
			lock (Tables.Sync)
			{
				Table t = Tables.Of(s);
				if (t != null)
					t.Broadcast((int)TofuCMD.CMD_CHAT_EMOTION, w =>
					{
						SerializationUtil.WriteString(w, text);
						SerializationUtil.WriteInt(w, emotion);
					}, s.User.tid);
			}
		}

		// One scratch-card offer: 20 000 VND for 200 000 chips (the payment itself ends unpaid).
		private static void QuickShop(Session s, Packet p)
		{
			s.Send((int)TofuCMD.CMD_MINI_OFFER_POPUP_INFO, w => Wire.Array(w, new[] { 0 }, (o, i) =>
			{
				SerializationUtil.WriteInt(o, 1);
				SerializationUtil.WriteInt(o, ShopItem.CATEGORY_CARD);
				SerializationUtil.WriteInt(o, 0);
				Wire.Array(o, new[] { 0 }, (g, j) =>
				{
					SerializationUtil.WriteInt(g, s.User.id);
					SerializationUtil.WriteInt(g, 2);
					SerializationUtil.WriteLong(g, 200000);
				});
				Wire.Array(o, new int[0], (g, j) => { });
				SerializationUtil.WriteInt(o, 0);
				SerializationUtil.WriteInt(o, 0);
				SerializationUtil.WriteInt(o, 20000);
				SerializationUtil.WriteString(o, "200.000 Chip");
				SerializationUtil.WriteString(o, "Nạp nhanh bằng thẻ cào");
				SerializationUtil.WriteString(o, "card");
				SerializationUtil.WriteString(o, "");
				SerializationUtil.WriteInt(o, 1);
				SerializationUtil.WriteLong(o, 0);
			}));
		}
	}
}
