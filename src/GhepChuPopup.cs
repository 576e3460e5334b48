/*
 * Shows the player's word-collecting event, with a grid of required letters marking those already
 * collected, plus the player's count, rank and prize. Start shows the scene lock and sends the
 * info request, and ReceiveEventBatChuInfo hides the lock and fills the view. The stored rank and
 * count are passed on when the leaderboard popup is opened from ReceiveEventGhepChuXepHang. Only
 * one popup lives at a time through the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhepChuPopup : MonoBehaviour
{
private static GhepChuPopup instance;
	public List<string> listGhepchuBandau = new List<string> ();
	public List<string> listGhepchuHienCo = new List<string> ();
	private int count;
	private int rank;
	private tofu.god.model.Gift gift;

	public tk2dTextMesh txtCount;
	public tk2dTextMesh txtRank;
	public tk2dTextMesh txtGift;
	public Transform ghepChuTransform;
	
	public ItemGhepChu itemGhepChuPrefab;

	public static GhepChuPopup Instance{ 
		get{ 
			return instance;
		}
	}
	// Use this for initialization
	void Awake ()
	{
		// A newer popup replaces the older one: the previous instance's object is destroyed, so
		// Instance always points at the latest.
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
	}
	void Start ()
	{
		LockScene.Instance.gameObject.SetActive (true);
		ClientRequest.SendEventBatChuInfo ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ReceiveEventBatChuInfo (List<string> _lYeuCau, List<string> _lHienCo, tofu.god.model.Gift _bcGift, int _bcCount, int _bcRank)
	{
		LockScene.Instance.gameObject.SetActive (false);
		// An empty required list leaves the whole view, including the lock, unchanged except for
		// hiding the lock.
		if (_lYeuCau.Count > 0) {
			listGhepchuBandau.Clear ();
			listGhepchuHienCo.Clear ();
			listGhepchuBandau.AddRange (_lYeuCau);
			listGhepchuHienCo.AddRange (_lHienCo);
			InitListGhepChu ();
			count = _bcCount;
			rank = _bcRank;
			gift = _bcGift;
			txtCount.text = "" + count;
			if (rank != -1) {
				txtRank.text = "" + rank;
			} else {
				txtRank.text = "N/A";
			}
			// Item id 2 gets one suffix symbol and every other id gets the other.
			if(gift.itemId == 2){
				txtGift.text = Config.FormatGold(gift.amount) + " ©";
			}else{
				txtGift.text = Config.FormatGold(gift.amount) + " ¶";
			}
		}
	}

	public void InitListGhepChu ()
	{
		// Gives 0, 1 or 2 for 1–5, 6–10 and 11–15 letters, and each case lays out buttons 145
		// units apart, centred on zero.
		int row = (listGhepchuBandau.Count - 1) / 5; 
		for (int i=0; i<listGhepchuBandau.Count; i++) {
			ItemGhepChu btn = Instantiate (itemGhepChuPrefab);
			btn.SetInit (listGhepchuBandau [i]);
			btn.transform.parent = ghepChuTransform;
			if (row == 0) {
				// Single row centred: with 3 letters, i = 0, 1, 2 gives x = -145, 0, 145.
				btn.transform.localPosition = new Vector3 ((i-listGhepchuBandau.Count/2.0f+0.5f) * 145f, 0, 0);
			} else if (row == 1) {
				// Two rows, the first taking the extra letter: with 7 letters, middle is 4, so row
				// 0 has 4 and row 1 has 3; i = 5 gives colIndex 1, col 3, x = 0, y = -55.
				int middle = (listGhepchuBandau.Count + 1) / 2;
				int col = i < middle ? middle : (listGhepchuBandau.Count - middle);
				int rowIndex = i < middle ? 0 : 1;
				int colIndex = i - rowIndex * middle;
				btn.transform.localPosition = new Vector3 (145f * (colIndex-col/2.0f+0.5f), (rowIndex-0.5f) * -110f, 0);
			} else if (row == 2) {
				// Rows of 5 with the remainder in the third row: 12 letters give y = 110, 0, -110
				// and a last row of 2.
				int rowIndex = i / 5;
				int colIndex = i - rowIndex * 5;
				int col = i < 10 ? 5 : (listGhepchuBandau.Count - 10);
				btn.transform.localPosition = new Vector3 ((colIndex-col/2.0f+0.5f) * 145f, (rowIndex-1) * -110f, 0);
			}
			// Each collected letter is removed once matched, so a repeated required letter is only
			// marked if it was collected that many times; this empties listGhepchuHienCo of
			// matched entries.
			for (int j=0; j<listGhepchuHienCo.Count; j++) {
				if (listGhepchuBandau [i].Equals (listGhepchuHienCo [j])) {
					listGhepchuHienCo.RemoveAt (j);
					btn.SetGhepChu (true);
					break;
				}
			}
		}
	}

	private void Close ()
	{
		SoundManager.Instance.close ();
		// The "onComplete" string must match the CloseEnd method name, since iTween calls it by
		// name after the 0.3 s slide.
		iTween.MoveTo (this.gameObject, iTween.Hash ("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
	}
	
	private void CloseEnd ()
	{
		Destroy (this.gameObject);
	}

	public void TouchRank_XepChu() {
		LockScene.Instance.gameObject.SetActive (false);
		ClientRequest.SendEventBatChuXepHang ();
	}

	public void ReceiveEventGhepChuXepHang(List<tofu.god.model.UserInfoModel> _lGhepChuXepHangs, List<tofu.god.model.Gift> _lRwards)
	{
		// Opens the leaderboard only if none is showing, and gives it the rank and count stored by
		// ReceiveEventBatChuInfo.
		if (RankPopupGhepChu.Instance == null) {
			RankPopupGhepChu popup = Instantiate (Resources.Load ("RankGhepChuPopup", typeof(RankPopupGhepChu))) as RankPopupGhepChu;
			popup.transform.parent = this.transform;
			popup.SetInfoListRank (_lGhepChuXepHangs, _lRwards, rank, count);
		}
	}

	public void ShowInfoRank (tofu.god.model.UserInfoModel userInfo)
	{
		InfoUserPopup info = Instantiate(Resources.Load ("InfoUserPopup", typeof(InfoUserPopup))) as InfoUserPopup;
		info.gameObject.transform.parent = gameObject.transform.parent;
		info.setUserInfo(userInfo);
	}
}
