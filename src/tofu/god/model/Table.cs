/*
 * Game table state read from a binary stream. It holds a TableInfo, state, master position and
 * master, the players and the board cards, then a tail whose fields depend on the domain in
 * info.tid and on state. Deserialize replaces players and board on each read. Each tail field is
 * only set by the branch that matches, so the others keep their previous values or defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using tofu.god.helper.ban_ga;
using tofu.god.serialization;
using UnityEngine;

namespace tofu.god.model {
	public class Table : TofuSerializable {
		/// <summary>
		/// Named values for state; the tail branches test state == 1, the PLAYING value.
		/// </summary>
		public const int FREE = 0;
		public const int PLAYING = 1;
		public const int ENDING = 2;

		public MatchPlayer[] players;
		public TableInfo info = new TableInfo();
		public MatchPlayer master;
		public int masterPosition;
		public MatchPlayer currentPlayer;
		public int currentPlayerPosition;
		public MatchPlayer lastCast;
		public MatchPlayer lastWinner;
		public List<Card> board = new List<Card>();
		public int bet;
		public int state;
        public int baoXamID;
        public int bossID;
        public int[] xocDiaArrMatchResults;
		public long[] listTongCuocs;// cho phiên hiện tại
		public int timePlay;
		public int timeWaiting;
		/// <summary>
		/// currentCard, cuoclon and the three HandPhom lists are only refreshed for a phom table
		/// that is playing.
		/// </summary>
		public int currentCard = 0;
		public List<HandPhom> listCardCast = new List<HandPhom>();
		public List<HandPhom> listCardScore = new List<HandPhom>();
		public List<HandPhom> listphomHa = new List<HandPhom>();
		public int cuoclon = 0;
		public long tongTienGa = 0;
		public int[] listIdRealPlayers;
		public long[] amountBetOfPlayer;
		public long[] amountVaoGaOfPlayer;

		public Table() {
		}

		public void Deserialize(BinaryReader input) {
			this.info = (TableInfo)SerializationUtil.deserialize(input, typeof(TableInfo));
			this.state = SerializationUtil.ReadInt(input);
			this.masterPosition = SerializationUtil.ReadInt(input);
			this.master = (MatchPlayer)SerializationUtil.deserialize(input, typeof(MatchPlayer));
			TofuSerializable[] array = SerializationUtil.deserializeArray(input, typeof(MatchPlayer));
			this.players = new MatchPlayer[array.Length];
			for (int i = 0; i < array.Length; i++) {
				this.players[i] = (MatchPlayer)array[i];
			}
			TofuSerializable[] arrayBoard = SerializationUtil.deserializeArray(input, typeof(Card));
			this.board = new List<Card>();
			for (int i = 0; i < arrayBoard.Length; i++) {
				this.board.Add((Card)arrayBoard[i]);
			}
			// Any exception while reading the tail is logged with its stack trace and rethrown, so
			// the caller still sees the failure.
			try {
				// With no info or no tid there is no domain, so the tail is not read and any tail
				// bytes stay in the stream.
				if (this.info == null || this.info.tid == null) {
					return;
				}
				if ("xam".Equals(this.info.tid.domain)) {
					// For xam, only a playing table carries baoXamID.
					if (this.state == 1) {
						this.baoXamID = SerializationUtil.ReadInt(input);
					}
				} else if ("xocdia".Equals(this.info.tid.domain) ||
					"baucua".Equals(this.info.tid.domain)) {
                    // xocdia and baucua share one layout: bossID, an int array, a long array and
                    // timePlay.
                    this.bossID = SerializationUtil.ReadInt(input);
					this.xocDiaArrMatchResults = SerializationUtil.deserializeIntArray(input);
					this.listTongCuocs = SerializationUtil.deserializeLongArray(input);
					this.timePlay = SerializationUtil.ReadInt(input);
				} else if ("bacay".Equals(this.info.tid.domain)) {
					// For bacay, bossID and timePlay are always present and a playing table adds
					// tongTienGa and three arrays. State 0 reads two ints; state 1 reads two ints,
					// a long and three arrays.
					this.bossID = SerializationUtil.ReadInt(input);
					this.timePlay = SerializationUtil.ReadInt(input);
					if (this.state == 1) { // dang choi
						Debug.Log("read table bc 1 s");
						this.tongTienGa = SerializationUtil.ReadLong(input);
						this.listIdRealPlayers = SerializationUtil.deserializeIntArray(input);
						this.amountBetOfPlayer = SerializationUtil.deserializeLongArray(input);
						this.amountVaoGaOfPlayer = SerializationUtil.deserializeLongArray(input);
					}
				} else if ("binh".Equals(this.info.tid.domain)) {
					// binh tables carry only timeWaiting.
					this.timeWaiting = SerializationUtil.ReadInt(input);
				} else if ("phom".Equals(this.info.tid.domain)) {
					if (this.state == 1) { // dang choi
						// A playing phom table reads two HandPhom arrays, then currentCard and
						// cuoclon, then a third HandPhom array, rebuilding each list from scratch.
						// A domain that matches no branch reads no tail.
						TofuSerializable[] a = SerializationUtil.deserializeArray(input, typeof(HandPhom));
						this.listCardCast = new List<HandPhom>();
						for (int i = 0; i < a.Length; i++) {
							this.listCardCast.Add((HandPhom)a[i]);
						}
						a = SerializationUtil.deserializeArray(input, typeof(HandPhom));
						this.listCardScore = new List<HandPhom>();
						for (int i = 0; i < a.Length; i++) {
							this.listCardScore.Add((HandPhom)a[i]);
						}
						this.currentCard = SerializationUtil.ReadInt(input);
						this.cuoclon = SerializationUtil.ReadInt(input);
						TofuSerializable[] array2 = SerializationUtil.deserializeArray(input, typeof(HandPhom));
						this.listphomHa = new List<HandPhom>();
						for (int i = 0; i < array2.Length; i++) {
							this.listphomHa.Add((HandPhom)array2[i]);
						}
						Debug.Log("list phomha.count = " + this.listphomHa.Count);
					}
				}
			} catch (Exception ex) {
				Debug.LogError(ex.StackTrace);
				throw;
			}
		}

		public void Serialize(BinaryWriter output) {
		}
	}
}
