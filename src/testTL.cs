/*
 * Builds a three-card hand and a one-card second list from prefab instances. It then logs what
 * ConfigCardGameManager.CheckCardCanScore returns for those two lists together with a separate
 * card.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class testTL : MonoBehaviour {
	public CardGame cardgameprefabs;
	
	// Use this for initialization
	void Start () {
		List<CardGame> listMe = new List<CardGame> ();
		Card[] me = new Card[3]{
			new Card (11, 2),
			new Card (10, 2),
			new Card (8, 2),
		};
		CardGame cardgame;
		for (int i = 0; i < me.Length; i ++) {
			cardgame = GameObject.Instantiate(cardgameprefabs) as CardGame;
			cardgame.SetCardGame_NAM_NGUA(me[i]);
			listMe.Add(cardgame);
		}
		List<CardGame> listOther = new List<CardGame> ();
		cardgame = GameObject.Instantiate(cardgameprefabs) as CardGame;
		cardgame.SetCardGame_NAM_NGUA(new Card(9, 2));
		listOther.Add(cardgame);
		// This card is instantiated but added to neither list; it is used only as the third
		// argument.
		cardgame = GameObject.Instantiate(cardgameprefabs) as CardGame;
		cardgame.SetCardGame_NAM_NGUA(new Card(6, 2));
		bool b = ConfigCardGameManager.CheckCardCanScore(listMe, listOther, cardgame);
		Debug.Log (b);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
