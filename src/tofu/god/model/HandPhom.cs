/*
 * Card group that reads the same stream layout as Hand: three ints, a leader Card and a Card
 * array. An extra constructor builds its card list from CardGame objects.
 */
using System.Collections.Generic;
using System.IO;
using tofu.god.serialization;

namespace tofu.god.model
{
	public class HandPhom : TofuSerializable
	{
		public int userID;
		public int type;
		public int rank;
		public Card leader;
        public List<Card> cards = new List<Card>();

        /// <summary>
        /// Takes the card of each CardGame in list order; userID, type, rank and leader keep their
        /// defaults.
        /// </summary>
        public HandPhom(List<CardGame> listcard)
        {
            List<CardGame> tmp = new List<CardGame>(listcard);
            cards = new List<Card>();
            for (int i = 0; i < tmp.Count; i++)
            {
                cards.Add(tmp[i].card);
            }
        }

		public HandPhom ()
		{
		}

		public void Deserialize (BinaryReader input)
		{
			userID = SerializationUtil.ReadInt (input);
			type = SerializationUtil.ReadInt (input);
			rank = SerializationUtil.ReadInt (input);
			leader = (Card)SerializationUtil.deserialize (input, typeof(Card));
			TofuSerializable[] array = SerializationUtil.deserializeArray (input, typeof(Card));
			cards = new List<Card> ();
			for (int i = 0; i < array.Length; i++) {
				cards.Add ((Card)array [i]);
			}
		}

		/// <summary>
		/// Writes only the card array, without the three ints and the leader that Deserialize reads
		/// first.
		/// </summary>
		public void Serialize (BinaryWriter output)
		{
            output.Write(SerializationUtil.SerializeArray(cards.ToArray()));
		}
	}
}
