/*
 * Playing card stored as a rank index and a suit index. It is read and written as two ints in that
 * order, and its lookup tables turn those indexes into text and per-rank values.
 */
using System;
using System.IO;

using tofu.god.serialization;
using UnityEngine;
using tofu.god.helper.ban_ga;

namespace tofu.god.model {
	public class Card : TofuSerializable {
		/// <summary>
		/// Ranks run from HAI = 0 to AT = 12 and suits from BICH = 0 to CO = 3; both index the
		/// arrays below directly.
		/// </summary>
		public const int RANK_COUNT = 13;
		public const int SUIT_COUNT = 4;

		public const int AT = 12;
		public const int K = 11;
		public const int Q = 10;
		public const int J = 9;
		public const int MUOI = 8;
		public const int CHIN = 7;
		public const int TAM = 6;
		public const int BAY = 5;
		public const int SAU = 4;
		public const int NAM = 3;
		public const int BON = 2;
		public const int BA = 1;
		public const int HAI = 0;

		public const int BICH = 0;
		public const int TEP = 1;
		public const int RO = 2;
		public const int CO = 3;

		public int rank;
		public int suit;

		/// <summary>
		/// Indexed by rank. Index 8 holds "=" as a one-character ten, which ToString widens to
		/// "10".
		/// </summary>
		public static string[] RANK_SYMBOLS = { "2", "3", "4", "5", "6", "7", "8", "9", "=", "J", "Q", "K", "A" };
		/// <summary>
		/// Indexed like RANK_SYMBOLS: ranks two to nine keep their face number, ten through king
		/// give 0 and the ace gives 1.
		/// </summary>
		public static int[] RANK_VALUE_LIENG = { 2, 3, 4, 5, 6, 7, 8, 9, 0, 0, 0, 0, 1 };
		public static string[] SUIT_SYMBOLS_1 = { "Bich", "Tep", "Ro", "Co" };

		/// <summary>
		/// The casts truncate toward zero, so (12.7, 3.2) becomes rank 12, suit 3.
		/// </summary>
		public Card(Vector2 v) {
			this.rank = (int)v.x;
			this.suit = (int)v.y;
		}

		public Card(int rank, int suit) {
			this.rank = rank;
			this.suit = suit;
		}

		public Card() {
		}

		public void Deserialize(BinaryReader input) {
			this.rank = SerializationUtil.ReadInt(input);
			this.suit = SerializationUtil.ReadInt(input);
		}

		public void Serialize(BinaryWriter output) {
			SerializationUtil.WriteInt(output, this.rank);
			SerializationUtil.WriteInt(output, this.suit);
		}
		/// <summary>
		/// Rank 8, suit 3 gives "10Co" and rank 12, suit 0 gives "ABich". A rank outside 0-12 or a
		/// suit outside 0-3 throws IndexOutOfRangeException.
		/// </summary>
		public string ToString() {
			if (RANK_SYMBOLS[rank].Equals("=")) {
				return "10" + SUIT_SYMBOLS_1[suit];
			} else {
				return RANK_SYMBOLS[rank] + SUIT_SYMBOLS_1[suit];
			}
		}
	}
}
