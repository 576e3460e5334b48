/*
 * Seat state for one player in a match, read as a nested User followed by cash, state, rank,
 * remaining card count and current cash.
 */
using System.IO;

using tofu.god.serialization;

namespace tofu.god.model {
	public class MatchPlayer : TofuSerializable {
		/// <summary>
		/// Named values for state; waiting is -1 and there is no value 3.
		/// </summary>
		public const int PLAYER_STATE_WAIT = -1;
		public const int PLAYER_STATE_PLAYING = 0;
		public const int PLAYER_STATE_FINISHED = 1;
		public const int PLAYER_STATE_AUTOPLAY = 2;
		public const int PLAYER_STATE_VIEW = 4;
		/// <summary>
		/// result, active, waitForNextMatch and bet are not read by Deserialize. Because active
		/// starts true, a freshly read player counts as active until changed.
		/// </summary>
		public User user;
		public MatchPlayerResult result;
		public bool active = true;
		public bool waitForNextMatch;
		public long cash;
		public int bet;
		public int state;
		public int rank;
		public int remainingCards;
		public long currentCash;

		public MatchPlayer() {
		}



		public void Deserialize(BinaryReader input) {

			this.user = (User)SerializationUtil.deserialize(input, typeof(User));
			this.cash = SerializationUtil.ReadLong(input);
			this.state = SerializationUtil.ReadInt(input);
			this.rank = SerializationUtil.ReadInt(input);
			this.remainingCards = SerializationUtil.ReadInt(input);
			this.currentCash = SerializationUtil.ReadLong(input);

		}

		public void Serialize(BinaryWriter output) {
		}
	}
}
