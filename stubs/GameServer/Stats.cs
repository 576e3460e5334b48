// Stand-in for the game server: what each player has played, kept at each round's end (the game features call
// Stats.Round before Tables.MatchEnded): per game the rounds played and won, the biggest and the total win and a
// line a round; the time at the tables, the game last played and the day of the last login.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using tofu.god.model;

namespace GameServer
{
	public class Record
	{
		// Per game: {played, won, biggest win, total win}.
		public readonly Dictionary<string, long[]> Games = new Dictionary<string, long[]>();
		public readonly List<KeyValuePair<string, MatchLog>> Log = new List<KeyValuePair<string, MatchLog>>();
		public long Millis;
		public string Last;
		public DateTime LastLogin;

		public long[] Of(string game)
		{
			long[] g;
			return Games.TryGetValue(game, out g) ? g : new long[4];
		}

		public long Sum(int k)
		{
			return Games.Values.Sum(g => g[k]);
		}
	}

	public static class Stats
	{
		private static readonly Dictionary<User, Record> records = new Dictionary<User, Record>();

		public static Record Of(User u)
		{
			lock (records)
			{
				Record r;
				if (!records.TryGetValue(u, out r))
					records[u] = r = new Record();
				return r;
			}
		}

		// The round just ended at t: each seat in `seats` played it and gained net[seat] (a loss below 0).
		public static void Round(Table t, long[] net, IEnumerable<int> seats)
		{
			long millis = (long)(DateTime.Now - t.Since).TotalMilliseconds;
			t.Since = DateTime.Now;
			string money = t.Info.currentMoney == TableInfo.TYPE_MEGA ? " gem" : " chip";
			foreach (int i in seats.Distinct())
			{
				Record r = Of(t.Players[i].user);
				lock (r)
				{
					long[] g;
					if (!r.Games.TryGetValue(t.Domain, out g))
						r.Games[t.Domain] = g = new long[4];
					g[0]++;
					if (net[i] > 0)
						g[1]++;
					g[2] = Math.Max(g[2], net[i]);
					g[3] += net[i];
					r.Millis += millis;
					r.Last = t.Domain;
					r.Log.Add(new KeyValuePair<string, MatchLog>(t.Domain, new MatchLog
					{
						timeLog = DateTime.Now.ToString("HH:mm dd/MM/yyyy"),
						gameLog = (net[i] > 0 ? "Thắng " : net[i] < 0 ? "Thua " : "Hòa ") + Math.Abs(net[i]).ToString("#,0", CultureInfo.GetCultureInfo("de-DE")) + money
							+ " - bàn " + t.Info.id + ", cược " + t.Info.minBet
					}));
				}
			}
		}
	}
}
