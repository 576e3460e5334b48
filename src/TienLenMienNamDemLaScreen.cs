/*
 * Groups, checks and auto-selects cards in the local player's hand against the set last played on
 * the table. The hand and table lists live on TienLenBaseScreen.Instance and are reached through
 * two proxy properties, so every method here reads and rewrites that shared state; methods that
 * search the hand take a copy first and assign it back before returning. Grouping runs
 * ConfigCardGameManager searches in a fixed priority order into the scratch list partitions. The
 * type code of the last play, read from typeAction on the base screen, picks which searches decide
 * whether the hand can answer it. GetTypeCard turns a set of cards into one of the type constants,
 * and CheckChat maps a pair of type codes to true or false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TienLenMienNamDemLaScreen : MonoBehaviour, ScreenBase
{
    /// <summary>
    /// Type codes for a played set; TienLenBaseScreen.Instance.typeAction holds one of them and the
    /// switches below branch on it. GetTypeCard returns codes from RAC to DOIHEO, or -2, giving HEO
    /// for a lone rank-0 card and DOIHEO for a pair of rank 0.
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

    public static TienLenMienNamDemLaScreen Instance { get { return instance; } }
    static TienLenMienNamDemLaScreen instance;

	/// <summary>
	/// Scratch list of found groups; each method that uses it clears it first, so nothing in it
	/// outlives one call.
	/// </summary>
	private List<HandGame> partitions = new List<HandGame>();

    /// <summary>
    /// A newer instance wins: the old one's whole GameObject is destroyed and Instance points at
    /// the newest.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        instance = this;
    }

    void OnDestroy()
    {
        // Clears Instance only when it still points here, so the destruction of a replaced
        // instance doesn't wipe out the newer one.
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Proxy for the hand stored on TienLenBaseScreen.Instance; assigning it replaces the base
    /// screen's list object, which is how the methods here put back the copy taken on entry.
    /// </summary>
    public List<CardGame> listCardGameInMyHand{
            get{
                return TienLenBaseScreen.Instance.listCardGameInMyHand;
            }
            set{
                TienLenBaseScreen.Instance.listCardGameInMyHand= value;
            }
    }

    /// <summary>
    /// Last set played on the table, also held by the base screen; null or empty means the local
    /// player leads.
    /// </summary>
    public List<CardGame> listLastCardGameOnTable{
            get{
                return TienLenBaseScreen.Instance.listLastCardGameOnTable;
            }
            set{
                TienLenBaseScreen.Instance.listLastCardGameOnTable= value;
            }
    }

    void Start()
    {
    }

    /// <summary>
    /// Reorders the hand so the cards of each found group sit together, groups in the order of the
    /// searches below, with the leftover cards last.
    /// </summary>
    public void sortByCombo()
    {
        partitions.Clear();
		ConfigCardGameManager.hist(listCardGameInMyHand);

		List<CardGame> lcsuptd = null;
		// Four consecutive pairs are looked for once (an if, not a loop) and before any other
		// group, so their cards are claimed before the four-of-a-kind or straight searches run.
		if ((lcsuptd = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, true)) != null) {
			HandGame hand = new HandGame(lcsuptd);
			hand.type = BONDOITHONG;
			hand.rank = lcsuptd [0].card.rank;
			partitions.Add (hand);
		}

		// Each loop repeats until the finder returns null; it depends on the finder, called with
		// the last argument true, taking the found cards out of the hand so that a later call can
		// come back null.
		while ((lcsuptd = ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, true)) != null) {
			HandGame hand = new HandGame (lcsuptd);
			hand.type = TUQUY;
			hand.rank = lcsuptd [0].card.rank;
			partitions.Add (hand);
		}

		while ((lcsuptd = ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, null, null, true)) != null) {
			HandGame hand = new HandGame (lcsuptd);
			hand.type = BADOITHONG;
			hand.rank = lcsuptd [0].card.rank;
			partitions.Add (hand);
		}

		while ((lcsuptd = ConfigCardGameManager.findSanh(listCardGameInMyHand, null, null, true)) != null) {
			HandGame hand = new HandGame (lcsuptd);
			hand.type = SANH;
			hand.rank = lcsuptd [0].card.rank;
			partitions.Add (hand);
		}

		while ((lcsuptd = ConfigCardGameManager.findDup(listCardGameInMyHand, 3, null, null, true)) != null) {
			HandGame hand = new HandGame (lcsuptd);
			hand.type = SAMCO;
			hand.rank = lcsuptd [0].card.rank;
			partitions.Add (hand);
		}

		while ((lcsuptd = ConfigCardGameManager.findDup(listCardGameInMyHand, 2, null, null, true)) != null) {
			HandGame hand = new HandGame (lcsuptd);
			hand.type = DOI;
			hand.rank = lcsuptd [0].card.rank;
			partitions.Add (hand);
		}

		// Whatever is left after all searches becomes the loose group with rank 0; it is copied so
		// that the Clear below doesn't empty it.
		HandGame hand1 = new HandGame (new List<CardGame>(listCardGameInMyHand));
		hand1.type = RAC;
		hand1.rank = 0;
		partitions.Add (hand1);

		// The hand is rebuilt from the groups in order, each group sorted before it is appended.
		listCardGameInMyHand.Clear ();
		for (int i=0; i<partitions.Count; i++)
		{
			// Sorts by rank with rank 0 placed last as the highest, then by suit within a rank;
			// e.g. ranks 0, 5, 3 become 3, 5, 0.
			partitions [i].cards.Sort(delegate(CardGame c1, CardGame c2) {
				if(c1.card.rank == c2.card.rank)
				{
					return c1.card.suit - c2.card.suit;
				}else
				{
					if(c1.card.rank == 0)
					{
						return 1;
					}
					if(c2.card.rank == 0)
					{
						return -1;
					}
					return c1.card.rank - c2.card.rank;
				}
			});
			listCardGameInMyHand.AddRange(partitions [i].cards);
		}
    }

    /// <summary>
    /// Tells whether the hand holds any set able to beat opponentCards, given the type of the last
    /// play in typeAction; nothing is selected, and an empty or null table always gives true.
    /// </summary>
    public bool HasCardsToCast(List<CardGame> opponentCards)
    {
        if (opponentCards == null || opponentCards.Count <= 0)
        {
            return true;
        }
		partitions.Clear ();
		HandGame hand1 = new HandGame (opponentCards);
		List<CardGame> lcsuptd = null;
		List<CardGame> newInMyHand = new List<CardGame> (listCardGameInMyHand);
		switch (TienLenBaseScreen.Instance.typeAction) {
		case ERROR:
			break;
		case RAC:
			// Single card: true at the first hand card that is rank 0 against a table card of
			// another rank, has a higher rank, or has the same rank and a higher suit; e.g. a 7 of
			// suit 1 is beaten by a 7 of suit 2 or by any 8.
			for (int i = 0; i < listCardGameInMyHand.Count; i++) {
				if (listCardGameInMyHand [i].card.rank != hand1.cards [0].card.rank && listCardGameInMyHand [i].card.rank == 0) {
					listCardGameInMyHand = newInMyHand;
					return true;
				} else if (listCardGameInMyHand [i].card.rank > hand1.cards [0].card.rank) {
					listCardGameInMyHand = newInMyHand;
					return true;
				}else if (listCardGameInMyHand [i].card.rank == hand1.cards [0].card.rank && listCardGameInMyHand [i].card.suit > hand1.cards [0].card.suit) {
					listCardGameInMyHand = newInMyHand;
					return true;
				}
			}
			listCardGameInMyHand = newInMyHand;
			return false;
		case HEO:
			{
				for (int j = 0; j < listCardGameInMyHand.Count; j++) {
					// A rank-0 single is beaten by a rank-0 card of higher suit; otherwise by
					// three consecutive pairs, four of a kind or four consecutive pairs of any
					// height, since no bound is passed.
					if (listCardGameInMyHand [j].card.rank == 0 && listCardGameInMyHand [j].card.suit > hand1.cards [0].card.suit) {
						listCardGameInMyHand = newInMyHand;
						return true;
					}
				}
				lcsuptd = ConfigCardGameManager.find3DoiThong (listCardGameInMyHand, null, null, false);
				if (lcsuptd == null) {// khong chat dc ba doi thong
					lcsuptd = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, null, null, false);
					if (lcsuptd == null)//khong chat dc tu quy
					{
						lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, null, false);
					}

				}
			}
			break;
		case DOI:
			// Pairs and triples must beat the last card of the table set, which is passed as the
			// bound.
			lcsuptd = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 2, null, hand1.cards[hand1.cards.Count - 1], false);
			break;
		case SAMCO:
			lcsuptd = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 3, null, hand1.cards[hand1.cards.Count - 1], false);
			break;
		case SANH:
			// A straight is compared against the whole table set.
			lcsuptd = ConfigCardGameManager.findSanh (listCardGameInMyHand, null, hand1.cards, false);
			break;
		case BADOITHONG:
			lcsuptd = ConfigCardGameManager.find3DoiThong (listCardGameInMyHand, null, hand1.cards[hand1.cards.Count - 1] , false);
			// Three consecutive pairs that can't be beaten directly fall back to any four of a
			// kind, then any four consecutive pairs.
			if (lcsuptd == null) {// khong chat dc ba doi thong
				lcsuptd = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, null, null, false);
				if (lcsuptd == null)//khong chat dc tu quy
				{
					lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, null, false);
				}

			}
			break;
		case TUQUY:
			// A higher four of a kind, else any four consecutive pairs.
			lcsuptd = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 4, null, hand1.cards[hand1.cards.Count - 1], false);
			if (lcsuptd == null) {
				lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, null, false);
			}
			break;
		case BONDOITHONG:
			lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, hand1.cards[hand1.cards.Count - 1], false);
			break;
		case DOIHEO:
			// A pair of rank 0 is beaten by a higher pair, else any four of a kind, else any four
			// consecutive pairs.
			lcsuptd = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 2, null, hand1.cards[hand1.cards.Count - 1], false);
			if (lcsuptd != null) {

			} else {
				lcsuptd = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, null, null, false);
				if (lcsuptd == null) {
					lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, null, false);
				}
			}
			break;
		}
		// ERROR and codes not listed leave lcsuptd null and give false; the copy taken on entry is
		// put back on both paths.
		if (lcsuptd != null && lcsuptd.Count > 0) {
			listCardGameInMyHand = newInMyHand;
			return true;
		} else {
			listCardGameInMyHand = newInMyHand;
			return false;
		}
    }

	/// <summary>
	/// Called with the card just clicked; counts the cards now IN_CHOICE and either highlights a
	/// fitting group or completes a set that beats the table.
	/// </summary>
	public void AutoChoice(CardGame chosenCard)
	{
		List<CardGame> listCardChoiced = new List<CardGame> ();
		List<CardGame> newInMyHand = new List<CardGame>(listCardGameInMyHand);
		for (int j = 0; j < listCardGameInMyHand.Count; j++) {
			if (listCardGameInMyHand [j].state == CardGame.IN_CHOICE) {
				listCardChoiced.Add (listCardGameInMyHand [j]);
			}
		}
        // These two ifs nest: with no table set and exactly one chosen card, the action button
        // effect is shown and the pass one hidden.
        if(listLastCardGameOnTable == null || listLastCardGameOnTable.Count <= 0)
        if (listCardChoiced.Count == 1)
        {
            TienLenBaseScreen.Instance.passButtonEffect.SetActive(false);
            TienLenBaseScreen.Instance.actionButtonEffect.SetActive(true);
        }
		
        if (listLastCardGameOnTable == null || listLastCardGameOnTable.Count <= 0)
        {
            // Leading with two chosen cards: the hand is split into groups and the first group
            // that holds both cards, or cards of the same ranks, is selected whole.
            if(listCardChoiced.Count == 2)
            {
				partitions.Clear();
				ConfigCardGameManager.hist(listCardGameInMyHand);
				List<CardGame> lcsuptd = null;
				if ((lcsuptd = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, true)) != null) {
					HandGame hand = new HandGame(lcsuptd);
					hand.type = BONDOITHONG;
					hand.rank = lcsuptd [0].card.rank;
					partitions.Add (hand);
				}
                // The hand is restored between the first searches, so the four-pair, three-pair
                // and straight searches each see the full hand and their groups may share cards;
                // the last three searches run on one copy in turn.
                listCardGameInMyHand = newInMyHand;
                newInMyHand = new List<CardGame>(listCardGameInMyHand);
				while ((lcsuptd = ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, null, null, true)) != null) {
					HandGame hand = new HandGame (lcsuptd);
					hand.type = BADOITHONG;
					hand.rank = lcsuptd [0].card.rank;
					partitions.Add (hand);
				}

                listCardGameInMyHand = newInMyHand;
                newInMyHand = new List<CardGame>(listCardGameInMyHand);
				while ((lcsuptd = ConfigCardGameManager.findSanh(listCardGameInMyHand, null, null, true)) != null) {
					HandGame hand = new HandGame (lcsuptd);
					hand.type = SANH;
					hand.rank = lcsuptd [0].card.rank;
					partitions.Add (hand);
				}

                listCardGameInMyHand = newInMyHand;
                newInMyHand = new List<CardGame>(listCardGameInMyHand);
				while ((lcsuptd = ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, true)) != null) {
					HandGame hand = new HandGame (lcsuptd);
					hand.type = TUQUY;
					hand.rank = lcsuptd [0].card.rank;
					partitions.Add (hand);
				}

				while ((lcsuptd = ConfigCardGameManager.findDup(listCardGameInMyHand, 3, null, null, true)) != null) {
					HandGame hand = new HandGame (lcsuptd);
					hand.type = SAMCO;
					hand.rank = lcsuptd [0].card.rank;
					partitions.Add (hand);
				}

				while ((lcsuptd = ConfigCardGameManager.findDup(listCardGameInMyHand, 2, null, null, true)) != null) {
					HandGame hand = new HandGame (lcsuptd);
					hand.type = DOI;
					hand.rank = lcsuptd [0].card.rank;
					partitions.Add (hand);
				}

				HandGame hand1 = new HandGame (new List<CardGame>(listCardGameInMyHand));
				hand1.type = RAC;
				hand1.rank = 0;
				partitions.Add (hand1);
				// Only the working copy is cleared; the hand is then set back to the full copy
				// taken before the last searches.
				listCardGameInMyHand.Clear ();
                listCardGameInMyHand = newInMyHand;
				for (int i=0; i<partitions.Count; i++)
				{
					bool isContainfirst = false;
					bool isContainsecond = false;
                    if (partitions[i].type == SANH && listCardChoiced[0].card.rank == listCardChoiced[1].card.rank)
                    {// 3 3 4 4 thì không đc tách thàng cặp chặt thành sảnh 
                        continue;
                    }
					// The loose group is never matched.
					if(partitions [i].type != RAC)
					{
						isContainfirst = false;
						// If the chosen card object isn't in the group, a group card of the same
						// rank is swapped for it, so the exact chosen cards end up selected; with
						// different ranks only the first match is swapped.
						if(partitions[i].cards.Contains(listCardChoiced[0]))
						{
							isContainfirst = true;
						}else
						{
							for(int j=0;j<partitions[i].cards.Count;j++)
							{
								if(partitions[i].cards[j].card.rank == listCardChoiced[0].card.rank)
								{
									partitions[i].cards[j] = listCardChoiced[0];
									isContainfirst = true;
									if(listCardChoiced[0].card.rank != listCardChoiced[1].card.rank) // tach doi
									{
										break;
									}
								}	
							}
						}

						isContainsecond = false;
						if(partitions[i].cards.Contains(listCardChoiced[1]))
						{
							isContainsecond = true;
						}else
						{
							for(int j=0;j<partitions[i].cards.Count;j++)
							{
								if(partitions[i].cards[j].card.rank == listCardChoiced[1].card.rank)
								{
									partitions[i].cards[j] = listCardChoiced[1];
									isContainsecond = true;
									if(listCardChoiced[0].card.rank != listCardChoiced[1].card.rank) // tach doi
									{
										break;
									}
								}	
							}
						}

						// Both found: every card in the group is set IN_CHOICE and raised to y =
						// -272, and the search stops at this first group, so group order decides
						// which one wins; e.g. a chosen 5 and 6 inside a straight 4-5-6-7 select
						// the whole straight.
						if(isContainfirst && isContainsecond)
						{
							for(int j=0;j<partitions[i].cards.Count;j++)
							{
								partitions [i].cards [j].InChoice ();
								partitions [i].cards [j].transform.localPosition = new Vector3 (partitions [i].cards [j].transform.localPosition.x, 
									-272, partitions [i].cards [j].transform.localPosition.z);	
							}
							return;
						}
					}
				}
				// No group held both cards, so nothing more is selected.
				return;
			}
		}
		{
			Debug.Log ("listCardChoiced.Count" + listCardChoiced.Count);
			// From here only a single chosen card is handled; with no table set FindCardsToCast
			// returns null, so nothing is added.
			if (listCardChoiced.Count != 1) {
				listCardGameInMyHand = newInMyHand;
				return;
			}
			List<CardGame> bestList = FindCardsToCast (listLastCardGameOnTable, chosenCard);			
			if (bestList != null)
			{
				for(int i = 0; i< bestList.Count; i++)
				{
					// Each card of the found set is selected and raised like a chosen card.
					bestList [i].InChoice ();
					bestList[i].transform.localPosition = new Vector3(bestList[i].transform.localPosition.x,
						-272, bestList[i].transform.localPosition.z);
                    TienLenBaseScreen.Instance.passButtonEffect.SetActive(false);
                    TienLenBaseScreen.Instance.actionButtonEffect.SetActive(true);
				}
			}
		}
		listCardGameInMyHand = newInMyHand;
	}

    /// <summary>
    /// Same branching as HasCardsToCast, but chosenCard is passed to every search and the found set
    /// is returned; null on an empty table, for ERROR, for a single card and for codes not listed.
    /// </summary>
    public List<CardGame> FindCardsToCast(List<CardGame> opponentCards, CardGame chosenCard)
    {
		if (opponentCards == null || opponentCards.Count <= 0) {
			return null;
		}

        partitions.Clear();
		HandGame hand1 = new HandGame (opponentCards);
		List<CardGame> lcsuptd = null;
		switch (TienLenBaseScreen.Instance.typeAction) {
		case -1:
			break;
		case RAC:
            // For a single card no set is searched; only the action button effect is switched on
            // and null is returned.
            TienLenBaseScreen.Instance.passButtonEffect.SetActive(false);
            TienLenBaseScreen.Instance.actionButtonEffect.SetActive(true);
            break;
		case HEO:
			{
				// A chosen rank-0 card gets no search; chosenCard must not be null here because
				// its rank is read.
				if (chosenCard.card.rank != 0) {
					lcsuptd = ConfigCardGameManager.find3DoiThong (listCardGameInMyHand, chosenCard, null, false);
					if (lcsuptd == null) {// khong chat dc ba doi thong
						lcsuptd = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, chosenCard, null, false);
						if (lcsuptd == null)//khong chat dc tu quy
						{
							lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, chosenCard, null, false);
						}

					}
				}
			}
			break;
		case DOI:
			lcsuptd = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 2, chosenCard, hand1.cards[hand1.cards.Count - 1], false);
			break;
		case SAMCO:
			lcsuptd = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 3, chosenCard, hand1.cards[hand1.cards.Count - 1], false);
			break;
		case SANH:
			lcsuptd = ConfigCardGameManager.findSanh (listCardGameInMyHand, chosenCard, hand1.cards, false);
			break;
		case BADOITHONG:
			lcsuptd = ConfigCardGameManager.find3DoiThong (listCardGameInMyHand, chosenCard, hand1.cards[hand1.cards.Count - 1] , false);
			if (lcsuptd == null) {// khong chat dc ba doi thong
				lcsuptd = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, chosenCard, null, false);
				if (lcsuptd == null)//khong chat dc tu quy
				{
					lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, chosenCard, null, false);
				}

			}
			break;
		case TUQUY:
			lcsuptd = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 4, chosenCard, hand1.cards[hand1.cards.Count - 1], false);
			if (lcsuptd == null) {
				lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, chosenCard, null, false);
			}
			break;
		case BONDOITHONG:
			lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, chosenCard, hand1.cards[hand1.cards.Count - 1], false);
			break;
		case DOIHEO:
			lcsuptd = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 2, chosenCard, hand1.cards[hand1.cards.Count - 1], false);
			if (lcsuptd != null) {

			} else {
				lcsuptd = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, chosenCard, null, false);
				if (lcsuptd == null) {
					lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, chosenCard, null, false);
				}
			}
			break;
		}
		return lcsuptd;
    }

    /// <summary>
    /// Tells whether the cards not IN_HAND, the selection, form one set that can be played: as a
    /// lead, or as an answer to the table set under typeAction.
    /// </summary>
    public bool CheckCard()
    {
        bool isChatHet = false;
		List<CardGame> newInMyHand = new List<CardGame>(listCardGameInMyHand);
		// Removes backwards so RemoveAt doesn't shift indices still to visit; until the copy is
		// put back the shared list holds only the selected cards.
		for (int i = listCardGameInMyHand.Count - 1; i >= 0; i--) {
			if (listCardGameInMyHand [i].state == CardGame.IN_HAND) {
				listCardGameInMyHand.RemoveAt (i);
			}				
		}

		if (listLastCardGameOnTable == null || listLastCardGameOnTable.Count <= 0) {// mình đi trước 
			// As a lead, no selection gives false and a single card always gives true.
			if (listCardGameInMyHand.Count == 0) {
				isChatHet = false;
				listCardGameInMyHand= newInMyHand;
				return isChatHet;
			} else if (listCardGameInMyHand.Count == 1) {
				isChatHet = true;
				listCardGameInMyHand= newInMyHand;
				return isChatHet;
			}
			
			partitions.Clear ();
			ConfigCardGameManager.hist(listCardGameInMyHand);
			List<CardGame> lcsuptd = null;
			if ((lcsuptd = ConfigCardGameManager.find4DoiThong(listCardGameInMyHand, null, null, true)) != null) {
				HandGame hand = new HandGame(lcsuptd);
				hand.type = BONDOITHONG;
				hand.rank = lcsuptd [0].card.rank;
				partitions.Add (hand);
			}

			while ((lcsuptd = ConfigCardGameManager.findDup(listCardGameInMyHand, 4, null, null, true)) != null) {
				HandGame hand = new HandGame (lcsuptd);
				hand.type = TUQUY;
				hand.rank = lcsuptd [0].card.rank;
				partitions.Add (hand);
			}

			while ((lcsuptd = ConfigCardGameManager.find3DoiThong(listCardGameInMyHand, null, null, true)) != null) {
				HandGame hand = new HandGame (lcsuptd);
				hand.type = BADOITHONG;
				hand.rank = lcsuptd [0].card.rank;
				partitions.Add (hand);
			}

			while ((lcsuptd = ConfigCardGameManager.findSanh(listCardGameInMyHand, null, null, true)) != null) {
				HandGame hand = new HandGame (lcsuptd);
				hand.type = SANH;
				hand.rank = lcsuptd [0].card.rank;
				partitions.Add (hand);
			}

			while ((lcsuptd = ConfigCardGameManager.findDup(listCardGameInMyHand, 3, null, null, true)) != null) {
				HandGame hand = new HandGame (lcsuptd);
				hand.type = SAMCO;
				hand.rank = lcsuptd [0].card.rank;
				partitions.Add (hand);
			}

			while ((lcsuptd = ConfigCardGameManager.findDup(listCardGameInMyHand, 2, null, null, true)) != null) {
				HandGame hand = new HandGame (lcsuptd);
				hand.type = DOI;
				hand.rank = lcsuptd [0].card.rank;
				partitions.Add (hand);
			}
		

			// A lead is valid only when the selection formed exactly one group with nothing left
			// over; e.g. 7,7,7 gives one triple and true, while 7,7,8 gives a pair plus a leftover
			// 8 and false.
			if (listCardGameInMyHand.Count > 0 || partitions.Count > 1) {
				isChatHet = false;
			} else if (listCardGameInMyHand.Count == 0 && partitions.Count == 1) {
				isChatHet = true;
			}
		} else if (listLastCardGameOnTable != null || listLastCardGameOnTable.Count > 0) {
			partitions.Clear();
			{
				ConfigCardGameManager.hist(listCardGameInMyHand);
				HandGame hand1 = new HandGame(listLastCardGameOnTable);
				hand1.type = TienLenBaseScreen.Instance.typeAction;
				List<CardGame> lcsuptd = null;
				switch (hand1.type) {
				case RAC:
					// Only one selected card can answer a single: rank 0 beats any other rank, a
					// rank-0 table card beats any other rank, otherwise rank and then suit decide.
					// A larger selection breaks out and stays false.
					if (listCardGameInMyHand.Count == 1) {
						for (int i = 0; i < listCardGameInMyHand.Count; i++) {
							if (listCardGameInMyHand [i].card.rank != hand1.cards [0].card.rank) {
								if (listCardGameInMyHand [i].card.rank == 0) {
									isChatHet = true;
									break;
								} else if (hand1.cards [0].card.rank == 0) {
									isChatHet = false;
									break;
								}
							}
							if (listCardGameInMyHand [i].card.rank > hand1.cards [0].card.rank) {
								isChatHet = true;
							} else if (listCardGameInMyHand [i].card.rank == hand1.cards [0].card.rank && listCardGameInMyHand [i].card.suit > hand1.cards [0].card.suit) {
								isChatHet = true;
							}
						}
						listCardGameInMyHand = newInMyHand;
						return isChatHet;
					}
					break;
				case HEO:
					{
						// Each answer must use the whole selection, hence the count checks: 4 for
						// four of a kind, 8 for four consecutive pairs, 6 for three consecutive
						// pairs.
						if (listCardGameInMyHand.Count == 1 && listCardGameInMyHand [0].card.rank == 0 && listCardGameInMyHand[0].card.suit > hand1.cards [0].card.suit) {
							isChatHet = true;
						} else {
							lcsuptd = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, null, null, false);
							if (lcsuptd != null) {
								if (listCardGameInMyHand.Count != 4) {
									isChatHet = false;
								} else {
									isChatHet = true;
								}
							} else {
								lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, null, false);
								if (lcsuptd != null) {
									if (listCardGameInMyHand.Count != 8) {
										isChatHet = false;
									} else {
										isChatHet = true;
									}
								} else {
									lcsuptd = ConfigCardGameManager.find3DoiThong (listCardGameInMyHand, null, null, false);
									if (lcsuptd != null) {
										if (listCardGameInMyHand.Count != 6) {
											isChatHet = false;
										} else {
											isChatHet = true;
										}
									} else {
										isChatHet = false;
									}
								}
							}
						}
					}
					break;
				case TUQUY:
					// Four consecutive pairs beat it at any height; a four of a kind is searched
					// with the last table card as bound.
					lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, null, false);
					if (lcsuptd != null) {
						if (listCardGameInMyHand.Count != 8) {
							isChatHet = false;
						} else {
							isChatHet = true;
						}
					} else {
						lcsuptd = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, null, hand1.cards [hand1.cards.Count - 1], false);
						if (lcsuptd != null) {
							if (listCardGameInMyHand.Count != 4) {
								isChatHet = false;
							} else {
								isChatHet = true;
							}
						} else {
							isChatHet = false;
						}
					}
					break;
				case BADOITHONG:
					lcsuptd = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, null, null, false);
					if (lcsuptd != null) {
						if (listCardGameInMyHand.Count != 4) {
							isChatHet = false;
						} else {
							isChatHet = true;
						}
					} else {
						lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, null, false);
						if (lcsuptd != null) {
							if (listCardGameInMyHand.Count != 8) {
								isChatHet = false;
							} else {
								isChatHet = true;
							}
						} else {
							// Three consecutive pairs must beat the last table card; four of a
							// kind and four consecutive pairs are tried first at any height.
							lcsuptd = ConfigCardGameManager.find3DoiThong (listCardGameInMyHand, null, hand1.cards [hand1.cards.Count - 1], false);
							if (lcsuptd != null) {
								if (listCardGameInMyHand.Count != 6) {
									isChatHet = false;
								} else {
									isChatHet = true;
								}
							} else {
								isChatHet = false;
							}
						}
					}
					break;
				case DOI:
					// For pairs, triples and straights the selection must be exactly as long as
					// the table set; e.g. 9,9,10 against 8,8 finds a higher pair, but 3 is not 2,
					// so false.
					lcsuptd = ConfigCardGameManager.findDup (listCardGameInMyHand, 2, null, hand1.cards [hand1.cards.Count - 1], false);
					if (lcsuptd != null) {
						if (listCardGameInMyHand.Count != listLastCardGameOnTable.Count) {
							isChatHet = false;
						} else {
							isChatHet = true;
						}
					} else {
						isChatHet = false;
					}
					break;
				case SAMCO:
					lcsuptd = ConfigCardGameManager.findDup (listCardGameInMyHand, 3, null, hand1.cards [hand1.cards.Count - 1], false);
					if (lcsuptd != null) {
						if (listCardGameInMyHand.Count != listLastCardGameOnTable.Count) {
							isChatHet = false;
						} else {
							isChatHet = true;
						}
					} else {
						isChatHet = false;
					}
					break;
				case SANH:
					lcsuptd = ConfigCardGameManager.findSanh (listCardGameInMyHand, null, hand1.cards, false);
					if (lcsuptd != null) {
						if (listCardGameInMyHand.Count != listLastCardGameOnTable.Count) {
							isChatHet = false;
						} else {
							isChatHet = true;
						}
					} else {
						isChatHet = false;
					}
					break;
				case BONDOITHONG:
					// Only a higher four consecutive pairs, using all 8 selected cards, answers
					// this type.
					lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, hand1.cards [hand1.cards.Count - 1], false);
					if (lcsuptd != null) {
						if (listCardGameInMyHand.Count != 8) {
							isChatHet = false;
						} else {
							isChatHet = true;
						}
					} else {
						isChatHet = false;
					}
					break;
				case DOIHEO:
					// Same fallbacks as in HasCardsToCast, each also checked against the selection
					// size.
					lcsuptd = ConfigCardGameManager.findDupLonHon (listCardGameInMyHand, 2, null, hand1.cards [hand1.cards.Count - 1], false);
					if (lcsuptd != null) {
						if (listCardGameInMyHand.Count != listLastCardGameOnTable.Count) {
							isChatHet = false;
						} else {
							isChatHet = true;
						}
					} else {
						lcsuptd = ConfigCardGameManager.findDup (listCardGameInMyHand, 4, null, null, false);
						if (lcsuptd != null) {
							if (listCardGameInMyHand.Count != 4) {
								isChatHet = false;
							} else {
								isChatHet = true;
							}
						} else {
							lcsuptd = ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, null, false);
							if (lcsuptd != null) {
								if (listCardGameInMyHand.Count != 8) {
									isChatHet = false;
								} else {
									isChatHet = true;
								}
							} else {
								isChatHet = false;
							}
						}
					}
					break;
				}
			}
		}
		// The full hand copy is put back before returning, whatever the branch.
		listCardGameInMyHand = newInMyHand;
		return isChatHet;
    }

	/// <summary>
	/// True when lastTypeAction is HEO, DOIHEO, TUQUY, BADOITHONG or BONDOITHONG, except that HEO
	/// after HEO gives false; typeAction matters only in that case. E.g. (TUQUY, DOI) gives true,
	/// (SANH, TUQUY) gives false.
	/// </summary>
	public bool CheckChat(int lastTypeAction, int typeAction)
	{
		if (typeAction == HEO && lastTypeAction == HEO) {
			return false;
		} else {			
			switch (lastTypeAction) {
			case HEO:
				return true;
			case DOIHEO:
				return true;
			case TUQUY:
				return true;
			case BADOITHONG:
				return true;
			case BONDOITHONG:
				return true;
			default:
				return false;
			}
		}
	}

	/// <summary>
	/// Classifies listCards into a type code, or -2 when no check matches; since the finders read
	/// the shared hand, the hand is swapped for a copy of listCards during the checks and put back
	/// at the end.
	/// </summary>
	public int GetTypeCard(List<CardGame> listCards)
	{
		bool isChatHet = false;
		int type = -2;
		List<CardGame> newListCards = new List<CardGame>(listCards);
		List<CardGame> newInMyHand = new List<CardGame>(listCardGameInMyHand);
		listCardGameInMyHand = new List<CardGame>(listCards);
		partitions.Clear ();
		ConfigCardGameManager.hist(listCardGameInMyHand);
		// Checks run from the largest set down and each also demands an exact card count, so a
		// found group must cover the whole set; e.g. 5,5,5,5 is neither 8 nor 6 cards and comes
		// out TUQUY.
		if (listCardGameInMyHand.Count == 1)
		{
			if (listCardGameInMyHand [0].card.rank == 0) {
				type = HEO;
			} else {
				type = RAC;
			}
		} else if (ConfigCardGameManager.find4DoiThong (listCardGameInMyHand, null, null, false) != null && listCardGameInMyHand.Count == 8) {
			type = BONDOITHONG;
		} else if (ConfigCardGameManager.find3DoiThong (listCardGameInMyHand, null, null, false) != null && listCardGameInMyHand.Count == 6) {
			type = BADOITHONG;
		} else if (ConfigCardGameManager.findDup (listCardGameInMyHand, 4, null, null, false) != null && listCardGameInMyHand.Count == 4) {
			type = TUQUY;
		} else if (ConfigCardGameManager.findDup (listCardGameInMyHand, 3, null, null, false) != null && listCardGameInMyHand.Count == 3) {
			type = SAMCO;
		} else if (ConfigCardGameManager.findDup (listCardGameInMyHand, 2, null, null, false) != null && listCardGameInMyHand.Count == 2) {
			// A pair of rank 0 is typed DOIHEO, any other pair DOI.
			if (listCardGameInMyHand [0].card.rank == 0) {
				type = DOIHEO;
			} else {
				type = DOI;
			}
		} else if (ConfigCardGameManager.findSanh (listCardGameInMyHand, null, null, false)?.Count == listCardGameInMyHand.Count) {
			type = SANH;
		}
		listCards = newListCards;
		listCardGameInMyHand = newInMyHand;
		return type;
	}
}
