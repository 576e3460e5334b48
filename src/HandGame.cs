/*
 * Holds one hand's cards with type and rank fields, returns a copy of the list on read, and
 * compareTo rates every pair of hands as equal.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandGame
{
	
	
	public const int MAX_NO_OF_CARDS = 13;
	
	public int type;
	public int rank;
	public List<CardGame > cards = new List<CardGame >(13);
	
	public HandGame ()
	{
		
	}

	public HandGame (List<CardGame > cards)
	{
		addCards (cards);
	}
	
	public int size ()
	{
		return cards.Count;
	}
	
	public void addCard (CardGame  card)
	{
		if (card != null) {
			cards.Add (card);
		}
	}
	
	public void addCards (List<CardGame > cardList)
	{
		if (cardList == null)
			return;
		
		// A list of more than 13 cards is ignored whole rather than cut down, and addCard has no
		// such limit.
		if (cardList.Count > MAX_NO_OF_CARDS)
			return;
		
		cards.AddRange (cardList);
	}
	
	public List<CardGame> getCards ()
	{
		List<CardGame> _List = new List<CardGame> (cards);
		return _List;
	}
	
	public void removeAllCards ()
	{
		cards.Clear ();
	}
	
	public bool isEmpty ()
	{
		return cards.Count == 0;
	}
	
	public int compareTo (HandGame o)
	{
		return 0;
	}
}
