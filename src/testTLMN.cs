/*
 * Each Onclick deals NUMBER_CARD distinct random cards. It first destroys the earlier cards and
 * every child of listCardGameOnTableTransform, then draws fresh cards with no repeats, parents
 * them to that transform at 0.75 scale and lays them out in one row.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;

public class testTLMN : MonoBehaviour {

	public CardGame cardprefabs;
	public int NUMBER_CARD = 13;
	private List<CardGame> listcard = new List<CardGame> ();
	public Transform listCardGameOnTableTransform;
	// Use this for initialization
	void Start () {
		// No screen branch in TestCoinEffect.StartCoin matches this name, so coin effects here
		// keep their current endPos.
		LockScene.currentScreen = "test";
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Onclick()
	{
		foreach (CardGame card in listcard) {
			GameObject.Destroy(card.gameObject);
		}
		if (listCardGameOnTableTransform.childCount > 0) {
			foreach(Transform child in listCardGameOnTableTransform) {
				GameObject.Destroy(child.gameObject);
			}
		}
		listcard.Clear ();
		// arrcard marks the rank-suit pairs already drawn, and only ranks 0-12 are used.
		// NUMBER_CARD must stay at most 52, or the redraw loop below never ends.
		int[,] arrcard = new int[52, 4];
		for (int i = 0; i < NUMBER_CARD; i++) {
			Card card = new Card();
			int rank = Random.Range(0, 13);
			int suit = Random.Range(0, 4);
			while (arrcard[rank,suit] != 0)
			{
				rank = Random.Range(0, 13);
				suit = Random.Range(0, 4);
			}
			card.rank = rank;
			card.suit = suit;
			arrcard[rank,suit] = 1;
			CardGame cardgame = GameObject.Instantiate(cardprefabs) as CardGame;
			cardgame.SetCardGame_NAM_XAP(card);
			cardgame.transform.localScale = new Vector3(0.75f, 0.75f, 1);
			cardgame.transform.parent = listCardGameOnTableTransform;
			listcard.Add (cardgame);
		}
		for (int i = 0; i < NUMBER_CARD; i ++) {
			// Cards sit 56 units apart starting at x -270, and z falls by one per card so each
			// card has its own depth.
			listcard[i].transform.position = new Vector3(-270 + i * 56, -320, 500 - i);
		}
	}

	private void RotateCards()
	{
		for (int i = 0; i < NUMBER_CARD; i ++) {

		}
	}
}
