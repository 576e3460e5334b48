// Stand-in for the game server: the game guide (protocol.md §5.6, 64): one entry a game, menu label, title and rules.
using tofu.god.serialization;

namespace GameServer
{
	/// <summary>
	/// Answers the guide request with Entries read as consecutive triples, one array element per
	/// triple.
	/// </summary>
	public class Guides : Feature
	{
		private static readonly string[] Entries =
		{
			"Tiến lên", "Luật Tiến Lên Miền Nam", "Mỗi người 13 lá. Đánh bộ cao hơn bộ trên bàn; ai hết bài trước thắng.",
			"Phỏm", "Luật Phỏm", "Mỗi người 9 lá (người đi trước 10). Ăn, hạ phỏm và ù khi đủ 3 phỏm.",
			"Mậu Binh", "Luật Mậu Binh", "13 lá xếp thành 3 chi: chi sau mạnh hơn chi giữa, chi giữa mạnh hơn chi đầu."
		};

		public override void Register(Server server)
		{
			server.On((int)TofuCMD.CMD_GET_LIST_GUIDE, (s, p) => s.Send((int)TofuCMD.CMD_GET_LIST_GUIDE, w =>
				Wire.Array(w, System.Linq.Enumerable.Range(0, Entries.Length / 3), (o, i) =>
				{
					SerializationUtil.WriteString(o, Entries[i * 3]);
					SerializationUtil.WriteString(o, Entries[i * 3 + 1]);
					SerializationUtil.WriteString(o, Entries[i * 3 + 2]);
				})));
		}
	}
}
