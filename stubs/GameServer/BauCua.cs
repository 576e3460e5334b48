// Stand-in for the game server: Bầu Cua (protocol.md §5.13, 3100-3108): the Xóc Đĩa rounds with six animal
// doors and three dice; the result is the count of each animal as six digits, a door pays its count.
using System;
using System.Linq;

namespace GameServer
{
	public class BauCua : XocDia
	{
		protected override int Code { get { return 3100; } }
		protected override string Domain { get { return "baucua"; } }

		protected override int Roll()
		{
			int result = 0;
			for (int i = 0; i < 3; i++)
				result += (int)Math.Pow(10, 5 - Random.Shared.Next(6));
			return result;
		}

		protected override int[] Pays(int result)
		{
			return Enumerable.Range(0, 6).Select(d => result / (int)Math.Pow(10, 5 - d) % 10).Select(c => c == 0 ? -1 : c).ToArray();
		}
	}
}
