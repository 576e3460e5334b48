/*
 * Groups, checks and auto-selects cards in the player's hand. It never holds the hand itself: it
 * reads and writes the hand through TienLenBaseScreen.Instance. The methods run
 * ConfigCardGameManager finders over listCardGameInMyHand, so callers first copy that list and
 * later assign the copy back to restore it. sortByCombo, AutoChoice and CheckCard gather found
 * groups as HandGame entries in the shared partitions list. HasCardsToCast, FindCardsToCast and
 * CheckCard compare the hand with the last table cards according to
 * TienLenBaseScreen.Instance.typeAction. Combination kinds are the int codes declared first.
 */
using System.Collections.Generic;
using UnityEngine;

public class TienLenMienNamScreen : MonoBehaviour, ScreenBase
{
	/// <summary>
	/// These are combination codes matched against typeAction and returned by GetTypeCard.
	/// GetTypeCard labels a single rank-0 card HEO, any other single RAC, and a pair of rank 0
	/// DOIHEO.
	/// </summary>
	public const int ERROR = -1;
	public const int RAC = 0;
	public const int DOI = 1;
	public const int SAMCO = 2;
	public const int SANH = 3;
	public const int BADOITHONG = 5;
	public const int TUQUY = 6;
	public const int BONDOITHONG = 7;
	public const int HEO = 8;
	public const int DOIHEO = 9;
	public const int SANHRONG = 10;
	public const int NAMDOITHONG = 11;
	public const int TUQUYHAI = 12;
	public const int SAUDOITHUONG = 13;
	public const int BONSAMCO = 14;
	public const int MAX_NO_OF_CARDS = 13;

	/// <summary>
	/// Local y that LiftCard moves a selected card to, keeping its x and z.
	/// </summary>
	private const float CHOSEN_CARD_Y = -272f;

	/// <summary>
	/// The single live screen, set in Awake and cleared in OnDestroy.
	/// </summary>
	private static TienLenMienNamScreen instance;
	/// <summary>
	/// Scratch list of found groups. Each method that fills it clears it first, so its contents
	/// last only until the next search.
	/// </summary>
	private List<HandGame> partitions = new List<HandGame>();

	public static TienLenMienNamScreen Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// A newer screen destroys the GameObject of any earlier one, so the most recently awakened
	/// screen wins.
	/// </summary>
	void Awake()
	{
		if (instance != null)
			Destroy(instance.gameObject);

		instance = this;
	}

	/// <summary>
	/// Clears the static only while it still points here. Destroying an older screen that a newer
	/// one replaced therefore leaves the new instance in place.
	/// </summary>
	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	/// <summary>
	/// Forwards to the base screen's list. Assigning replaces the base screen's reference, which is
	/// how the methods below put back their backup copies.
	/// </summary>
	public List<CardGame> listCardGameInMyHand
	{
		get
		{
			return TienLenBaseScreen.Instance.listCardGameInMyHand;
		}
		set
		{
			TienLenBaseScreen.Instance.listCardGameInMyHand = value;
		}
	}

	/// <summary>
	/// Forwards to the base screen in the same way; this is the group the hand must answer.
	/// </summary>
	public List<CardGame> listLastCardGameOnTable
	{
		get
		{
			return TienLenBaseScreen.Instance.listLastCardGameOnTable;
		}
		set
		{
			TienLenBaseScreen.Instance.listLastCardGameOnTable = value;
		}
	}

	void Start()
	{
	}

	/// <summary>
	/// Wraps a found group as a HandGame whose rank is that of the group's first card, so cards
	/// must hold at least one element.
	/// </summary>
	private void AddPartition(List<CardGame> cards, int type)
	{
		HandGame hand = new HandGame(cards);
		hand.type = type;
		hand.rank = cards[0].card.rank;
		partitions.Add(hand);
	}

