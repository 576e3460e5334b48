/*
 * Exercises automatic card selection for a card game. Test reads the last table play and the hand
 * from two text inputs, instantiates the cards, raises the first hand card and calls AutoChoice.
 * With two cards raised and an empty table, AutoChoice splits the hand into combinations and
 * raises the first one that holds both. With one card raised, it asks FindCardsToCast for cards
 * matching the table play and the type typed into inputType. The hand list and partitions are
 * fields shared by these methods, and the searches repeatedly swap the hand field for copies.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class TestTienLenBaseScreen : MonoBehaviour
{
	private static TestTienLenBaseScreen instance;
	public static TestTienLenBaseScreen Instance
	{
		get { return instance; }
	}
	
	/// <summary>
	/// Keeps only the most recently awakened instance and destroys the older one's GameObject.
	/// </summary>
	void Awake()
	{
		if (instance != null)
			GameObject.Destroy(instance.gameObject);
		instance = this;
	}

	void OnDestroy()
	{
		// The static is cleared only when it still points here, so destroying a replaced older
		// instance does not wipe out the newer one.
		if (instance == this)
			instance = null;
	}

	public tk2dUITextInput inputLastCard;
	public tk2dUITextInput inputListCardInMyHand;
	public tk2dUITextInput inputType;
	public CardGame cardPrefab;
	public List<CardGame> listCardGameInMyHand = new List<CardGame> ();
	public List<CardGame> listLastCardGameOnTable = new List<CardGame> ();
	private List<HandGame> partitions = new List<HandGame> ();
	/// <summary>
	/// These are combination type codes; FindCardsToCast switches on the same numbers typed into
	/// inputType, and the value 4 is not defined.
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
	public const int DOIHAI = 9;
	public const int SANHRONG = 10;
	public const int NAMDOITHONG = 11;
	public const int TUQUYHAI = 12;
	public const int SAUDOITHUONG = 13;
	public const int BONSAMCO = 14;
	// Use this for initialization
	void Start () {
		Config.gameTID = new TID (0, 3, "tlmb");
	}
	
	void Test()
	{
		// Each entry has the form rank-suit, so "3-1,4-2" gives rank 3 suit 1 and rank 4 suit 2. A
		// malformed entry makes int.Parse or the index [1] throw.
		string[] cards = inputLastCard.Text.Trim ().Split(',');
		listLastCardGameOnTable = new List<CardGame> ();
		if (cards != null) 
		{
			for (int i = 0; i < cards.Length; i++) {
				// Empty entries, such as one left by a trailing comma, are skipped, but i still
				// advances, so the next card lands one slot further right.
				if (cards [i] != string.Empty) {
					Card card = new Card ();
					card.rank = int.Parse (cards [i].Split ('-') [0]);
					card.suit = int.Parse (cards [i].Split ('-') [1]);
					CardGame cardGame = GameObject.Instantiate (cardPrefab) as CardGame;
					cardGame.SetCardGame_NAM_NGUA (card);
					cardGame.state = CardGame.IN_TABLE;
					// Cards are spaced 50 units apart in x, and z drops by one per card so each
					// card has its own depth.
					cardGame.transform.position = new Vector3 (-100 + i * 50, 200, 300 - i);
					listLastCardGameOnTable.Add (cardGame);
				}
			}
		}
		cards = inputListCardInMyHand.Text.Split(',');
		listCardGameInMyHand = new List<CardGame> ();
		if (cards != null) 
		{
			for (int i = 0; i < cards.Length; i++) {
				if (cards [i] != string.Empty) {
					Card card = new Card ();
					card.rank = int.Parse (cards [i].Split ('-') [0]);
					card.suit = int.Parse (cards [i].Split ('-') [1]);
					CardGame cardGame = GameObject.Instantiate (cardPrefab) as CardGame;
					cardGame.SetCardGame_NAM_NGUA (card);
					cardGame.state = CardGame.IN_TABLE;
					cardGame.transform.position = new Vector3 (-100 + i * 50, -200, 300 - i);
					listCardGameInMyHand.Add (cardGame);
				}
			}
		}
		// Needs at least one hand card. Raising the first card stands in for the player picking it
		// before AutoChoice runs.
		listCardGameInMyHand[0].state = CardGame.IN_CHOICE;
		AutoChoice (listCardGameInMyHand [0]);
	}

	

	public void AutoChoice(CardGame chosenCard) {
		List<CardGame> cardsInChoices = new List<CardGame>();
		// Lua danh sách cac lá trên hand bi bât lên
		List<CardGame> listCardGameInMyHand_Bak = new List<CardGame>(listCardGameInMyHand);
		for (int i = 0; i < listCardGameInMyHand.Count; i ++) {
			if (listCardGameInMyHand[i].state == CardGame.IN_CHOICE) {
				cardsInChoices.Add(listCardGameInMyHand[i]);
			}
		}
		// Partitioning happens only when nothing is on the table and exactly two cards are raised;
		// the one-card branch further down runs in either case.
		if (listLastCardGameOnTable == null || listLastCardGameOnTable.Count <= 0) 
		{
			if (cardsInChoices.Count == 2) {
				partitions.Clear ();
				ConfigCardGameManager.hist (listCardGameInMyHand);
				List<CardGame> listCard = null;
				// Four consecutive pairs are searched only once, while the later kinds loop until
				// their finder returns null and collect every match it yields.
				if ((listCard = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, null, true)) != null) {
					HandGame handGame = new HandGame (listCard);
					handGame.type = BONDOITHONG;
					handGame.rank = listCard [0].card.rank;
					partitions.Add (handGame);
				}
				// The copy becomes the working list and a fresh copy is taken, so each search kind
				// starts from the full hand whatever the previous finder did to the list.
				listCardGameInMyHand = listCardGameInMyHand_Bak;
				listCardGameInMyHand_Bak = new List<CardGame> (listCardGameInMyHand);
				while ((listCard = ConfigCardGameManager.find3DoiThong (listCardGameInMyHand, null, null, true)) != null) {
					HandGame handGame = new HandGame (listCard);
					handGame.type = BADOITHONG;
					handGame.rank = listCard [0].card.rank;
					partitions.Add (handGame);
				}
				listCardGameInMyHand = listCardGameInMyHand_Bak;
				listCardGameInMyHand_Bak = new List<CardGame> (listCardGameInMyHand);
				while ((listCard = ConfigCardGameManager.findSanh (listCardGameInMyHand, null, null, true)) != null) {
					HandGame handGame = new HandGame (listCard);
					handGame.type = SANH;
					handGame.rank = listCard [0].card.rank;
					partitions.Add (handGame);
				}
				listCardGameInMyHand = listCardGameInMyHand_Bak;
				listCardGameInMyHand_Bak = new List<CardGame> (listCardGameInMyHand);

				// tim tứ quý
				while ((listCard = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, null, null, true)) != null) {
					HandGame handGame = new HandGame (listCard);
					handGame.type = TUQUY;
					handGame.rank = listCard [0].card.rank;
					partitions.Add (handGame);
				}
				// tim ba
				while ((listCard = ConfigCardGameManager.findDup (listCardGameInMyHand, 3, null, null, true)) != null) {
					HandGame handGame = new HandGame (listCard);
					handGame.type = SAMCO;
					handGame.rank = listCard [0].card.rank;
					partitions.Add (handGame);
				}
				// tim doi
				while ((listCard = ConfigCardGameManager.findDup (listCardGameInMyHand, 2, null, null, true)) != null) {
					HandGame handGame = new HandGame (listCard);
					handGame.type = DOI;
					handGame.rank = listCard [0].card.rank;
					partitions.Add (handGame);
				}
				// tim rac
				HandGame rac_item = new HandGame (new List<CardGame>(listCardGameInMyHand));
				rac_item.type = RAC;
				rac_item.rank = 0;
				partitions.Add(rac_item);

				// Clearing the working list leaves rac_item untouched, because it holds its own
				// copy.
				listCardGameInMyHand.Clear();
				listCardGameInMyHand = listCardGameInMyHand_Bak;
				bool card0 = false, card1 = false;
				// Partitions are tried in insertion order (four pairs, three pairs, straights,
				// quads, triples, pairs), and only the first one that can hold both raised cards
				// gets raised.
				for (int i = 0; i < partitions.Count; i ++) 
				{
					card0 = false;
					card1 = false;
					// Straights are skipped when the two raised cards share a rank.
					if (partitions[i].type == SANH && cardsInChoices[0].card.rank == cardsInChoices[1].card.rank)
						continue;
					if(partitions[i].type != RAC) {
						card0 = false;
						if(partitions[i].cards.Contains(cardsInChoices[0])) {
							card0 = true;
						}
						else {
							// If the raised card itself is not in the partition, the first card of
							// the same rank is swapped for it. For example, a raised 7 replaces
							// the partition's 7 of another suit, so the partition uses the exact
							// cards the player raised.
							for(int j = 0; j < partitions[i].cards.Count; j ++) {
								if(partitions[i].cards[j].card.rank == cardsInChoices[0].card.rank) {
									partitions[i].cards[j] = cardsInChoices[0];
									card0 = true;
									break;
								}
							}
						}

						card1 = false;
						if(partitions[i].cards.Contains(cardsInChoices[1])) {
							card1 = true;
						}
						else {
							for(int j = 0; j < partitions[i].cards.Count; j ++) {
								if(partitions[i].cards[j].card.rank == cardsInChoices[1].card.rank) {
									partitions[i].cards[j] = cardsInChoices[1];
									card1 = true;
									break;
								}
							}
						}

						if(card0 && card1) {
							// Sorting by hand index makes the cards animate in the same order as
							// the hand.
							partitions[i].cards.Sort(delegate(CardGame c1, CardGame c2) {
								return listCardGameInMyHand.IndexOf(c1) - listCardGameInMyHand.IndexOf(c2);
							});
							for(int j = 0; j < partitions[i].cards.Count; j ++) {
								partitions[i].cards[j].InChoice();
								// Each card rises to y -300 over 0.1 s, starting 0.05 s after the
								// card before it.
								iTween.MoveTo(partitions[i].cards[j].gameObject, iTween.Hash("y", -300, "time", 0.1f, "delay", 0.05f * j, "easeType", iTween.EaseType.easeOutElastic));
							}
							// Stopping at the first matching partition means a combination added
							// earlier wins over later ones.
							break;
						}
					}
				}
			}
		}
		if (cardsInChoices.Count == 1) {
			// With one raised card and an empty table, FindCardsToCast returns null and nothing is
			// raised.
			List<CardGame> cards = FindCardsToCast (listLastCardGameOnTable, chosenCard);
			if (cards != null)
			{
				cards.Sort(delegate(CardGame c1, CardGame c2) {
					return listCardGameInMyHand.IndexOf(c1) - listCardGameInMyHand.IndexOf(c2);
				});
				for (int i = 0; i < cards.Count; i ++) {
					cards[i].InChoice();
					iTween.MoveTo(cards[i].gameObject, iTween.Hash("y", -300, "time", 0.1f, "delay", 0.05f * i, "easeType", iTween.EaseType.easeOutElastic));
				}
			}
		}
		// Puts back the copy so the field ends as a list of the original hand cards even if the
		// finders changed the working list.
		listCardGameInMyHand = listCardGameInMyHand_Bak;
	}
	
	public List<CardGame> FindCardsToCast(List<CardGame> opponentCards, CardGame chosenCard)
	{
		// With no table play there is nothing to answer, so the method returns null.
		if (opponentCards == null || opponentCards.Count <= 0)
			return null;
		partitions.Clear ();
		// The table play is wrapped, and its last card is passed to several finders below as the
		// reference card.
		HandGame item = new HandGame (opponentCards);
		List<CardGame> cards = null;
		// The type must parse as an int or this line throws. Types -1 and 0, and any type not
		// listed, leave cards null.
		switch (int.Parse(inputType.Text))
		{
			case -1:

				break;
			case 0:

				break;
			case 8:
				// For type 8, a chosen card of rank 0 gives null; otherwise three pairs, then
				// quads, then four pairs are tried, each with no reference card.
				if (chosenCard.card.rank != 0)
				{
					cards = ConfigCardGameManager.find3DoiThong (listCardGameInMyHand, chosenCard, null, false);
					if (cards == null)
					{
						cards = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, chosenCard, null, false);
						if (cards == null)
						{
							cards = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, chosenCard, null, false);
						}
					}
				}
				break;
			case 1:
				//doi
				cards = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 2, chosenCard, item.cards[item.cards.Count - 1], false);
				break;
			case 2:
				//sam co
				cards = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 3, chosenCard, item.cards[item.cards.Count - 1], false);
				break;
			case 3:
				//sanh
				cards = ConfigCardGameManager.findSanh (listCardGameInMyHand, chosenCard, item.cards, false);
				break;
			case 5:
				//ba doi thong
				cards = ConfigCardGameManager.find3DoiThong (listCardGameInMyHand, chosenCard, item.cards[item.cards.Count - 1], false);
				if (cards == null)
				{
					//tu quy
					cards = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, chosenCard, null, false);
					if (cards == null)
					{
						//bon doi thong
						cards = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, chosenCard, null, false);
					}
				}
				break;
			case 6:
				//tu quy
				cards = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 4, chosenCard, item.cards[item.cards.Count - 1], false);
				if (cards == null)
				{
					//bon doi thong
					cards = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, chosenCard, null, false);
				}
				break;
			case 7:
				//bon doi thong
				cards = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, chosenCard, item.cards[item.cards.Count - 1], false);
				break;
			case 9:
				//hai co
				cards = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 2, null, item.cards[item.cards.Count - 1], false);
				if (cards == null)
				{
					//tu quy
					cards = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, null, null, false);
					if (cards == null)
					{
						//bon doi thong
						cards = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, null, false);
					}
				}
				break;
		}
		return cards;
	}
}
