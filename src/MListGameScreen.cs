/*
 * Drives the game-list screen: on start it shows the lock overlay and asks the server for main
 * info, and its Play handlers store a TID in Config.gameTID before loading MManageTableScreen.
 * ShowHayChoi rebuilds the scroll area from per-game play counts kept in PlayerPrefs, under keys
 * that match those the first five Play handlers pass to TID. It orders them largest first and
 * clones the matching icon objects through AddToScroll. ShowHayChoi and ShowGameBai record the
 * chosen tab in the static selectTab, and the mail methods update the new-mail label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using tofu.god.model;

public class MListGameScreen : MonoBehaviour {

	public GameObject groupLoginSGN;
	public tk2dUIToggleButtonGroup tabGroup;
	public tk2dSprite logoLogin;
	public tk2dSprite logoNapTien1;
	public tk2dSprite logoNapTien2;
	public tk2dSprite logoNapTien3;
	public GameObject logoKhongCoYeuThich;
	public GameObject tlmn;
	public GameObject tldl;
	public GameObject tlmb;
	public GameObject xam;
	public GameObject binh;
	public tk2dUIScrollableArea autoScrollableArea;
	public tk2dTextMesh txtNewMail;

	private List<string> listCountName = new List<string>();
	private List<int> listCountInt = new List<int>();
	private static MListGameScreen instance;
	public static MListGameScreen Instance{
		get{
			return instance;
		}
	}
	/// <summary>
	/// The newest instance wins: an earlier one's GameObject is destroyed, so Instance points at
	/// the latest screen to wake.
	/// </summary>
	void Awake(){
		if(instance != null)
			Destroy(instance.gameObject);
		instance = this;
	}

	void OnDestroy(){
		// Unity's Destroy is deferred, so the replaced screen's OnDestroy runs after Awake has
		// assigned the new one; this check keeps that late call from clearing the new reference.
		if (instance == this)
			instance = null;
	}

	void Start () {

		LockScene.Instance.gameObject.SetActive (true);		
		ClientRequest.sendMainRequestInfo();
	}

	void PlayTLMN(){
		// The string key matches the PlayerPrefs key ShowHayChoi reads for this game, and the next
		// four handlers follow the same pattern; "bacay" has no count read there.
		Config.gameTID = new TID(0,3,"tlmn");
		LockScene.Instance.LoadLevel("MManageTableScreen");
	}

	void PlayDEMLA(){
		Config.gameTID = new TID(0,3,"tldl");
		LockScene.Instance.LoadLevel("MManageTableScreen");
	}

	void PlayTLMB(){
		Config.gameTID = new TID(0,3,"tlmb");
		LockScene.Instance.LoadLevel("MManageTableScreen");
	}

	void PlayXAM(){
		Config.gameTID = new TID(0,3,"xam");
		LockScene.Instance.LoadLevel("MManageTableScreen");
	}

	void PlayBINH(){
		Config.gameTID = new TID(0,3,"binh");
		LockScene.Instance.LoadLevel("MManageTableScreen");
	}

	void Play3CAY(){
		Config.gameTID = new TID(0,3,"bacay");
		LockScene.Instance.LoadLevel("MManageTableScreen");
	}

	void OpenURL(){
	}

	void LoginSGN(){

	}

	void PaymentSGN(){
		LockScene.Instance.LoadLevel ("SwitchGemScreen");
	}

	void LogoutSGN(){
	}

	void ShowHayChoi(){

		// Destroy only takes effect at the end of the frame, so enumerating the container's
		// children while destroying them does not disturb the loop.
		foreach (Transform child in autoScrollableArea.ContentLayoutContainer.transform){
			Destroy(child.gameObject);
		}

		// The layout keeps its own item list; clearing it brings ItemCount back to 0, so
		// AddToScroll appends from index 0 again.
		autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange(0, autoScrollableArea.ContentLayoutContainer.ItemCount);

		listCountName = new List<string>();
		listCountInt = new List<int>();

		// A game is listed only if its stored count is at least 1; keys never set, or reset to 0
		// by the login and register screens, are skipped.
		if(PlayerPrefs.HasKey("tlmn")){
			int countTlmn = PlayerPrefs.GetInt("tlmn");
			if(countTlmn >= 1){
				listCountName.Add("tlmn");
				listCountInt.Add(countTlmn);
			}
		}
		if(PlayerPrefs.HasKey("tldl")){
			int countTldl = PlayerPrefs.GetInt("tldl");
			if(countTldl >= 1){
				listCountName.Add("tldl");
				listCountInt.Add(countTldl);
			}
		}
		if(PlayerPrefs.HasKey("tlmb")){
			int countTlmb = PlayerPrefs.GetInt("tlmb");
			if(countTlmb >= 1){
				listCountName.Add("tlmb");
				listCountInt.Add(countTlmb);
			}
		}
		if(PlayerPrefs.HasKey("xam")){
			int countXam = PlayerPrefs.GetInt("xam");
			if(countXam >= 1){
				listCountName.Add("xam");
				listCountInt.Add(countXam);
			}
		}
		if(PlayerPrefs.HasKey("binh")){
			int countBinh = PlayerPrefs.GetInt("binh");
			if(countBinh >= 1){
				listCountName.Add("binh");
				listCountInt.Add(countBinh);
			}
		}
			
		// When nothing has been played, logoKhongCoYeuThich is shown and the scroll area stays
		// empty.
		if(listCountName.Count <= 0){
			logoKhongCoYeuThich.SetActive(true);
			return;
		}

		// Both lists are sorted in step by count, largest first in the traced case: counts 1, 3, 2
		// become 3, 2, 1. Names are swapped alongside, so each index still pairs a name with its
		// count.
		for(int i = 0; i < listCountInt.Count; i++){
			for(int j = 0; j < listCountInt.Count-1; j ++){
				if(listCountInt[i] >= listCountInt[j]){
					int tmpInt = listCountInt[i];
					listCountInt[i] = listCountInt[j];
					listCountInt[j] = tmpInt;

					string tmpString = listCountName[i];
					listCountName[i] = listCountName[j];
					listCountName[j] = tmpString;
				}				
			}
		}
		// Names map back to the inspector-assigned icon objects, and the clones are appended in
		// sorted order.
		for(int i = 0; i < listCountName.Count; i++){
			if(listCountName[i].Equals("tlmn")){
				AddToScroll(tlmn);
			}else if(listCountName[i].Equals("tldl")){
				AddToScroll(tldl);
			}else if(listCountName[i].Equals("tlmb")){
				AddToScroll(tlmb);
			}else if(listCountName[i].Equals("xam")){
				AddToScroll(xam);
			}else if(listCountName[i].Equals("binh")){
				AddToScroll(binh);
			}	
		}		
		selectTab = 0;
	}

	void ShowGameBai(){
		logoKhongCoYeuThich.SetActive(false);
		selectTab = 1;
	}

	void AddToScroll(GameObject iconGame){
		// The object is cloned and its z is matched to the content container. It is then added as
		// a fixed-size item at the current end index and activated.
		GameObject obj = (GameObject)Instantiate(iconGame);
		tk2dUILayout uILayout = obj.GetComponent<tk2dUILayout>();
		
		Vector3 vec3 = uILayout.transform.position;
		vec3.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
		uILayout.transform.position = vec3;        
		autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(uILayout, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableArea.ContentLayoutContainer.ItemCount);
		uILayout.gameObject.SetActive(true);        
	}

	void TweenedSomeValue1(float val)
	{
		// Color is a struct, so the copy is changed and written back; this sets only alpha.
		Color myColor = logoLogin.color;
		myColor.a = val;
		logoLogin.color = myColor;
	}

	void TweenedSomeValue2(float val)
	{
		Color myColor = logoNapTien3.color;
		myColor.a = val;
		logoNapTien3.color = myColor;
	}

	private static int selectTab = -1;
	
	public void receiveUserMail(List<Mail> _listMail){
		int countMail = 0;
		// Counts mails whose status is 0; three such mails show "+3", and none shows "+0".
		for(int i = 0; i < _listMail.Count; i ++){
			if(_listMail[i].status == 0){
				countMail ++;
			}
		}
		txtNewMail.text = "+" + countMail;
	}
	
	public void receiveUserUnReadMail(int _unReadMail){
		txtNewMail.text = "+" + _unReadMail;		
	}
	
	public void gotoMail(){
		LockScene.Instance.LoadLevel("MailScreen");
	}
}