	/// <summary>
	/// Copies whatever is still in the hand after the searches into a RAC partition with rank 0.
	/// </summary>
	private void AddRestPartition()
	{
		HandGame rest = new HandGame(new List<CardGame>(listCardGameInMyHand));
		rest.type = RAC;
		rest.rank = 0;
		partitions.Add(rest);
	}

	/// <summary>
	/// Same rank orders by ascending suit; rank 0 goes after every other rank; otherwise ranks
	/// ascend. Example: ranks 0 and 12 compare to 1, so the rank-0 card sorts last. Rank 3 suit 1
	/// against rank 3 suit 2 gives -1.
	/// </summary>
	private static int CompareCards(CardGame c1, CardGame c2)
	{
		if (c1.card.rank == c2.card.rank)
			return c1.card.suit - c2.card.suit;
		if (c1.card.rank == 0)
			return 1;
		if (c2.card.rank == 0)
			return -1;
		return c1.card.rank - c2.card.rank;
	}

	/// <summary>
	/// Marks the card as chosen and raises it to CHOSEN_CARD_Y in its local space.
	/// </summary>
	private static void LiftCard(CardGame card)
	{
		card.InChoice();
		Vector3 position = card.transform.localPosition;
		card.transform.localPosition = new Vector3(position.x, CHOSEN_CARD_Y, position.z);
	}

