/*
 * Fills the stake buttons from a stake list: each entry sets and shows one button, and the buttons
 * left over are hidden.
 */
using UnityEngine;

public class BetGameGroup : MonoBehaviour {
	public BetGame[] listBetGame;
	public GameObject bg;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetGameGroup (string[] listBet){
		for (int i = 0; i < listBet.Length; i++) {
			listBetGame[i].SetGame(listBet[i]);
			listBetGame[i].gameObject.SetActive(true);
		}
		
		for (int i = listBetGame.Length - 1; i >= listBet.Length; i--) {
			listBetGame[i].gameObject.SetActive(false);
		}
	}
}
