/*
 * Drives the table screen for one card game: it seats players around the local user, counts down
 * to an automatic start, deals and animates the cards, runs turn timers and bet actions, shows
 * results, and resets for the next match. Server events arrive through the public methods
 * (TableJoin, TableStart, ShowTurn, ShowAction, ShowPass, TableEnd, ShowQuit, ShowReconnect and
 * others), and some of them queue their work onto the main thread through ThreadControl. User
 * buttons send ClientRequest calls and show the LockScene overlay, which later event handlers hide
 * again. The methods share the static table, the seat array listPlayer with the local user at
 * index 0, the pot total tongCuoc, and quiterId. The chiaXong flag makes turn timers and the
 * result display wait until dealing has reached a known point.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tofu.god.model;

/// <summary>
/// Only one instance is reachable through Instance; when a new one wakes, the previous instance's
/// GameObject is destroyed and the static slot points to the new one.
/// </summary>
public class LiengScreen : MonoBehaviour
{


	/// <summary>
	/// The instance.
	/// </summary>
	private static LiengScreen instance = null;
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static LiengScreen Instance {
		get {
			return instance;
		}
	}


	/// <summary>
	/// These bet codes are sent through LiengMatchCast and come back as typeBet in ShowAction.
	/// Action maps the four slider stops to BET_TO_1 through BET_TO_10, Theo sends BET_THEO, and
	/// TatTay sends BET_TO_MAX.
	/// </summary>
	public const int BET_THEO = 0;
	public const int BET_TO_1 = 1;
	public const int BET_TO_2 = 2;
	public const int BET_TO_5 = 3;
	public const int BET_TO_10 = 4;
	public const int BET_TAT_TAY = 5;
	public const int BET_TO_MAX = 6;


	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake ()
	{
		// An older screen is replaced rather than kept, so Instance refers to the screen that woke
		// most recently.
		if (instance != null) {
			UnityEngine.GameObject.Destroy (instance.gameObject);
		}
		instance = this;
		// This public static flag becomes true at the end of Start when there is no table, or at
		// the end of the queued TableJoin work.
		loadScreenDone = false;
		// Start reads this value to choose between joining the table and the path used when no
		// table was chosen.
		table = Config.currentTable;
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy ()
	{
		// The slot is cleared only while it still points here, so destroying an older, replaced
		// instance from Awake does not null the newer one.
		if (instance == this) {
			instance = null;
		}
	}

	// nut start
	public GameObject startButton;
	public GameObject startWait;
	public GameObject startAuto;
	/// <summary>
	/// The startAuto countdown panel appears when two or more seats are filled, and startButtonAuto
	/// is enabled only when the local user's tid matches the table master's.
	/// </summary>
	public GameObject startButtonAuto;
	// main
	public GameObject main;//panel chua in game
	public GameObject theoButton;
	public GameObject toButton;
	public GameObject tatTayButton;
	// player man hinh chinh
	public static Table table;//no cung la bien static
	/// <summary>
	/// These are the screen seats. After SetPlayerPos runs, index 0 holds the local user, and
	/// CountDown, the dealing code and ShowReconnect treat seat 0 as the local hand.
	/// </summary>
	public MatchPlayerGame[] listPlayer; //listPlayer  cua tat ca ca player
	public int MAX_CARD = 13; //so luong la bai tren moi tay
	// tao bai
	public CardGame cardPrefab;//prefab cua la bai danh^
	/// <summary>
	/// This is the parent of every dealt card. ChiaBai finds cards again with GetChild, so its
	/// child order must match the order the cards were created, and the reset paths destroy all its
	/// children.
	/// </summary>
	public Transform listCardGameChiaBaiOnTableTransform; //cha cua cac la bai trong game
	public Vector2[] positionOnTable = new Vector2[7]; //vi tri cac player tren ban
	// dem ngược thời gian
	public tk2dTextMesh secondLabel;//label dem nguoc
	
	private int countOrder=0;
	// dem label
	public tk2dTextMesh infoTableLabel;
	// icon quit
	public tk2dSprite quitIcon1;
	public tk2dSprite quitIcon2;
	// hieu ung database.events "trắng cơ, đến cơ, 3 sảnh ,..."
	public GameObject endEffect;
	public static bool loadScreenDone=false;
	// chat
	public GameObject chatButton;

	public GameObject quickPaymentButton;
	public tk2dTextMesh tongCuocLabel;
	/// <summary>
	/// This is the horizontal spacing between the local user's cards; for example, card index 2
	/// lands at x = -70 + 2 * 60 = 50.
	/// </summary>
	public float d=60;
	public GameObject toPopup;
	/// <summary>
	/// Holds one point label per seat, indexed like listPlayer, and reset indexes it for every
	/// seat.
	/// </summary>
	public tk2dTextMesh[] listDiemLabel;
	
	/// <summary>
	/// SetPlayerPos sets this to the number of occupied seats, and the start countdown is armed
	/// only when it is 2 or more.
	/// </summary>
	private int count=0;
	/// <summary>
	/// CountDown and SetTableEnd spin on this flag before showing timers or results. ChiaBai sets
	/// it true once after charging the ante and again after the flip animation.
	/// </summary>
	public bool chiaXong = false;
	void Start ()
	{
		// The overlay is made transparent and hidden here; request methods later show it to block
		// input.
		LockScene.Instance.SetTransparent ();
		LockScene.Instance.gameObject.SetActive (false);
		// neu vao lan dau
		if (table != null) {
			// Builds a two-line header with the table id and the minimum bet shown in short form,
			// then adds a currency mark chosen by currentMoney (2 or 1).
			infoTableLabel.text = "^Cfeb300ffBàn ^C817f80ffLIÊNG^Cffffffff " + table.info.id;
			infoTableLabel.text += "\n^Cfeb300ffMức cược^Cffffffff " + Config.ConvertAmountToShortText(table.info.minBet);
			if (table.info.currentMoney == 2) {
				infoTableLabel.text += "©";
			} else if (table.info.currentMoney == 1) {
				infoTableLabel.text += "¶";
			}
			// neu vao game moi
			TableJoin (table);
		} else {
			// neu vao game tu home
			loadScreenDone = true;
		}  
		// Asks for the quick-shop items; SetQuickPayment decides from such a list whether the
		// quick-pay button appears.
		ClientRequest.requestQuickShop ();
	}

	public void SetQuickPayment (List<ShopItem> listItem)
	{
		List<int> temp = ConfigKeyInfo.getIOSLockVersion ();
		// The quick-pay button is hidden when the lock-version list contains 212 or the item list
		// is empty. In that case the chat button moves from x 494 to x 585 so it takes the freed
		// place.
		if (temp.Contains (212) || listItem.Count <= 0) {
			quickPaymentButton.SetActive (false);
			chatButton.transform.localPosition = new Vector3 (585f, 313f, 250f);
		} else {
			quickPaymentButton.SetActive (true);
			chatButton.transform.localPosition = new Vector3 (494f, 313f, 250f);
		}
		// The chat button is enabled only after its position is chosen for either case.
		chatButton.SetActive (true);

	}
	public int typeAction=-2;
	void Update()
	{
	}
	
	// Reset bàn chơi
	void ResetTable ()
	{	
		
		// Sends the reset request and shows the lock; the local cleanup is done separately in
		// TableReset.
		ClientRequest.TableReset ();
		LockScene.Instance.gameObject.SetActive (true);
		
		
	}

	public void TableReset ()
	{
		// Queued through ThreadControl so the changes to Unity objects below run on the main
		// thread.
		ThreadControl.QueueOnMainThread (() => {
			// nut
			startButton.SetActive (false);
			startWait.SetActive(false);
			startAuto.SetActive(false);
			main.SetActive (false);
			// player tren man hinh
			for (int i=0; i<listPlayer.Length; i++)
				listPlayer [i].Reset ();
			// Seat 0 is put back at the bottom (y -245) and seat 2 at the top (y 260).
			listPlayer [0].transform.localPosition = new Vector3 (0, -245f, 400);
			listPlayer [2].transform.localPosition = new Vector3 (0, 260f, 400);
			// Per-match counters and the pot go back to zero so the next deal starts clean.
			count = 0;
			chiaXong = false;
			countOrder = 0;
			typeAction = -2; 
			turnCount = 0;
			countCardDown = 0;
			tongCuoc = 0;
			// Coroutines started by name can only be stopped by that name, so ones started from an
			// IEnumerator, such as ChiaBai or BomGold, keep running.
			StopCoroutine ("WaitToStart");
			StopCoroutine ("CountDown");
			
			// Destroy takes effect at the end of the frame, so destroying children while
			// enumerating the transform does not skip any of them.
			foreach(Transform child in listCardGameChiaBaiOnTableTransform)
			{
				Destroy (child.gameObject);
			}
			LockScene.Instance.gameObject.SetActive (false);
		});
	}

	// player join table
	void JoinTable ()
	{
		
	}

	/// <summary>
	/// Rotates the server seats so the local user sits at screen seat 0. It also counts occupied
	/// seats into count, shows the home icon on the master's seat, and passes each seat its player,
	/// including null for empty seats. The loop indexes listPlayer with i up to
	/// table.players.Length, so listPlayer needs at least that many entries.
	/// </summary>
	void SetPlayerPos ()
	{
		count = 0;
		int master = -1;
		for (int i=0; i<table.players.Length; i++) {
			if (table.players [i] != null && table.players [i].user.id == Config.user.id) {
				master = i;
				break;
			}
		}
		if (master == -1) {
			master = 0;
		}
		int count2 = 0;
		for (int i=0; i<table.players.Length; i++) {
			// With maxNumberOfPlayer 5 and the local user at server index 3, screen seats 0 to 4
			// show server seats 3, 4, 0, 1, 2; if the local user is not seated, master stays 0 and
			// no rotation happens.
			count2 = (i + master) % table.info.maxNumberOfPlayer;
			
			
			if (table.players [count2] != null) {
				count++;
				// The master is matched by tid here, while the lookup above matches the local user
				// by user id.
				if (table.master.user.tid.id == table.players [count2].user.tid.id)
					listPlayer [i].homeIcon.SetActive (true);
				else
					listPlayer [i].homeIcon.SetActive (false);
			}
			listPlayer [i].SetUserGameLieng (table.players [count2]);
		}  
	}

	/// <summary>
	/// Takes a full table snapshot and lays out the seats. In state 0 it arms the start countdown;
	/// in state 1 it rebuilds the opponents' face-down cards and the pot for a match already
	/// running. It sets loadScreenDone in either case.
	/// </summary>
	public void TableJoin (Table _table)
	{

		ThreadControl.QueueOnMainThread (() => {
			table = _table;
			LockScene.Instance.gameObject.SetActive (false); 
			SetPlayerPos ();

			if (table.state == 0) { 
				StopCoroutine ("WaitToStart");
				// One seated player cannot start. Two or more show the 10-second auto-start panel,
				// and the start button is offered only to the master.
				if (count == 1) {
					startButton.SetActive (false);
					startWait.SetActive(false);
					startAuto.SetActive(false); 
				} else if (count >= 2) {
					startButton.SetActive(false);
					startWait.SetActive(false);
					startAuto.SetActive(true);
					if (table.master.user.tid.id == Config.user.tid.id)
							startButtonAuto.SetActive(true);
							else
							startButtonAuto.SetActive(false);
					secondLabel.text = "10";
					StartCoroutine ("WaitToStart");
				}
			} else if (table.state == 1) {
				//neu su kien start game duoc phat ngay khi player join > 2, thi phan tao bai nay ko chay dc nữa
				CardGame temp;
				int temp2;
				int countdownCard = 0;
				// j runs card by card: temp2 = j / seats is the card index and j % seats is the
				// seat. For example, with 5 seats j = 7 gives card 1 for seat 2, placed 50 units
				// right of its anchor. Seat 0 never passes the j % seats != 0 test, so this path
				// does not rebuild the local hand, and only seats in state 0 or 2 get cards.
				for (int j = 0; j < 3 * (listPlayer.Length); j++) {
					temp2 = j / (listPlayer.Length);
					if (j % (listPlayer.Length) != 0) {
						if (listPlayer [j % (listPlayer.Length)].user != null
							&& (listPlayer [(j % (listPlayer.Length))].player.state == 0 || listPlayer [(j % (listPlayer.Length))].player.state == 2)) {
							temp = Instantiate (cardPrefab) as CardGame;
							temp.Show_NAM_XAP ();
							temp.GetComponent<Collider> ().enabled = false;
							temp.transform.parent = listCardGameChiaBaiOnTableTransform;
							temp.transform.localScale = new Vector3 (0.75f, 0.75f, 1);
							// Each card created gets a z value 2 lower than the one before, which
							// keeps their depths distinct.
							temp.transform.localPosition = new Vector3 (listPosChiaBai [(j % (listPlayer.Length))].x + (temp2) * 50, listPosChiaBai [(j % (listPlayer.Length))].y, 300 - countdownCard * 2);
							listPlayer [(j % (listPlayer.Length))].listCardGameInMyHand.Add (temp);
							countdownCard++;
						}
					}
				}
				for (int i=0; i<listPlayer.Length; i++) {
					if (listPlayer [i].user != null){
						if (listPlayer [i].player.state == 0 || listPlayer [i].player.state == 2){
							// A player's stake so far is cash - currentCash; for example, cash
							// 10000 and currentCash 8000 adds 2000 to the pot and shows 2000 on
							// that seat.
							tongCuoc += listPlayer[i].player.cash - listPlayer[i].player.currentCash;
							listPlayer[i].SetTo (listPlayer[i].player.cash - listPlayer[i].player.currentCash);
						}
					}
				}
        		tongCuocLabel.text = Config.FormatGold (tongCuoc) + string.Empty;
				tongCuocLabel.gameObject.SetActive (true);
				// No deal animation runs on this path, so the gate opens right away and turn
				// timers can start.
				chiaXong = true; 
			}
			loadScreenDone = true;
		});
	}


	// player join table
	public void TableJoin (MatchPlayer other)
	{
		// Places a single joiner. It searches server seats in order: the first seat whose user is
		// listed in quiterId goes to the joiner, or else a seat already held by the same tid is
		// overwritten. The quitter's id is removed only when it equals the joiner's own tid. If
		// neither case applies, the joiner takes the first empty seat and the seats are laid out
		// again.
		ThreadControl.QueueOnMainThread (() => {
			LockScene.Instance.gameObject.SetActive (false); 

			bool temp = false;
			for (int i = 0; i < table.players.Length; i++) {
				if (table.players [i] != null) {
					for (int j = 0; j < quiterId.Count; j++) {
						if (table.players [i].user != null && table.players [i].user.tid.id == quiterId [j]) {
							table.players [i] = other;
							temp = true;
							if (other.user.tid.id == quiterId [j]) {
								quiterId.RemoveAt (j);
							}
							break;
						}
					}
					if (table.players [i].user.tid.id == other.user.tid.id) {
						table.players [i] = other;
						temp = true;
						break;
					}
					if (temp == true) {
						break;
					}
				}
			}
			// SetPlayerPos runs only when a new seat is filled; a replaced seat keeps the current
			// layout and count.
			if (temp == false) {
				SoundManager.Instance.vaoban ();
				for (int i = 0; i < table.players.Length; i++) {
					if (table.players [i] == null) {
						table.players [i] = other;
						SetPlayerPos ();
						break;
					}
				}
			} 
			
			// Uses the same start-countdown rule as TableJoin(Table).
			if (table.state == 0) { 
				StopCoroutine ("WaitToStart");
				if (count == 1) {
					startButton.SetActive (false);
					startWait.SetActive (false);
					startAuto.SetActive (false);
				} else if (count >= 2) {
					startButton.SetActive (false);
					startWait.SetActive(false);
					startAuto.SetActive (true);
					if (table.master.user.tid.id == Config.user.tid.id)
						startButtonAuto.SetActive (true);
					else
						startButtonAuto.SetActive (false);
					secondLabel.text = "10";
					StartCoroutine ("WaitToStart");
				}
			}
		});
		
	}


	/// <summary>
	/// Counts down 10 seconds from Time.time. The label shows 10 minus the whole seconds elapsed,
	/// so it reads 10 at the start and 1 in the last second. Once the shown value is 6 or less, a
	/// tick plays about once a second, and StartTable runs at the end.
	/// </summary>
	IEnumerator WaitToStart ()
	{
		float time = Time.time;
		// This local variable is a sound timer and hides the seat-count field of the same name.
		float count = 0f;
		while (Time.time < time + 10) {
			secondLabel.text = (10 - (int)(Time.time - time)) + string.Empty; 
			if (10 - (int)(Time.time - time) <= 6) {
				count += Time.deltaTime;
				if (count >= 1) {
					SoundManager.Instance.countDown ();
					count = 0;
				}
			}
			yield return null;
		}

		StartTable ();
	}








	void StartTable ()
	{
		StopCoroutine ("WaitToStart");
		startButton.SetActive (false);
		startWait.SetActive(false);
		startAuto.SetActive(false);
		
		// Only the master sends MatchStart and shows the lock; other clients only hide the start
		// controls.
		if (table.master.user.tid.id == Config.user.tid.id) { 
			ClientRequest.MatchStart (table.info.tid); 
			LockScene.Instance.gameObject.SetActive (true);
		}
	}
	
	/// <summary>
	/// Bắt đầu bàn chơi
	/// </summary>
	public void TableStart (int maxBaiTrenTay, Card[] listCard)
	{
		// Starts a match by stopping every coroutine, including coin tweens and timers. It then
		// clears the previous match, empties the quit, wait and shortfall lists, zeroes ranks and
		// baoXamID, sets table state 1 with every player in state 0, and starts dealing.
		StopAllCoroutines();
		Resources.UnloadUnusedAssets ();
		// reset also lays out the seats again through SetPlayerPos, so dealing uses the current
		// table.
		reset ();

		endEffect.SetActive(false);
		quiterId.Clear ();
		for (int i = 0; i < listPlayer.Length; i++) {
			listPlayer [i].resetWaitStatus ();
		}
		listWait.Clear ();
		notnenoughID.Clear();
		isNotEnoughMoney = false;
		for (int i=0; i<table.players.Length; i++)
		{
			if (table.players [i] != null)
			{ 
				table.players [i].rank = 0;
			}
		}
		table.baoXamID = 0; 

        SoundManager.Instance.vanmoi();
		table.state = 1;
		// State 0 is one of the two values (0 or 2) that the dealing and pot code treat as
		// playing.
		SetStateForAllPlayer (0);
		startButton.SetActive (false);
		startWait.SetActive(false);
		startAuto.SetActive (false);
		StartCoroutine (ChiaBai (maxBaiTrenTay, listCard));
		LockScene.Instance.gameObject.SetActive (false); 
	}





	// bàn chơi đang in
	IEnumerator ChiaBai (int maxBaiTrenTay, Card[] listCard)
	{
		// Charges each playing seat the minimum bet into the pot and animates the coins. After one
		// second it stacks every card at the table centre, then flies them one by one, every 0.03
		// s, to their seats and flips the local hand. Seat 0 gets the faces from listCard, and
		// every other playing seat gets the no-argument card display.
		countCardDown = 0; 
		chiaXong = false;
		int countCard = 0;
		float sca = 0.5f;
		float rot = 0;
		
		// So player dang choi
		int countPlayerPlaying=0;
		// The pot is rebuilt from the ante alone: each playing seat adds minBet, and its
		// currentCash drops by the same amount.
		tongCuoc = 0;
		for (int j = 0; j < listPlayer.Length; j++) {
						if (listPlayer [j].user != null) {
			if (listPlayer [j].player.state == 0 || listPlayer [j].player.state == 2) {
			countPlayerPlaying++;
			// set tien cuoc
			tongCuoc += table.info.minBet;
			listPlayer[j].player.currentCash -= table.info.minBet;
			listPlayer[j].setBalanceWithEffect(listPlayer[j].player.currentCash,0.5f);
			listPlayer [j].setGoldLieng1 (-table.info.minBet);
			listPlayer [j].SetTo (table.info.minBet);
			listPlayer [j].DisableGold (0f);
			StartCoroutine (BomGold (listPlayer [j]));
						}
						}
		}
        tongCuocLabel.text = string.Empty;
		tongCuocLabel.gameObject.SetActive (true);
		// The gate opens here, before the card animation, and is set again at the end of the deal.
		chiaXong = true; 
		yield return new WaitForSeconds (1f);
		tongCuocLabel.text =  Config.FormatGold (tongCuoc) + string.Empty;
		// Centres the pile. With 3 cards and 4 playing seats, xStart = 3 * 4 * 5 / 2 = 30, and
		// each card sits 5 units left of the previous one, so the 12 cards span x 30 to -25.
		float xStart = (((listCard.Length)) * (countPlayerPlaying) * 5) / 2;
		
		//anh huong animator
		for (int j = 0; j < listPlayer.Length; j++) {
						if (listPlayer [j].user != null) {
						if (listPlayer [j].player.state == 0 || listPlayer [j].player.state == 2) {
								listPlayer [j].waitNextMatchEffect.SetActive (false);
								}
			}
		}

		// for cua la bai bat dau
		for (int i = 0; i < ((listCard.Length) * (listPlayer.Length)); i++) {
			// i / seats is the card index and i % seats is the seat, so every seat gets one card
			// before anyone gets the next. Seat 0 is dealt whatever its state, and other seats are
			// dealt only when occupied and in state 0 or 2.
			int index = i / (listPlayer.Length);
			float xPos = 0;
			xPos = xStart - 5 * countCard;
			if (i % listPlayer.Length == 0) {
				Debug.Log ("1"+countCard);
				CardGame card = Instantiate (cardPrefab) as CardGame;
				card.SetCardGame_NAM_XAP (listCard [index]);
				card.GetComponent<Collider> ().enabled = false;
				card.transform.parent = listCardGameChiaBaiOnTableTransform;
				card.transform.localScale = new Vector3 (sca, sca, 1);
				// z rises by 2 with each card created, so creation order also sets the stacking.
				card.transform.localPosition = new Vector3 (xPos, 18, 300 + countCard * 2);
				countCard++;
			} else if (listPlayer [i % listPlayer.Length].user != null){
				if (listPlayer [i % listPlayer.Length].player.state == 0 || listPlayer [i % listPlayer.Length].player.state == 2) {
					Debug.Log ("2"+countCard);
					CardGame card = Instantiate (cardPrefab) as CardGame;
					card.Show_NAM_XAP ();
					card.GetComponent<Collider> ().enabled = false;
					card.transform.parent = listCardGameChiaBaiOnTableTransform;
					card.transform.localScale = new Vector3 (sca, sca, 1);
					card.transform.localPosition = new Vector3 (xPos, 18, 300 + countCard * 2);
					countCard++;
				}
			}
			
		}

		// for cua la bai ket thuc
		countCard = 0;
		// This second pass must visit seats in the same order and with the same tests as the
		// first, because GetChild(countCard) assumes the n-th child is the n-th card created
		// above.
		for (int i = 0; i < ((listCard.Length) * (listPlayer.Length)); i++) {
			int index = i / (listPlayer.Length);
			
			yield return new WaitForSeconds (0.03f);
			
			if (i % listPlayer.Length == 0) {
				Debug.Log ("3"+countCard);
				CardGame card;
				// The card is lifted to z 100 and turned 180 degrees before its move tween starts.
				card = listCardGameChiaBaiOnTableTransform.GetChild (countCard).GetComponent<CardGame> ();
				listPlayer [i % listPlayer.Length].listCardGameInMyHand.Add (card);
				Vector3 pos = card.transform.localPosition;
				pos.z = 100;
				card.transform.localPosition = pos;
				card.transform.localRotation = Quaternion.Euler (0, 0, 180);
				
				SoundManager.Instance.chiaBai ();
				
				StartCoroutine (card.SetScale (0.75f, 0.45f)); 
				StartCoroutine (card.SetRotateZ (rot, 0.45f)); 
				// The local hand fans out at x = -70 + index * d on y -286; with d 60, card 2
				// lands at x 50 with z 296.
				iTween.MoveTo (card.gameObject, iTween.Hash 
					("position", new Vector3 (-70 + (index) * d
						, -286, 300-(index) * 2), "time", 0.45f
						, "islocal", true, "easeType", iTween.EaseType.easeOutSine, "onComplete","CardCloseBack"));
				countCard++;
			} else if (listPlayer [i % listPlayer.Length].user != null
			           && (listPlayer [i % listPlayer.Length].player.state == 0 || listPlayer [i % listPlayer.Length].player.state == 2)) {
				Debug.Log ("4"+countCard);
				CardGame card;
				card = listCardGameChiaBaiOnTableTransform.GetChild (countCard).GetComponent<CardGame> ();
				listPlayer [i % listPlayer.Length].listCardGameInMyHand.Add (card);
				Vector3 pos = card.transform.localPosition;
				pos.z = 100;
				card.transform.localPosition = pos;
				card.transform.localRotation = Quaternion.Euler (0, 0, 180);
                SoundManager.Instance.chiaBai();

				StartCoroutine (card.SetScale (0.75f, 0.45f)); 
				StartCoroutine (card.SetRotateZ (rot, 0.45f)); 
				// Opponent cards line up 50 units apart to the right of that seat's listPosChiaBai
				// anchor.
				iTween.MoveTo (card.gameObject, iTween.Hash 
					("position", new Vector3 (listPosChiaBai [i % listPlayer.Length].x + (index) * 50, listPosChiaBai [i % (listPlayer.Length)].y
						, 300-(index) * 2), "time", 0.45f
						, "islocal", true, "easeType", iTween.EaseType.easeOutSine, "onComplete","CardCloseBack"));
				countCard++;
			}
		}
		yield return new WaitForSeconds (0.2f); 
		
		// Flips the local cards with delay 0.05 * (12 - i), so with three cards the delays are
		// 0.6, 0.55 and 0.5 s. iTween calls QuayNot on each card's own object when its rotation
		// ends.
		for (int i = 0; i < listPlayer[0].listCardGameInMyHand.Count; i++) {
			iTween.RotateTo (listPlayer [0].listCardGameInMyHand [i].gameObject, iTween.Hash
				("y", 270, "time", 0.09f, "delay", 0.05f * (12 - i), "easeType", iTween.EaseType.easeInOutQuad, "onComplete","QuayNot"));
		}
		yield return new WaitForSeconds (0.2f); 
		chiaXong = true;
	}
	




	/// <summary>
	/// Bàn chơi đang chay
	/// </summary>
	/// <param name="fromId">From identifier.</param>
	/// 
	int turnCount = 0;
	/// <summary>
	/// Counts the local user's actions this match. CountDown compares it with the configured raise
	/// limit, and ShowReconnect restores it from the server's remaining count.
	/// </summary>
	private int countTo = 0;
	private int countCardDown = 0;
	/// <summary>
	/// The named timer is stopped before a new one starts, so only one turn countdown runs at a
	/// time.
	/// </summary>
	public void ShowTurn (int fromId)
	{
		main.SetActive (false); 
		StopCoroutine ("CountDown"); 
		StartCoroutine ("CountDown", fromId);

	}
   
	/// <summary>
	/// Waits for chiaXong, then runs a 9-second timer. On the local user's turn it opens the action
	/// panel with the buttons that apply, drains seat 0's countdown sprites and plays warning
	/// ticks. On another player's turn it only drains that player's sprites. When the time runs out
	/// the panel closes, and no request is sent from here.
	/// </summary>
	IEnumerator CountDown (int fromId)
	{
		float TIME = 9;
		while (chiaXong == false) {
			yield return null;
		} 
		if (fromId == Config.user.tid.id) {
			toPopup.SetActive(false);
			main.SetActive (true);
			// Follow is hidden until at least one raise or BET_TAT_TAY has been seen this match
			// (turnCount counts them).
			if (turnCount == 0)
				theoButton.SetActive (false);
			else 
				theoButton.SetActive (true);

			// maxTo is the highest tienTo stake among occupied seats.
			long maxTo = 0;
			for (int i=0; i<listPlayer.Length; i++)
				if (listPlayer[i].user != null){
					if (listPlayer[i].tienTo > maxTo)
						maxTo = listPlayer[i].tienTo;
				}
			// Raise and all-in are hidden when the user has no chips, cannot reach maxTo
			// (currentCash plus their own tienTo), or has used the raise limit. For example,
			// currentCash 300, tienTo 200 and maxTo 600 gives 500 < 600, so both are hidden.
			if (listPlayer [0].player.currentCash == 0 || listPlayer [0].player.currentCash + listPlayer[0].tienTo < maxTo
				|| countTo >= ConfigKeyInfo.getLiengMaxCountTo()) {
				toButton.SetActive (false);
				tatTayButton.SetActive (false);
			}else{
				toButton.SetActive (true);
				tatTayButton.SetActive (true);
			}
			float time = Time.time;
			listPlayer [0].vipIcon1.SetActive(false);
			listPlayer [0].countDownSprite.ValueF = 1;
			listPlayer [0].countDownSprite1.ValueF = 1;
			float alpha = 1;

            float count2 = 0;
			while (Time.time < time + TIME) { 

				// Each frame removes deltaTime / 9, so alpha falls linearly from 1 to about 0 over
				// the 9 seconds.
				alpha -= Time.deltaTime / (TIME); 
				listPlayer [0].countDownSprite.ValueF = alpha;
				listPlayer [0].countDownSprite1.ValueF = alpha;

                // Ticks begin once the remaining whole seconds reach 4, that is after about 5 s,
                // and then repeat roughly once a second.
                if (TIME - (int)(Time.time - time) <= 4)
                {
                    count2 += Time.deltaTime;
                    if (count2 >= 1)
                    {
                        SoundManager.Instance.hetGio();
                        count2 = 0;
                    }
                }


				yield return null;
			}
			// The panel closes when the timer runs out, even if the user did not act.
			main.SetActive (false);
		} else {
			for (int i=0; i<listPlayer.Length; i++) {
				if (listPlayer [i].user != null && listPlayer [i].user.tid.id == fromId){
					
					float time = Time.time; 


					listPlayer [i].vipIcon1.SetActive(false);
					listPlayer [i].countDownSprite.ValueF = 1;
					listPlayer [i].countDownSprite1.ValueF = 1;
					float alpha = 1;

					while (Time.time < time + TIME) { 
						alpha -= Time.deltaTime / (TIME); 
						listPlayer [i].countDownSprite.ValueF = alpha;
						listPlayer [i].countDownSprite1.ValueF = alpha;
						yield return null;
					}
				}
			}
		}
	}


	/// <summary>
	/// Handles the local pass. It closes the panel and timer, clears every active seat's countdown
	/// and restores VIP icons, then sends MatchSkip and shows the lock, which ShowPass hides again.
	/// </summary>
	void Pass ()
	{	
		main.SetActive (false); 
		StopCoroutine ("CountDown");
		for (int i = 0; i < listPlayer.Length; i++) { 
			if (listPlayer [i].user != null && listPlayer [i].player.state != -1) {
				if (listPlayer [i].user.vip > 0) {
					listPlayer [i].vipIcon1.SetActive(true);
				}
				listPlayer [i].countDownSprite.ValueF = 0;
				listPlayer [i].countDownSprite1.ValueF = 0;
			}
		}
		ClientRequest.MatchSkip (); 
		LockScene.Instance.gameObject.SetActive (true);
	}

	/// <summary>
	/// Applies a pass by fromId with the same timer cleanup as Pass. That seat then gets the up-bai
	/// badge and its cards switch to the no-argument display that dealing uses for unknown cards.
	/// </summary>
	public void ShowPass (int fromId)
	{
		main.SetActive (false); 
		StopCoroutine ("CountDown");
		for (int i=0; i<listPlayer.Length; i++) {
			if (listPlayer [i].user != null && listPlayer [i].player.state != -1) {
				if (listPlayer [i].user.vip > 0) {
					listPlayer [i].vipIcon1.SetActive(true);
				}
				listPlayer [i].countDownSprite.ValueF = 0;
				listPlayer [i].countDownSprite1.ValueF = 0 ;

				if (fromId == listPlayer [i].user.tid.id) {
					listPlayer [i].boluotEffect.SetActive (true);
					tk2dSprite sprite01 = listPlayer [i].boluotEffect.GetComponent<tk2dSprite> ();
					sprite01.SetSprite ("up-bai");
					for(int j = 0;j < listPlayer[i].listCardGameInMyHand.Count;j++)
					{
						listPlayer[i].listCardGameInMyHand[j].Show_NAM_XAP();
					}
				}
			}
		}
		LockScene.Instance.gameObject.SetActive (false);
	}

	/// <summary>
	/// Maps the snapped slider value to a raise size: 0 gives BET_TO_1, 0.33 gives BET_TO_2, 0.66
	/// gives BET_TO_5, and 1 gives BET_TO_10. The exact float comparisons work because SetSlide
	/// writes these same constants; any other value leaves cl at 0, which is BET_THEO.
	/// </summary>
	private void Action ()
	{
		int cl = 0;
		if (slideBit.Value == 0)
			cl = BET_TO_1;
		else if (slideBit.Value == 0.33f)
			cl = BET_TO_2;
		else if (slideBit.Value == 0.66f)
			cl = BET_TO_5;
		else if (slideBit.Value == 1f)
			cl = BET_TO_10;
		
		ClientRequest.LiengMatchCast (cl);
		LockScene.Instance.gameObject.SetActive (true);
	}
	
	private void Theo ()
	{
		ClientRequest.LiengMatchCast (BET_THEO);
		LockScene.Instance.gameObject.SetActive (true);
	}

	/// <summary>
	/// All-in is sent with code BET_TO_MAX (6), and ShowAction handles that code in its raise
	/// branch.
	/// </summary>
	private void TatTay(){
		ClientRequest.LiengMatchCast (BET_TO_MAX);
		LockScene.Instance.gameObject.SetActive (true);
	}

	/// <summary>
	/// Applies a bet by fromId. The pot grows by cash, and the acting seat's stake, balance and
	/// coin animation are updated. Calls and BET_TAT_TAY show a badge, raise types hide it, and
	/// both raises and BET_TAT_TAY increase turnCount.
	/// </summary>
	public void ShowAction (int fromId, long cash, int typeBet)
	{
		main.SetActive (false);
		StopCoroutine ("CountDown");
		Debug.Log ("fromId " + fromId + " cash " + cash + "  typeBet " + typeBet);
		// countTo goes up for every action by the local user, calls included.
		if (fromId == Config.user.tid.id) {
			countTo++;
		}
		tongCuoc += cash;
		tongCuocLabel.text = Config.FormatGold (tongCuoc);
		for (int i=0; i<listPlayer.Length; i++) {
			if (listPlayer [i].user != null && listPlayer [i].player.state != -1) {
				if (listPlayer [i].user.vip > 0) {
					listPlayer [i].vipIcon1.SetActive(true);
				}
				listPlayer [i].countDownSprite.ValueF = 0;
				listPlayer [i].countDownSprite1.ValueF = 0;

				if (fromId == listPlayer [i].user.tid.id) {
					tk2dSprite sprite01 = listPlayer [i].boluotEffect.GetComponent<tk2dSprite> ();
					if (typeBet == BET_THEO) {
						listPlayer [i].boluotEffect.SetActive (true);
						sprite01.SetSprite ("theo");
						listPlayer [i].setGoldLieng2 (-cash);
					} else if (typeBet == BET_TO_1 || typeBet == BET_TO_2 || typeBet == BET_TO_5
						|| typeBet == BET_TO_10 || typeBet == BET_TO_MAX) {
						listPlayer [i].boluotEffect.SetActive (false);
						listPlayer [i].setGoldLieng1 (-cash);
						turnCount++;
					} else if (typeBet == BET_TAT_TAY) {
						listPlayer [i].boluotEffect.SetActive (true);
						sprite01.SetSprite ("tattay");
						listPlayer [i].setGoldLieng2 (-cash);
						turnCount++;
					}
					// currentCash is lowered locally so the affordability checks in CountDown and
					// the cash - currentCash stake stay consistent.
					listPlayer [i].player.currentCash -= cash;
					listPlayer [i].setBalanceWithEffect (listPlayer [i].player.currentCash, 0.5f);
					listPlayer [i].SetTo (cash);
					listPlayer [i].DisableGold (0f);
					StartCoroutine (BomGold (listPlayer [i]));
				}
			}
		}
		LockScene.Instance.gameObject.SetActive (false);
	}
	
	public void AutoChoice (CardGame chosenCard)
	{
	}
	
	public void CheckEffect ()
	{
		
	}

	/// <summary>
	/// Plays the one-card sound after 0.10 s when count is 1, and otherwise the multi-card sound
	/// after 0.12 s.
	/// </summary>
	IEnumerator PlayDanhSound (int count, float posX, float posY, float posZ, bool chatRoi)
	{

		if (count == 1) {
			yield return new WaitForSeconds (0.10f);
            SoundManager.Instance.danh1Cay();
		} else {
			yield return new WaitForSeconds (0.12f);
            SoundManager.Instance.danhNhieuCay();
		}
		yield return new WaitForSeconds (0.16f);
	}
	

	/// <summary>
	/// Hides the lock and hands the result display to SetTableEnd.
	/// </summary>
	public void TableEnd (MatchPlayerResult[] listResult, List<Hand> listHand)
	{
		LockScene.Instance.gameObject.SetActive(false);
		StartCoroutine (SetTableEnd (listResult, listHand));
	}
	
	/// <summary>
	/// Waits for chiaXong and 1.5 s more, then shows the end effect. It drops results for seats in
	/// state -1, sets table state 2, reveals each hand with its points, and shows each player's
	/// result. Winners get coins, and the next match follows after 4 s.
	/// </summary>
	public IEnumerator SetTableEnd (MatchPlayerResult[] listResult, List<Hand> listHand)
	{
		while (chiaXong == false) {
			yield return null;
		}
		yield return new WaitForSeconds (1.5f);
		endEffect.SetActive(true);
		// remove moi player roi cua bo
		for (int i=0; i<listPlayer.Length; i++){
			// Results for seats in state -1 are set to null in the array passed in, so the loops
			// below skip them.
			if (listPlayer[i].player != null && listPlayer[i].player.state == -1) {
					for(int j=0;j<listResult.Length;j++){
						if(listResult[j] != null && listResult[j].userId == listPlayer[i].user.id){
							listResult[j] = null;
						}
					}
			}
		}


		// The filter above reads state -1 before SetStateForAllPlayer overwrites every state with
		// 1, so this order matters.
		table.state = 2;
		SetStateForAllPlayer (1);
		// hien thi hien thi outer, diem
		// hien thi tien thang dung hay sai 

        int temp = 0;
		for (int i=0; i<listPlayer.Length; i++) {
			if (listPlayer[i].user !=null){
				// show hand
				for(int j=0;j<listHand.Count;j++){
					if (listHand[j] != null && listHand[j].userID == listPlayer[i].user.id)
					{
                        temp = 0;
                        listDiemLabel[i].gameObject.SetActive(true);
						for (int k = 0; k < listHand[j].cards.Count; k++)
						{
                            listPlayer[i].listCardGameInMyHand[k].SetCardGame_NAM_NGUA(listHand[j].cards[k]);
                            // Points are the sum of each card's RANK_VALUE_LIENG value modulo 10;
                            // for example, values 7, 8 and 5 sum to 20 and show 0. The seat must
                            // already hold at least as many card objects as the hand lists.
                            temp += Card.RANK_VALUE_LIENG[listHand[j].cards[k].rank];
						}
                        listDiemLabel[i].text = LanguageManager.GetText("label44") + " " + temp%10;
					}
				}
				// show is win and cash money
				for(int j=0;j<listResult.Length;j++){
					if(listResult[j] != null && listPlayer[i].user.id == listResult[j].userId){
						// The amount shown is totalGold plus the seat's own stake tienTo; result
						// types 1, 2 and 3 also hide the point label.
						listPlayer[i].SetMatchEndLieng(listResult[j].rank,listResult[j].totalGold + listPlayer[i].tienTo
														, listResult[j].type);

						// ko co to lieng
						if(listResult[j].type == 1 || listResult[j].type == 2 || listResult[j].type == 3)
							listDiemLabel[i].gameObject.SetActive(false);

						if(listResult[j].totalGold >0)
							StartCoroutine (ShowThangGold (listPlayer [i]));
					}
				}
			}
		}
		showEventReceiveBatChu();
		// qua mon moi
		StartCoroutine (WaitForNextMatch (4));
	}

	/// <summary>
	/// Shows a pending Config.eventReceiveBatChu message once, then clears it so the same text is
	/// not shown again.
	/// </summary>
	public void showEventReceiveBatChu ()
	{
		if (!Config.eventReceiveBatChu.Equals (string.Empty)) {
			Toat2.Instance.ShowToat (Config.eventReceiveBatChu);
			Config.eventReceiveBatChu = string.Empty;
		}
	}

	/// <summary>
	/// Sends 20 coins from points near the table centre (0, 29) to within 15 units of the winner,
	/// starting every 0.01 s. Gold is used when currentMoney is 2 and gems when it is 1, and
	/// DestroyCoin removes each clone when its tween ends.
	/// </summary>
	IEnumerator ShowThangGold (MatchPlayerGame playerBom)  
	{
		for (int i=0; i<20; i++) {


			yield return new WaitForSeconds (0.01f);
			GameObject clone = null; 
			
			
			if (table.info.currentMoney == 2) {
				clone = Instantiate (goldSprite) as GameObject;
			} else if (table.info.currentMoney == 1) {
				clone = Instantiate (gemSprite) as GameObject;
			}


			clone.SetActive (true);
			clone.transform.parent = listCoin;
			Vector3 pos = new Vector3 (0, 29f, 300);
			// Start points are spread within 50 units of the centre and sit 20 lower in z.
			clone.transform.position = new Vector3 (UnityEngine.Random.Range (pos.x - 50, pos.x + 50), UnityEngine.Random.Range (pos.y - 50, pos.y + 50), pos.z - 20f);
			
			Vector3 temp = playerBom.gameObject.transform.position;
			temp += new Vector3 (UnityEngine.Random.Range (-15, 15), UnityEngine.Random.Range (-15, 15), 0);


			Hashtable param = new Hashtable ();
			param.Add ("GameObject", clone);

			iTween.MoveTo (clone, iTween.Hash 
				("position", temp, "time", 1.15f, "delay", 0.01 + 0.01 * i
					, "easeType", iTween.EaseType.easeOutSine, "oncomplete","DestroyCoin"
					, "oncompletetarget", gameObject, "oncompleteparams", param));
		}
	}


	/// <summary>
	/// Works like ShowThangGold in the other direction: 7 coins fly from the seat to the centre pot
	/// over 0.75 s, each one 0.02 s later than the last.
	/// </summary>
	IEnumerator BomGold (MatchPlayerGame playerBom) 
	{
		for (int i=0; i<7; i++) {
			yield return new WaitForSeconds (0.01f);
			GameObject clone = null;
			
			
			if (table.info.currentMoney == 2) {
				clone = Instantiate (goldSprite) as GameObject;
			} else if (table.info.currentMoney == 1) {
				clone = Instantiate (gemSprite) as GameObject;
			}
			clone.SetActive (true);
			clone.transform.parent = listCoin;
			Vector3 pos = playerBom.gameObject.transform.position;
			clone.transform.position = new Vector3 (UnityEngine.Random.Range (pos.x - 50, pos.x + 50), UnityEngine.Random.Range (pos.y - 50, pos.y + 50), pos.z - 20f);
			Vector3 temp = new Vector3 (0, 29f, 300);
			temp += new Vector3 (UnityEngine.Random.Range (-15, 15), UnityEngine.Random.Range (-15, 15), 0);


			Hashtable param = new Hashtable ();
			param.Add ("GameObject", clone);
			iTween.MoveTo (clone, iTween.Hash 
				("position", temp, "time", 0.75f, "delay", 0.01 + 0.02 * i
					, "easeType", iTween.EaseType.easeOutSine, "oncomplete","DestroyCoin"
					, "oncompletetarget", gameObject, "oncompleteparams", param));
		}
	}
	
	/// <summary>
	/// Receives the oncompleteparams Hashtable from the coin tweens and destroys the clone stored
	/// under the GameObject key. iTween calls it by its name as a string, so the name must stay as
	/// is.
	/// </summary>
	public void DestroyCoin (object ht)
	{
		Hashtable a = (Hashtable)ht;
		Destroy (a["GameObject"] as GameObject);
	}

	/// <summary>
	/// Shows a transfer of chatGold: the seat whose user id is lastCastId gains it and the seat
	/// with biChatId loses it.
	/// </summary>
	public void ShowMatchSteal (int chatGold, int lastCastId, int biChatId)
	{
		for (int i=0; i<listPlayer.Length; i++)
		{
			if (listPlayer [i].user != null && listPlayer [i].user.id == lastCastId) {
				listPlayer [i].setGoldLieng1 (chatGold);
				listPlayer [i].DisableGold (0f);
			} else if (listPlayer [i].user != null && listPlayer [i].user.id == biChatId) {
				listPlayer [i].setGoldLieng1 (-chatGold);
				listPlayer [i].DisableGold (0f);
			}
		}
	}


	/// <summary>
	/// Passes the finishing order to the matching seat, and plays a sound only when the local user
	/// finishes first.
	/// </summary>
	public void ShowMatchWin (int userId, int userOder)
	{
		for (int i=0; i<listPlayer.Length; i++) {
			if (listPlayer [i].user != null && listPlayer [i].user.id == userId) {
				listPlayer [i].SetMatchWin (userOder);
			}
		}
		if (userId == Config.user.id && userOder == 1)
		{
			SoundManager.Instance.veNhat();
		}
	}

	/// <summary>
	/// Holds one anchor per seat, indexed like listPlayer, for opponents' dealt cards.
	/// </summary>
	public Vector2[] listPosChiaBai;
	/// <summary>
	/// After the delay, removes quitters from the seats and the table, leaving for
	/// ManageTableScreen if the local user quit. It then sets state 0, clears the screen and
	/// handles players short of money. Last it sets player states and calls NextMatch, which arms
	/// the next start.
	/// </summary>
	IEnumerator WaitForNextMatch (float time)
	{
		yield return new WaitForSeconds (time);
		for (int i=0; i<quiterId.Count; i++) {
				if (quiterId [i] == Config.user.tid.id) {
					LockScene.Instance.LoadLevel ("ManageTableScreen");
					yield break;
				}
			for (int j=0; j<listPlayer.Length; j++) {
				if (listPlayer [j].user != null && listPlayer [j].user.tid.id == quiterId [i]) {
					listPlayer [j].Reset ();
				}
			}
			for (int j=0; j<table.players.Length; j++) { 
				if (table.players [j] != null && table.players [j].user != null && table.players [j].user.tid.id == quiterId [i]) {
					table.players [j].user = null;
					table.players [j] = null;
				}
			}
		}
		 
		// State 0 is set before reset and NextMatch so that NextMatch treats the table as waiting
		// and can arm the countdown.
		table.state = 0; 
		reset ();
		if (isNotEnoughMoney) {
			endEffect.SetActive(false);
			if(quickPaymentButton.activeSelf){
				// If quick pay is available, callQuickShop may hold this flow for 14 s while
				// others top up. Otherwise a short local user sees the kick toast, the lock stays
				// up, and the shop request is cancelled.
				yield return StartCoroutine(callQuickShop(notnenoughID));
			} else {
				for (int i=0; i<listPlayer.Length; i++)
					for (int j=0; j<notnenoughID.Count; j++)
						if (listPlayer [i].user != null && listPlayer [i].user.id == notnenoughID[j])
							if (listPlayer [i].user.id == Config.user.id) {
								LockScene.Instance.gameObject.SetActive (true);
								Toat2.Instance.ShowToat ("Bạn bị kick khỏi bàn do không đủ tiền cược.");
								ClientRequest.cancelQuickShop ();
								break;
							}
			}
		}
		if (table.state == 1) {
			SetStateForAllPlayer (0);
		} else if (table.state == 0) {
			SetStateForAllPlayer (-1);
		}
		NextMatch ();
	}

	/// <summary>
	/// Returns the screen to an empty table. It hides controls, zeroes counters, stops the named
	/// timers and destroys cards and coins. It also clears the seats and point labels and restores
	/// currentCash, then lays out the seats again.
	/// </summary>
	void reset ()
	{
		startButton.SetActive (false);
		startWait.SetActive(false);
		startAuto.SetActive (false);
		main.SetActive (false); 
		tongCuocLabel.text = string.Empty;
		tongCuocLabel.gameObject.SetActive (false);
		count = 0;
		countTo = 0;
		chiaXong = false;
		countOrder = 0;
        typeAction = -2; 
		turnCount = 0;
		countCardDown = 0;
		tongCuoc = 0;
		StopCoroutine ("WaitToStart");
		StopCoroutine ("CountDown");
		
		foreach (Transform child in listCardGameChiaBaiOnTableTransform) {
			Destroy (child.gameObject);
		}

		if (listCoin != null) {
			foreach (Transform child in listCoin) {
				Destroy (child.gameObject); 
			}
		}
		
		for (int i=0; i<listPlayer.Length; i++) {
			listPlayer [i].Reset ();
			listDiemLabel[i].text = string.Empty;
			listDiemLabel[i].gameObject.SetActive (false);
		}
		for (int i=0; i<table.players.Length; i++) {
			if (table.players [i] != null) {
				// With currentCash equal to cash again, the next cash - currentCash stake reads
				// zero.
				table.players [i].currentCash = table.players [i].cash;
			}
		}
		SetPlayerPos ();
	}

	/// <summary>
	/// Clears the per-match quit, wait and shortfall lists and, if the table is waiting, applies
	/// the usual start-countdown rule.
	/// </summary>
	void NextMatch ()
	{
        endEffect.SetActive(false);
		quiterId.Clear ();
		for (int i = 0; i < listPlayer.Length; i++) {
			listPlayer [i].resetWaitStatus ();
		}
		listWait.Clear ();
		notnenoughID.Clear();
		isNotEnoughMoney = false;

		if (table.state == 0) {
			
			StopCoroutine ("WaitToStart");
			if (count == 1) {
				startButton.SetActive (false);
				startWait.SetActive(false);
				startAuto.SetActive (false);
			} else if (count >= 2) {
				startButton.SetActive(false);
				startWait.SetActive(false);
				startAuto.SetActive (true);
				if (table.master.user.tid.id == Config.user.tid.id)
					startButtonAuto.SetActive (true);
				else
					startButtonAuto.SetActive (false);
				secondLabel.text = "10"; 
				StartCoroutine ("WaitToStart");
			}
			
		}
	}




	/// <summary>
	/// Shows the reconnect.
	/// </summary>
	/// <param name="_table">Table.</param>
	/// <param name="hands">Hands.</param>
	/// <param name="currentTurnPlayerID">Current turn player I.</param>
	/// <param name="_lanToConLai">So lan to con lai.</param>
	/// <param name="theoAndUpbo">Theo and up bo.</param>
	public void ShowReconnect (Table _table, List<Card> hands, int currentTurnPlayerID, int _lanToConLai, string theoAndUpbo)
	{
		// Rebuilds a running match after a reconnect. It restores the raise count, and leaves the
		// table if it is not in state 1. It then redraws every playing hand with the local cards
		// face up, applies the badges from theoAndUpbo, rebuilds the pot and restarts the timer
		// for the current turn.
		table = _table; 
		// countTo is the limit minus the raises left; for example, a limit of 3 with 1 left means
		// 2 already used.
		countTo = ConfigKeyInfo.getLiengMaxCountTo() - _lanToConLai;
		if (table == null || table.state != 1) {
			Quit ();
			LockScene.Instance.LoadLevel ("ManageTableScreen");
			return;
		}
		
		if (table.state == 1) {
			quitIcon1.scale = new Vector3 (1, 1, 1);
			quitIcon2.scale = new Vector3 (1, 1, 1);
			startButton.SetActive (false);
			startWait.SetActive(false);
			startAuto.SetActive (false);
			main.SetActive (false); 
			endEffect.SetActive(false);
			for (int i=0; i<listPlayer.Length; i++)
				listPlayer [i].Reset ();
		}
		
		count = 0;
		// Set true here so the CountDown started below does not wait for a deal.
		chiaXong = true;
		countOrder = 0;
        typeAction = -2; 
		tongCuoc = 0;
		// Stops coin tweens and any timer before the redraw; the named CountDown is started again
		// below.
		StopAllCoroutines ();
		foreach (Transform child in listCardGameChiaBaiOnTableTransform) {
			Destroy (child.gameObject);
		}
		SetPlayerPos ();
		CardGame temp;
		int temp2;
		int countCard = 0;
		for (int i = 0; i < listPlayer.Length; i++) {
			listPlayer[i].listCardGameInMyHand.Clear ();
		}
		for (int i = 0; i < 3 * (listPlayer.Length); i++) {
			temp2 = i / (listPlayer.Length);
			
			
			// The local cards come from hands[temp2] at the same positions ChiaBai sends them to,
			// so hands needs at least three cards.
			if (i % listPlayer.Length == 0) {
				temp = Instantiate (cardPrefab) as CardGame;
				temp.SetCardGame_NAM_NGUA (hands [temp2]);
				temp.GetComponent<Collider> ().enabled = false;
				temp.transform.parent = listCardGameChiaBaiOnTableTransform;
				temp.transform.localScale = new Vector3 (0.75f, 0.75f, 1);
				temp.transform.localPosition = new Vector3 (-70 + (temp2) * d, -286, 300 - (temp2) * 2);
				listPlayer [0].listCardGameInMyHand.Add (temp);
				countCard++;
			} else if (listPlayer [i % listPlayer.Length].user != null
			           && (listPlayer [i % listPlayer.Length].player.state == 0 || listPlayer [i % listPlayer.Length].player.state == 2)) {
				temp = Instantiate (cardPrefab) as CardGame;
				temp.Show_NAM_XAP ();
				temp.GetComponent<Collider> ().enabled = false;
				temp.transform.parent = listCardGameChiaBaiOnTableTransform;
				temp.transform.localScale = new Vector3 (0.75f, 0.75f, 1);
				temp.transform.localPosition = new Vector3 (listPosChiaBai [i % listPlayer.Length].x + (temp2) * 50, listPosChiaBai [i % (listPlayer.Length)].y, 300 - (temp2) * 2);
				listPlayer [(i % listPlayer.Length)].listCardGameInMyHand.Add (temp);
				countCard++;
			}
		}
		
        // theoAndUpbo is a '|'-separated list of userId#flag entries. Flag -1 applies the same
        // badge and card display as ShowPass, flag 1 shows the theo badge, and other flags and
        // empty segments are ignored. For example, 12#-1|15#1 marks user 12 one way and user 15
        // the other.
        string[] temps = theoAndUpbo.Split('|');
        for (int i = 0; i < temps.Length; i++)
        {
            if (!temps[i].Equals(string.Empty))
            {
                string[] temps2 = temps[i].Split('#');
                for (int j = 0; j < listPlayer.Length; j++)
                {
                    if (listPlayer[j].user != null && int.Parse(temps2[0]) == listPlayer[j].user.id)
                    {
                        if (int.Parse(temps2[1]) == -1)
                        {
                            listPlayer[j].boluotEffect.SetActive(true);
                            listPlayer[j].boluotEffect.GetComponent<tk2dSprite>().SetSprite("up-bai");
                            for (int z = 0; z < listPlayer[j].listCardGameInMyHand.Count; z++)
                            {
                                listPlayer[j].listCardGameInMyHand[z].Show_NAM_XAP();
                            }
                        }
                        else if (int.Parse(temps2[1]) == 1)
                        {
                            listPlayer[j].boluotEffect.SetActive(true);
                            tk2dSprite sprite01 = listPlayer[j].boluotEffect.GetComponent<tk2dSprite>();
                            sprite01.SetSprite("theo");
                        }
                    }
                }
            }
        }

		for (int i=0; i<listPlayer.Length; i++) {
			if (listPlayer [i].user != null){
				if (listPlayer [i].player.state == 0 || listPlayer [i].player.state == 2){
					tongCuoc += listPlayer[i].player.cash - listPlayer[i].player.currentCash;
					listPlayer[i].SetTo (listPlayer[i].player.cash - listPlayer[i].player.currentCash);
				}
			}
		} 
		tongCuocLabel.text = Config.FormatGold (tongCuoc) + string.Empty;
		tongCuocLabel.gameObject.SetActive (true);
		
		// Started by name so ShowTurn and the other handlers can stop it with
		// StopCoroutine("CountDown").
		StartCoroutine ("CountDown", currentTurnPlayerID);
		LockScene.Instance.gameObject.SetActive (false);
		Toat2.Instance.ShowToat (LanguageManager.GetText("table09"));
	}
	
	void Quit ()
	{
		ClientRequest.TableQuit (); 
	}
	
	/// <summary>
	/// When _quit is 1, mirrors both quit icons and shows a toast only while the lock is hidden;
	/// any other value restores the icons and always shows the other toast.
	/// </summary>
	public void ShowDKQuit (int _quit)
	{
		if (_quit == 1) {
			quitIcon1.scale = new Vector3 (-1, 1, 1);
			quitIcon2.scale = new Vector3 (-1, 1, 1);
			if (!LockScene.Instance.gameObject.activeSelf) {
				Toat2.Instance.ShowToat (LanguageManager.GetText("table03"));
			}
		} else {
            quitIcon1.scale = new Vector3(1, 1, 1);
            quitIcon2.scale = new Vector3(1, 1, 1);
			Toat2.Instance.ShowToat (LanguageManager.GetText("table04"));
		}
	}

    /// <summary>
    /// Disables the colliders of the chat and quick-pay buttons and greys their sprites, so both
    /// stop reacting.
    /// </summary>
    private void setDisableChat()
    {
        chatButton.GetComponent<Collider>().enabled = false;
        tk2dSprite sp = chatButton.GetComponentInChildren<tk2dSprite>();
        if (sp != null)
        {
            sp.color = new Color(0.509804f, 0.509804f, 0.509804f, 1f);
        }

        quickPaymentButton.GetComponent<Collider>().enabled = false;
        tk2dSprite sp2 = quickPaymentButton.GetComponentInChildren<tk2dSprite>();
        if (sp2 != null)
        {
            sp2.color = new Color(0.509804f, 0.509804f, 0.509804f, 1f);
        }
    }

	/// <summary>
	/// Holds the tids of players who announced leaving. During a match, some stay here until
	/// WaitForNextMatch removes them after the result; TableStart and NextMatch clear the list.
	/// </summary>
	List<int> quiterId = new List<int> (); 
	/// <summary>
	/// During a match (state 1), a quitter whose player state is neither 0 nor 1 is removed at
	/// once, and others stay listed. While waiting (state 0), every listed quitter is removed, the
	/// list is cleared and the start countdown is worked out again. If the local user is the one
	/// leaving, the scene goes back to ManageTableScreen.
	/// </summary>
	public void ShowQuit (int fromId)
	{
		quiterId.Add (fromId);
		if (fromId == Config.user.tid.id) {
            setDisableChat();
		}
		if (table.state == 1) {
			// Walks backwards so RemoveAt(j) does not shift entries that have not been visited
			// yet.
			for (int j=quiterId.Count-1; j>=0; j--) {
				for (int i=0; i<listPlayer.Length; i++) {
					if (listPlayer [i].user != null && listPlayer [i].user.tid.id == quiterId [j] && listPlayer [i].player.state != 0 && listPlayer [i].player.state != 1) {
						if (listPlayer [i].user.id == Config.user.id) {
							LockScene.Instance.LoadLevel ("ManageTableScreen");
							return;
						}
						listPlayer [i].Reset ();
						break;
					}
				} 
				for (int i=0; i<table.players.Length; i++) {
					if (table.players [i] != null && table.players [i].user != null && table.players [i].user.tid.id == quiterId [j] && table.players [i].state != 0 && table.players [i].state != 1) {
						SoundManager.Instance.roiban();
						table.players [i].user = null;
						table.players [i] = null;
						quiterId.RemoveAt (j);
						break;
					}
				}
			}
		} else if (table.state == 0) { 
			for (int j=0; j<quiterId.Count; j++) {
				if (quiterId [j] == Config.user.tid.id) {
					LockScene.Instance.LoadLevel ("ManageTableScreen");
					return;
				}
				for (int i=0; i<listPlayer.Length; i++) {
					if (listPlayer [i].user != null && listPlayer [i].user.tid.id == quiterId [j]) {
						listPlayer [i].Reset ();
                        listPlayer[i].resetWaitStatus();
					}
				} 
				for (int i=0; i<table.players.Length; i++) {
					if (table.players [i] != null && table.players [i].user != null && table.players [i].user.tid.id == quiterId [j]) {
						table.players [i].user = null;
						table.players [i] = null;
					}
				}
			}
            quiterId.Clear();

            StopCoroutine("WaitToStart");
            SetPlayerPos();
            if (count == 1)
            {
                startButton.SetActive(false);
                startWait.SetActive(false);
                startAuto.SetActive(false);
            }
            else if (count >= 2)
            {
                startButton.SetActive(false);
                startWait.SetActive(false);
                startAuto.SetActive(true);

                if (table.master.user.tid.id == Config.user.tid.id)
                    startButtonAuto.SetActive(true);
                else
                    startButtonAuto.SetActive(false);
                secondLabel.text = "10";
                StartCoroutine("WaitToStart");
            }
            
		}
	}
	public GameObject goldSprite;
	public GameObject gemSprite;
	public Transform listCoin;
	/// <summary>
	/// Writes the new master tid into the existing master object. While waiting, it lays out the
	/// seats again so the home icon moves, and reapplies the start rule so the master-only button
	/// follows.
	/// </summary>
	public void SetMaster (int fromId)
	{
		table.master.user.tid.id = fromId; 
		if (table.state == 0) {
			StopCoroutine ("WaitToStart");
			SetPlayerPos ();
			if (count == 1) {
				startButton.SetActive (false);
				startWait.SetActive (false);
				startAuto.SetActive (false);
			} else if (count >= 2) {
				startButton.SetActive (false);
				startWait.SetActive (false);
				startAuto.SetActive (true);
				if (table.master.user.tid.id == Config.user.tid.id)
					startButtonAuto.SetActive (true);
				else
					startButtonAuto.SetActive (false);
				
				secondLabel.text = "10";
				StartCoroutine ("WaitToStart");
			}
		}
	}

#region emotion_Chat
	private int click = 0;
    /// <summary>
    /// Holds the emotion list opened by the button; one click creates it under this screen and the
    /// next destroys it.
    /// </summary>
    private GameObject temp = null;
	private void OnEmetionButtonClick()
	{
        if (temp == null)
        {
            temp = Instantiate(Resources.Load("listEmotion")) as GameObject;
            temp.transform.parent = this.transform;
        }
        else
        {
            Destroy(temp);
        }
	}
	
	 
	/// <summary>
	/// playerPos is compared with user.id, so it holds a user id rather than a seat index.
	/// </summary>
	public void setEmotionIcon(int spriteID, int playerPos)
	{
        ThreadControl.QueueOnMainThread(() =>
        {
            for (int i = 0; i < listPlayer.Length; i++)
            {
                if (listPlayer[i].user != null && listPlayer[i].user.id == playerPos)
                {
                    listPlayer[i].startEmotion(spriteID);
                }
            }
        });

	}

	 
	public void setChat(string Chat,int playerPos)
	{
        ThreadControl.QueueOnMainThread(() =>
        {
            // set bottom chat
            LockScene.Instance.gameObject.SetActive(false);
            for (int i = 0; i < listPlayer.Length; i++)
            {
                if (listPlayer[i].user != null && listPlayer[i].user.id == playerPos)
                {
                    listPlayer[i].startChat(Chat);
                }
            }
        });
	}

    /// <summary>
    /// Holds the chat box instance and toggles it the same way as the emotion list.
    /// </summary>
    private GameObject temp2 = null;
	private void OnChatButtonClick()
	{
        if (temp2 == null)
        {
            temp2 = Instantiate(Resources.Load("chatBox")) as GameObject;
            temp2.transform.parent = this.transform;
        }
        else
        {
            Destroy(temp2);
        }
	}
#endregion emotion_Chat

    /// <summary>
    /// showQuickShop sets this flag, and WaitForNextMatch reads it to run the shortfall handling;
    /// TableStart and NextMatch clear it.
    /// </summary>
    private bool isNotEnoughMoney = false;
    /// <summary>
    /// Holds the user ids, matched against user.id, of players reported short of money this match.
    /// </summary>
    List<int> notnenoughID = new List<int>();
    /// <summary>
    /// callQuickShop fills this list with the seats that are waiting on a top-up.
    /// </summary>
    public List<MatchPlayerGame> listWait = new List<MatchPlayerGame>();

    /// <summary>
    /// Applies a new balance after 1.5 s. If the local user was listed as short and this balance is
    /// theirs, it closes the open quick-pay popup.
    /// </summary>
    public void ShowBalancePlayer(Balance userBalance)
    {
        StartCoroutine(outPutvalue(userBalance));

        if (isNotEnoughMoney)
        {
            for (int i = 0; i < notnenoughID.Count; i++)
            {
                if (Config.user.id == userBalance.userId && notnenoughID[i] == Config.user.id && QuickPaymentPopUp.Instance != null)
                {
                    QuickPaymentPopUp.Instance.isNotEnoughMoney = false;
                    QuickPaymentPopUp.Instance.Close();
                }
            }
        }
    }
    IEnumerator outPutvalue(Balance userBalance)
    {
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < listPlayer.Length; i++)
        {
            if (listPlayer[i].user != null && listPlayer[i].user.id == userBalance.userId)
            {
                // Shows gold when currentMoney is 2 and gems when it is 1, the same rule the coin
                // sprites use.
                if (table.info.currentMoney == 2)
				{
					listPlayer[i].setBalanceWithEffect(userBalance.gold, 0.5f);
                }
                else if (table.info.currentMoney == 1)
				{
					listPlayer[i].setBalanceWithEffect(userBalance.gem, 0.5f);
				}
                break;
            }
        }
    }

    public void RequestQuickShop()
    {
        QuickPaymentPopUp Test = Instantiate(Resources.Load("QuickPaymentPopUp", typeof(QuickPaymentPopUp))) as QuickPaymentPopUp;
        Test.transform.parent = this.transform;
    }
    public void showQuickShop(int id)
    {
        isNotEnoughMoney = true;
        notnenoughID.Add(id);
    }
    /// <summary>
    /// For each short seat, adds it to listWait. For the local user, it opens a counting-down
    /// quick-pay popup or restarts the countdown of one already open; other seats show their
    /// waiting state. The check reads the field notnenoughID.
    /// </summary>
    public IEnumerator callQuickShop(List<int> id)
    {
        bool iswait = false;
        for (int i = 0; i < listPlayer.Length; i++)
        {
            for (int j = 0; j < notnenoughID.Count; j++)
            {
                if (listPlayer[i].user != null && listPlayer[i].user.id == notnenoughID[j])
                {
                    listWait.Add(listPlayer[i]);
                    if (listPlayer[i].user.id == Config.user.id)
                    {
                        if (QuickPaymentPopUp.Instance == null)
                        {
                            QuickPaymentPopUp qpmpu = Instantiate(Resources.Load("QuickPaymentPopUp", typeof(QuickPaymentPopUp))) as QuickPaymentPopUp;
                            qpmpu.transform.parent = this.transform;
                            qpmpu.isNotEnoughMoney = true;
                            qpmpu.isCountDown = true;
                        }
                        else
                        {
                            QuickPaymentPopUp.Instance.RunCountDown ();
                        }
                        // This break leaves only the inner loop, so the local seat is not marked
                        // waiting and does not set iswait.
                        break;
                    }
                    listPlayer[i].waitplayer();
                    iswait = true;
                }
            }
        }
        // The 14-second wait runs only when some player other than the local user is short.
        if (iswait)
        {
            yield return new WaitForSeconds(14f);
        }
    }

    /// <summary>
    /// Writes the same state into both the screen seats' player objects and the table's players, so
    /// checks on either side read the same value.
    /// </summary>
    private void SetStateForAllPlayer(int state)
    {
        for (int i = 0; i < listPlayer.Length; i++)
        {
            if (listPlayer[i].player != null)
            {
                listPlayer[i].player.state = state;
            }
        }
        for (int i = 0; i < table.players.Length; i++)
        {
            if (table.players[i] != null)
            {
                table.players[i].state = state;
            }
        }
    }


    /// <summary>
    /// Opens the raise popup with the slider at 0, the BET_TO_1 stop.
    /// </summary>
    private void ShowToPopup()
    {
        toPopup.SetActive(true);
        slideBit.Value = 0;
    }
    /// <summary>
    /// Slides the popup to y 1000 over 0.3 s, then CloseEnd hides it.
    /// </summary>
    private void CloseToPopup()
    {
        iTween.MoveTo(toPopup, iTween.Hash
        ("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.linear,"onCompleteTarget",this.gameObject,"onComplete","CloseEnd"));
    }
    private void CloseEnd()
    {
        toPopup.SetActive(false);
    }
    public tk2dUIScrollbar slideBit;
    public tk2dTextMesh bitLabel;
    /// <summary>
    /// Holds the pot shown in tongCuocLabel. It is rebuilt by ChiaBai, TableJoin and ShowReconnect,
    /// raised by ShowAction, and zeroed by reset.
    /// </summary>
    public long tongCuoc;
    /// <summary>
    /// Snaps the slider to one of four stops: up to 0.2 gives 0, up to 0.53 gives 0.33, up to 0.86
    /// gives 0.66, and anything higher gives 1. For example, 0.5 snaps to 0.33, and boundary values
    /// take the earlier branch.
    /// </summary>
    private void ChangeSlide()
    {
        StopCoroutine("SetSlide");
		if (slideBit.Value >= 0 && slideBit.Value <= 0.2f) {
			StartCoroutine ("SetSlide", 0);
		} else if (slideBit.Value >= 0.2f && slideBit.Value <= 0.53f) {
			StartCoroutine ("SetSlide", 0.33f);
		} else if (slideBit.Value >= 0.53f && slideBit.Value <= 0.86f) {
			StartCoroutine ("SetSlide", 0.66f);
		} else if (slideBit.Value >= 0.86f) {
			StartCoroutine ("SetSlide", 1f);
		}
    }

    /// <summary>
    /// Waits one frame before writing the snapped value, then shows the bet as 1, 2, 5 or 10 times
    /// minBet; for example, minBet 500 at 0.66 shows 2500.
    /// </summary>
    IEnumerator SetSlide(float value)
    {
        yield return null;
        slideBit.Value = value;
        long bit = 0;
		if (value == 0) {
			// The 1L factor makes the multiplication use long arithmetic, so a large minBet times
			// 10 cannot overflow int.
			bit = 1L * table.info.minBet;
		} else if (value == 0.33f) {
			bit = 2L * table.info.minBet;
		} else if (value == 0.66f) {
			bit = 5L * table.info.minBet;
		} else if (value == 1f) {
			bit = 10L * table.info.minBet;
		}

        bitLabel.text = Config.FormatGold(bit);
    }
}
