// Stand-in for the game server: lucky spin (protocol.md §5.9, 10500-10501). Each account has FreeSpins free
// spins; a spin lands on a random one of the wheel's eight slots and adds its chip (the last slot is empty).
using System.Collections.Generic;
using tofu.god.serialization;

namespace GameServer
{
	public class Lucky : Feature
	{
		public const int FreeSpins = 3;
		public static readonly long[] Prizes = { 1000, 2000, 5000, 10000, 20000, 50000, 100000, 0 };

		private readonly Dictionary<Account, int> used = new Dictionary<Account, int>();

		public override void Register(Server server)
		{
			server.On(10500, (s, p) => s.Send((int)TofuCMD.CMD_GET_LUCKY_INFO, w => SerializationUtil.WriteInt(w, FreeSpins - Used((Account)s.User))));
			server.On(10501, (s, p) =>
			{
				Account a = (Account)s.User;
				int index = System.Random.Shared.Next(Prizes.Length);
				bool ok;
				lock (this)
				{
					ok = Used(a) < FreeSpins;
					if (ok)
					{
						used[a] = Used(a) + 1;
						a.Gold += Prizes[index];
					}
				}
				if (ok)
					Login.SendBalance(s);
				s.Send((int)TofuCMD.CMD_START_SPIN_LUCKY, w =>
				{
					SerializationUtil.WriteInt(w, ok ? 1 : 0);
					if (ok)
						SerializationUtil.WriteInt(w, index);
				});
			});
		}

		private int Used(Account a)
		{
			lock (this)
			{
				int n;
				return used.TryGetValue(a, out n) ? n : 0;
			}
		}
	}
}
