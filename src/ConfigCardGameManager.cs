/*
 * Static helpers that analyse hands of CardGame objects; each card's rank indexes a 13-slot
 * histogram and its suit indexes a 4-slot count. Most searches start from hist, which sorts the
 * list it is given in place by rank then suit and counts cards per rank. The find methods scan
 * those counts and pull concrete cards through getCards, editing the caller's hand only when
 * remove is true. getCards branches on Config.gameTID.domain, and TLMB and Xam variants wrap the
 * shared searches. checkBo scores a 3- or 5-card group for sort, checkMB and checkBinhLung, while
 * the Phom methods repeatedly extract same-rank sets and same-suit runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tofu.god.model;

public class ConfigCardGameManager
{
    /// <summary>
    /// Serves as the number of ranks, since it is the histogram length, so ranks run 0..12. It is
    /// also the 13-card hand size tested in checkMB and checkSanh. MAX_NO_OF_CARDS-1 names the top
    /// rank 12 in the Phom helpers, and checkMB returns the constant itself as result code 13.
    /// </summary>
    public const int MAX_NO_OF_CARDS = 13;
    public ConfigCardGameManager() { }
	
	/// <summary>
	/// Sorts the caller's list in place by rank and then by suit before counting, so any hand
	/// passed here is reordered as a side effect that later index-based code relies on. A rank
	/// outside 0..12 throws IndexOutOfRangeException. Example: ranks 3, 7, 3 become 3, 3, 7 in the
	/// list, and the result holds 2 at index 3, 1 at index 7 and 0 elsewhere.
	/// </summary>
	public static int[] hist(List<CardGame> listCardGameInMyHand) {
		listCardGameInMyHand.Sort (delegate (CardGame c1, CardGame c2) {
			if (c1.card.rank != c2.card.rank) 
				return c1.card.rank - c2.card.rank;
			return c1.card.suit - c2.card.suit;
		}
		);
		
		int[] hist = new int[MAX_NO_OF_CARDS];
		for (int i = 0; i < hist.Length; i++)
			hist[i] = 0;
			
		foreach (CardGame cardgame in listCardGameInMyHand) {
			hist[cardgame.card.rank]++;	
		}
		
		return hist;
	}
	/// <summary>
	/// Same counting for bare Card lists, again sorting the list in place. The CardGame overloads
	/// of checkBo and checkSanh pass a fresh list built by getListCardFromCardGame, so their
	/// CardGame hand keeps its order.
	/// </summary>
	public static int[] hist(List<Card> listCard) {
        listCard.Sort(delegate(Card c1, Card c2) {
            if (c1.rank != c2.rank)
                return c1.rank - c2.rank;
            return c1.suit - c2.suit;
        }
        );

        int[] hist = new int[MAX_NO_OF_CARDS];
        for (int i = 0; i < hist.Length; i++)
            hist[i] = 0;

        foreach (Card cardgame in listCard)
        {
            hist[cardgame.rank]++;
        }

        return hist;
    }
	
	/// <summary>
	/// Picks up to count cards of exactly the given rank that satisfy the domain's rule for beating
	/// greaterThan, or returns null when the scan ends without a match. Matched cards are sorted by
	/// rank and suit and trimmed from the front, so the highest suits are kept. Only after that,
	/// and only with remove, are they taken out of the hand. With greaterThan null, suit and rank1
	/// stay -1, so every card of the rank passes the rank &gt; rank1 tests.
	/// </summary>
	private static List<CardGame> getCards(List<CardGame> listCardGameInMyHand, int rank, CardGame greaterThan, int count, bool remove) {
		List<CardGame> listCard = new List<CardGame>(count);
		int dem = 0;
		int suit = -1;
		int rank1 = -1;
		
		if (greaterThan != null) {
			suit = greaterThan.card.suit;
			rank1 = greaterThan.card.rank;
		}
		
		bool match = false;
		// Counts of candidate cards in suits 0..1 and in suits 2..3; the tlmb pair rule needs both
		// cards of a pair to come from the same half.
		int suitDiemThap = 0;
		int suitDiemCao= 0;
		
		for (int i = 0; i < listCardGameInMyHand.Count; i++) {
			CardGame cardgame = listCardGameInMyHand[i];
			
			if (cardgame.card.rank == rank) {
				// Rules are selected by the game domain string: "tlmb", "xam", or any other value,
				// which falls to the last branch.
				if (Config.gameTID.domain.Equals("tlmb")) {
					// tlmb pair of a nonzero rank: cards are added until one suit half holds two,
					// then the other half's cards are dropped. Example: rank 5 in suits 0, 2, 3
					// (sorted by hist). Suit 0 makes the low count 1, suit 2 makes the high count
					// 1, and suit 3 makes the high count 2. The suit 0 card is then removed and
					// suits 2 and 3 are returned.
					if (count == 2 && rank != 0) {
						if (cardgame.card.rank > rank1) {
							listCard.Add(cardgame);
							
							if (cardgame.card.suit < 2) {
								suitDiemThap++;	
							} else if (cardgame.card.suit >= 2) {
								suitDiemCao++;	
							}
							
							if (suitDiemThap >= 2) {
								for (int idx = listCard.Count - 1; idx >=0 ; idx--) {
									if (listCard[idx].card.suit == 2 || listCard[idx].card.suit == 3) {
										listCard.RemoveAt(idx);
									}
								}
								match = true;
								break;
							} else if (suitDiemCao >= 2) {
								for (int idx = listCard.Count - 1; idx >=0 ; idx--) {
									if (listCard[idx].card.suit == 0 || listCard[idx].card.suit == 1) {
										listCard.RemoveAt(idx);
									}
								}
								match = true;
								break;
							}
						} else if (cardgame.card.rank == rank1) {
							// Same rank as the beaten card: a beaten suit of 2 or 3 returns null
							// outright. Otherwise only suit 2 and 3 cards are gathered, so the
							// pair comes from the higher half.
							if(suit>=2) {
								return null;	
							} else {
								if (cardgame.card.suit >= 2) {
									listCard.Add(cardgame);
									suitDiemCao++;	
								}
								
								if (suitDiemCao >= 2) {
									match = true;
									break;
								}
							}
						}
					} else {
						// Other tlmb counts, and rank-0 pairs: on an equal rank only suits above
						// the beaten suit are taken. On a different rank every card above rank1 is
						// taken; a lower rank adds nothing, so match stays false.
						if (rank == rank1) {
							if (cardgame.card.suit > suit)
								listCard.Add(cardgame);
							if (listCard.Count >= count) {
								match = true;
								break;
							}
						} else {
							if (cardgame.card.rank > rank1) {
								listCard.Add(cardgame);
							}
							
							if (listCard.Count >= count) {
								match = true;
								break;
							}
						}
					}
				} else if (Config.gameTID.domain.Equals("xam")) {
					// In xam an equal rank never beats: match is forced false and the scan stops.
					// Otherwise rank 0 also beats any nonzero rank1, besides ordinary higher
					// ranks.
					if (rank == rank1){
						match = false;
						break;
					} else {
						if (cardgame.card.rank > rank1) {
							listCard.Add(cardgame);
						} else if (cardgame.card.rank == 0 && rank1 != 0) {
							listCard.Add(cardgame);
						}
					}
					
					if (listCard.Count >= count) {
						match = true;
						break;
					}
				} else {
					// Default domain, equal rank: every card is added, but a match needs count
					// cards and the card just added must be above the beaten suit. Example: count
					// 1, beaten suit 1, suits 0 and 2 in hand. Suit 0 is added without a match;
					// suit 2 makes two cards and matches, and trimming keeps only suit 2.
					if (rank == rank1) {
						bool test = false;
						listCard.Add(cardgame);
						if (cardgame.card.suit > suit) {
							test = true;
						}
						
						if (listCard.Count >= count && test) {
							match = true;
							break;
						}
					} else {
						if (cardgame.card.rank > rank1) {
							listCard.Add(cardgame);
						}
						
						if (listCard.Count >= count) {
							match = true;
							break;
						}
					}
				}
			}
		}
		
		// No card of this rank satisfied the rule, so the hand is left as it was.
		if (!match)
			return null;
			
		listCard.Sort(delegate (CardGame c1, CardGame c2) {
			if (c1.card.rank != c2.card.rank) 
				return c1.card.rank - c2.card.rank;
			return c1.card.suit - c2.card.suit;
		}
		);			

		// listCard is ascending, so removing index 0 drops the lowest entries until count remain.
		// Example: suits 0, 2, 3 found for count 2 leave suits 2 and 3.
		while (listCard.Count > count) 
			listCard.RemoveAt(0);
			
		// Removal only happens after a match, so a null result never edits the hand.
		if (remove) {
			for (int i = 0; i < listCard.Count; i++)
				listCardGameInMyHand.Remove(listCard[i]);
		}
			
		return listCard;
	}
	
	/// <summary>
	/// Finds a group of exactly dupCount cards of one rank. The search is limited to chosenCard's
	/// rank when one is given, and the group must beat greaterThan. Ranks 1..12 are tried upward,
	/// so the lowest qualifying rank wins. Rank 0 is handled afterwards as its own case, gathering
	/// every rank-0 card in the hand. remove is passed through to getCards, and the rank-0 path
	/// removes its own cards.
	/// </summary>
	public static List<CardGame> findDup(List<CardGame> listCardGameInMyHand, int dupCount, CardGame chosenCard, CardGame greaterThan, bool remove) {

        List<CardGame> listCardGameFound = null;
        // hist also reorders listCardGameInMyHand by rank and suit, which the backward rank-0 scan
        // below depends on.
        int[] histogram = hist(listCardGameInMyHand);
		
		CardGame cardgame;

        // A rank-0 greaterThan skips ranks 1..12 entirely; only the rank-0 case further down can
        // answer it.
        if (greaterThan == null || (greaterThan != null && greaterThan.card.rank != 0)) {
            for (int i = 1; i < histogram.Length; i++)
            {
                if (chosenCard != null && i != chosenCard.card.rank)
                    continue;

                // Lower ranks cannot beat greaterThan; an equal rank goes on and is settled by
                // suit after getCards.
                if (greaterThan != null && i < greaterThan.card.rank)
                    continue;

                // Exact match: a rank held four times is not offered as a pair here, while
                // findDupLonHon accepts larger groups.
                if (histogram[i] == dupCount)	// found a dupes
                {
                    listCardGameFound = getCards(listCardGameInMyHand, i, greaterThan, dupCount, remove);

                    if (listCardGameFound == null)
                        continue;

                    // On an equal rank, at least one found card must carry a higher suit than
                    // greaterThan; otherwise the next rank is tried.
                    if (greaterThan != null && i == greaterThan.card.rank)
                    {
                        bool test = false;
                        for (int j = 0; j < listCardGameFound.Count; j++)
                        {
                            if (listCardGameFound[j].card.suit > greaterThan.card.suit)
                            {
                                test = true;
                                break;
                            }
                        }

                        if (!test)
                            continue;
                    }

                    return listCardGameFound;
                }
            }
        }

        // A chosen card of rank 1..12 that produced no group ends the search. Rank 0 is reached
        // only with no chosen card or with a rank-0 chosen card.
        if (chosenCard != null && chosenCard.card.rank != 0)
            return null;
		
		// All rank-0 cards are collected by walking the hand backwards, so after hist's sort the
		// highest suit comes first.
		if (histogram[0] == dupCount) 
		{
			listCardGameFound = new List<CardGame>();
			for (int i = listCardGameInMyHand.Count - 1; i >= 0; i--)
			{
				cardgame = listCardGameInMyHand[i] as CardGame;
				
				if (cardgame.card.rank == 0)
					listCardGameFound.Add(cardgame);	
			}
			
			if (greaterThan != null) {
				bool shouldContinue = false;
				// Against a rank-0 greaterThan, at least one rank-0 card must exceed its suit. Any
				// nonzero greaterThan rank is beaten by rank 0 without a suit check.
				if (greaterThan.card.rank == 0) {
					for (int i = 0; i < listCardGameFound.Count; i++)
					{
						cardgame = listCardGameFound[i] as CardGame;
						
						if (cardgame.card.suit > greaterThan.card.suit) {
							shouldContinue = true;
							break;
						}
					}
					if (!shouldContinue) {
						return null;
					}	
				}	
			}
			
			if (remove)
			{
				for (int i = 0; i < listCardGameFound.Count; i++)
					listCardGameInMyHand.Remove(listCardGameFound[i]);
			}
		}
		
		return listCardGameFound;
	}
	
	/// <summary>
	/// Like findDup, but accepts any rank holding at least dupCount cards and asks getCards for all
	/// of them. With a chosen card, surplus cards not in its suit are then dropped from the end
	/// until dupCount remain. Example: dupCount 2, rank 6 in suits 0, 1, 3, chosen suit 1, no
	/// greaterThan. Index 2 (suit 3) is dropped, index 1 matches the chosen suit, and at index 0
	/// the count is already 2, giving suits 0 and 1.
	/// </summary>
	public static List<CardGame> findDupLonHon(List<CardGame> listCardGameInMyHand, int dupCount, CardGame chosenCard, CardGame greaterThan, bool remove) {
		
		List<CardGame> listCardGameFound = null;
		int[] histogram = hist(listCardGameInMyHand);
        if (greaterThan == null || (greaterThan != null && greaterThan.card.rank != 0))
        {
            for (int i = 1; i < histogram.Length; i++)
            {
                if (chosenCard != null && i != chosenCard.card.rank)
                    continue;

                if (greaterThan != null && i < greaterThan.card.rank)
                    continue;

                if (histogram[i] >= dupCount) // found a dupes
                {
                    // Passing histogram[i] as count asks getCards for every card of that rank
                    // rather than just dupCount.
                    listCardGameFound = getCards(listCardGameInMyHand, i, greaterThan, histogram[i], remove);
                    if (listCardGameFound == null) continue;

                    if (greaterThan != null && i == greaterThan.card.rank)
                    {
                        bool test = false;
                        for (int j = 0; j < listCardGameFound.Count; j++)
                        {
                            if (listCardGameFound[j].card.suit > greaterThan.card.suit)
                            {
                                test = true;
                                break;
                            }
                        }

                        if (!test) continue;
                    }

                    if (chosenCard != null)
                    {
                        for (int k = listCardGameFound.Count - 1; k >= 0; k--)
                        {
                            if (listCardGameFound.Count > dupCount && listCardGameFound[k].card.suit != chosenCard.card.suit)
                            {
                                // On a rank equal to greaterThan's, only surplus cards below its
                                // suit are dropped, so the card that beats it survives.
                                if (greaterThan == null || i > greaterThan.card.rank
                                    || (i == greaterThan.card.rank && listCardGameFound[k].card.suit < greaterThan.card.suit))
                                {
                                    CardGame removedCard = listCardGameFound[k];
                                    listCardGameFound.RemoveAt(k);
                                    // getCards already removed these cards from the hand, so a
                                    // dropped surplus card is added back. It goes to the end of
                                    // the list rather than to its old place.
                                    if (remove)
                                    {
                                        listCardGameInMyHand.Add(removedCard);
                                    }
                                }
                            }
                        }
                    }
                    return listCardGameFound;
                }
            }
        }

        if (chosenCard != null && chosenCard.card.rank != 0)
			return null;
		
		// Rank-0 case with at least dupCount cards, gathered and suit-checked the same way as in
		// findDup.
		if (histogram[0] >= dupCount) 
		{
			listCardGameFound = new List<CardGame>();
			for (int i = listCardGameInMyHand.Count - 1; i >= 0; i--)
			{
				CardGame cardgame = listCardGameInMyHand[i] as CardGame;
				
				if (cardgame.card.rank == 0)
					listCardGameFound.Add(cardgame);	
			}
			
			if (greaterThan != null) {
				bool shouldContinue = false;
				if (greaterThan.card.rank == 0) {
					for (int i = 0; i < listCardGameFound.Count; i++) {
						CardGame cardgame = listCardGameFound[i] as CardGame;
						
						if (cardgame.card.suit > greaterThan.card.suit) {
							shouldContinue = true;
							break;
						}
					}
					if (!shouldContinue) {
						return null;
					}
				}
			}
			
			if (chosenCard != null)
			{
				for (int i = listCardGameFound.Count - 1; i >= 0; i--)
				{
					if (listCardGameFound.Count > dupCount && listCardGameFound[i].card.suit != chosenCard.card.suit)
                    {
                        // greaterThan is read here without a null check. A chosen rank-0 card with
                        // surplus off-suit cards on this path therefore needs a non-null
                        // greaterThan.
                        if (greaterThan.card.rank != 0
                            || (greaterThan.card.rank == 0 && listCardGameFound[i].card.suit < greaterThan.card.suit))
                        {
                            listCardGameFound.RemoveAt(i);
                        }
                    }
				}
			}
			
			if (remove)
			{
				for (int i = 0; i < listCardGameFound.Count; i++)
					listCardGameInMyHand.Remove(listCardGameFound[i]);
			}
		}
		
		return listCardGameFound;
	}
	
	/// <summary>
	/// Looks for four consecutive ranks each held at least twice, scanning the top rank i downward
	/// from 12 so the highest run is found first. startPos is the lowest top rank tried; the
	/// default of 4 means rank 0 is never included. The top pair comes from getCards against
	/// greaterThan, and the three lower pairs come with no bound. Example: two cards each of ranks
	/// 5 to 8 only, with no greaterThan. Tops 12 to 9 fail, i = 8 matches, and pairs of 8, 7, 6, 5
	/// are returned in that order.
	/// </summary>
	public static List<CardGame> find4DoiThong(List<CardGame> listCardGameInMyHand, CardGame chosenCard, CardGame greaterThan, bool remove) {
	
		List<CardGame> listCardGameFound = null;
		
		int[] histogram = hist(listCardGameInMyHand);
		
		int startPos = 4;
		
		// With greaterThan, runs whose top rank is below its rank are never tried. Its rank must
		// be at least 3 so that i-3 stays a valid index.
		if (greaterThan != null) 
			startPos = greaterThan.card.rank;
		
		for (int i = histogram.Length - 1; i >= startPos; i--) 
		{
				if (histogram[i] >= 2 && histogram[i-1] >= 2 && histogram[i-2] >=2 && histogram[i-3] >=2) {
					// A chosen card must lie inside the run's span, ranks i-3 through i.
					if (chosenCard != null && (chosenCard.card.rank > i || chosenCard.card.rank < i-3))
						continue;
					
					List<CardGame> topCards = getCards(listCardGameInMyHand, i, greaterThan, 2, remove);
					if (topCards == null)
						continue;
					listCardGameFound = new List<CardGame>();
					listCardGameFound.AddRange(topCards);
					// A run topping at greaterThan's own rank needs a higher suit in its top pair.
					if (greaterThan != null &&  i == greaterThan.card.rank) {
						bool test = false;
						for (int k = 0; k < listCardGameFound.Count; k++) {
							if (listCardGameFound[k].card.suit > greaterThan.card.suit) {
								test = true;
								break;
							}
						}
						
						if (!test)
							continue;
					}
					// Lower pairs use a null greaterThan, so any two cards of those ranks that
					// getCards' domain rule accepts are taken.
					listCardGameFound.AddRange(getCards(listCardGameInMyHand, i-1, null, 2, remove));
					listCardGameFound.AddRange(getCards(listCardGameInMyHand, i-2, null, 2, remove));
					listCardGameFound.AddRange(getCards(listCardGameInMyHand, i-3, null, 2, remove));
                    return listCardGameFound;
				}
		}
		
		return listCardGameFound;
	}
	
	/// <summary>
	/// Same top-down scan as find4DoiThong, over three consecutive ranks. The default start of 3
	/// keeps the lowest run at ranks 1..3. The chosenCard span check, getCards for the top pair and
	/// the equal-rank suit test all apply as there.
	/// </summary>
	public static List<CardGame> find3DoiThong(List<CardGame> listCardGameInMyHand, CardGame chosenCard, CardGame greaterThan, bool remove) {
	
		List<CardGame> listCardGameFound = null;
		
		int[] histogram = hist(listCardGameInMyHand);
		
		int startPos = 3;
		
		// With greaterThan, its rank must be at least 2 so that i-2 stays a valid index.
		if (greaterThan != null) 
			startPos = greaterThan.card.rank;
		
		for (int i = histogram.Length - 1; i >= startPos; i--) 
		{
				if (histogram[i] >= 2 && histogram[i-1] >= 2 && histogram[i-2] >=2) {
					if (chosenCard != null && (chosenCard.card.rank > i || chosenCard.card.rank < i-2))
						continue;
					
					List<CardGame> topCards = getCards(listCardGameInMyHand, i, greaterThan, 2, remove);
					if (topCards == null)
						continue;
					listCardGameFound = new List<CardGame>();
					listCardGameFound.AddRange(topCards);
					if (greaterThan != null &&  i == greaterThan.card.rank) {
						bool test = false;
						for (int k = 0; k < listCardGameFound.Count; k++) {
							if (listCardGameFound[k].card.suit > greaterThan.card.suit) {
								test = true;
								break;
							}
						}
						
						if (!test)
							continue;
					}
					listCardGameFound.AddRange(getCards(listCardGameInMyHand, i-1, null, 2, remove));
					listCardGameFound.AddRange(getCards(listCardGameInMyHand, i-2, null, 2, remove));
					return listCardGameFound;
				}
		}
		
		return listCardGameFound;
	}
	
	/// <summary>
	/// Finds a straight among ranks 1..12; rank 0 never appears in one here. With cards given, a
	/// straight of the same length must beat it: windows are tried from the lowest start upward,
	/// and only the top card is tested against the last card of cards. Without cards, the highest
	/// run of at least three consecutive ranks is returned. When chosenCard is given the result
	/// must contain it, or that window is skipped.
	/// </summary>
	public static List<CardGame> findSanh(List<CardGame> listCardGameInMyHand, CardGame chosenCard, List<CardGame> cards, bool remove) {
	
		List<CardGame> listCardGameFound = null;
		int[] histogram = hist(listCardGameInMyHand);
		
		if (cards != null) {
			bool found = true;
			// Starting at 1 and stopping at Length - cards.Count keeps each window within ranks
			// 1..12.
			for (int i = 1; i <= histogram.Length-cards.Count; i++) {
				found = true;
				for (int idx = 0; idx < cards.Count; idx++) {
					if (histogram[i+idx] <= 0) {
						found = false;
						break;
					}
				}
				if (found) {
					// getCards compares only the window's top rank with the last card of cards,
					// under its domain rule. A lower top returns null and the window is skipped,
					// so cards is expected in ascending rank order.
					List<CardGame> endCards = getCards(listCardGameInMyHand, i+cards.Count - 1, cards[cards.Count - 1], 1, false);
					if (endCards == null) continue;
					listCardGameFound = new List<CardGame>();
					// Each lower rank contributes one card with no bound. remove is false here, so
					// the hand is edited only once, further down.
					for (int idx = i; idx < i+cards.Count-1; idx++) {
						listCardGameFound.AddRange(getCards(listCardGameInMyHand, idx, null, 1, false));
					}
					listCardGameFound.AddRange(endCards);
					if (chosenCard != null) {
						// chosenCard below the top: it replaces the found card of its rank. If no
						// card of that rank is in the window, the window is dropped.
						if (endCards[0].card.rank != chosenCard.card.rank) {
							CardGame samecard = listCardGameFound.Find(delegate(CardGame c) {
								return c.card.rank == chosenCard.card.rank;
							});
							if (!listCardGameFound.Contains(chosenCard)) {
								if (samecard != null) {
									listCardGameFound[listCardGameFound.IndexOf(samecard)] = chosenCard;
								} else {
									listCardGameFound = null;
									continue;
								}
							}
						} else if (endCards[0].card.suit <= chosenCard.card.suit) {
							listCardGameFound[listCardGameFound.IndexOf(endCards[0])] = chosenCard;
						} else {
							listCardGameFound = null;
							continue;
						}
					}
					if (remove) {
						for (int j = 0; j < listCardGameFound.Count; j++)
							listCardGameInMyHand.Remove(listCardGameFound[j]);
					}
					break;
				}
			}
		} else {
			// Without cards, each top i from 12 down counts consecutive held ranks downward,
			// stopping before rank 0. Example: only ranks 4 to 7 held. Tops 12 to 8 count 0, top 7
			// counts 4, and one card each of ranks 7, 6, 5, 4 is returned.
			for (int i = histogram.Length - 1; i >= 3; i--) {
                int count = 0;
                for (int j = i; j >= 1; j--) {
                    if (histogram[j] == 0) break;
                    count++;
                }
                if (count >= 3) {
                    listCardGameFound = new List<CardGame>();
                    for (int j = i; j > i - count; j--) {
                        listCardGameFound.AddRange(getCards(listCardGameInMyHand, j, null, 1, remove));
                    }
                    break;
                }
			}
		}
        
		return listCardGameFound;
	}
	
	/// <summary>
	/// Xam search for a group of at least dupCount cards that beats greaterThan. Rank 0 is tried
	/// first. A chosen rank-0 card takes every rank-0 card and drops off-suit surplus down to
	/// dupCount, while with no chosen card getCards is asked for exactly dupCount rank-0 cards.
	/// Ranks 1..12 above greaterThan follow in ascending order. A rank-0 greaterThan, or a chosen
	/// card matching no group, gives null.
	/// </summary>
	public static List<CardGame> findDupLonHonXam(List<CardGame> listCardGameInMyHand, int dupCount, CardGame chosenCard, CardGame greaterThan, bool remove) {
		List<CardGame> listCardGameFound = null;
		int[] histogram = hist(listCardGameInMyHand);
		if (greaterThan == null || (greaterThan != null && greaterThan.card.rank != 0))
		{
			if (chosenCard != null && chosenCard.card.rank == 0) {
				// Whether rank 0 beats greaterThan is left to getCards' domain rule; a null result
				// ends the search.
				listCardGameFound = getCards(listCardGameInMyHand, 0, greaterThan, histogram[0], remove);
				if (listCardGameFound == null) {
					return null;
				} else {
					for (int i = listCardGameFound.Count - 1; i >= 0; i--) {
						if (listCardGameFound.Count > dupCount) {
							if (listCardGameFound[i].card.suit != chosenCard.card.suit) {
								CardGame removedCard = listCardGameFound[i];
								listCardGameFound.RemoveAt(i);
								if (remove) {
									listCardGameInMyHand.Add(removedCard);
								}
							}
						}
					}
					
					return listCardGameFound;
				}
			} else if (chosenCard == null) {
				listCardGameFound = getCards(listCardGameInMyHand, 0, greaterThan, dupCount, remove);
				if (listCardGameFound != null) {
					return listCardGameFound;
				}
			}
			
			for (int i = 1; i < histogram.Length; i++) {
				if (chosenCard != null && i != chosenCard.card.rank)
					continue;
				
				// Strictly above: unlike findDupLonHon, an equal rank is never considered here.
				if (greaterThan != null && i <= greaterThan.card.rank) 
					continue;
				
				if (histogram[i] >= dupCount) // found a dupes
				{
					listCardGameFound = getCards(listCardGameInMyHand, i, greaterThan, histogram[i], remove);
					if (listCardGameFound == null) {
						continue;
					} else {
						if (chosenCard != null) {
							for (int j = listCardGameFound.Count - 1; j >= 0; j--) {
								if (listCardGameFound.Count > dupCount) {
									// Only surplus cards off the chosen suit are dropped. Since i
									// is already above greaterThan's rank, the rank test here
									// always holds.
									if (listCardGameFound[j].card.suit != chosenCard.card.suit && (greaterThan == null || i > greaterThan.card.rank)) {
										CardGame removedCard = listCardGameFound[j];
										listCardGameFound.RemoveAt(j);
										if (remove) {
											listCardGameInMyHand.Add(removedCard);
										}
									}
								}
							}
						}
						return listCardGameFound;
					}
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Xam straight search. With cards it works like findSanh, except that a chosenCard at the top
	/// rank replaces the top card without a suit check. Without cards, runs may include rank 0 and
	/// can wrap to rank 12.
	/// </summary>
	public static List<CardGame> findSanhXam(List<CardGame> listCardGameInMyHand, CardGame chosenCard, List<CardGame> cards, bool remove) {
		List<CardGame> listCardGameFound = null;
		int[] histogram = hist(listCardGameInMyHand);
		
		if (cards != null) {
			bool found = true;
			for (int i = 1; i <= histogram.Length-cards.Count; i++) {
				found = true;
				for (int idx = 0; idx < cards.Count; idx++) {
					if (histogram[i+idx] <= 0) {
						found = false;
						break;
					}
				}
				if (found) {	
					List<CardGame> endCards = getCards(listCardGameInMyHand, i+cards.Count - 1, cards[cards.Count - 1], 1, false);
					
					if (endCards == null) continue;
					listCardGameFound = new List<CardGame>();
					for (int idx = i; idx < i+cards.Count-1; idx++) {
						listCardGameFound.AddRange(getCards(listCardGameInMyHand, idx, null, 1, false));
					}
					listCardGameFound.AddRange(endCards);
					if (chosenCard != null) {
						if (endCards[0].card.rank != chosenCard.card.rank) {
							CardGame samecard = listCardGameFound.Find(delegate(CardGame c) {
								return c.card.rank == chosenCard.card.rank;
							});
							if (!listCardGameFound.Contains(chosenCard)) {
								if (samecard != null) {
									listCardGameFound[listCardGameFound.IndexOf(samecard)] = chosenCard;
								} else {
									listCardGameFound = null;
									continue;
								}
							}
						} else {
							listCardGameFound[listCardGameFound.IndexOf(endCards[0])] = chosenCard;
						}
					}
					if (remove) {
						for (int j = 0; j < listCardGameFound.Count; j++)
							listCardGameInMyHand.Remove(listCardGameFound[j]);
					} 
					break;
				}
			}
		} else {
			// Each top i counts held ranks downward through rank 0. The result wraps when the run
			// reaches past rank 0 (j ends at -1), holds at least two cards and rank 12 is held: it
			// becomes ranks 0..count-1 plus rank 12. Example: only ranks 0, 1 and 12 held. Top 12
			// counts 1, tops 11 to 2 count 0, and top 1 counts 2 with j = -1, so cards of ranks 0,
			// 1 and 12 are returned.
			for (int i = histogram.Length - 1; i >= 1; i--) {
		        int count = 0;
		   		int j;
                for (j = i; j >= 0; j--) {
                    if (histogram[j] == 0) break;
                    count++;
                }
               	if (count >= 2 && j < 0 && histogram[histogram.Length-1] > 0) {
                    listCardGameFound = new List<CardGame>();
                    for (int k = 0; k < count; k++) {
                    	listCardGameFound.AddRange(getCards(listCardGameInMyHand, k, null, 1, remove));	
                    }
                    listCardGameFound.AddRange(getCards(listCardGameInMyHand, histogram.Length-1, null, 1, remove));
                    break;
               	} else if (count >= 3) {
                    listCardGameFound = new List<CardGame>();
                    // Non-wrapping runs of three or more are taken from the top i downward.
                    for (int k = i; k > i - count; k--) {
                        listCardGameFound.AddRange(getCards(listCardGameInMyHand, k, null, 1, remove));
                    }
                    break;
                }
			}
		}
		
		return listCardGameFound;
	}
	
	/// <summary>
	/// TLMB straights are single-suit: the hand is filtered to one suit and findSanh runs on that
	/// subset. With cards the suit is that of cards[0]; without cards, suits 0..3 are tried in
	/// order and the first result is kept. Results lacking chosenCard are discarded. findSanh's own
	/// removal only edits the subset list, so the real hand is edited here.
	/// </summary>
	public static List<CardGame> findSanhTLMB(List<CardGame> listCardGameInMyHand, CardGame chosenCard, List<CardGame> cards, bool remove) {
		
		List<CardGame> listCardGameFound = new List<CardGame>();
		List<CardGame> listCardGameInSuit = null;
		
		if (cards != null) {
			listCardGameFound = new List<CardGame>();
			var suit = cards[0].card.suit;
			listCardGameInSuit = new List<CardGame>();
			for (int i=0; i<listCardGameInMyHand.Count; i++) {
				if(listCardGameInMyHand[i].card.suit == suit) {
					listCardGameInSuit.Add(listCardGameInMyHand[i]);
				}
			}
			// The hist call inside findSanh sorts only the subset, not the hand.
			listCardGameFound = findSanh(listCardGameInSuit, chosenCard, cards, remove);
			if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
				listCardGameFound = null;
			} else if (remove && listCardGameFound != null) {
				for (int i=0; i<listCardGameFound.Count; i++) {
					listCardGameInMyHand.Remove(listCardGameFound[i]);
				}
			}
		} else {
			var suit = -1;
			listCardGameFound = new List<CardGame>();
			for (int i=0; i<=3; i++) {
				suit=i;
				listCardGameInSuit = new List<CardGame>();
				for (int j=0; j<listCardGameInMyHand.Count; j++) {
					if(listCardGameInMyHand[j].card.suit == suit) {
						listCardGameInSuit.Add(listCardGameInMyHand[j]);
					}
				}
				// cards is null on this path, so findSanh runs its unbounded highest-run search
				// for each suit.
				listCardGameFound = findSanh(listCardGameInSuit, chosenCard, cards, remove);
				if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
					listCardGameFound = null;
				} else if (remove && listCardGameFound != null) {
					for (int j=0; j<listCardGameFound.Count; j++) {
						listCardGameInMyHand.Remove(listCardGameFound[j]);
					}
				}
				if (listCardGameFound != null) {
	                break;
	            }
			}
		}
		return listCardGameFound;
	}
	
	/// <summary>
	/// TLMB group search by dupCount; values other than 2, 3 or 4 return null. Pairs are drawn from
	/// one suit half, suits 0..1 or 2..3, and triples from the suits present in greaterThan. When
	/// the normal search fails, several paths try the hand's first rank-0 cards instead. Where
	/// findDup works on a filtered list, its removal touches only that list, so the real hand is
	/// edited here.
	/// </summary>
	public static List<CardGame> findDupTLMB(List<CardGame> listCardGameInMyHand, int dupCount, CardGame chosenCard, List<CardGame> greaterThan, bool remove) {
		List<CardGame> listCardGameFound = null;
		List<CardGame> listCardGameInSuit = null;
		int[] histogram = hist(listCardGameInMyHand);
		var suit = -1;
		
		if (dupCount == 2) {
			listCardGameFound = new List<CardGame>();
			listCardGameInSuit = new List<CardGame>();
			if (greaterThan != null) {
				// suit becomes the higher suit of the beaten pair, so greaterThan must hold at
				// least two cards.
				suit = greaterThan[0].card.suit > greaterThan[1].card.suit ? greaterThan[0].card.suit : greaterThan[1].card.suit;
				if (greaterThan[0].card.rank == 0) {
					// A beaten rank-0 pair whose top suit is 3 cannot be answered by rank 0.
					if (suit > 2) {
						listCardGameFound = null;
					} else {
						// Exactly two rank-0 cards are needed. If both sit below the beaten top
						// suit they fail, while one at or above that suit is enough.
						if (histogram[0] == 2) {
							for (int i=0; i<listCardGameInMyHand.Count; i++) {
								if(listCardGameInMyHand[i].card.rank == 0) {
									listCardGameFound.Add(listCardGameInMyHand[i]);
								}
							}
							if (listCardGameFound[0].card.suit < suit && listCardGameFound[1].card.suit < suit) {
								listCardGameFound = null;
							}
						} else {
							listCardGameFound = null;
						}
					}
				} else {
					listCardGameInSuit = new List<CardGame>();
					// For other ranks the pool is the suit half of greaterThan[0], whose own suit,
					// not the pair's top suit, decides the half.
					suit = greaterThan[0].card.suit;
					if (suit < 2) {
						for (int i=0; i<listCardGameInMyHand.Count; i++) {
							if(listCardGameInMyHand[i].card.suit < 2) {
								listCardGameInSuit.Add(listCardGameInMyHand[i]);
							}
						}
					} else {
						for (int i=0; i<listCardGameInMyHand.Count; i++) {
							if(listCardGameInMyHand[i].card.suit >= 2) {
								listCardGameInSuit.Add(listCardGameInMyHand[i]);
							}
						}
					}
					listCardGameFound = findDup(listCardGameInSuit, 2, chosenCard, greaterThan[0], remove);
				}
				if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
					listCardGameFound = null;
				}
				// Fallback: the first dupCount rank-0 cards in hand order, which after hist's sort
				// are the lowest suits. Example: rank-0 suits 0, 2, 3 with dupCount 2 keep suits 0
				// and 2.
				if (listCardGameFound == null && histogram[0] >= dupCount) {
					listCardGameFound = new List<CardGame>();
					for (int i=0; i<listCardGameInMyHand.Count; i++) {
						if(listCardGameInMyHand[i].card.rank == 0) {
							listCardGameFound.Add(listCardGameInMyHand[i]);
						}
					}
					// Removing every index above dupCount - 1 leaves exactly the first dupCount
					// entries.
					for (int i = listCardGameFound.Count - 1; i >= 0; i--) {
						if (i > dupCount - 1) {
							listCardGameFound.RemoveAt(i);
						}
					}
					if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
						listCardGameFound = null;
					}
				}
				if (listCardGameFound != null && remove) {
					for (int i=0; i<listCardGameFound.Count; i++) {
						listCardGameInMyHand.Remove(listCardGameFound[i]);
					}
				}
			} else {
				// No beaten pair: an exact rank-0 pair comes first. It goes through getCards with
				// remove, so this path edits the hand directly and has no chosenCard check.
				if (histogram[0] == 2) {
					listCardGameFound = getCards(listCardGameInMyHand, 0, null, 2, remove);
				} else {
					// Otherwise the lowest pair within suits 0..1 is tried before suits 2..3.
					for (int i=0; i<listCardGameInMyHand.Count; i++) {
						if(listCardGameInMyHand[i].card.suit < 2) {
							listCardGameInSuit.Add(listCardGameInMyHand[i]);
						}	
					}
					listCardGameFound = findDup(listCardGameInSuit, 2, chosenCard, null, remove);
					if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
						listCardGameFound = null;
					}
					if (listCardGameFound != null && remove) {
						for (int i=0; i<listCardGameFound.Count; i++) {
							listCardGameInMyHand.Remove(listCardGameFound[i]);
						}
					}
					if (listCardGameFound == null) {
						listCardGameInSuit = new List<CardGame>();
						for (int i=0; i<listCardGameInMyHand.Count; i++) {
							if(listCardGameInMyHand[i].card.suit >= 2) {
								listCardGameInSuit.Add(listCardGameInMyHand[i]);
							}
						}
						listCardGameFound = findDup(listCardGameInSuit, 2, chosenCard, null, remove);
						if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
							listCardGameFound = null;
						}
						if (listCardGameFound != null && remove) {
							for (int i=0; i<listCardGameFound.Count; i++) {
								listCardGameInMyHand.Remove(listCardGameFound[i]);
							}
						}
					}
				}
			}
		} else if (dupCount == 3) {
			listCardGameFound = new List<CardGame>();
			listCardGameInSuit = new List<CardGame>();
			if (greaterThan != null) {
				// Triples are drawn from cards that share a suit with any card of greaterThan.
				for (int i=0; i<greaterThan.Count; i++) {
					suit = greaterThan[i].card.suit;
					for (int j=0; j<listCardGameInMyHand.Count; j++) {
						if(listCardGameInMyHand[j].card.suit == suit) {
							listCardGameInSuit.Add(listCardGameInMyHand[j]);
						}
					}
				}

				listCardGameFound = findDup(listCardGameInSuit, 3, chosenCard, greaterThan[0], remove);
				
				if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
					listCardGameFound = null;
				}
				if (listCardGameFound != null && remove) {
					for (int i=0; i<listCardGameFound.Count; i++) {
						listCardGameInMyHand.Remove(listCardGameFound[i]);
					}
				}
				
				
			} else {
				// No target: findDup runs on the hand itself, so with remove it already edits the
				// hand before the removal loop below.
				listCardGameFound = findDup(listCardGameInMyHand, dupCount, chosenCard, null, remove);
				if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
					listCardGameFound = null;
				}
				if (listCardGameFound == null && histogram[0] >= dupCount) {
					listCardGameFound = new List<CardGame>();
					for (int i=0; i<listCardGameInMyHand.Count; i++) {
						if(listCardGameInMyHand[i].card.rank == 0) {
							listCardGameFound.Add(listCardGameInMyHand[i]);
						}
					}
					for (int i = listCardGameFound.Count - 1; i >= 0; i--) {
						if (i > dupCount - 1) {
							listCardGameFound.RemoveAt(i);
						}
					}
					if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
						listCardGameFound = null;
					}
				}
				if (listCardGameFound != null && remove) {
					for (int i=0; i<listCardGameFound.Count; i++) {
						listCardGameInMyHand.Remove(listCardGameFound[i]);
					}
				}
			}
		} else if (dupCount == 4) {
			// Four of a kind uses findDup directly on the whole hand, against greaterThan[0] when
			// a target exists.
			if (greaterThan != null) 
				listCardGameFound = findDup(listCardGameInMyHand, dupCount, chosenCard, greaterThan[0], remove);
			else 
				listCardGameFound = findDup(listCardGameInMyHand, dupCount, chosenCard, null, remove);
			if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
				listCardGameFound = null;
			}
			if (listCardGameFound != null && remove) {
				for (int i=0; i<listCardGameFound.Count; i++) {
					listCardGameInMyHand.Remove(listCardGameFound[i]);
				}
			}
		}

		return listCardGameFound;
	}
	
	/// <summary>
	/// TLMB search for a group of at least dupCount cards beating greaterThan, which must be
	/// non-null. Pairs use findDupLonHon on a suit half, triples on the suits of the beaten cards,
	/// and quads on the whole hand. Pairs against a nonzero rank and triples fall back to the first
	/// rank-0 cards in hand order. A result lacking chosenCard is dropped; because findDupLonHon
	/// receives filtered lists for pairs and triples, the real hand is edited here.
	/// </summary>
	public static List<CardGame> findDupLonHonTLMB(List<CardGame> listCardGameInMyHand, int dupCount, CardGame chosenCard, List<CardGame> greaterThan, bool remove) {
		List<CardGame> listCardGameFound = null;
		List<CardGame> listCardGameInSuit = null;
		int[] histogram = hist(listCardGameInMyHand);
		int suit = -1;
		if (dupCount == 2) {
			listCardGameFound = new List<CardGame>();
			listCardGameInSuit = new List<CardGame>();
			suit = greaterThan[0].card.suit > greaterThan[1].card.suit ? greaterThan[0].card.suit : greaterThan[1].card.suit;
			if (greaterThan[0].card.rank == 0) {
				// A beaten rank-0 pair topped by suit 3 cannot be answered, and a chosen card of
				// another rank cannot join a rank-0 pair.
				if (suit == 3) {
					listCardGameFound = null;
				} else if (chosenCard != null && chosenCard.card.rank != 0) {
					listCardGameFound = null;
				} else {
					// At least two rank-0 cards are needed, and the first two found must not both
					// sit below the beaten top suit.
					if (histogram[0] < 2) {
						listCardGameFound = null;
					} else {
						for (int i=0; i<listCardGameInMyHand.Count; i++) {
							if(listCardGameInMyHand[i].card.rank == 0) {
								listCardGameFound.Add(listCardGameInMyHand[i]);
							}
						}
						if (listCardGameFound != null || listCardGameFound.Count == 2) {
							if (listCardGameFound[0].card.suit < suit && listCardGameFound[1].card.suit < suit) {
								listCardGameFound = null;
							}
						}
					}
					if (listCardGameFound != null && remove) {
						for (int i=0; i<listCardGameFound.Count; i++) {
							listCardGameInMyHand.Remove(listCardGameFound[i]);
						}
					}
				}
			} else {
				// Here the pool's half is picked by the pair's top suit, unlike findDupTLMB, which
				// uses greaterThan[0]'s suit.
				if (suit >= 2) {
					for (int i=0; i<listCardGameInMyHand.Count; i++) {
						if(listCardGameInMyHand[i].card.suit >= 2) {
							listCardGameInSuit.Add(listCardGameInMyHand[i]);
						}
					}
				} else {
					for (int i=0; i<listCardGameInMyHand.Count; i++) {
						if(listCardGameInMyHand[i].card.suit < 2) {
							listCardGameInSuit.Add(listCardGameInMyHand[i]);
						}
					}
				}
				listCardGameFound = findDupLonHon(listCardGameInSuit, 2, chosenCard, greaterThan[0], remove);
				if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
					listCardGameFound = null;
				}
				if (listCardGameFound == null && histogram[0] >= dupCount) {
					listCardGameFound = new List<CardGame>();
					for (int i=0; i<listCardGameInMyHand.Count; i++) {
						if(listCardGameInMyHand[i].card.rank == 0) {
							listCardGameFound.Add(listCardGameInMyHand[i]);
						}
					}
					for (int i = listCardGameFound.Count - 1; i >= 0; i--) {
						if (i > dupCount - 1) {
							listCardGameFound.RemoveAt(i);
						}
					}
					if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
						listCardGameFound = null;
					}
				}
				if (listCardGameFound != null && remove) {
					for (int i=0; i<listCardGameFound.Count; i++) {
						listCardGameInMyHand.Remove(listCardGameFound[i]);
					}
				}
			}
		} else if (dupCount == 3) {
			listCardGameFound = new List<CardGame>();
			listCardGameInSuit = new List<CardGame>();
			// The pool holds every hand card that shares a suit with any beaten card.
			for (int i=0; i<greaterThan.Count; i++) {
				suit = greaterThan[i].card.suit;
				for (int j=0; j<listCardGameInMyHand.Count; j++) {
					if(listCardGameInMyHand[j].card.suit == suit) {
						listCardGameInSuit.Add(listCardGameInMyHand[j]);
					}
				}
			}
			listCardGameFound = findDupLonHon(listCardGameInSuit, 3, chosenCard, greaterThan[0], remove);
			if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
				listCardGameFound = null;
			}
			
			if (listCardGameFound == null && histogram[0] >= dupCount) {
				listCardGameFound = new List<CardGame>();
				for (int i=0; i<listCardGameInMyHand.Count; i++) {
					if(listCardGameInMyHand[i].card.rank == 0) {
						listCardGameFound.Add(listCardGameInMyHand[i]);
					}
				}
				for (int i = listCardGameFound.Count - 1; i >= 0; i--) {
					if (i > dupCount - 1) {
						listCardGameFound.RemoveAt(i);
					}
				}
				if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
					listCardGameFound = null;
				}
			}
			if (listCardGameFound != null && remove) {
				for (int i=0; i<listCardGameFound.Count; i++) {
					listCardGameInMyHand.Remove(listCardGameFound[i]);
				}
			}
		} else if (dupCount == 4) {
			listCardGameFound = new List<CardGame>();
			listCardGameFound = findDupLonHon(listCardGameInMyHand, 4, chosenCard, greaterThan[0], remove);
			if (listCardGameFound != null && chosenCard != null && !listCardGameFound.Contains(chosenCard)) {
					listCardGameFound = null;
			}
			if (listCardGameFound != null && remove) {
				for (int i=0; i<listCardGameFound.Count; i++) {
					listCardGameInMyHand.Remove(listCardGameFound[i]);
				}
			}
		}
		return listCardGameFound;
	}

	/// <summary>
	/// Classifies a full three-group hand into a code, with 0 meaning none applies. Groups are
	/// reordered by sort and scored by checkBo modulo 100, which folds 104 and 204 into 4 and 108
	/// into 8. Codes 1 to 7 come from rank and suit counts over all cards, and from every group
	/// being a flush or a straight. Codes 8 to 14 come from the middle and last group scores. The
	/// first matching test wins.
	/// </summary>
	public static int checkMB(List<CardGame> _chi1, List<CardGame> _chi2, List<CardGame> _chi3) {
	    var chi1 = sort(_chi1);
        var chi2 = sort(_chi2);
        var chi3 = sort(_chi3);
        
		var type1 = checkBo(chi1) % 100;
		var type2 = checkBo(chi2) % 100;
		var type3 = checkBo(chi3) % 100;
		
		List<CardGame> listCard = new List<CardGame>();
		listCard.AddRange(chi1);
		listCard.AddRange(chi2);
		listCard.AddRange(chi3);
		// num1 counts ranks held once. num2 counts ranks held two or three times, and a rank held
		// four times adds 2. Example: six ranks held twice plus one single give num2 = 6, and so
		// code 7 when no earlier code applies.
		int num2 = 0;
		int num1 = 0;
		
		int[] histogram = hist(listCard);
		int[] suits = countSuit(listCard);
		for (int i = 0; i < histogram.Length; i++)
		{
			if (histogram[i] == 1)
			{
				num1++;
			}
			else if (histogram[i] == 2 || histogram[i] == 3)
			{
				num2++;
			}
			else if (histogram[i] == 4)
			{
				num2 = num2 + 2;
			}
		}
		// Code 1: all 13 cards are in one suit.
		if (suits[0] == MAX_NO_OF_CARDS || suits[1] == MAX_NO_OF_CARDS || suits[2] == MAX_NO_OF_CARDS || suits[3] == MAX_NO_OF_CARDS)
		{
			return 1;
		}
		// Code 2: thirteen distinct ranks, each held once.
		if (num1 == MAX_NO_OF_CARDS)
		{
			return 2;
		}
		// Codes 3 and 4: all 13 cards, or 12 of them, lie within suits 0..1 or within suits 2..3.
		if ((suits[0] + suits[1]) == MAX_NO_OF_CARDS || (suits[2] + suits[3]) == MAX_NO_OF_CARDS)
		{
			return 3;
		}
		if ((suits[0] + suits[1]) == 12 || (suits[2] + suits[3]) == 12)
		{
			return 4;
		}

        // checkThung and checkSanh each work from their own group's size, and checkThung needs at
        // least one card in each group.
        if (checkThung(chi1) && checkThung(chi2) && checkThung(chi3))
		{
			return 5;
		}
        if (checkSanh(chi1) && checkSanh(chi2) && checkSanh(chi3))
		{
			return 6;
		}
		if (num2 == 6)
		{
			return 7;
		}
		// From here type2 is the middle group's score and type3 the last group's. The variants
		// without type3 == 3 are tested first, and code 11 covers a type3 of 3 with a middle score
		// below 6.
		if (type2 >= 8 && type3 != 3)
		{
			return 8;
		}
		if (type2 == 7 && type3 != 3)
		{
			return 9;
		}
		if (type2 == 6 && type3 != 3)
		{
			return 10;
		}
		if (type2 >= 8 && type3 == 3)
		{
			return 12;
		}
		if (type2 == 7 && type3 == 3)
		{
			// The constant 13 is returned as a result code here, not as a card count.
			return MAX_NO_OF_CARDS;
		}
		if (type2 == 6 && type3 == 3)
		{
			return 14;
		}
		if (type3 == 3)
		{
			return 11;
		}
		return 0;
    }

    /// <summary>
    /// Reports true when the three groups are out of order: the first group's score must be at
    /// least the second's, and the second's at least the third's. Scores compare modulo 100, and
    /// ties are broken card by card on sorted copies. Without tinhAt, and when the middle score is
    /// 9, 8 or 4, rank 12 cards are written as -1 while comparing so they count as lowest. This
    /// does not apply in a first or second group whose full score is 9, 204 or 0.
    /// </summary>
    public static bool checkBinhLung(List<CardGame> chi1, List<CardGame> chi2, List<CardGame> chi3, bool tinhAt) {
		int a, b, c;
        int tmpA = checkBo(chi1) ;
        a = tmpA % 100;
        int tmpB = checkBo(chi2);
		b = tmpB % 100; 
        c = checkBo(chi3) % 100;
		List<CardGame> _chi1 = null , _chi2 = null, _chi3 = null;
		// Any strictly lower earlier score is out of order. Example: a first group scoring 1
		// against a second scoring 3 gives a < b, so the result is true.
		if (a < b || b < c || a < c)
		{
		    return true;
		}
		// The first two tie and the third differs: compare the sorted first and second groups
		// position by position. A lower first-group card means true, a higher one false, and a
		// full tie false.
		if (a == b && b != c)
		{
		    _chi1 = sort(chi1);
		    _chi2 = sort(chi2);

		    for (int i = 0; i < _chi1.Count; i++)
		    {
                if (!tinhAt)
                {
                    if (b == 9 || b == 8 || b == 4) // quan he theo chi2
                    {
                        // The rank change lands on Card objects shared with the caller's hand, not
                        // on copies made by sort.
                        if (tmpA != 9 && tmpA != 204 && tmpA != 0 && _chi1[i].card.rank == 12)
                        {
                            _chi1[i].card.rank = -1;
                        }
                        if (tmpB != 9 && tmpB != 204 && tmpB != 0 && _chi2[i].card.rank == 12)
                        {
                            _chi2[i].card.rank = -1;
                        }                        
                    }
                }
                
                // At the deciding position, any -1 on these two cards is set back to 12 before
                // returning.
                if(_chi1[i].card.rank < _chi2[i].card.rank)
                {
                    if (!tinhAt)
                    {
                        if (b == 9 || b == 8 || b == 4) // quan he theo chi2
                        {
                            if (_chi1[i].card.rank == -1)
                            {
                                _chi1[i].card.rank = 12;
                            }
                            if (_chi2[i].card.rank == -1)
                            {
                                _chi2[i].card.rank = 12;
                            }
                        }
                    }
                    return true;
                }
		        if (_chi1[i].card.rank > _chi2[i].card.rank)
                {
                    if (!tinhAt)
                    {
                        if (b == 9 || b == 8 || b == 4) // quan he theo chi2
                        {
                            if (_chi1[i].card.rank == -1)
                            {
                                _chi1[i].card.rank = 12;
                            }
                            if (_chi2[i].card.rank == -1)
                            {
                                _chi2[i].card.rank = 12;
                            }
                        }
                    }
                    return false;
                }
		    }
		    return false;
		}
		// The last two tie and the first differs: only three positions are compared, matching the
		// last group's size.
		if (b == c && a != b)
		{
            _chi2 = sort(chi2);
            _chi3 = sort(chi3);
            for (int i = 0; i < 3; i++)
            {
                if (!tinhAt)
                {
                    if (b == 9 || b == 8 || b == 4) // quan he theo chi2
                    {
                        if (tmpB != 9 && tmpB != 204 && tmpB != 0 && _chi2[i].card.rank == 12)
                        {
                            _chi2[i].card.rank = -1;
                        }

                        // The last group's rank 12 is lowered with no score exemption, unlike the
                        // first and second groups.
                        if (_chi3[i].card.rank == 12)
                        {
                            _chi3[i].card.rank = -1;
                        }
                    }
                }
                
                if (_chi2[i].card.rank < _chi3[i].card.rank)
                {
                    if (!tinhAt)
                    {
                        if (b == 9 || b == 8 || b == 4) // quan he theo chi2
                        {
                            if (_chi3[i].card.rank == -1)
                            {
                                _chi3[i].card.rank = 12;
                            }
                            if (_chi2[i].card.rank == -1)
                            {
                                _chi2[i].card.rank = 12;
                            }
                        }
                    }
                    return true;
                }
                if (_chi2[i].card.rank > _chi3[i].card.rank)
                {
                    if (!tinhAt)
                    {
                        if (b == 9 || b == 8 || b == 4) // quan he theo chi2
                        {
                            if (_chi3[i].card.rank == -1)
                            {
                                _chi3[i].card.rank = 12;
                            }
                            if (_chi2[i].card.rank == -1)
                            {
                                _chi2[i].card.rank = 12;
                            }
                        }
                    }
                    return false;
                }
		    }
		    return false;
        }
        // All three tie: the first group is compared against the second until a difference, giving
        // true when the first is lower. Otherwise the second against the third, over three
        // positions, decides.
        if (a == b && b == c)
        {
            _chi1 = sort(chi1);
            _chi2 = sort(chi2);
            _chi3 = sort(chi3);
            for (int i = 0; i < _chi1.Count; i++)
            {
                if (!tinhAt)
                {
                    if (b == 9 || b == 8 || b == 4) // quan he theo chi2
                    {
                        if (tmpA != 9 && tmpA != 204 && tmpA != 0 && _chi1[i].card.rank == 12)
                        {
                            _chi1[i].card.rank = -1;
                        }
                        if (tmpB != 9 && tmpB != 204 && tmpB != 0 && _chi2[i].card.rank == 12)
                        {
                            _chi2[i].card.rank = -1;
                        }
                    }
                }
                
                if(_chi1[i].card.rank < _chi2[i].card.rank)
                {
                    if (!tinhAt)
                    {
                        if (b == 9 || b == 8 || b == 4) // quan he theo chi2
                        {
                            if (_chi1[i].card.rank == -1)
                            {
                                _chi1[i].card.rank = 12;
                            }
                            if (_chi2[i].card.rank == -1)
                            {
                                _chi2[i].card.rank = 12;
                            }
                        }
                    }
                    return true;
                }
                // Equal cards put back any -1 and move on; a higher first-group card breaks out,
                // leaving the second-against-third loop to decide.
                if (_chi1[i].card.rank == _chi2[i].card.rank)
                {
                    if (!tinhAt)
                    {
                        if (b == 9 || b == 8 || b == 4) // quan he theo chi2
                        {
                            if (_chi1[i].card.rank == -1)
                            {
                                _chi1[i].card.rank = 12;
                            }
                            if (_chi2[i].card.rank == -1)
                            {
                                _chi2[i].card.rank = 12;
                            }
                        }
                    }
                }
                else
                {
                    break;
                }
		    }
            for (int i = 0; i < 3; i++)
            {
                if (!tinhAt)
                {
                    if (b == 9 || b == 8 || b == 4) // quan he theo chi2
                    {
                        if (tmpB != 9 && tmpB != 204 && tmpB != 0 && _chi2[i].card.rank == 12)
                        {
                            _chi2[i].card.rank = -1;
                        }
                        if (_chi3[i].card.rank == 12)
                        {
                            _chi3[i].card.rank = -1;
                        }
                    }
                }
                
                if (_chi2[i].card.rank < _chi3[i].card.rank)
                {
                    if (!tinhAt)
                    {
                        if (b == 9 || b == 8 || b == 4) // quan he theo chi2
                        {
                            if (_chi3[i].card.rank == -1)
                            {
                                _chi3[i].card.rank = 12;
                            }
                            if (_chi2[i].card.rank == -1)
                            {
                                _chi2[i].card.rank = 12;
                            }
                        }
                    }
                    return true;
                }
                if (_chi2[i].card.rank > _chi3[i].card.rank)
                {
                    if (!tinhAt)
                    {
                        if (b == 9 || b == 8 || b == 4) // quan he theo chi2
                        {
                            if (_chi3[i].card.rank == -1)
                            {
                                _chi3[i].card.rank = 12;
                            }
                            if (_chi2[i].card.rank == -1)
                            {
                                _chi2[i].card.rank = 12;
                            }
                        }
                    }
                    return false;
                }
		    }
		    return false;
		}

		return false;
    }
	
	/// <summary>
	/// Because the Card list passed on is new, the hist sort inside checkBo leaves the CardGame
	/// hand's order alone.
	/// </summary>
	public static int checkBo(List<CardGame> listCardGameInMyHand)
	{
		return checkBo(getListCardFromCardGame(listCardGameInMyHand));
	}
	
	/// <summary>
	/// Scores a group from rank counts. For five cards, 9, 108 and 8 are same-suit straights, 7
	/// four of a kind, 6 three plus a pair, 5 same suit, 4, 104 and 204 straights, 3 three of a
	/// kind, 2 two pairs and 1 one pair. Three cards only score 3, 1 or 0, and other sizes score 0.
	/// Scores above 100 mark straights holding rank 12, so callers compare with % 100. Example:
	/// ranks 4, 4, 4, 9, 9 hold one triple and one pair, giving 6.
	/// </summary>
	public static int checkBo(List<Card> listCard) {
		int  pair = 0, three = 0, four = 0;
		int[] histogram = hist(listCard);
		for (int i = 0; i < histogram.Length; i++)
		{
			switch (histogram[i])
			{
				case 2:
					pair++;
					break;
				case 3:
					three++;
					break;
				case 4:
					four++;
					break;
			}
		}
        // The same-suit straight is tested first, so it outranks four of a kind and full house.
        if (listCard.Count == 5)
        {
            if (checkThung(listCard) && checkSanh(listCard))
            {
                // Rank 12 with rank 11 scores 9, and rank 12 with rank 2 scores 108; a same-suit
                // straight without rank 12 scores 8.
                if (histogram[12] != 0)
                {
                    if (histogram[11] != 0) // J Q K A 10
                    {
                        return 9;
                    }
                    else if (histogram[2] != 0) // A 2 3 4 5
                    {
                        return 108;// Mậu binh thùng phá sảnh
                    }
                }
                else
                {
                    return 8; // 2 3 4 5 6 7 8 9 10 J Q: thằng lớn nhất là thùng phá sảnh
                }
            }
            else
            {
                if (four == 1) return 7;
                if (three == 1 && pair == 1) return 6;
                if (checkThung(listCard) && !checkSanh(listCard)) return 5;
                // Plain straight: 204 with ranks 12 and 11, 104 with rank 12 but not 11, otherwise
                // 4.
                if (!checkThung(listCard) && checkSanh(listCard))
                {
                    if (histogram[12] != 0)
                    {
                        if (histogram[11] != 0) return 204; // là A 10 J Q K 
                        else return 104;
                    }
                    else return 4;
                }
                if (three == 1 && pair == 0) return 3; // bộ ba
                if (pair == 2) return 2; // hai đôi
                if (pair == 1) return 1; // một đôi
            }
        }
        else if (listCard.Count == 3)
        {
            // A three-card group cannot hold two pairs, so only 3, 1 or 0 can result here.
            if (three == 1 && pair == 0) return 3;
            if (pair == 2) return 2;
            if (pair == 1) return 1;
        }
        return 0;
    }
	
	public static bool checkSanh(List<CardGame> listCardGameInMyHand)
	{
		return checkSanh(getListCardFromCardGame(listCardGameInMyHand));
	}
	
	/// <summary>
	/// Straight test for 3, 5 or 13 cards: some window of consecutive ranks each held exactly once,
	/// or a wrap that pairs rank 12 with the lowest ranks. Thirteen cards pass only if each rank
	/// appears once, and other sizes never pass. Example: three cards of ranks 0, 1, 12 fail every
	/// window but pass the wrap test.
	/// </summary>
	public static bool checkSanh(List<Card> listCard)
	{
		int[] histogram = hist(listCard);
        if (listCard.Count == 3)
        {
            for (int i = 0; i < histogram.Length - 2; i++)
            {
                // Chaining the equalities from histogram[i] == 1 makes every rank in the window
                // exactly 1.
                if (histogram[i] == 1 && histogram[i] == histogram[i + 1] && histogram[i + 1] == histogram[i + 2])
                    return true;
            }
            if (histogram[0] == 1 && histogram[1] == 1 && histogram[12] == 1) // Test Ace
            {
                return true;
            }
        }
        else if (listCard.Count == 5)
        {
            for (int i = 0; i < histogram.Length - 4; i++)
            {
                if (histogram[i] == 1 && histogram[i] == histogram[i + 1] && histogram[i + 1] == histogram[i + 2] && histogram[i + 2] == histogram[i + 3] && histogram[i + 3] == histogram[i + 4])
                    return true;
            }
            if (histogram[0] == 1 && histogram[1] == 1 && histogram[2] == 1 && histogram[3] == 1 && histogram[12] == 1) // Test Ace
            {
                return true;
            }
        }
        else if (listCard.Count == MAX_NO_OF_CARDS)
        {
            for (int i = 0; i < histogram.Length; i++)
            {
                if (histogram[i] != 1)
                {
                    return false;
                }
            }
            return true;
        }
		return false;
	}
	
	public static bool checkThung(List<CardGame> listCardGameInMyHand) 
	{
		return checkThung(getListCardFromCardGame(listCardGameInMyHand));
	}
	
	/// <summary>
	/// Flush test: the count of the first card's suit must equal the list size, so the list must be
	/// non-empty.
	/// </summary>
	public static bool checkThung(List<Card> listCard) 
	{
		int suitCheck = listCard[0].suit;
		int[] hist = countSuit(listCard);
		if (hist[suitCheck] == listCard.Count)
			return true;
		return false;
	}
	
	public static int[] countSuit(List<CardGame> listCardGameInMyHand) 
	{
		return countSuit(getListCardFromCardGame(listCardGameInMyHand));
	}
	
	/// <summary>
	/// Suits must lie in 0..3, or the 4-slot array throws.
	/// </summary>
	public static int[] countSuit(List<Card> listCard)
	{
		int[] histSuit = new int[4];
		for (int i = 0; i < listCard.Count; i++)
		{
			histSuit[listCard[i].suit]++;
		}
		return histSuit;
	}
	
	/// <summary>
	/// The returned list is new, so hist's in-place sort on it does not reorder the CardGame list.
	/// </summary>
	public static List<Card> getListCardFromCardGame(List<CardGame> listCardGame)
	{
		List<Card> listCardResult = new List<Card>();
		for(int i = 0 ; i < listCardGame.Count ; i++){
			listCardResult.Add(listCardGame[i].card);
		}
		return listCardResult;
	}

	/// <summary>
	/// Orders a group by its checkBo score into a new list. Straights, flushes and no-combo groups
	/// go highest rank first, and 104 and 108 put rank 12 first and then ranks 0 upward. Four of a
	/// kind leads with the quad. Triple and pair scores lead with the triple, then the highest
	/// pair, then the second pair, then the rest from high to low. hist still sorts the input in
	/// place. Example: ranks 3, 3, 9, 9, 5 score 2 and come out 9, 9, 3, 3, 5.
	/// </summary>
	public static List<CardGame> sort(List<CardGame> listCardGameInMyHand) {
        int type = checkBo(listCardGameInMyHand);
        int[] arrTemps = hist(listCardGameInMyHand);
		List<CardGame> result = new List<CardGame>();
		// Each rank from 12 down pulls its cards in input order.
		if (type == 9 || type == 8 || type == 5 || type == 4 || type == 204 || type == 0) {
			for (int i = 12 ; i >= 0 ; i--) {
				for(int j = 0 ; j < listCardGameInMyHand.Count ; j++) {
					if(listCardGameInMyHand[j].card.rank == i) {
						result.Add(listCardGameInMyHand[j]);
					}
				}
			}
			return result;
		}
		if (type == 108 || type == 104) {
			for(int j = 0 ; j < listCardGameInMyHand.Count ; j++) {
				if(listCardGameInMyHand[j].card.rank == 12) {
					result.Add(listCardGameInMyHand[j]);
				}
			}
			
			for (int i = 0 ; i < 12 ; i++) {
				for(int j = 0 ; j < listCardGameInMyHand.Count ; j++) {
					if(listCardGameInMyHand[j].card.rank == i) {
						result.Add(listCardGameInMyHand[j]);
					}
				}
			}
			return result;
		}
		// num ends as the rank held four times, and the remaining card follows it.
		if (type == 7) {
			int num = 0;
			for(int i=0;i<arrTemps.Length;i++)
			{
				if(arrTemps[i] == 4)
				{
					num = i;
				}
				
			}
			for(int i = 0 ; i < listCardGameInMyHand.Count ; i++) {
				if(listCardGameInMyHand[i].card.rank == num) {
					result.Add(listCardGameInMyHand[i]);
				}
			}
			
			for (int i = 0 ; i < listCardGameInMyHand.Count ; i++)
			{
				if (!result.Contains(listCardGameInMyHand[i])) {
					result.Add(listCardGameInMyHand[i]);
				}
			}
			return result;
		} 
		if (type == 6 || type == 3 || type == 2 || type == 1) {
			// -1 matches no card, so a group without a triple adds nothing in this step.
			int num = -1;
			for(int i=0;i<arrTemps.Length;i++)
			{
				if(arrTemps[i] == 3)
				{
					num = i;
				}
				
			}
			for(int i = 0 ; i < listCardGameInMyHand.Count ; i++) {
				if(listCardGameInMyHand[i].card.rank == num) {
					result.Add(listCardGameInMyHand[i]);
				}
			}
			num = -1;
			for(int i=arrTemps.Length-1;i >= 0;i--)
			{
				if(arrTemps[i] == 2)
				{
					num = i;
					break;
				}
				
			}
			for(int i = 0 ; i < listCardGameInMyHand.Count ; i++) {
				if(listCardGameInMyHand[i].card.rank == num) {
					result.Add(listCardGameInMyHand[i]);
				}
			}
			// The second pair is the next rank held twice other than num. Reaching rank 0 without
			// one sets num to -1, so nothing is added.
			for(int i=arrTemps.Length-1;i >= 0;i--)
			{
				if(arrTemps[i] == 2 && i != num)
				{
					num = i;
					break;
				} else if (i == 0) {
					num = -1;
				}
			}
			for(int i = 0 ; i < listCardGameInMyHand.Count ; i++) {
				if(listCardGameInMyHand[i].card.rank == num) {
					result.Add(listCardGameInMyHand[i]);
				}
			}
			
			for (int i = 12 ; i >= 0 ; i--) {
				for (int j = 0 ; j < listCardGameInMyHand.Count ; j++) {
					if (listCardGameInMyHand[j].card.rank == i) {
						if (!result.Contains(listCardGameInMyHand[j]))
							result.Add(listCardGameInMyHand[j]);
					}
				}
			}
			return result;
		} 
		return null;
	}
    /// <summary>
    /// Card version of the same score-driven ordering; the result holds the input's Card entries.
    /// </summary>
    public static List<Card> sort(List<Card> listCard)
    {
        int type = checkBo(listCard);
        int[] arrTemps = hist(listCard);
        List<Card> result = new List<Card>();
        if (type == 9 || type == 8 || type == 5 || type == 4 || type == 204 || type == 0)
        {
            for (int i = 12; i >= 0; i--)
            {
                for (int j = 0; j < listCard.Count; j++)
                {
	                if(listCard[j].rank == i)
	                {
	                    result.Add(listCard[j]);
	                }
                }
            }
            return result;
        }
        if (type == 108 || type == 104)
        {
            for (int j = 0; j < listCard.Count; j++)
            {
                if (listCard[j].rank == 12)
                {
                    result.Add(listCard[j]);
                }
            }

            for (int i = 0; i < 12; i++)
            {
                for (int j = 0; j < listCard.Count; j++)
                {
	                if(listCard[j].rank == i)
	                {
	                    result.Add(listCard[j]);
	                }
                }
            }
            return result;
        }
        if (type == 7)
        {
            int num = 0;
            for (int i = 0; i < arrTemps.Length; i++)
            {
	            if(arrTemps[i] == 4)
	            {
	                num = i;
	            }

            }
            for (int i = 0; i < listCard.Count; i++)
            {
	            if(listCard[i].rank == num)
	            {
	                result.Add(listCard[i]);
	            }
            }

            for (int i = 0; i < listCard.Count; i++)
            {
	            if(!result.Contains(listCard[i]))
	            {
	                result.Add(listCard[i]);
	            }
            }
            return result;
        }
        if (type == 6 || type == 3 || type == 2 || type == 1)
        {
            int num = -1;
            for (int i = 0; i < arrTemps.Length; i++)
            {
	            if(arrTemps[i] == 3)
	            {
	                num = i;
	            }

            }
            for (int i = 0; i < listCard.Count; i++)
            {
	            if(listCard[i].rank == num)
	            {
	                result.Add(listCard[i]);
	            }
            }
            num = -1;
            for (int i = arrTemps.Length - 1; i >= 0; i--)
            {
	            if(arrTemps[i] == 2)
	            {
	                num = i;
	                break;
	            }

            }
            for (int i = 0; i < listCard.Count; i++)
            {
	            if(listCard[i].rank == num)
	            {
	                result.Add(listCard[i]);
	            }
            }
            for (int i = arrTemps.Length - 1; i >= 0; i--)
            {
	            if(arrTemps[i] == 2 && i != num)
	            {
	                num = i;
	                break;
	            }
	            else if(i == 0)
	            {
	                num = -1;
	            }
            }
            for (int i = 0; i < listCard.Count; i++)
            {
	            if(listCard[i].rank == num)
	            {
	                result.Add(listCard[i]);
	            }
            }

            for (int i = 12; i >= 0; i--)
            {
	            for (int j = 0; j < listCard.Count; j++)
	            {
		            if (listCard[j].rank == i)
		            {
		                if (!result.Contains(listCard[j]))
		                    result.Add(listCard[j]);
		            }
	            }
            }
            return result;
        }
        return null;
    }
	
	/// <summary>
	/// Returns the cards that form the group's combination. Straights, flushes, full house and
	/// same-suit straights return the whole group. Otherwise it takes the leading cards of sort's
	/// order: four for two pairs or four of a kind, three for a triple, two for a pair and one for
	/// nothing. Example: ranks 7, 7, 12, 9, 2 score 1, sort gives 7, 7, 12, 9, 2, and the header is
	/// the two 7s.
	/// </summary>
	public static List<CardGame> getListCardHeader(List<CardGame> listCardGameInMyHand) 
	{
		int type = checkBo(listCardGameInMyHand);
		List<CardGame> listHeader = new List<CardGame>();
		List<CardGame> listSorted = ConfigCardGameManager.sort(listCardGameInMyHand);
		switch(type){
		case 9://sanhRong
		case 8://sanhThung
		case 6://cu lu
		case 5://thung
		case 4://sanh
		case 204://sanh
		case 104://sanh
		case 108://sanh
			// The whole group is copied in its current order, which the hist call inside sort has
			// just set.
			listHeader.AddRange(listCardGameInMyHand);
			break;
		case 2://hai doi
		case 7://tu quy
			for(int i = 0 ; i < 4 ; i ++)
			{	
				listHeader.Add(listSorted[i]);
			}
			break;
		case 3://sam chi
			for(int i = 0 ; i < 3 ; i ++)
			{	
				listHeader.Add(listSorted[i]);
			}
			break;
		case 1://doi`
			for(int i = 0 ; i < 2 ; i ++)
			{	
				listHeader.Add(listSorted[i]);
			}
			break;
		case 0://mau thau
			listHeader.Add(listSorted[0]);
			break;
		default:
			break;
		}
		return listHeader;
	}
	
	//SortCardToBai
	public static List<Card> sortCard(List<Card> hand)
	{
		// Orders a hand for display by group size: ranks held four times first, then three, then
		// two, each from high rank to low, then every remaining card from high to low. Counts are
		// built locally rather than through hist, so the input list keeps its order. Example:
		// ranks 2, 2, 9, 5, 5, 5 come out 5, 5, 5, 2, 2, 9.
		List<Card> newHand = new List<Card>();
		List<Card> listCardTemp = new List<Card>();
		int[] hist = new int[MAX_NO_OF_CARDS];
		
		for(int i = hist.Length ; i >= 0  ; i--)
		{
			for (int j = 0; j < hand.Count; j++)
			{
				if (hand[j].rank == i)
				{
					hist[i]++;
				}
			}
		}	
		for(int i = hist.Length - 1; i >= 0 ; i--)
		{
			if(hist[i] == 4)
			{
				for (int j = 0; j < hand.Count; j++)
				{
					if (hand[j].rank == i && !newHand.Contains(hand[j]))
					{
						newHand.Add(hand[j]);
					}
				}
			}
		}
		
		
		for(int i = hist.Length - 1; i >= 0 ; i--)
		{
			if(hist[i] == 3)
			{
				for (int j = 0; j < hand.Count; j++)
				{
					if (hand[j].rank == i && !newHand.Contains(hand[j]))
					{
						newHand.Add(hand[j]);
					}
				}
			}
		}
		
		for(int i = hist.Length - 1; i >= 0 ; i--)
		{
			if(hist[i] == 2)
			{
				for (int j = 0; j < hand.Count; j++)
				{
					if (hand[j].rank == i && !newHand.Contains(hand[j]))
					{
						newHand.Add(hand[j]);
					}
				}
			}
		}
		
		// Contains keeps already placed cards from repeating in this final sweep.
		for(int i = hist.Length - 1; i >= 0 ; i--)
		{
			for (int j = 0; j < hand.Count; j++)
			{
				if (hand[j].rank == i && !newHand.Contains(hand[j]))
				{
					newHand.Add(hand[j]);
				}
			}
		}
		
		return newHand;
	} 
	
	
	/// <summary>
	/// Linear search returning the first card with this rank and suit, or null. The Phom helpers
	/// call it with ranks outside 0..12, which simply miss.
	/// </summary>
	public static CardGame findCard(List<CardGame> listCardGameInMyHand, int rank, int suit) 
	{
		for (int i = 0; i < listCardGameInMyHand.Count; i++) {
			if (listCardGameInMyHand[i].card.rank == rank && listCardGameInMyHand[i].card.suit == suit) {
				return listCardGameInMyHand[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Flattens as many runs and sets as greedy extraction finds, runs first, keeping only groups
	/// with at most one scored card. If that finds fewer groups than countAllPhom reports, or
	/// leaves a scored card outside the result, it restarts sets first with no scored-card filter.
	/// Returns null when nothing is found.
	/// </summary>
	public static List<CardGame> getAllPhom(List<CardGame> listCardGameInMyHand, List<CardGame> listCardScored)
	{
		int count = countAllPhom (listCardGameInMyHand);
		List<CardGame> result = new List<CardGame>();
		List<CardGame> temps = new List<CardGame>();
		List<CardGame> cardsFind = new List<CardGame>(listCardGameInMyHand);
		if (count > 0)
		{
			int num = 0;
			// Extraction with remove consumes cardsFind, so each loop ends once no group remains;
			// groups rejected by the filter are still consumed.
			while ((temps = findOnePhomHaveSameSuit(cardsFind, null, true)) != null) {
				if (checkNumCardScoredInPhom(temps, listCardScored) <= 1) {
					result.AddRange(temps);
					num++;
				}
			}

			while ((temps = findOnePhomHaveSameRank(cardsFind, null, true)) != null) {
				if (checkNumCardScoredInPhom(temps, listCardScored) <= 1) {
					result.AddRange(temps);
					num++;
				}
			}
			
			// igen stays true only when every scored card lies in an accepted group.
			bool igen = true;
			for (int i = 0 ; i < listCardScored.Count ; i++)
			{
				if (!result.Contains(listCardScored[i]))
				{
					igen = false;
				}
			}


			if (num < count || !igen)
			{
				result = new List<CardGame>();
				cardsFind = new List<CardGame>(listCardGameInMyHand);
				while ((temps = findOnePhomHaveSameRank(cardsFind, null, true)) != null) {
					result.AddRange(temps);
				}
				while ((temps = findOnePhomHaveSameSuit(cardsFind, null, true)) != null) {
					result.AddRange(temps);
				}
				
			}
		}
		
		
		return result.Count == 0 ? null : result;
	}


	/// <summary>
	/// Recursively decides whether cardgame can form a set or run given earlier scored cards. With
	/// none, it is enough that cardgame completes one with the hand. With one or two, the newest
	/// scored card is peeled off: each run window from getAllCasePhom or set variant from
	/// parseCardSameRank is removed from a hand copy, and the rest is checked with one fewer scored
	/// card. listCardScored must be non-null, since it is copied first, and more than two scored
	/// cards give false.
	/// </summary>
	public static bool CheckCardCanScore(List<CardGame> listCardGameInMyHand, List<CardGame> listCardScored, CardGame cardgame)
	{
		List<CardGame> cardsFind = new List<CardGame>(listCardGameInMyHand);
		List<CardGame> listCardScore = new List<CardGame>(listCardScored);
		List<CardGame> phom = new List<CardGame>();
		List<CardGame> result = new List<CardGame>();
		int[] histogram = hist(cardsFind);
		if (listCardScored == null || listCardScored.Count == 0) {
			if ((phom = findOnePhomHaveSameRank(cardsFind, cardgame, false)) != null || (phom = findOnePhomHaveSameSuit(cardsFind, cardgame, false)) != null) {
				Debug.Log("co vao co ma");
				return true;
			}
		} else if (listCardScore.Count == 1) {
			CardGame tempScoreCard = listCardScore[0];
			listCardScore.Remove(tempScoreCard);
			// With a chosen card, the run search returns a run that contains it, or null.
			if ((result = findOnePhomHaveSameSuit(cardsFind, tempScoreCard, false)) != null) {
				
				List<List<CardGame>> listAllCasePhom = getAllCasePhom (result, tempScoreCard, listCardScore);
				for (int i = 0; i < listAllCasePhom.Count; i++) {
					cardsFind = new List<CardGame>(listCardGameInMyHand);
					for (int j = 0; j < listAllCasePhom[i].Count; j++) {
						if (cardsFind.Contains(listAllCasePhom[i][j])) {
							cardsFind.Remove(listAllCasePhom[i][j]);
						}
					}
					if (CheckCardCanScore(cardsFind, listCardScore, cardgame)) {
						return true;
					}
				}
			}
			// Fresh copies are needed because the run attempt reassigned cardsFind and
			// listCardScore.
			cardsFind = new List<CardGame>(listCardGameInMyHand);
			listCardScore = new List<CardGame>(listCardScored);
			tempScoreCard = listCardScore[0];


			if ((result = findOnePhomHaveSameRank(cardsFind, tempScoreCard, false)) != null) {
				List<List<CardGame>> listAllCasePhom = parseCardSameRank (result, listCardScore);
				listCardScore.Remove(tempScoreCard);
				for (int i = 0; i < listAllCasePhom.Count; i++) {
					cardsFind = new List<CardGame>(listCardGameInMyHand);
					for (int j = 0; j < listAllCasePhom[i].Count; j++) {
						if (cardsFind.Contains(listAllCasePhom[i][j])) {
							cardsFind.Remove(listAllCasePhom[i][j]);
						}
					}
					if (CheckCardCanScore(cardsFind, listCardScore, cardgame)) {
						return true;
					}
				} 
			}
		} else if (listCardScored.Count == 2) {
			CardGame tempScoreCard = listCardScore[1];
			listCardScore.Remove(tempScoreCard);
			// remove edits cardsFind here, but it is rebuilt from the hand before each later use.
			if ((result = findOnePhomHaveSameSuit(cardsFind, tempScoreCard, true)) != null) {
					
				List<List<CardGame>> listAllCasePhom = getAllCasePhom (result, tempScoreCard, listCardScore);
				for (int i = 0; i < listAllCasePhom.Count; i++) {
					cardsFind = new List<CardGame>(listCardGameInMyHand);
					for (int j = 0; j < listAllCasePhom[i].Count; j++) {
						if (cardsFind.Contains(listAllCasePhom[i][j])) {
							cardsFind.Remove(listAllCasePhom[i][j]);
						}
					}
					if (CheckCardCanScore(cardsFind, listCardScore, cardgame)) {
						return true;
					}
				}
			}
			cardsFind = new List<CardGame>(listCardGameInMyHand);
			listCardScore = new List<CardGame>(listCardScored);
			tempScoreCard = listCardScore[1];

			if ((result = findOnePhomHaveSameRank(cardsFind, tempScoreCard, false)) != null) {
				listCardScore = new List<CardGame>(listCardScored);
				List<List<CardGame>> listAllCasePhom = parseCardSameRank (result, listCardScore);
				listCardScore.Remove(tempScoreCard);
				
				for (int i = 0; i < listAllCasePhom.Count; i++) {
					cardsFind = new List<CardGame>(listCardGameInMyHand);
					for (int j = 0; j < listAllCasePhom[i].Count; j++) {
						if (cardsFind.Contains(listAllCasePhom[i][j])) {
							cardsFind.Remove(listAllCasePhom[i][j]);
						}
					}
					if (CheckCardCanScore(cardsFind, listCardScore, cardgame)) {
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Decides whether cardgame may be discarded. It never may when it is a scored card and always
	/// may when nothing is scored. Otherwise the hand without it must still leave the scored cards
	/// placeable. More than two scored cards give false.
	/// </summary>
	public static bool checkCardCanCast(List<CardGame> listCardGameInMyHand, List<CardGame> listCardScored, CardGame cardgame) {
		List<CardGame> cardsFind = new List<CardGame>(listCardGameInMyHand);
		List<CardGame> listCardScore = new List<CardGame>(listCardScored);
		if (listCardScore.Contains (cardgame)) {
			return false;
		}
		cardsFind = new List<CardGame>(listCardGameInMyHand);
		listCardScore = new List<CardGame>(listCardScored);
		List<CardGame> result = null;
		List<List<CardGame>> listAllCasePhom = new List<List<CardGame>>();
		cardsFind.Remove(cardgame);
		if (listCardScore.Count == 0) {
			return true;
		} else if (listCardScore.Count == 1) {
			// Each loop body returns at once, so these act as if statements: one set or run with
			// the scored card is enough.
			while ((result = findOnePhomHaveSameRank(cardsFind, listCardScore[0], true)) != null) {
				return true;
			}

			while ((result = findOnePhomHaveSameSuit(cardsFind, listCardScore[0], true)) != null) {
				return true;
			}

		} else if (listCardScore.Count == 2) {
			// The second scored card is tested with CheckCardCanScore against the first, on the
			// hand without cardgame.
			CardGame tempScoreCard = listCardScore[1];
			listCardScore.Remove(listCardScore[1]);
			return CheckCardCanScore(cardsFind, listCardScore, tempScoreCard);
		}
		return false;
	}

	/// <summary>
	/// Gathers hand cards that extend the opponent's groups. First comes at most one card of the
	/// rank of a set found in opCard. Then, pass after pass, any card that completes a same-suit
	/// run with the opponent cards plus cards already sent is taken. Works on copies and edits the
	/// real hand only with remove; returns null when nothing fits.
	/// </summary>
	public static List<CardGame> checkCanSendCardToOp(List<CardGame> listCardGameInMyHand, List<CardGame> opCard, bool remove) {
		if (opCard == null || opCard.Count == 0) return null;
		List<CardGame> listCardGameInMyHandTemp = new List<CardGame>(listCardGameInMyHand);
		List<CardGame> opCardTemp = new List<CardGame>(opCard);
		List<CardGame> result = null;
		List<CardGame> canOpcheckList = new List<CardGame>();
		// Only the first hand card of the set's rank is taken, because of the break.
		if ((result = findOnePhomHaveSameRank(opCardTemp, null, false)) != null) {
			for (int i = 0; i < listCardGameInMyHandTemp.Count; i++) {
				if (listCardGameInMyHandTemp[i].card.rank == result[0].card.rank) {
					canOpcheckList.Add(listCardGameInMyHandTemp[i]);
					if (!opCardTemp.Contains(listCardGameInMyHandTemp[i])) {
						opCardTemp.Add(listCardGameInMyHandTemp[i]);
					}
					break;
				}
			}
		}
		// Each pass walks the hand copy from the end and stops at the first card that fits, so
		// later passes see the enlarged pile. Example: the opponent holds ranks 5, 6, 7 of one
		// suit, and the hand holds 8 then 9 of it. Pass one rejects 9, since no run with 9 exists
		// yet, and takes 8; pass two takes 9; pass three finds an empty copy and ends.
		bool loop = true;
		while (loop) {
			int count = 0;
			int total = listCardGameInMyHandTemp.Count;
			for (int i = total - 1; i >= 0; i--) {
				if ((result = findOnePhomHaveSameSuit(opCardTemp, listCardGameInMyHandTemp[i], false)) != null) {
					canOpcheckList.Add(listCardGameInMyHandTemp[i]);
					if (!opCardTemp.Contains(listCardGameInMyHandTemp[i])) {
						opCardTemp.Add(listCardGameInMyHandTemp[i]);
					}
					listCardGameInMyHandTemp.Remove(listCardGameInMyHandTemp[i]);
					break;
				}
				count++;
			}
			// No card fitted on this pass, or the copy is empty with both counts 0.
			if (count == total) {
				loop = false;
			}
		}
		if (remove) {
			for (int i = canOpcheckList.Count - 1; i >= 0; i--) {
				if (listCardGameInMyHand.Contains(canOpcheckList[i]))
					listCardGameInMyHand.Remove(canOpcheckList[i]);
			}
		}
		return canOpcheckList.Count > 0 ? canOpcheckList : null;
	}

	//tinh bai sort theo chi
	public static List<CardGame> sortByCombo(List<CardGame> listCardGameInMyHand, List<CardGame> listScored, int count)
	{
		// Orders a hand for play. Cards in runs and sets from the three-argument getAllPhom come
		// first, then remaining cards that have a partial partner, then cards with none. Each
		// block runs from rank 11 down to 0 with rank 12 last, and a swap pass then puts matching
		// suits of close pairs side by side. Every placed card is removed from the caller's list,
		// which ends up empty.
		List<CardGame> listPlay = new List<CardGame> ();
		List<CardGame> temps1 = new List<CardGame> ();
		List<CardGame> listscore = new List<CardGame> ();
		List<CardGame> listScore = new List<CardGame> (listScored);

		List<CardGame> listCacPhom = getAllPhom (listCardGameInMyHand, listScored, count);
		//add phom vao list chi
		listPlay.AddRange (listCacPhom);

		//remove cards da~
		for (int i = 0; i < listPlay.Count; i++) {
			listCardGameInMyHand.Remove(listPlay[i]);
		}

		List<CardGame> arrList = new List<CardGame>();

		// Ranks 11 down to 0, then rank 12, so rank 12 is ordered as the lowest.
		for (int i = MAX_NO_OF_CARDS-2; i >=0; i--) {
			for (int j = 0; j < listCardGameInMyHand.Count; j++) {
				if(listCardGameInMyHand[j].card.rank == i) {
					arrList.Add(listCardGameInMyHand[j]);
				}
			}
		}
		for (int i = 0; i < listCardGameInMyHand.Count; i++)
		{
			if (listCardGameInMyHand[i].card.rank == MAX_NO_OF_CARDS-1)
			{
				arrList.Add(listCardGameInMyHand[i]);
			}
		}
		
		List<CardGame> temps = new List<CardGame>();
		for (int i = 0; i < arrList.Count; i++)
		{
			CardGame cardgame = arrList [i];

			// A card with no other-suit card of its rank and no same-suit card within two ranks is
			// moved to temps. Rank 12 never gets a suit neighbour from findOneSemiPhomSameSuit.
			if (findOneSemiPhomSameRank(new List<CardGame>(arrList), cardgame, false) == null && findOneSemiPhomSameSuit(new List<CardGame>(arrList), cardgame, false) == null)
			{
				temps.Add(arrList[i]);
				Debug.Log("rac "+arrList[i].card.rank+ "  "+arrList[i].card.suit);
				if (findOneSemiPhomSameRank(new List<CardGame>(arrList), cardgame, false) == null) {
					Debug.Log("rank null");
				}
				if (findOneSemiPhomSameSuit(new List<CardGame>(arrList), cardgame, false) == null) {
					Debug.Log("suit null");
				}
			}
		}
		
		for (int i = 0; i < temps.Count; i++)
		{
			arrList.Remove(temps[i]);
		}

		List<CardGame> tempArrs = new List<CardGame>(arrList);
		arrList.Clear ();
		for (int i = MAX_NO_OF_CARDS-2; i >=0; i--) {
			for (int j = 0; j < tempArrs.Count; j++) {
				if(tempArrs[j].card.rank == i) {
					arrList.Add(tempArrs[j]);
				}
			}
		}
		for (int i = 0; i < tempArrs.Count; i++)
		{
			if (tempArrs[i].card.rank == MAX_NO_OF_CARDS-1)
			{
				arrList.Add(tempArrs[i]);
			}
		}

		for (int i = MAX_NO_OF_CARDS-2; i >=0; i--) {
			for (int j = 0; j < temps.Count; j++) {
				if(temps[j].card.rank == i) {
					arrList.Add(temps[j]);
				}
			}
		}
		for (int i = 0; i < temps.Count; i++)
		{
			if (temps[i].card.rank == MAX_NO_OF_CARDS-1)
			{
				arrList.Add(temps[i]);
			}
		}

		CardGame[] arrTemp = new CardGame[arrList.Count];

		for (int i = 0; i < arrTemp.Length; i++) {
			arrTemp[i] = arrList[i];
		}

		// Windows of four: when two pairs one or two ranks apart sit together, swaps bring
		// matching suits next to each other. Example: 7 suit 1, 7 suit 2, 6 suit 1, 6 suit 3. The
		// first card's suit matches the third's, so the 7s swap, giving 7 suit 2, 7 suit 1, 6 suit
		// 1, 6 suit 3.
		for (int i = 0; i < arrTemp.Length - 3; i++) {
			//Case1: xuat hien 2 doi thong
			if (arrTemp[i].card.rank == arrTemp[i + 1].card.rank) {
				//Case the doi thong a1, a2, b1, b2: A1,B1, A2, B2
				if (arrTemp [i + 2].card.rank == arrTemp [i + 3].card.rank) {
					if (arrTemp[i].card.rank == arrTemp[i + 2].card.rank + 2 || arrTemp[i].card.rank == arrTemp[i + 2].card.rank + 1)
					{
						if (arrTemp [i].card.suit == arrTemp [i + 2].card.suit)  
						{
							swap (ref arrTemp [i], ref arrTemp [i + 1]);
							
						} else if (arrTemp[i].card.suit == arrTemp[i+3].card.suit) {
							swap (ref arrTemp [i], ref arrTemp [i + 1]);
							swap (ref arrTemp [i + 2], ref arrTemp [i + 3]);
						}
					}
				} else if (arrTemp [i + 2].card.rank == arrTemp [i].card.rank - 2 && arrTemp [i + 2].card.suit == arrTemp [i].card.suit) {
					// A pair followed by a card two ranks lower in the first card's suit: swapping
					// the pair puts that suit next to the lower card.
					swap (ref arrTemp [i], ref arrTemp [i + 1]);
				} else if (arrTemp [i + 3].card.rank == arrTemp [i].card.rank - 2 && arrTemp [i + 3].card.suit == arrTemp [i].card.suit) {
					swap (ref arrTemp [i], ref arrTemp [i + 1]);
					swap (ref arrTemp [i + 2], ref arrTemp [i + 3]);
				}
			} else if (arrTemp [i + 2].card.rank == arrTemp [i + 1].card.rank) {
				//Case: 2 doi thong khong theo qui luat {a1, b2, a3, b4}
				if (arrTemp[i].card.rank == arrTemp[i + 1].card.rank + 2 || arrTemp[i].card.rank == arrTemp[i + 1].card.rank + 1)
				{
					// A single followed by a pair one or two ranks lower: when the single's suit
					// matches the pair's second card, that card moves up beside it.
					if (arrTemp [i].card.suit == arrTemp [i + 2].card.suit) 
					{
						swap (ref arrTemp [i+2], ref arrTemp [i + 1]);
					}
				}
			}
		}

		arrList.Clear ();
		for (int i = 0; i < arrTemp.Length; i++) {
			arrList.Add (arrTemp [i]);
		}

		// Every remaining card is in arrList, so this empties the caller's list.
		for (int i = 0; i < arrList.Count; i++) {
			listCardGameInMyHand.Remove(arrList[i]);
		}

		for (int i = 0; i < arrList.Count; i++) {
			listPlay.Add(arrList[i]);
		}

		int[] arrTemps = hist (listCardGameInMyHand);

		for (int i = arrTemps.Length - 2; i >= 0; i--) {
			for (int j = listCardGameInMyHand.Count - 1; j >= 0; j--) {
				if (listCardGameInMyHand [j].card.rank == i) {
					listPlay.Add (listCardGameInMyHand [j]);
					listCardGameInMyHand.Remove(listCardGameInMyHand [j]);
				}
			}
		}
		listPlay.AddRange (listCardGameInMyHand);
		
		return listPlay;
	}

	/// <summary>
	/// Exchanges two array slots through ref parameters, as used on arrTemp elements.
	/// </summary>
	public static void swap(ref CardGame c1, ref CardGame c2) {
		CardGame cardgame = c1;
		c1 = c2;
		c2 = cardgame;
	}

	/// <summary>
	/// Finds one set of three or more cards of a single rank, trying ranks 11 down to 0 and only
	/// then rank 12. The whole rank group is returned, up to four cards. With choseCard the set
	/// must contain it, and the card joins the search pool if it is missing from the hand. The hand
	/// is sorted in place, and with remove the set's cards that are in the hand are taken out; null
	/// means no set.
	/// </summary>
	public static List<CardGame> findOnePhomHaveSameRank(List<CardGame> listCardGameInMyHand, CardGame choseCard, bool remove)
	{
		listCardGameInMyHand.Sort (delegate (CardGame c1, CardGame c2) {
			if (c1.card.rank != c2.card.rank) 
				return c1.card.rank - c2.card.rank;
			return c1.card.suit - c2.card.suit;
		}
		);

		List<CardGame> arrCard = new List<CardGame>(listCardGameInMyHand);
		if (choseCard != null && !arrCard.Contains(choseCard)) {
			arrCard.Add(choseCard);
		}
		List<CardGame> result = new List<CardGame>();

		int[] histogram = hist (arrCard);
		for (int i = histogram.Length-2; i >= 0; i--)
		{
			if (histogram[i] >= 3)
			{
				for (int j = arrCard.Count - 1; j >= 0; j--)
				{
					if (arrCard[j].card.rank == i)
					{
						result.Add(arrCard[j]);
						arrCard.Remove(arrCard[j]);
					}
				}
				// Without choseCard the highest qualifying rank wins. With it, a set lacking it is
				// discarded, but its cards stay out of arrCard for the rest of this call.
				if (choseCard != null) {
					if (result.Contains(choseCard)) {
						break;
					} else {
						result.Clear();
					}
				} else {
					break;
				}
			}
		}
		// Rank 12 is tried only when no other set was kept.
		if (result.Count == 0 && histogram[MAX_NO_OF_CARDS-1] >= 3) {
			for (int j = arrCard.Count - 1; j >= 0; j--)
			{
				if (arrCard[j].card.rank == MAX_NO_OF_CARDS-1)
				{
					result.Add(arrCard[j]);
					arrCard.Remove(arrCard[j]);
				}
			}
			if (choseCard != null) {
				if (!result.Contains(choseCard)) {
					result.Clear();
				}
			}
		}
		if (result.Count != 0 && remove) {
			for (int j = 0; j < result.Count; j++) {
				if (listCardGameInMyHand.Contains(result[j]))
					listCardGameInMyHand.Remove(result[j]);
			}
		}

		return result.Count == 0 ? null : result;
	}
	
	/// <summary>
	/// Finds one same-suit run of three or more consecutive ranks, scanning suits 0..3 and tops 11
	/// down to 2. A run at j, j-1, j-2 is extended downward while ranks are held, wrapping from
	/// rank 0 to rank 12. If a suit yields none, the short wrap 12, 0, 1 is tried. With choseCard
	/// the run must contain it. The hand is sorted in place and, with remove, loses the run's
	/// cards.
	/// </summary>
	public static List<CardGame> findOnePhomHaveSameSuit(List<CardGame> listCardGameInMyHand, CardGame choseCard, bool remove)
	{
		listCardGameInMyHand.Sort (delegate (CardGame c1, CardGame c2) {
			if (c1.card.rank != c2.card.rank) 
				return c1.card.rank - c2.card.rank;
			return c1.card.suit - c2.card.suit;
		}
		);
		
		
		List<CardGame> arrCard = new List<CardGame>(listCardGameInMyHand);
		if (choseCard != null && !arrCard.Contains(choseCard)) {
			arrCard.Add(choseCard);
		}
		List<CardGame> result = new List<CardGame>();
		
		int[] histogram = hist (arrCard);

        List<CardGame> arr = new List<CardGame>();
        bool tempDone = false;
        for (int i = 0; i < 4; i++)
        {
            if (tempDone)
            {
                break;
            }
            arr.Clear();
            for (int j = 0; j < arrCard.Count; j++)
            {
                if (arrCard[j].card.suit == i)
                {
                    arr.Add(arrCard[j]);
                }
            }
            histogram = hist(arr);
            // Stopping at 2 keeps j-2 at least 0, and rank 12 is never a run's top here.
            for (int j = histogram.Length - 2; j >= 2; j--)
            {
                if (tempDone)
                {
                    break;
                }
                // The counts are rebuilt each step because a rejected run has already been removed
                // from arr.
                histogram = hist(arr);

                if (histogram[j] != 0 && histogram[j - 1] != 0 && histogram[j - 2] != 0)
                {
                    result.Add(findCard(arr, j, i));
                    result.Add(findCard(arr, j - 1, i));
                    result.Add(findCard(arr, j - 2, i));
                    arr.Remove(findCard(arr, j, i));
                    arr.Remove(findCard(arr, j - 1, i));
                    arr.Remove(findCard(arr, j - 2, i));
                    arrCard.Remove(findCard(arrCard, j, i));
                    arrCard.Remove(findCard(arrCard, j - 1, i));
                    arrCard.Remove(findCard(arrCard, j - 2, i));
                    // The extension uses the counts from before extraction. k = -1 is turned into
                    // rank 12 so a run through rank 0 can continue there, then reset so the loop
                    // ends. Example: a suit holding 0, 1, 2, 3 and 12 gives j = 3 with 3, 2, 1.
                    // Then 0 is added, k maps to 12, which is added, and the run is 3, 2, 1, 0,
                    // 12.
                    for (int k = j - 3; k >= -1; k--)
                    {
                        if (k == -1)
                        {
                            k = MAX_NO_OF_CARDS-1;
                        }
                        if (histogram[k] == 0)
                        {
                            break;
                        }
                        result.Add(findCard(arr, k, i));
                        arr.Remove(findCard(arr, k, i));
                        arrCard.Remove(findCard(arrCard, k, i));
                        if (k == MAX_NO_OF_CARDS-1)
                        {
                            k = -1;
                        }
                    }
                    if (choseCard != null)
                    {
                        if (result.Contains(choseCard))
                        {
                            tempDone = true;
                            break;
                        }
                        result.Clear();
                    }
                    else
                    {
                        tempDone = true;
                        break;
                    }

                }
            }
            if (result.Count == 0)
            {
                if (tempDone)
                {
                    break;
                }
                // The wrap 12, 0, 1 counts as a three-card run.
                if (histogram[MAX_NO_OF_CARDS-1] != 0 && histogram[0] != 0 && histogram[1] != 0)
                {
                    result.Add(findCard(arr, MAX_NO_OF_CARDS-1, i));
                    result.Add(findCard(arr, 0, i));
                    result.Add(findCard(arr, 1, i));
                    arr.Remove(findCard(arr, MAX_NO_OF_CARDS-1, i));
                    arr.Remove(findCard(arr, 0, i));
                    arr.Remove(findCard(arr, 1, i));
                    arrCard.Remove(findCard(arrCard, MAX_NO_OF_CARDS-1, i));
                    arrCard.Remove(findCard(arrCard, 0, i));
                    arrCard.Remove(findCard(arrCard, 1, i));
                    if (choseCard != null)
                    {
                        if (result.Contains(choseCard))
                        {
                            tempDone = true;
                            break;
                        }
                        result.Clear();
                    }
                    else
                    {
                        tempDone = true;
                        break;
                    }
                }
            }
        }
		if (result.Count != 0 && remove) {
			for (int j = 0; j < result.Count; j++) {
				if (listCardGameInMyHand.Contains(result[j]))
					listCardGameInMyHand.Remove(result[j]);
			}
		}

		return result.Count == 0 ? null : result;
	}
	
	/// <summary>
	/// Finds a partial set. With choseCard it collects the other-suit cards of its rank. result
	/// starts with choseCard, so a count of 1 means no partner and returns null. Without choseCard
	/// only rank 11 is examined, since the loop breaks after its first rank. The hand is sorted in
	/// place.
	/// </summary>
	public static List<CardGame> findOneSemiPhomSameRank(List<CardGame> listCardGameInMyHand, CardGame choseCard, bool remove)
	{
		listCardGameInMyHand.Sort (delegate (CardGame c1, CardGame c2) {
			if (c1.card.rank != c2.card.rank) 
				return c1.card.rank - c2.card.rank;
			return c1.card.suit - c2.card.suit;
		}
		);
		
		List<CardGame> arrCard = new List<CardGame>(listCardGameInMyHand);
		if (choseCard != null && !arrCard.Contains(choseCard)) {
			arrCard.Add(choseCard);
		}
		List<CardGame> result = new List<CardGame>();
		result.Add (choseCard);
		int[] histogram = hist (arrCard);
		histogram = hist(arrCard);
		if (choseCard == null) {
			for (int i = histogram.Length - 2; i >= 0; i--)
			{
				for (int j = arrCard.Count - 1; j >= 0; j--)
				{
					if (arrCard[j].card.rank == i)
					{
						result.Add(arrCard[j]);
						arrCard.RemoveAt(j);
					}
				}
				break;
			}
			if (result.Count == 0 && histogram[12] == 2) {	
					for (int j = arrCard.Count - 1; j >= 0; j--)
					{
						if (arrCard[j].card.rank == 12)
						{
							result.Add(arrCard[j]);
							arrCard.RemoveAt(j);
						}
					}
			}
		} else {
			for (int j = arrCard.Count - 1; j >= 0; j--) {
				if (arrCard[j].card.rank == choseCard.card.rank && arrCard[j].card.suit != choseCard.card.suit) {
					result.Add(arrCard[j]);
					arrCard.RemoveAt(j);
				}
			}
		}
		if (result.Count != 0 && remove) {
			for (int j = 0; j < result.Count; j++) {
				if (listCardGameInMyHand.Contains(result[j]))
					listCardGameInMyHand.Remove(result[j]);
			}
		}
		return result.Count <= 1 ? null : result;
	}
	
	/// <summary>
	/// Finds a partial same-suit run. With choseCard it looks one or two ranks below, then one or
	/// two above (never rank 12), and may add the card three ranks away on that side; a chosen rank
	/// 12 gets nothing. Example: chosen rank 5 with ranks 4 and 2 in its suit gives 5, 4, 2.
	/// Without choseCard, suits 0..3 are scanned from rank 11 down for a same-suit pair that is
	/// adjacent or one gap apart. result always starts with choseCard.
	/// </summary>
	public static List<CardGame> findOneSemiPhomSameSuit(List<CardGame> listCardGameInMyHand, CardGame choseCard, bool remove)
	{
		listCardGameInMyHand.Sort (delegate (CardGame c1, CardGame c2) {
			if (c1.card.rank != c2.card.rank) 
				return c1.card.rank - c2.card.rank;
			return c1.card.suit - c2.card.suit;
		}
		);
		
		
		List<CardGame> arrCard = new List<CardGame>(listCardGameInMyHand);
		if (choseCard != null && !arrCard.Contains(choseCard)) { //Khi chọn 1 lá chỉ
			arrCard.Add(choseCard);
		}
		List<CardGame> result = new List<CardGame>();
		List<CardGame> arr = new List<CardGame>();
		result.Add(choseCard);
		bool tempDone = false;
		if (choseCard == null) {
			for (int i = 0; i < 4; i++)
			{
				if (tempDone) {
					break;
				}
				arr.Clear();
				for (int j = 0; j < arrCard.Count; j++)
				{
					if (arrCard[j].card.suit == i)
					{
						arr.Add(arrCard[j]);
					}
				}
				if (tempDone) {
					break;
				}
				int[] histogram = hist(arr);
				for (int j = histogram.Length - 2; j >= 1; j--)
				{
					if (tempDone) {
						break;
					}
					// Above rank 1, a pair may be adjacent or skip one rank.
					if (j > 1) {
						if (histogram[j] != 0 && histogram[j-1] != 0)
						{
							result.Add(findCard(arr, j, i));
							result.Add(findCard(arr, j-1, i));
							arr.Remove(findCard(arr, j, i));
							arr.Remove(findCard(arr, j-1, i));
							arrCard.Remove(findCard(arrCard, j, i));
							arrCard.Remove(findCard(arrCard, j-1, i));
							tempDone = true;
							break;
						} else if (histogram[j] != 0 && histogram[j-2] != 0)
						{
							result.Add(findCard(arr, j, i));
							result.Add(findCard(arr, j-2, i));
							arr.Remove(findCard(arr, j, i));
							arr.Remove(findCard(arr, j-2, i));
							arrCard.Remove(findCard(arrCard, j, i));
							arrCard.Remove(findCard(arrCard, j-2, i));
							tempDone = true;
							break;
						}
					} else {
						// At rank 1, the lower partner may be rank 0 or rank 12.
						if (histogram[j] != 0 && histogram[j-1] != 0)
						{
							result.Add(findCard(arr, j, i));
							result.Add(findCard(arr, j-1, i));
							arr.Remove(findCard(arr, j, i));
							arr.Remove(findCard(arr, j-1, i));
							arrCard.Remove(findCard(arrCard, j, i));
							arrCard.Remove(findCard(arrCard, j-1, i));
							tempDone = true;
							break;
						} else if (histogram[j] != 0 && histogram[MAX_NO_OF_CARDS-1] != 0)
						{
							result.Add(findCard(arr, j, i));
							result.Add(findCard(arr, MAX_NO_OF_CARDS-1, i));
							arr.Remove(findCard(arr, j, i));
							arr.Remove(findCard(arr, MAX_NO_OF_CARDS-1, i));
							arrCard.Remove(findCard(arrCard, j, i));
							arrCard.Remove(findCard(arrCard, MAX_NO_OF_CARDS-1, i));
							tempDone = true;
							break;
						} 
					}
				}
			}
		} else {
			arr.Clear();
			for (int i = 0; i < arrCard.Count; i++)
			{
				if (arrCard[i].card.suit == choseCard.card.suit)
				{
					arr.Add(arrCard[i]);
				}
			}
			if (choseCard.card.rank < MAX_NO_OF_CARDS-1) {
				if (findCard(arr, choseCard.card.rank-1, choseCard.card.suit) != null) {
					result.Add(findCard(arr, choseCard.card.rank-1, choseCard.card.suit));
					if (findCard(arr, choseCard.card.rank-3, choseCard.card.suit) != null)
						result.Add(findCard(arr, choseCard.card.rank-3, choseCard.card.suit));
				} else if (findCard(arr, choseCard.card.rank-2, choseCard.card.suit) != null) {
					result.Add(findCard(arr, choseCard.card.rank-2, choseCard.card.suit));
					if (findCard(arr, choseCard.card.rank-3, choseCard.card.suit) != null)
						result.Add(findCard(arr, choseCard.card.rank-3, choseCard.card.suit));
				} else if (findCard(arr, choseCard.card.rank+1, choseCard.card.suit) != null) {
					if (findCard(arr, choseCard.card.rank+1, choseCard.card.suit).card.rank != MAX_NO_OF_CARDS-1) {
						result.Add(findCard(arr, choseCard.card.rank+1, choseCard.card.suit));
						if (findCard(arr, choseCard.card.rank+3, choseCard.card.suit) != null)
							result.Add(findCard(arr, choseCard.card.rank+3, choseCard.card.suit));
					}
				} else if (findCard(arr, choseCard.card.rank+2, choseCard.card.suit) != null) {
					if (findCard(arr, choseCard.card.rank+2, choseCard.card.suit).card.rank != MAX_NO_OF_CARDS-1) {
						result.Add(findCard(arr, choseCard.card.rank+2, choseCard.card.suit));
						if (findCard(arr, choseCard.card.rank+3, choseCard.card.suit) != null)
							result.Add(findCard(arr, choseCard.card.rank+3, choseCard.card.suit));
					}
				}
			}
		}
		if (result.Count != 0 && remove) {
			for (int j = 0; j < result.Count; j++) {
				if (listCardGameInMyHand.Contains(result[j]))
					listCardGameInMyHand.Remove(result[j]);
			}
		}
		
		return result.Count <= 1 ? null : result;
	}
	
	/// <summary>
	/// Counts groups extracted greedily in two orders, sets then runs and runs then sets, and
	/// returns the larger count.
	/// </summary>
	public static int countAllPhom(List<CardGame> listCardGameInMyHand)
	{
		List<CardGame> cardsFind = new List<CardGame>(listCardGameInMyHand);
		List<CardGame> tempFind;
		int countSameRank = 0;
		int countSameSuit = 0;
		while ((tempFind = findOnePhomHaveSameRank(cardsFind, null, true)) != null) {
			countSameRank++;
		}
		while ((tempFind = findOnePhomHaveSameSuit(cardsFind, null, true)) != null) {
			countSameRank++;
		}
		cardsFind.Clear ();

		cardsFind = new List<CardGame>(listCardGameInMyHand);
		while ((tempFind = findOnePhomHaveSameSuit(cardsFind, null, true)) != null) {
			countSameSuit++;
		}
		while ((tempFind = findOnePhomHaveSameRank(cardsFind, null, true)) != null) {
			countSameSuit++;
		}
		return countSameRank >= countSameSuit ? countSameRank : countSameSuit;
	}
	
	/// <summary>
	/// True when greedy extraction, sets first and then runs first as a second try, leaves no card,
	/// or leaves exactly one from a 10-card hand; an empty hand is also true. Example: ten cards
	/// forming three groups of three plus one stray leave one card, so the result is true.
	/// </summary>
	public static bool checkU(List<CardGame> listCardGameInMyHand)
	{
		if (listCardGameInMyHand.Count == 0) return true;
		List<CardGame> cardsFind = new List<CardGame>(listCardGameInMyHand);
		int numberCardInHand = cardsFind.Count;
		List<CardGame> phom;
		while ((phom = findOnePhomHaveSameRank(cardsFind, null, true)) != null) {;}
		while ((phom = findOnePhomHaveSameSuit(cardsFind, null, true)) != null) {;}
		if (cardsFind.Count > 1 || (cardsFind.Count == 11 && numberCardInHand == 9)) {
			cardsFind = new List<CardGame>(listCardGameInMyHand);
			while ((phom = findOnePhomHaveSameSuit(cardsFind, null, true)) != null) {;}
			while ((phom = findOnePhomHaveSameRank(cardsFind, null, true)) != null) {;}

			if (cardsFind.Count > 1 || (cardsFind.Count == 11 && numberCardInHand == 9)) {
				return false;
			} else if ((cardsFind.Count == 1 && numberCardInHand == 10) || cardsFind.Count == 0) {

				return true;
			}
		} else if ((cardsFind.Count == 1 && numberCardInHand == 10) || cardsFind.Count == 0) {

			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Compares the two extraction orders. Runs longer than five are split by parseCard around
	/// scored cards, and each group holding a scored card crosses off one. Returns 2 only when the
	/// runs-first order leaves fewer cards, crosses off every scored card and leaves at most one
	/// card; every other case returns 1.
	/// </summary>
	public static int countU(List<CardGame> listCardGameInMyHand, List<CardGame> listScored)
	{
		List<CardGame> cardsFind = new List<CardGame>(listCardGameInMyHand);
		List<CardGame> phom;
		List<CardGame> listscore = new List<CardGame>(listScored);
		List<List<CardGame>> listcase1 = new List<List<CardGame>>();
		while ((phom = findOnePhomHaveSameRank(cardsFind, null, true)) != null) {
			listcase1.Add(phom);
		}
		while ((phom = findOnePhomHaveSameSuit(cardsFind, null, true)) != null) {
			if (phom.Count <= 5) {
				listcase1.Add(phom);
			} else {
				List<List<CardGame>> result1 = parseCard(phom, listscore);
				for (int i = 0; i < result1.Count; i++) {
					listcase1.Add(result1[i]);
				}
			}
		}
		bool breakcase = true;
		// Walking groups from the end, a group holding a scored card is dropped from the list and
		// that scored card is crossed off once. What remains in listscore counts scored cards
		// outside any group.
		for (int i = listcase1.Count - 1; i >= 0; i--) {
			for (int j = 0; j < listscore.Count; j++) {
				if (listcase1[i].Contains(listscore[j])) {
					listcase1.Remove(listcase1[i]);
					listscore.Remove(listscore[j]);
					break;
				}
			}
		}
		int c1 = cardsFind.Count;
		int num1 = listscore.Count;
		cardsFind = new List<CardGame>(listCardGameInMyHand);
		listscore = new List<CardGame>(listScored);
		listcase1 = new List<List<CardGame>>();
		while ((phom = findOnePhomHaveSameSuit(cardsFind, null, true)) != null) {
			if (phom.Count <= 5) {
				listcase1.Add(phom);
			} else {
				List<List<CardGame>> result1 = parseCard(phom, listscore);
				for (int i = 0; i < result1.Count; i++) {
					listcase1.Add(result1[i]);
				}
			}
		}
		while ((phom = findOnePhomHaveSameRank(cardsFind, null, true)) != null) {
			listcase1.Add(phom);
		}
		for (int i = listcase1.Count - 1; i >= 0; i--) {
			for (int j = 0; j < listscore.Count; j++) {
				if (listcase1[i].Contains(listscore[j])) {
					listcase1.Remove(listcase1[i]);
					listscore.Remove(listscore[j]);
					break;
				}
			}
		}
		int c2 = cardsFind.Count;
		Debug.Log("count 2 = "+c2);
		int num2 = listscore.Count;
		Debug.Log("numscore2 = "+num2);
		if (c1 < c2 && num1 == 0) {
			if (c1 <= 1) {
				return 1;
			} 
		} else if (c2 < c1 && num2 == 0) {
			if (c2 <= 1) {
				return 2;
			}
		}
		cardsFind = new List<CardGame>(listCardGameInMyHand);
		listscore = new List<CardGame>(listScored);
		listcase1 = new List<List<CardGame>>();
		return 1;
	}

	/// <summary>
	/// Lists sub-runs of a run. Cards are ordered ranks 11 down to 0, then rank 12. Each window of
	/// 3, 4 or 5 consecutive positions is kept if it contains chosenCard (any window when it is
	/// null) and at most one scored card. A three-card run is checked as a whole. Example: run 8,
	/// 7, 6, 5 with chosen 5 keeps 7, 6, 5 and 8, 7, 6, 5.
	/// </summary>
	public static List<List<CardGame>> getAllCasePhom(List<CardGame> listPhom, CardGame chosenCard, List<CardGame> listCardScore) {
		List<CardGame> cardsFind = listPhom;
		int[] histOfCardInPhom = hist (cardsFind);
		List<CardGame> temp = new List<CardGame> ();
		//sap sep bài soi trong cay
		for (int i = MAX_NO_OF_CARDS-2; i >=0; i--) {
			for (int j = 0; j < cardsFind.Count; j++) {
				if(cardsFind[j].card.rank == i) {
					temp.Add(cardsFind[j]);
				}
			}
		}
		for (int i = 0; i < cardsFind.Count; i++)
		{
			if (cardsFind[i].card.rank == MAX_NO_OF_CARDS-1)
			{
				temp.Add(cardsFind[i]);
			}
		}
		List<List<CardGame>> listCardGameFound = new List<List<CardGame>>();
		List<CardGame> listAnh = new List<CardGame>();
		if (temp.Count == 3) {
			if (checkCardScoredInPhom (listPhom, chosenCard) && checkNumCardScoredInPhom (temp, listCardScore) <= 1) {
				listCardGameFound.Add(temp);
			}
			return listCardGameFound;
		}
		if (temp.Count > 3) {
			for (int i = 0; i <= temp.Count - 3; i++) {
				listAnh = new List<CardGame>();
				for (int j = i; j < i + 3; j++) {
					listAnh.Add (temp [j]);
				}
				if (checkCardScoredInPhom(listAnh, chosenCard) && checkNumCardScoredInPhom(listAnh, listCardScore) <= 1) {
					listCardGameFound.Add(listAnh);
				}
			}
			for (int i = 0; i <= temp.Count - 4; i++) {
				listAnh = new List<CardGame>();
				for (int j = i; j < i+4; j++) {
					listAnh.Add(temp [j]);
				}
				if (checkCardScoredInPhom(listAnh, chosenCard) && checkNumCardScoredInPhom(listAnh, listCardScore) <= 1) {
					listCardGameFound.Add(listAnh);
				}
			}
			for (int i = 0; i <= temp.Count - 4; i++) {
				listAnh = new List<CardGame>();
				for (int j = i; j < i+4; j++) {
					listAnh.Add(temp [j]);
				}
				if (checkCardScoredInPhom(listAnh, chosenCard) && checkNumCardScoredInPhom(listAnh, listCardScore) <= 1) {
					listCardGameFound.Add(listAnh);
				}
			}
			for (int i = 0; i <= temp.Count - 5; i++) {
				listAnh = new List<CardGame>();
				for (int j = i; j < i+5; j++) {
					listAnh.Add(temp [j]);
				}
				if (checkCardScoredInPhom(listAnh, chosenCard) && checkNumCardScoredInPhom(listAnh, listCardScore) <= 1) {
					listCardGameFound.Add(listAnh);
				}
			}
		}
		
		return listCardGameFound;
	}

	/// <summary>
	/// Turns a set into alternatives: the set itself, then three-card subsets. When no card matches
	/// a scored card by rank and suit, each card is left out in turn. When one does (the last match
	/// found counts), only subsets that keep that card are added. A three-card set is returned
	/// alone. Example: a set of four whose third card is scored yields the set plus three subsets,
	/// each missing one of the other cards.
	/// </summary>
	public static List<List<CardGame>> parseCardSameRank(List<CardGame> phom, List<CardGame> listCardScored) {
		List<List<CardGame>> result = new List<List<CardGame>>();
		if (phom.Count == 3) {
			result.Add(phom);
			return result;
		}
		result.Add (phom);
		List<CardGame> tempPhom = new List<CardGame>(phom);
		CardGame tempCg = null;
		//check de khuyen doi phom khac cho quan he U
		for (int j = 0; j < tempPhom.Count; j++) {
			for (int k = 0; k < listCardScored.Count; k++) {
				if (listCardScored[k].card.rank == tempPhom[j].card.rank && listCardScored[k].card.suit == tempPhom[j].card.suit) {
					tempCg = tempPhom[j];
				}
			}
		}
		if (tempCg == null) {
			for (int j = 0; j < tempPhom.Count; j++) {
				List<CardGame> listTemp = new List<CardGame>(tempPhom);
				listTemp.RemoveAt(j);
				result.Add(listTemp);
			}
		}
		for (int j = 0; j < tempPhom.Count; j++) {
			List<CardGame> listTemp = new List<CardGame>(tempPhom);
			if (tempCg == null || (tempCg.card.rank == tempPhom[j].card.rank && tempCg.card.suit == tempPhom[j].card.suit))
				continue;
			listTemp.RemoveAt(j);
			result.Add(listTemp);
		}
		return result;
	}

	/// <summary>
	/// Splits a long run around its scored cards. Cards are ordered 11 down to 0 then rank 12, and
	/// practicalNum is the position of the first scored card in that order. At most one scored card
	/// returns the ordered run whole; two cut it into two pieces and three into three. Example: run
	/// 11 down to 5 with scored 9 and 6 gives order 11, 10, 9, 8, 7, 6, 5 and practicalNum 2, so
	/// the pieces are 11, 10, 9 and 8, 7, 6, 5.
	/// </summary>
	public static List<List<CardGame>> parseCard(List<CardGame> phom, List<CardGame> listCardScored) {
		List<CardGame> correctCardsPho = new List<CardGame>();
		List<List<CardGame>> result = new List<List<CardGame>>();
		List<CardGame> temp = new List<CardGame>();
		List<CardGame> temp1 = new List<CardGame>();
		List<CardGame> anh = new List<CardGame>();
		for (int k = 0; k < listCardScored.Count; k++) {
			for (int j = 0; j < phom.Count; j++) {
				if (phom[j].card.rank == listCardScored[k].card.rank && phom[j].card.suit == listCardScored[k].card.suit) {
					correctCardsPho.Add(phom[j]);
				}
			}
		}

		for (int i = MAX_NO_OF_CARDS-2; i >= 0; i--) {
			for (int j = 0; j < phom.Count; j++) {
				if (phom[j].card.rank == i) {
					temp.Add(phom[j]);
				}
			}
		}
		for (int i = 0; i < phom.Count; i++) {
			if (phom[i].card.rank == MAX_NO_OF_CARDS-1) {
				temp.Add(phom[i]);
			}
		}
		for (int k = MAX_NO_OF_CARDS-2; k >= 0; k--) {
			for (int j = 0; j < correctCardsPho.Count; j++) {
				if (correctCardsPho[j].card.rank == k) {
					temp1.Add(correctCardsPho[j]);
				}
			}
		}
		for (int i = 0; i < correctCardsPho.Count; i++) {
			if (correctCardsPho[i].card.rank == MAX_NO_OF_CARDS-1) {
				temp1.Add(correctCardsPho[i]);
			}
		}
		// practicalNum stays 0 when no scored card is in the run.
		int practicalNum = 0;
		for (int j = 0; j < temp.Count; j++) {
			if (temp1.Count > 0 && temp[j].card.rank == temp1[0].card.rank && temp[j].card.suit == temp1[0].card.suit) {
				practicalNum = j;
				break;
			}
		}
		if (temp1.Count <= 1) {
			result.Add(temp);
			return result;
		} else if (temp1.Count == 2) {
			// A first scored card in the top three cuts after position 3; otherwise the cut falls
			// at the scored card itself.
			if (practicalNum >= 0 && practicalNum < 3) {
				anh = new List<CardGame>();
				for (int i = 0; i < 3; i++) {
					anh.Add(temp[i]);
				}
				result.Add(anh);
				anh = new List<CardGame>();
				for (int i = 3; i < temp.Count; i++) {
					anh.Add(temp[i]);
				}
				result.Add(anh);
				anh = new List<CardGame>();
			} else {
				anh = new List<CardGame>();
				for (int i = 0; i < practicalNum; i++) {
					anh.Add(temp[i]);
				}
				result.Add(anh);
				anh = new List<CardGame>();
				for (int i = practicalNum; i < temp.Count; i++) {
					anh.Add(temp[i]);
				}
				result.Add(anh);
				anh = new List<CardGame>();
			}
			
		} else if (temp1.Count == 3) {
			// Three pieces: cut at 3 and 6 when the first scored card is in the top three,
			// otherwise starting at practicalNum and practicalNum + 3.
			if (practicalNum < 3) {
				anh = new List<CardGame>();
				for (int i = 0; i < 3; i++) {
					anh.Add(temp[i]);
				}
				result.Add(anh);
				anh = new List<CardGame>();
				for (int i = 3; i < 6; i++) {
					anh.Add(temp[i]);
				}
				result.Add(anh);
				anh = new List<CardGame>();
				for (int i = 6; i < temp.Count; i++) {
					anh.Add(temp[i]);
				}
				result.Add(anh);
				anh = new List<CardGame>();
			} else {
				anh = new List<CardGame>(); 
				for (int i = 0; i < practicalNum; i++) {
					anh.Add(temp[i]);
				}
				result.Add(anh);
				anh = new List<CardGame>(); 
				for (int i = practicalNum; i < practicalNum + 3; i++) {
					anh.Add(temp[i]);
				}
				result.Add(anh);
				anh = new List<CardGame>();
				for (int i = practicalNum + 3; i < temp.Count; i++) {
					anh.Add(temp[i]);
				}
				result.Add(anh);
				anh = new List<CardGame>();
			}
		}
		return result;
	}

	/// <summary>
	/// Counts matches by rank and suit values rather than references, so equal cards held in
	/// different objects still match.
	/// </summary>
	public static int checkNumCardScoredInPhom(List<CardGame> listPhom, List<CardGame> listScore) {
		int num = 0;
		for (int i=0; i<listPhom.Count; i++) {
			for (int j=0; j<listScore.Count; j++) {
				if (listPhom[i].card.rank == listScore[j].card.rank && listPhom[i].card.suit == listScore[j].card.suit) {
					num++;
				}
			}
		}
		return num;
	}
	
	/// <summary>
	/// A null card passes, which lets getAllCasePhom skip the containment filter.
	/// </summary>
	public static bool checkCardScoredInPhom(List<CardGame> listPhom, CardGame listScore) {
		bool check = false;
		if (listScore == null) {
			return true;
		}
		for (int i=0; i<listPhom.Count; i++) {
			if (listPhom[i].card.rank == listScore.card.rank && listPhom[i].card.suit == listScore.card.suit) {
				check = true;
			}
		}
		return check;
	}
	
	//tinh bai bat U
	public static List<List<CardGame>> sortU(List<CardGame> listCardGameInMyhand, List<CardGame> listCardScore)
	{
		// Tries to arrange the hand into groups covering at least nine cards and returns them.
		// Greedy sets only and runs only are gathered first, each keeping groups with at most one
		// scored card. Three runs or nine run cards win, then three sets. Otherwise it takes the
		// first set or run, tries each of its variants and fills the rest greedily in both orders.
		// It returns the first arrangement reaching nine cards, else the last one tried, or an
		// empty list.
		List<CardGame> listInHand = new List<CardGame>(listCardGameInMyhand);
		List<CardGame> tempCardGames = null;
		List<CardGame> listScore = new List<CardGame>(listCardScore);
		List<List<CardGame>> listCase1 = new List<List<CardGame>>();
		List<List<CardGame>> listCase2 = new List<List<CardGame>>();
		List<List<CardGame>> result = new List<List<CardGame>>();
		//tim phom cung bai
		while ((tempCardGames = findOnePhomHaveSameRank(listInHand, null, true)) != null) {
			if (checkNumCardScoredInPhom(tempCardGames, listScore) <= 1) {
				listCase1.Add(tempCardGames);
			}
		}

		listInHand = new List<CardGame>(listCardGameInMyhand);
		//tim phom cung chat voi it nhat 1 diem co so
		//khong cung bai hon 1 diem co so lan nao
		while ((tempCardGames = findOnePhomHaveSameSuit(listInHand, null, true)) != null) {
			if (checkNumCardScoredInPhom(tempCardGames, listScore) <= 1) {
				listCase2.Add(tempCardGames);
			}
		}

		int num1 = 0;
		for (int i = 0; i < listCase2.Count; i++) {
			num1 += listCase2[i].Count;
		}
		// Runs take priority over sets when both would qualify.
		if (listCase2.Count == 3 || num1 >= 9) {
			return listCase2;
		} else if (listCase1.Count == 3) {

			return listCase1;
		}

		Debug.Log ("listcase1.Count= "+listCase1.Count);
		Debug.Log ("listcase2.Count= "+listCase2.Count);

		listInHand = new List<CardGame>(listCardGameInMyhand);
		// The starting group is a set when the greedy sets were not more numerous than the runs,
		// otherwise a run.
		if (listCase1.Count <= listCase2.Count) {
			Debug.Log("gg");
			if ((tempCardGames = findOnePhomHaveSameRank(listInHand, null, false)) != null) {
				tempCardGames = findOnePhomHaveSameRank(listInHand, null, false);
				listCase1 = parseCardSameRank(tempCardGames, listScore);
				if (listCase1.Count > 0) {
					for (int i = 0; i < listCase1.Count; i++) {
						result.Clear();
						result.Add(listCase1[i]);
						listInHand = new List<CardGame>(listCardGameInMyhand);
						for (int j = 0; j < listCase1[i].Count; j++) {
							if (listInHand.Contains(listCase1[i][j])) {
								listInHand.Remove(listCase1[i][j]);
							}
						}
						// Snapshots taken after the starting group, so the second fill order
						// restarts from the same state.
						List<CardGame> listincheck = new List<CardGame>(listInHand);
						List<List<CardGame>> saveresult = new List<List<CardGame>>(result);
						while ((tempCardGames = findOnePhomHaveSameSuit(listInHand, null, true)) != null) {
							result.Add(tempCardGames);
						}
						while ((tempCardGames = findOnePhomHaveSameRank(listInHand, null, true)) != null) {
							result.Add(tempCardGames);
						}
						int num = 0;
						for (int j = 0; j < result.Count; j++) {
							num += result[j].Count;
						}
						// Nine covered cards is the success threshold.
						if (num >= 9) {
							return result;
						} else {
							listInHand.Clear();
							listInHand = new List<CardGame>(listincheck);

							result.Clear();
							result = new List<List<CardGame>>(saveresult);
							while ((tempCardGames = findOnePhomHaveSameRank(listInHand, null, true)) != null) {
								result.Add(tempCardGames);
							}
							while ((tempCardGames = findOnePhomHaveSameSuit(listInHand, null, true)) != null) {
								result.Add(tempCardGames);
							}
							num = 0;
							for (int j = 0; j < result.Count; j++) {
								num += result[j].Count;
							}
							if (num >= 9) {
								return result;
							}
						}
					}
				} else {
					tempCardGames = findOnePhomHaveSameRank(listInHand, null, true);
					listCase1 = parseCardSameRank(tempCardGames, listScore);
					for (int i = 0; i < listCase1.Count; i++) {
						result.Clear();
						result.Add(listCase1[i]);
						listInHand = new List<CardGame>(listCardGameInMyhand);
						for (int j = 0; j < listCase1[i].Count; j++) {
							if (listInHand.Contains(listCase1[i][j])) {
								listInHand.Remove(listCase1[i][j]);
							}
						}
						List<CardGame> listincheck = new List<CardGame>(listInHand);
						List<List<CardGame>> saveresult = new List<List<CardGame>>(result);
						while ((tempCardGames = findOnePhomHaveSameSuit(listInHand, null, true)) != null) {
							result.Add(tempCardGames);
						}
						while ((tempCardGames = findOnePhomHaveSameRank(listInHand, null, true)) != null) {
							result.Add(tempCardGames);
						}
						int num = 0;
						for (int j = 0; j < result.Count; j++) {
							num += result[j].Count;
						}
						if (num >= 9) {
							return result;
						} else {
							listInHand.Clear();
							listInHand = new List<CardGame>(listincheck);

							result.Clear();
							result = new List<List<CardGame>>(saveresult);
							while ((tempCardGames = findOnePhomHaveSameRank(listInHand, null, true)) != null) {
								result.Add(tempCardGames);
							}
							while ((tempCardGames = findOnePhomHaveSameSuit(listInHand, null, true)) != null) {
								result.Add(tempCardGames);
							}
							num = 0;
							for (int j = 0; j < result.Count; j++) {
								num += result[j].Count;
							}
							if (num >= 9) {
								return result;
							}
						}
					}
				}
			}
		} else {
			if ((tempCardGames = findOnePhomHaveSameSuit(listInHand, null, false)) != null) {
				tempCardGames = findOnePhomHaveSameSuit(listInHand, null, false);
				listCase2 = getAllCasePhom(tempCardGames, null, listScore);
				Debug.Log(listCase2.Count > 0);
				if (listCase2.Count > 0) {
					for (int i = 0; i < listCase2.Count; i++) {
						result.Clear();
						result.Add(listCase2[i]);
						listInHand = new List<CardGame>(listCardGameInMyhand);
						for (int j = 0; j < listCase2[i].Count; j++) {
							if (listInHand.Contains(listCase2[i][j])) {
								listInHand.Remove(listCase2[i][j]);
								Debug.Log(listCase2[i][j].card.rank + "  " +listCase2[i][j].card.suit);
							}
						}
						List<CardGame> listincheck = new List<CardGame>(listInHand);
						List<List<CardGame>> saveresult = new List<List<CardGame>>(result);
						while ((tempCardGames = findOnePhomHaveSameSuit(listInHand, null, true)) != null) {
							result.Add(tempCardGames);
						}
						while ((tempCardGames = findOnePhomHaveSameRank(listInHand, null, true)) != null) {
							result.Add(tempCardGames);
						}
						int num = 0;
						for (int j = 0; j < result.Count; j++) {
							num += result[j].Count;
						}
						Debug.Log("num2 = "+num);
						if (num >= 9) {
							return result;
						} else {
							listInHand.Clear();
							listInHand = new List<CardGame>(listincheck);
							result.Clear();
							result = new List<List<CardGame>>(saveresult);
							while ((tempCardGames = findOnePhomHaveSameRank(listInHand, null, true)) != null) {
								result.Add(tempCardGames);
							}
							while ((tempCardGames = findOnePhomHaveSameSuit(listInHand, null, true)) != null) {
								result.Add(tempCardGames);
							}
							num = 0;
							for (int j = 0; j < result.Count; j++) {
								num += result[j].Count;
							}
							if (num >= 9) {
								return result;
							}
						}
					}
				} else {
					tempCardGames = findOnePhomHaveSameSuit(listInHand, null, true);
					listCase2 = getAllCasePhom(tempCardGames, null, listScore);
					for (int i = 0; i < listCase2.Count; i++) {
						result.Clear();
						result.Add(listCase2[i]);
						listInHand = new List<CardGame>(listCardGameInMyhand);
						for (int j = 0; j < listCase2[i].Count; j++) {
							if (listInHand.Contains(listCase2[i][j])) {
								listInHand.Remove(listCase2[i][j]);
							}
						}
						List<CardGame> listincheck = new List<CardGame>(listInHand);
						List<List<CardGame>> saveresult = new List<List<CardGame>>(result);
						while ((tempCardGames = findOnePhomHaveSameSuit(listInHand, null, true)) != null) {
							result.Add(tempCardGames);
						}
						while ((tempCardGames = findOnePhomHaveSameRank(listInHand, null, true)) != null) {
							result.Add(tempCardGames);
						}
						int num = 0;
						for (int j = 0; j < result.Count; j++) {
							num += result[j].Count;
						}
						if (num >= 9) {
							return result;
						} else {
							listInHand.Clear();
							listInHand = new List<CardGame>(listincheck);
							result.Clear();
							result = new List<List<CardGame>>(saveresult);
							while ((tempCardGames = findOnePhomHaveSameRank(listInHand, null, true)) != null) {
								result.Add(tempCardGames);
							}
							while ((tempCardGames = findOnePhomHaveSameSuit(listInHand, null, true)) != null) {
								result.Add(tempCardGames);
							}
							num = 0;
							for (int j = 0; j < result.Count; j++) {
								num += result[j].Count;
							}
							if (num >= 9) {
								return result;
							}
						}
					}
				}
			}
		}
		return result;
	}
	
	
	//hàm sort cho case tính bài Chi đầu
	public static List<CardGame> getAllPhom(List<CardGame> listCardGameInMyHand, List<CardGame> listScored, int count)
	{
		// Builds a flat list of cards in sets and runs, with count choosing the order: 1 for sets
		// first, 0 for runs first. With no scored cards it is plain greedy extraction. With one or
		// two, the group containing the first scored card is expanded into variants, and each is
		// tried with the rest filled greedily. When no such group exists the call repeats with the
		// other count value, except that one scored card with count 0 yields an empty list.
		List<CardGame> result = new List<CardGame>();
		List<CardGame> temps = new List<CardGame>();
		List<CardGame> listscore = new List<CardGame> (listScored);
		List<CardGame> listCardGameInMyHand0 = new List<CardGame> (listCardGameInMyHand);
		listCardGameInMyHand0 = sort (listCardGameInMyHand0);
		List<List<CardGame>> listCase1 = new List<List<CardGame>>();
		List<List<CardGame>> listCase2 = new List<List<CardGame>>();
		
		//chua danh bia
		if (listScored.Count == 0) {
			result.Clear();
			if (count == 1) {
				listCardGameInMyHand0 = new List<CardGame>(listCardGameInMyHand);
				listscore = new List<CardGame> (listScored);
				result.Clear();
				
				while ((temps = findOnePhomHaveSameRank(listCardGameInMyHand0, null, true)) != null) {
					result.AddRange(temps);
				}
				while ((temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, null, true)) != null) {
					result.AddRange(temps);
				}
				
				
			}else if (count == 0) {
				listCardGameInMyHand0 = new List<CardGame>(listCardGameInMyHand);
				listscore = new List<CardGame> (listScored);
				result.Clear();
				while ((temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, null, true)) != null) {
					result.AddRange(temps);
				}
				while ((temps = findOnePhomHaveSameRank(listCardGameInMyHand0, null, true)) != null) {
					result.AddRange(temps);
				}
				
			}
			
			
		}
		
		//neu danh chi dau cay 1 bai 
		else if (listScored.Count == 1)
		{
			if (count == 1) {
				Debug.Log("listScored.Count==1 count ==1");
				listCardGameInMyHand0 = new List<CardGame>(listCardGameInMyHand);
				listscore = new List<CardGame> (listScored);
				int num = 0;
				// parseCardSameRank gives the set and its subsets, and each is tried as the
				// starting group.
				if ((temps = findOnePhomHaveSameRank(listCardGameInMyHand0, listscore[0], false)) != null) {
					Debug.Log("findOnePhomHaveSameRank");
					listCase2 = parseCardSameRank (temps, listscore);
					for (int j = 0; j < listCase2.Count; j++) {
						listCase1.Clear();
						int num1 = 0;
						listCardGameInMyHand0 = new List<CardGame> (listCardGameInMyHand);
						for (int i = 0; i < listCase2 [j].Count; i++) {
							listCardGameInMyHand0.Remove (listCase2 [j] [i]);
						}
						listCase1.Add (listCase2[j]);
						while ((temps = findOnePhomHaveSameRank(listCardGameInMyHand0, null, true)) != null) {
							listCase1.Add(temps);
						}
						while ((temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, null, true)) != null) {
							listCase1.Add(temps);
						}
						for (int i = 0; i < listCase1.Count; i++) {
							num1 += listCase1[i].Count;
						}
						if (num1 > num) {
							num = num1;
						}
					}
					// The second pass replays the variants and stops at the first whose total
					// equals the best, so listCase1 holds that arrangement.
					for (int j = 0; j < listCase2.Count; j++) {
						listCase1.Clear();
						int num1 = 0;
						listCardGameInMyHand0 = new List<CardGame> (listCardGameInMyHand);
						for (int i = 0; i < listCase2 [j].Count; i++) {
							listCardGameInMyHand0.Remove (listCase2 [j] [i]);
						}
						listCase1.Add (listCase2[j]);
						while ((temps = findOnePhomHaveSameRank(listCardGameInMyHand0, null, true)) != null) {
							listCase1.Add(temps);
						}
						while ((temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, null, true)) != null) {
							listCase1.Add(temps);
						}
						for (int i = 0; i < listCase1.Count; i++) {
							num1 += listCase1[i].Count;
						}
						if (num1 == num) {
							break;
						}
					}
				} else {
					listCase1.Add(getAllPhom (listCardGameInMyHand, listScored, 0));
				}
				
				
			} else if (count == 0) {
				Debug.Log("listScored.Count==1 count ==0");
				Debug.Log(listscore.Count);
				listCardGameInMyHand0 = new List<CardGame>(listCardGameInMyHand);
				listscore = new List<CardGame> (listScored);
				int num = 0;
				if ((temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, listscore[0], false)) != null) {
					Debug.Log("findOnePhomHaveSameSuit");
					temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, listscore[0], false);
					// getAllCasePhom keeps only windows that contain the scored card.
					listCase2 = getAllCasePhom(temps, listscore[0], listscore);
					for (int i = 0; i < listCase2.Count; i++) {
						listCase1.Clear();
						int num1 = 0;
						listCardGameInMyHand0 = new List<CardGame> (listCardGameInMyHand);
						for (int j = 0; j < listCase2[i].Count; j++) {
							listCardGameInMyHand0.Remove (listCase2 [i] [j]);
						}
						listCase1.Add(listCase2[i]);
						while ((temps = findOnePhomHaveSameRank(listCardGameInMyHand0, null, true)) != null) {
							listCase1.Add(temps);
						}
						while ((temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, null, true)) != null) {
							listCase1.Add(temps);
						}
						for (int j = 0; j < listCase1.Count; j++) {
							num1 += listCase1[j].Count;
						}
						if (num1 > num) {
							num = num1;
						}
					}
					for (int i = 0; i < listCase2.Count; i++) {
						int num1 = 0;
						listCase1.Clear();
						listCardGameInMyHand0 = new List<CardGame> (listCardGameInMyHand);
						for (int j = 0; j < listCase2[i].Count; j++) {
							listCardGameInMyHand0.Remove (listCase2 [i] [j]);
						}
						listCase1.Add(listCase2[i]);
						while ((temps = findOnePhomHaveSameRank(listCardGameInMyHand0, null, true)) != null) {
							listCase1.Add(temps);
						}
						while ((temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, null, true)) != null) {
							listCase1.Add(temps);
						}
						for (int j = 0; j < listCase1.Count; j++) {
							num1 += listCase1[j].Count;
						}
						if (num1 == num) {
							break;
						}
					}
				}
				
			} else {
				listCase1.Add(getAllPhom(listCardGameInMyHand, listScored, 1));
			}
		}
		
		//neu danh chi dau cay 2 bai
		else if (listScored.Count == 2)
		{
			int num2 = 0;
			if (count == 1) {
				listCardGameInMyHand0 = new List<CardGame>(listCardGameInMyHand);
				listscore = new List<CardGame> (listScored);
				if ((temps = findOnePhomHaveSameRank(listCardGameInMyHand0, listscore[0], false)) != null) {
					listCase1.Add(temps);
					listCase2 = parseCardSameRank (temps, listscore);
					for (int j = 0; j < listCase2.Count; j++) {
						listCase1.Clear();
						int num1 = 0;
						listCardGameInMyHand0 = new List<CardGame> (listCardGameInMyHand);
						for (int i = 0; i < listCase2[j].Count; i++) {
							listCardGameInMyHand0.Remove(listCase2[j][i]);
						}
						listCase1.Add(listCase2[j]);
						// The first pass fills with groups that must contain the second scored
						// card; the second pass fills without that constraint.
						while ((temps = findOnePhomHaveSameRank(listCardGameInMyHand0, listscore[1], true)) != null) {
							listCase1.Add(temps);
						}
						while ((temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, listscore[1], true)) != null) {
							listCase1.Add(temps);
						}
						for (int i = 0; i < listCase1.Count; i++) {
							num1 += listCase1[i].Count;
						}
						if (num1 > num2) {
							num2 = num1;
						}
					}
					for (int j = 0; j < listCase2.Count; j++) {
						int num1 = 0;
						listCase1.Clear();
						listCardGameInMyHand0 = new List<CardGame> (listCardGameInMyHand);
						for (int i = 0; i < listCase2[j].Count; i++) {
							listCardGameInMyHand0.Remove(listCase2[j][i]);
						}
						listCase1.Add(listCase2[j]);
						while ((temps = findOnePhomHaveSameRank(listCardGameInMyHand0, null, true)) != null) {
							listCase1.Add(temps);
						}
						while ((temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, null, true)) != null) {
							listCase1.Add(temps);
						}
						for (int i = 0; i < listCase1.Count; i++) {
							num1 += listCase1[i].Count;
						}
						if (num1 == num2) {
							break;
						}
					}
				} else {
					listCase1.Add(getAllPhom (listCardGameInMyHand, listScored, 0));
				}
			} else if (count == 0)
			{
				listCardGameInMyHand0 = new List<CardGame>(listCardGameInMyHand);
				listscore = new List<CardGame> (listScored);
				if ((temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, listscore[0], false)) != null) {
					temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, listscore[0], false);
					listCase1.Add(temps);
					listCase2 = getAllCasePhom(temps, listscore[0], listscore);
					for (int j = 0; j < listCase2.Count; j++) {
						listCase1.Clear();
						int num1 = 0;
						listCardGameInMyHand0 = new List<CardGame> (listCardGameInMyHand);
						for (int i = 0; i < listCase2[j].Count; i++) {
							listCardGameInMyHand0.Remove(listCase2[j][i]);
						}
						// Here the greedy runs for the second scored card are added before the
						// starting window.
						while ((temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, listscore[1], true)) != null) {
							listCase1.Add(temps);
						}
						listCase1.Add(listCase2[j]);
						while ((temps = findOnePhomHaveSameRank(listCardGameInMyHand0, listscore[1], true)) != null) {
							listCase1.Add(temps);
						}
						for (int i = 0; i < listCase1.Count; i++) {
							num1 += listCase1[i].Count;
						}
						if (num1 > num2) {
							num2 = num1;
						}
					}
					for (int j = 0; j < listCase2.Count; j++) {
						int num1 = 0;
						listCase1.Clear();
						listCardGameInMyHand0 = new List<CardGame> (listCardGameInMyHand);
						for (int i = 0; i < listCase2[j].Count; i++) {
							listCardGameInMyHand0.Remove(listCase2[j][i]);
						}
						listCase1.Add(listCase2[j]);
						while ((temps = findOnePhomHaveSameRank(listCardGameInMyHand0, null, true)) != null) {
							listCase1.Add(temps);
						}
						while ((temps = findOnePhomHaveSameSuit(listCardGameInMyHand0, null, true)) != null) {
							listCase1.Add(temps);
						}
						for (int i = 0; i < listCase1.Count; i++) {
							num1 += listCase1[i].Count;
						}
						if (num1 == num2) {
							break;
						}
					}
				} else {
					listCase1.Add(getAllPhom(listCardGameInMyHand, listScored, 1));
				}
			}
			
		}
		// Flattens the chosen groups. In the no-scored-card case listCase1 is empty and result
		// already holds the cards.
		for (int i=0; i<listCase1.Count; i++) {
			result.AddRange(listCase1[i]);
		}
		return result;
	}
}