	/// <summary>
	/// Rebuilds the hand as groups in a fixed priority: at most one BONDOITHONG, then every TUQUY,
	/// BADOITHONG, SANH, SAMCO and DOI the finders keep returning, then the leftovers. The display
	/// order therefore follows the groups rather than plain rank.
	/// </summary>
	public void sortByCombo()
	{
		partitions.Clear();
		ConfigCardGameManager.hist(listCardGameInMyHand);
		List<CardGame> found = null;
		if ((found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, true)) != null)
			AddPartition(found, BONDOITHONG);
		while ((found = ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, true)) != null)
			AddPartition(found, TUQUY);
		while ((found = ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, null, null, true)) != null)
			AddPartition(found, BADOITHONG);
		while ((found = ConfigCardGameManager.findSanh(listCardGameInMyHand, null, null, true)) != null)
			AddPartition(found, SANH);
		while ((found = ConfigCardGameManager.findDup(listCardGameInMyHand, 3, null, null, true)) != null)
			AddPartition(found, SAMCO);
		while ((found = ConfigCardGameManager.findDup(listCardGameInMyHand, 2, null, null, true)) != null)
			AddPartition(found, DOI);
		AddRestPartition();

		// Clear empties the base screen's list object itself, so the refill below updates it in
		// place, one CompareCards-sorted partition after another.
		listCardGameInMyHand.Clear();
		for (int i = 0; i < partitions.Count; i++)
		{
			partitions[i].cards.Sort(CompareCards);
			listCardGameInMyHand.AddRange(partitions[i].cards);
		}
	}

	/// <summary>
	/// Reports whether the hand holds anything that can follow table cards of kind typeAction; a
	/// null or empty table always allows a play. The hand is copied first and assigned back on
	/// every exit. Kinds without a case here, ERROR included, leave found null and answer false.
	/// </summary>
	public bool HasCardsToCast(List<CardGame> opponentCards)
	{
		if (opponentCards == null || opponentCards.Count <= 0)
			return true;

		partitions.Clear();
		HandGame opponentHand = new HandGame(opponentCards);
		List<CardGame> found = null;
		List<CardGame> backup = new List<CardGame>(listCardGameInMyHand);
		CardGame highest = null;

		switch (TienLenBaseScreen.Instance.typeAction)
		{
			case ERROR:
				break;
			case RAC:
				// A single beats the table single in three cases: it has rank 0 and the table card
				// does not, it has a higher rank, or it has the same rank and a higher suit.
				// Example: table rank 5 suit 1 against hand rank 5 suit 2 gives true.
				CardGame opponentCard = opponentHand.cards[0];
				for (int i = 0; i < listCardGameInMyHand.Count; i++)
				{
					CardGame mine = listCardGameInMyHand[i];
					if ((mine.card.rank != opponentCard.card.rank && mine.card.rank == 0)
						|| mine.card.rank > opponentCard.card.rank
						|| (mine.card.rank == opponentCard.card.rank && mine.card.suit > opponentCard.card.suit))
					{
						listCardGameInMyHand = backup;
						return true;
					}
				}
				listCardGameInMyHand = backup;
				return false;
			case HEO:
				// A rank-0 card with a higher suit beats it directly. Otherwise the hand is
				// searched for a BADOITHONG, then a TUQUY, then a BONDOITHONG, of any rank.
				for (int i = 0; i < listCardGameInMyHand.Count; i++)
				{
					if (listCardGameInMyHand[i].card.rank == 0 && listCardGameInMyHand[i].card.suit > opponentHand.cards[0].card.suit)
					{
						listCardGameInMyHand = backup;
						return true;
					}
				}
				found = ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, null, null, false);
				if (found == null)
				{
					found = ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, false);
					if (found == null)
						found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, false);
				}
				break;
			case DOI:
				// The last card of the table HandGame is passed as the card to beat.
				highest = opponentHand.cards[opponentHand.cards.Count - 1];
				found = ConfigCardGameManager.findDupLonHon(listCardGameInMyHand, 2, null, highest, false);
				break;
			case SAMCO:
				highest = opponentHand.cards[opponentHand.cards.Count - 1];
				found = ConfigCardGameManager.findDupLonHon(listCardGameInMyHand, 3, null, highest, false);
				break;
			case SANH:
				found = ConfigCardGameManager.findSanh(listCardGameInMyHand, null, opponentHand.cards, false);
				break;
			// A higher BADOITHONG answers this, or else any TUQUY or BONDOITHONG.
			case BADOITHONG:
				highest = opponentHand.cards[opponentHand.cards.Count - 1];
				found = ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, null, highest, false);
				if (found == null)
				{
					found = ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, false);
					if (found == null)
						found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, false);
				}
				break;
			// A higher TUQUY answers this, or else any BONDOITHONG.
			case TUQUY:
				highest = opponentHand.cards[opponentHand.cards.Count - 1];
				found = ConfigCardGameManager.findDupLonHon(listCardGameInMyHand, 4, null, highest, false);
				if (found == null)
					found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, false);
				break;
			case BONDOITHONG:
				highest = opponentHand.cards[opponentHand.cards.Count - 1];
				found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, highest, false);
				break;
			// A higher pair answers DOIHEO, or else any TUQUY or BONDOITHONG.
			case DOIHEO:
				highest = opponentHand.cards[opponentHand.cards.Count - 1];
				found = ConfigCardGameManager.findDupLonHon(listCardGameInMyHand, 2, null, highest, false);
				if (found == null)
				{
					found = ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, false);
					if (found == null)
						found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, false);
				}
				break;
		}

		// Restores the hand and treats an empty result the same as no result.
		listCardGameInMyHand = backup;
		return found != null && found.Count > 0;
	}

	/// <summary>
	/// Makes the partition contain the chosen card. It returns true at once if the card is already
	/// there. Otherwise it replaces same-rank cards with it (only the first when stopAtFirst is
	/// set) and returns whether any replacement happened. Example: partition ranks 4,4 with a
	/// chosen 4 not in it swaps one card when stopAtFirst is true and both when false. The
	/// partition's list is changed in place.
	/// </summary>
	private static bool PutChosenCard(HandGame partition, CardGame chosen, bool stopAtFirst)
	{
		if (partition.cards.Contains(chosen))
			return true;

		bool found = false;
		for (int i = 0; i < partition.cards.Count; i++)
		{
			if (partition.cards[i].card.rank == chosen.card.rank)
			{
				partition.cards[i] = chosen;
				found = true;
				if (stopAtFirst)
					break;
			}
		}
		return found;
	}

	/// <summary>
	/// Reacts to a pick by lifting a whole group around the selection. On an empty table, one
	/// selected card only lights the action button, and two selected cards lift the first non-RAC
	/// partition that can hold both. On a non-empty table with exactly one selected card,
	/// FindCardsToCast supplies the cards to lift. Any other selection restores the hand and does
	/// nothing.
	/// </summary>
	public void AutoChoice(CardGame chosenCard)
	{
		List<CardGame> chosenCards = new List<CardGame>();
		List<CardGame> backup = new List<CardGame>(listCardGameInMyHand);
		for (int i = 0; i < listCardGameInMyHand.Count; i++)
		{
			// Selected cards are those in the IN_CHOICE state, the state LiftCard also sets.
			if (listCardGameInMyHand[i].state == CardGame.IN_CHOICE)
				chosenCards.Add(listCardGameInMyHand[i]);
		}

		bool tableEmpty = listLastCardGameOnTable == null || listLastCardGameOnTable.Count <= 0;

		if (tableEmpty && chosenCards.Count == 1)
		{
			TienLenBaseScreen.Instance.passButtonEffect.SetActive(false);
			TienLenBaseScreen.Instance.actionButtonEffect.SetActive(true);
		}

		if (tableEmpty && chosenCards.Count == 2)
		{
			// Unlike sortByCombo, the hand is restored after the BONDOITHONG search, the
			// BADOITHONG loop and the SANH loop. Each of those groups is therefore taken from the
			// full hand, and a card can end up in more than one partition. The TUQUY, SAMCO and
			// DOI loops run back to back on one copy.
			partitions.Clear();
			ConfigCardGameManager.hist(listCardGameInMyHand);
			List<CardGame> found = null;
			if ((found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, true)) != null)
				AddPartition(found, BONDOITHONG);
			listCardGameInMyHand = backup;
			backup = new List<CardGame>(listCardGameInMyHand);

			while ((found = ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, null, null, true)) != null)
				AddPartition(found, BADOITHONG);
			listCardGameInMyHand = backup;
			backup = new List<CardGame>(listCardGameInMyHand);

			while ((found = ConfigCardGameManager.findSanh(listCardGameInMyHand, null, null, true)) != null)
				AddPartition(found, SANH);
			listCardGameInMyHand = backup;
			backup = new List<CardGame>(listCardGameInMyHand);

			while ((found = ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, true)) != null)
				AddPartition(found, TUQUY);
			while ((found = ConfigCardGameManager.findDup(listCardGameInMyHand, 3, null, null, true)) != null)
				AddPartition(found, SAMCO);
			while ((found = ConfigCardGameManager.findDup(listCardGameInMyHand, 2, null, null, true)) != null)
				AddPartition(found, DOI);
			AddRestPartition();

			// Clears the list the DOI loop left behind, then points the base screen back at the
			// last full copy.
			listCardGameInMyHand.Clear();
			listCardGameInMyHand = backup;

			CardGame first = chosenCards[0];
			CardGame second = chosenCards[1];
			// When both cards share a rank, SANH partitions are skipped and every same-rank card
			// is replaced instead of only the first. Example: chosen ranks 7 and 8 fit a SANH
			// 6,7,8,9 by swapping in one 7 and one 8.
			bool differentRanks = first.card.rank != second.card.rank;
			for (int i = 0; i < partitions.Count; i++)
			{
				HandGame partition = partitions[i];
				if (partition.type == SANH && !differentRanks)
					continue;
				if (partition.type == RAC)
					continue;

				bool hasFirst = PutChosenCard(partition, first, differentRanks);
				bool hasSecond = PutChosenCard(partition, second, differentRanks);
				if (hasFirst && hasSecond)
				{
					for (int j = 0; j < partition.cards.Count; j++)
						LiftCard(partition.cards[j]);
					// Only the first partition that takes both cards is lifted.
					return;
				}
			}
			return;
		}

		if (chosenCards.Count != 1)
		{
			listCardGameInMyHand = backup;
			return;
		}

		// FindCardsToCast returns null for an empty table and for a RAC table, so nothing is
		// lifted then.
		List<CardGame> cardsToCast = FindCardsToCast(listLastCardGameOnTable, chosenCard);
		if (cardsToCast != null)
		{
			for (int i = 0; i < cardsToCast.Count; i++)
			{
				LiftCard(cardsToCast[i]);
				TienLenBaseScreen.Instance.passButtonEffect.SetActive(false);
				TienLenBaseScreen.Instance.actionButtonEffect.SetActive(true);
			}
		}
		listCardGameInMyHand = backup;
	}

	/// <summary>
	/// Picks cards from the hand to answer the table, following the case order of HasCardsToCast
	/// but passing chosenCard to each finder where that method passes null. It neither copies nor
	/// restores the hand; AutoChoice assigns its backup afterwards.
	/// </summary>
	public List<CardGame> FindCardsToCast(List<CardGame> opponentCards, CardGame chosenCard)
	{
		if (opponentCards == null || opponentCards.Count <= 0)
			return null;

		partitions.Clear();
		HandGame opponentHand = new HandGame(opponentCards);
		List<CardGame> found = null;
		CardGame highest = null;

		switch (TienLenBaseScreen.Instance.typeAction)
		{
			case ERROR:
				break;
			case RAC:
				// A single on the table only switches the button effects and leaves found null.
				TienLenBaseScreen.Instance.passButtonEffect.SetActive(false);
				TienLenBaseScreen.Instance.actionButtonEffect.SetActive(true);
				break;
			case HEO:
				// Picking a rank-0 card returns null; other cards are searched as BADOITHONG, then
				// TUQUY, then BONDOITHONG.
				if (chosenCard.card.rank != 0)
				{
					found = ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, chosenCard, null, false);
					if (found == null)
					{
						found = ConfigCardGameManager.findDup(listCardGameInMyHand, 4, chosenCard, null, false);
						if (found == null)
							found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, chosenCard, null, false);
					}
				}
				break;
			case DOI:
				highest = opponentHand.cards[opponentHand.cards.Count - 1];
				found = ConfigCardGameManager.findDupLonHon(listCardGameInMyHand, 2, chosenCard, highest, false);
				break;
			case SAMCO:
				highest = opponentHand.cards[opponentHand.cards.Count - 1];
				found = ConfigCardGameManager.findDupLonHon(listCardGameInMyHand, 3, chosenCard, highest, false);
				break;
			case SANH:
				found = ConfigCardGameManager.findSanh(listCardGameInMyHand, chosenCard, opponentHand.cards, false);
				break;
			case BADOITHONG:
				highest = opponentHand.cards[opponentHand.cards.Count - 1];
				found = ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, chosenCard, highest, false);
				if (found == null)
				{
					found = ConfigCardGameManager.findDup(listCardGameInMyHand, 4, chosenCard, null, false);
					if (found == null)
						found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, chosenCard, null, false);
				}
				break;
			case TUQUY:
				highest = opponentHand.cards[opponentHand.cards.Count - 1];
				found = ConfigCardGameManager.findDupLonHon(listCardGameInMyHand, 4, chosenCard, highest, false);
				if (found == null)
					found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, chosenCard, null, false);
				break;
			case BONDOITHONG:
				highest = opponentHand.cards[opponentHand.cards.Count - 1];
				found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, chosenCard, highest, false);
				break;
			case DOIHEO:
				highest = opponentHand.cards[opponentHand.cards.Count - 1];
				found = ConfigCardGameManager.findDupLonHon(listCardGameInMyHand, 2, chosenCard, highest, false);
				if (found == null)
				{
					found = ConfigCardGameManager.findDup(listCardGameInMyHand, 4, chosenCard, null, false);
					if (found == null)
						found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, chosenCard, null, false);
				}
				break;
		}
		return found;
	}

	/// <summary>
	/// Checks whether the current selection is a valid play. IN_HAND cards are removed from the
	/// base screen's list itself, walking backwards so RemoveAt skips no entry. The full copy is
	/// put back before returning.
	/// </summary>
	public bool CheckCard()
	{
		bool result = false;
		List<CardGame> backup = new List<CardGame>(listCardGameInMyHand);
		for (int i = listCardGameInMyHand.Count - 1; i >= 0; i--)
		{
			if (listCardGameInMyHand[i].state == CardGame.IN_HAND)
				listCardGameInMyHand.RemoveAt(i);
		}

		if (listLastCardGameOnTable == null || listLastCardGameOnTable.Count <= 0)
		{
			if (listCardGameInMyHand.Count == 0)
			{
				listCardGameInMyHand = backup;
				return false;
			}
			if (listCardGameInMyHand.Count == 1)
			{
				listCardGameInMyHand = backup;
				return true;
			}

			// On an empty table, more than one card is valid only if no card is left in the list
			// after the searches and exactly one partition was found. Example: three cards of one
			// rank give one SAMCO and true; two pairs of different ranks give two DOI partitions
			// and false.
			partitions.Clear();
			ConfigCardGameManager.hist(listCardGameInMyHand);
			List<CardGame> found = null;
			if ((found = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, true)) != null)
				AddPartition(found, BONDOITHONG);
			while ((found = ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, true)) != null)
				AddPartition(found, TUQUY);
			while ((found = ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, null, null, true)) != null)
				AddPartition(found, BADOITHONG);
			while ((found = ConfigCardGameManager.findSanh(listCardGameInMyHand, null, null, true)) != null)
				AddPartition(found, SANH);
			while ((found = ConfigCardGameManager.findDup(listCardGameInMyHand, 3, null, null, true)) != null)
				AddPartition(found, SAMCO);
			while ((found = ConfigCardGameManager.findDup(listCardGameInMyHand, 2, null, null, true)) != null)
				AddPartition(found, DOI);

			result = listCardGameInMyHand.Count == 0 && partitions.Count == 1;
		}
		else
		{
			partitions.Clear();
			ConfigCardGameManager.hist(listCardGameInMyHand);
			HandGame tableHand = new HandGame(listLastCardGameOnTable);
			tableHand.type = TienLenBaseScreen.Instance.typeAction;
			// The last table card is the card a same-kind group must beat, and count is the
			// selection size each case checks.
			CardGame tableHighest = tableHand.cards[tableHand.cards.Count - 1];
			int count = listCardGameInMyHand.Count;

			switch (tableHand.type)
			{
				case RAC:
					// Differing ranks settle it first: own rank 0 wins and table rank 0 loses.
					// Otherwise a higher rank, or an equal rank with a higher suit, wins. Example:
					// table rank 3 suit 0 against own rank 3 suit 2 gives true.
					if (count == 1)
					{
						for (int i = 0; i < listCardGameInMyHand.Count; i++)
						{
							CardGame mine = listCardGameInMyHand[i];
							CardGame tableCard = tableHand.cards[0];
							if (mine.card.rank != tableCard.card.rank)
							{
								if (mine.card.rank == 0)
								{
									result = true;
									break;
								}
								if (tableCard.card.rank == 0)
								{
									result = false;
									break;
								}
							}
							if (mine.card.rank > tableCard.card.rank)
								result = true;
							else if (mine.card.rank == tableCard.card.rank && mine.card.suit > tableCard.card.suit)
								result = true;
						}
					}
					break;
				case HEO:
					// The first search that matches decides, and the selection must be exactly
					// that group: 4 cards for TUQUY, 8 for BONDOITHONG, 6 for BADOITHONG.
					if (count == 1 && listCardGameInMyHand[0].card.rank == 0 && listCardGameInMyHand[0].card.suit > tableHand.cards[0].card.suit)
						result = true;
					else if (ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, false) != null)
						result = count == 4;
					else if (ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, false) != null)
						result = count == 8;
					else if (ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, null, null, false) != null)
						result = count == 6;
					else
						result = false;
					break;
				case TUQUY:
					if (ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, false) != null)
						result = count == 8;
					else if (ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, tableHighest, false) != null)
						result = count == 4;
					else
						result = false;
					break;
				case BADOITHONG:
					if (ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, false) != null)
						result = count == 4;
					else if (ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, false) != null)
						result = count == 8;
					else if (ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, null, tableHighest, false) != null)
						result = count == 6;
					else
						result = false;
					break;
				case DOI:
					// A same-kind answer must also use as many cards as the table holds.
					if (ConfigCardGameManager.findDup(listCardGameInMyHand, 2, null, tableHighest, false) != null)
						result = count == listLastCardGameOnTable.Count;
					else
						result = false;
					break;
				case SAMCO:
					if (ConfigCardGameManager.findDup(listCardGameInMyHand, 3, null, tableHighest, false) != null)
						result = count == listLastCardGameOnTable.Count;
					else
						result = false;
					break;
				case SANH:
					if (ConfigCardGameManager.findSanh(listCardGameInMyHand, null, tableHand.cards, false) != null)
						result = count == listLastCardGameOnTable.Count;
					else
						result = false;
					break;
				case BONDOITHONG:
					if (ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, tableHighest, false) != null)
						result = count == 8;
					else
						result = false;
					break;
				// A higher pair of the table's size answers DOIHEO, or else an exact TUQUY or
				// BONDOITHONG.
				case DOIHEO:
					if (ConfigCardGameManager.findDupLonHon(listCardGameInMyHand, 2, null, tableHighest, false) != null)
						result = count == listLastCardGameOnTable.Count;
					else if (ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, false) != null)
						result = count == 4;
					else if (ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, false) != null)
						result = count == 8;
					else
						result = false;
					break;
			}
		}

		listCardGameInMyHand = backup;
		return result;
	}

	/// <summary>
	/// Returns false when both kinds are HEO. Otherwise it returns true exactly when the previous
	/// kind is HEO, DOIHEO, TUQUY, BADOITHONG or BONDOITHONG, whatever typeAction is. Example: last
	/// TUQUY with current DOI gives true; last SANH gives false.
	/// </summary>
	public bool CheckChat(int lastTypeAction, int typeAction)
	{
		if (typeAction == HEO && lastTypeAction == HEO)
			return false;

		switch (lastTypeAction)
		{
			case HEO:
			case DOIHEO:
			case TUQUY:
			case BADOITHONG:
			case BONDOITHONG:
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Classifies listCards by making a copy of it the hand for a moment, so the caller's list is
	/// untouched, then restoring the real hand. Checks run from the largest group down, and each
	/// requires the group to cover every card. Example: two rank-0 cards give DOIHEO. The result -2
	/// means no kind matched and is distinct from ERROR.
	/// </summary>
	public int GetTypeCard(List<CardGame> listCards)
	{
		int type = -2;
		List<CardGame> backup = new List<CardGame>(listCardGameInMyHand);
		listCardGameInMyHand = new List<CardGame>(listCards);
		partitions.Clear();
		ConfigCardGameManager.hist(listCardGameInMyHand);
		int count = listCardGameInMyHand.Count;

		if (count == 1)
		{
			type = listCardGameInMyHand[0].card.rank == 0 ? HEO : RAC;
		}
		else if (ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, false) != null && count == 8)
		{
			type = BONDOITHONG;
		}
		else if (ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, null, null, false) != null && count == 6)
		{
			type = BADOITHONG;
		}
		else if (ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, false) != null && count == 4)
		{
			type = TUQUY;
		}
		else if (ConfigCardGameManager.findDup(listCardGameInMyHand, 3, null, null, false) != null && count == 3)
		{
			type = SAMCO;
		}
		else if (ConfigCardGameManager.findDup(listCardGameInMyHand, 2, null, null, false) != null && count == 2)
		{
			type = listCardGameInMyHand[0].card.rank == 0 ? DOIHEO : DOI;
		}
		else if (ConfigCardGameManager.findSanh(listCardGameInMyHand, null, null, false)?.Count == count)
		{
			type = SANH;
		}

		listCardGameInMyHand = backup;
		return type;
	}
}
