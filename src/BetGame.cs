/*
 * Shows one stake button's amount in the chosen currency and, on click, checks that stake against
 * the player's chip or gem balance and the game's stake list. Click stores the stake on
 * ManageTableScreen and finds the highest listed stake the balance covers. It then sets a window
 * of allowed stakes below that one. A stake outside the window brings a buy prompt or a notice.
 * Otherwise the game domain picks table-type choice, solo setup or a quick-play request. SetGame
 * must run first so that bet holds the parsed stake.
 */
using UnityEngine;

public class BetGame : MonoBehaviour {
	public tk2dTextMesh betLabel;
	private int bet;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Parses the stake, where int.Parse throws on non-numeric text, and adds the currency mark for
	/// index 0 or 1; any other index leaves the label unchanged.
	/// </summary>
	public void SetGame (string _bet){
		bet = int.Parse(_bet);

		if (ManageTableScreen.Instance.moneyType.SelectedIndex==0) {
			betLabel.text = Config.FormatGold(bet) + "©";
		}else if (ManageTableScreen.Instance.moneyType.SelectedIndex==1) {
			betLabel.text = Config.FormatGold(bet) + "¶";
		}

	}

	void Click(){
		// The stake is stored even when the checks below reject it.
		ManageTableScreen.Instance.betChoice = bet;
		if (ManageTableScreen.Instance.moneyType.SelectedIndex==0) {
			// Check gia tri the
			int maxChip = ConfigKeyInfo.getMaxChip(Config.gameTID.domain); 
			long gold = Config.balance.gold;
			
			string[] listBetChip = ConfigKeyInfo.getListBetChip(Config.gameTID.domain).Split('#');
			// The most a player can stake is the multiplier times the last listed stake, and the
			// balance is capped at that.
			int valueMax = maxChip * int.Parse(listBetChip[listBetChip.Length - 1]);
			if (gold > valueMax) {
				gold = valueMax;
			}
			
			int indexBetChip = -1;
			// Keeps the last index whose scaled stake the balance covers. Example: maxChip 10,
			// list 1#5#20, balance 120: 10 and 50 fit, 200 does not, so the index is 1.
			for (int i = 0; i < listBetChip.Length; i++) {
				int valBetChip = maxChip * int.Parse(listBetChip[i]);
				if (gold >= valBetChip) {
					indexBetChip = i;
				}
			}
			
			if (indexBetChip == -1) {
				ThongBao.Instance.ShowInfoBuyChip(string.Format(LanguageManager.GetText("gameplay01"), Config.FormatGold(bet * maxChip),
				                                                LanguageManager.GetText("balance01")));
				return;
			}
			
			// From here gold holds the highest allowed stake, not the balance; in the example it
			// becomes 5.
			gold = int.Parse(listBetChip[indexBetChip]);
			
			// The lowest allowed stake lies range steps lower, clamped to index 0. With range 1
			// the example gives 1, so stakes 1 and 5 pass and 20 brings the buy-chip prompt.
			int indexBetChipMin = indexBetChip - ConfigKeyInfo.getRangeChip(Config.gameTID.domain);
			if (indexBetChipMin < 0) {
				indexBetChipMin = 0;
			}
			int goldMinRoom = int.Parse(listBetChip[indexBetChipMin]);
			if (bet > gold) {
				ThongBao.Instance.ShowInfoBuyChip(string.Format(LanguageManager.GetText("gameplay01"), Config.FormatGold(bet * maxChip),
				                                                LanguageManager.GetText("balance01")));
			} else if (bet < goldMinRoom) {
				ThongBao.Instance.ShowInfo(string.Format(LanguageManager.GetText("gameplay02"), LanguageManager.GetText("balance01")));
			} else if (Config.gameTID.domain == "binh") {	// Binh
				// The second argument is the currency code: 2 for chips here, 1 in the gem branch.
				ManageTableScreen.Instance.SetChoiceType(bet,2, LanguageManager.GetText("gameplay03"));
			} else if (Config.gameTID.domain == "phom") {	// Phom
				ManageTableScreen.Instance.SetChoiceType(bet,2, LanguageManager.GetText("gameplay04"));
			} else if (Config.gameTID.domain == "xam" || Config.gameTID.domain == "tlmn"
			           || Config.gameTID.domain == "tldl" || Config.gameTID.domain == "tlmb") {
			    ManageTableScreen.Instance.SetSolo(bet,2);
			} else {
				ClientRequest.PlayNow(bet, 2, 0, 6);				// xu vao room local, 2: gold, table level: 0
			    LockScene.Instance.gameObject.SetActive(true);
			}
		}else if (ManageTableScreen.Instance.moneyType.SelectedIndex==1) {
			// Check gia tri the
			int maxMega = ConfigKeyInfo.getMaxMega(Config.gameTID.domain); 
			// Same checks as the chip branch, using the gem balance, the gem stake list and range,
			// and currency code 1.
			long gold = Config.balance.gem;
			
			string[] listBetMega = ConfigKeyInfo.getListBetMega(Config.gameTID.domain).Split('#');
			int valueMax = maxMega * int.Parse(listBetMega[listBetMega.Length - 1]);
			if (gold > valueMax) {
				gold = valueMax;
			}
			
			int indexBetMega = -1;
			for (int i = 0; i < listBetMega.Length; i++) {
				int valBetMega = maxMega * int.Parse(listBetMega[i]);
				if (gold >= valBetMega) {
					indexBetMega = i;
				}
			}
			
			if (indexBetMega == -1) {
				ThongBao.Instance.ShowInfoBuyGem(string.Format(LanguageManager.GetText("gameplay01"), Config.FormatGold(bet * maxMega),
				                                                LanguageManager.GetText("balance02")));
				return;
			}
			
			gold = int.Parse(listBetMega[indexBetMega]);
			
			int indexBetMegaMin = indexBetMega - ConfigKeyInfo.getRangeMega(Config.gameTID.domain);
			if (indexBetMegaMin < 0) {
				indexBetMegaMin = 0;
			}
			int goldMinRoom = int.Parse(listBetMega[indexBetMegaMin]);
			if (bet > gold) {
				ThongBao.Instance.ShowInfoBuyGem(string.Format(LanguageManager.GetText("gameplay01"), Config.FormatGold(bet * maxMega),
				                                                LanguageManager.GetText("balance02")));
			} else if (bet < goldMinRoom) {
				ThongBao.Instance.ShowInfo(string.Format(LanguageManager.GetText("gameplay02"), LanguageManager.GetText("balance02")));
			} else if (Config.gameTID.domain == "binh") {	// Binh
				ManageTableScreen.Instance.SetChoiceType(bet,1, LanguageManager.GetText("gameplay03"));
			} else if (Config.gameTID.domain == "phom") {	// Phom
				ManageTableScreen.Instance.SetChoiceType(bet,1, LanguageManager.GetText("gameplay04"));
			} else if (Config.gameTID.domain == "xam" || Config.gameTID.domain == "tlmn"
			           || Config.gameTID.domain == "tldl" || Config.gameTID.domain == "tlmb") {
			    ManageTableScreen.Instance.SetSolo(bet,1);
			} else {
				ClientRequest.PlayNow(bet, 1, 0, 6);
			    LockScene.Instance.gameObject.SetActive(true);
			}
		}
	}
}
