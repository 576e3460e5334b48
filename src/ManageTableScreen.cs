/*
 * Drives the table-selection screen for the game in Config.gameTID.domain. Start fills in the
 * player panel, lays out the screen for the domain in Setup, picks the currency toggle, and then
 * builds the bet rows in ShowListBet. The create-table popup keeps only the bet levels whose
 * amount, multiplied by a per-domain requirement, fits the balance: chip bets are checked against
 * gold and Mega bets against gem. A slider picks one of those bets, and CreatTable sends the
 * create request for the domain and currency. The solo and type popups store a bet and currency in
 * fields that the Choice methods later pass to PlayNow.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tofu.god.model;

public class ManageTableScreen : MonoBehaviour {

	/// <summary>
	/// Holds the live screen. Awake replaces it with the newest object, and OnDestroy clears it
	/// only when the object being destroyed is still the one registered.
	/// </summary>
	private static ManageTableScreen instance;

	/// <summary>
	/// Gem balance recorded on the previous Start; -1 means nothing is recorded yet. Start compares
	/// the current balance with it to detect when the balance crosses the agent-popup threshold.
	/// </summary>
	public static int lastMega = -1;

	/// <summary>
	/// Static, so it outlives the scene: it holds the currency index that ShowListBet last used,
	/// and -1 means none is saved. Setup restores it unless the player arrives from ListGameScreen.
	/// </summary>
	private static int moneyTypeCurrent = -1;

	public TaiXiuButton button;

	public tk2dTextMesh txtTableType;
	public tk2dTextMesh txtName;
	public tk2dTextMesh txtGold;
	public tk2dTextMesh txtMega;
	public tk2dSprite iconVip;
	public tk2dTextMesh txtTaiPhu;
	public tk2dUIToggleButtonGroup  moneyType;

	public GameObject buttonCreate;

	public Collider paymentCollider;
	public tk2dTextMesh txtLevel;

	public GameObject popupCreateTable;
	public tk2dTextMesh inputBet;
	/// <summary>
	/// Bet amount used by CreatTable. ChangeSlide and ShowCreatTablePopup set it from the slider,
	/// and AutoCreatTable sets it from betChoice.
	/// </summary>
	private int inputBetNumber;

	public GameObject loaiBanLabel;

	/// <summary>
	/// AutoCreatTable takes this as the bet directly, with no slider, and checks it against the
	/// balance.
	/// </summary>
	public int betChoice = -1;

	public Renderer avatar;

	/// <summary>
	/// Raw '#'-separated bet strings for the selected currency, filled by ShowListBet. The popup
	/// methods parse these entries with int.Parse, so ShowListBet must run before them.
	/// </summary>
	private string[] listBet;
	public tk2dUIScrollableArea scrollableArea;
	public tk2dUILayout prefabGame;
	public tk2dUIScrollbar slideBit;

	public tk2dUIDropDownMenu typeCreate;
	public GameObject typeCreateButton;
	public Transform typeCreateLabel;
	public tk2dSlicedSprite typeCreateSprite;

	public GameObject soloPopup;
	/// <summary>
	/// Passed to TableTLBaseCreate. ChoiceNormal sets it to 4 and ChoiceSolo sets it to 2; it stays
	/// 0 until one of them runs.
	/// </summary>
	private int solo;

	public GameObject choiceTypePopup;
	public tk2dTextMesh typeName;
	/// <summary>
	/// Together with currentMoney, set by SetSolo or SetChoiceType and read later by the Choice
	/// methods.
	/// </summary>
	private long bet;
	private int currentMoney;
	/// <summary>
	/// Game-type value passed to the binh and phom create calls. It follows the typeCreate dropdown
	/// index, but ChoiceNormal overwrites it with 0 and ChoiceOther with 1.
	/// </summary>
	private int type;

	public static ManageTableScreen Instance
	{
		get{return instance;}
	}

	/// <summary>
	/// Destroy is deferred, so the old object's OnDestroy runs after instance already points here;
	/// the check in OnDestroy then keeps the new reference.
	/// </summary>
	void  Awake (){
		if(instance != null)
			Destroy(instance.gameObject);

		instance = this;
	}

	/// <summary>
	/// Resets the lock overlay to transparent, so a lock shown by CreatTable or ChoiceTable does
	/// not stay in that state after the screen is gone.
	/// </summary>
	void  OnDestroy (){
		LockScene.Instance.SetTransparent();
		if(instance == this)
			instance = null;
	}

	// Use this for initialization
	void  Start (){
		// Order matters here: Setup sets moneyType.SelectedIndex, and ShowListBet reads it to
		// choose the bet list, so Setup must run first.
		Toat.Instance.Close();

		LockScene.Instance.gameObject.SetActive(false);

		setUserInfo();
		StartCoroutine(Config.LoadAvatarURL(avatar,Config.user.avatarUrl, true));
		// Stats are requested only when none are cached; otherwise the level label is filled
		// straight away from Config.userStat.
		if(Config.userStat == null){
			ClientRequest.requestUserStat(Config.user.id);
		}else{
			UpdateUserStat();
		}

		ClientRequest.SendDomainPlaying(Config.gameTID.domain);

		// Resetting the flag before opening the panel means it opens on one arrival only.
		if(Config.gotoShopType == 1){
			Config.gotoShopType = 0;
			ShowUserInfo();
		}

		Setup();

		ShowListBet();
		// Copies every dropdown change into type, so CreatTable sends the currently selected
		// entry.
		typeCreate.OnSelectedItemChange += delegate { type = typeCreate.Index; };

		ShowTaiXiu();

		List<int> l = ConfigKeyInfo.getIOSLockVersion();

		// When the lock-version list contains 212, both the agent message and the payment collider
		// are skipped.
		if(!l.Contains(212)){

			int agentPopup = ConfigKeyInfo.getAgentPopup();

			// The message appears only on an upward crossing. With agentPopup 1000, lastMega 800
			// and gem 1200 it is shown; on the next Start lastMega is 1200 and it is not. On the
			// first visit lastMega is -1, so it never shows.
			if(lastMega != -1 && lastMega < agentPopup  && Config.balance.gem >= agentPopup){
				ThongBao.Instance.ShowAgent("Bạn có nhu cầu bán Mega không? Hãy liên hệ với thương gia uy tín để bán số Mega của bạn với mức ưu đãi tốt nhất");
			}
			lastMega = Config.balance.gem;

			paymentCollider.enabled = true;
		}

	}

	/// <summary>
	/// Creates the button only when neither the button nor the screen exists. If the button exists
	/// but is hidden, it is re-enabled; nothing happens when the feature check fails.
	/// </summary>
	public void ShowTaiXiu() {
		if(ConfigKeyInfo.checkTaiXiuActive()){ // show nut Tai xiu
			if(TaiXiuButton.Instance == null && TaiXiuScreen.Instance == null){
				TaiXiuButton cb = (TaiXiuButton)GameObject.Instantiate(button);
				cb.transform.position = new Vector3(600,250,50);
			}else if(TaiXiuButton.Instance != null && TaiXiuButton.Instance.gameObject.activeSelf == false){
				TaiXiuButton.Instance.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Each known domain sets the title text. Only phom and binh keep the type dropdown; every
	/// other listed domain disables it and widens and shifts the label and sprite to fill the gap.
	/// xocdia, baucua and bacay also show buttonCreate. An unlisted domain leaves the layout
	/// untouched.
	/// </summary>
	void  Setup (){
		if(Config.gameTID.domain.Equals("tlmn")){
			txtTableType.text = LanguageManager.GetText("game01");

			typeCreate.enabled = false;
			typeCreateButton.SetActive(false);
			typeCreateLabel.localPosition = new Vector3(35f,1f,-1f);
			typeCreateSprite.dimensions = new Vector2(460f,60f);
			typeCreateSprite.transform.localPosition = new Vector3(35f,0f,0f);
		}else if(Config.gameTID.domain.Equals("tlmb")){
			txtTableType.text = LanguageManager.GetText("game02");

			typeCreate.enabled = false;
			typeCreateButton.SetActive(false);
			typeCreateLabel.localPosition = new Vector3(35f,1f,-1f);
			typeCreateSprite.dimensions = new Vector2(460f,60f);
			typeCreateSprite.transform.localPosition = new Vector3(35f,0f,0f);
		}else if(Config.gameTID.domain.Equals("tldl")){
			txtTableType.text = LanguageManager.GetText("game03");

			typeCreate.enabled = false;
			typeCreateButton.SetActive(false);
			typeCreateLabel.localPosition = new Vector3(35f,1f,-1f);
			typeCreateSprite.dimensions = new Vector2(460f,60f);
			typeCreateSprite.transform.localPosition = new Vector3(35f,0f,0f);
		}else if(Config.gameTID.domain.Equals("xam")){
			txtTableType.text = LanguageManager.GetText("game04");

			typeCreate.enabled = false;
			typeCreateButton.SetActive(false);
			typeCreateLabel.localPosition = new Vector3(35f,1f,-1f);
			typeCreateSprite.dimensions = new Vector2(460f,60f);
			typeCreateSprite.transform.localPosition = new Vector3(35f,0f,0f);
		}else if(Config.gameTID.domain.Equals("xocdia")){
			txtTableType.text = LanguageManager.GetText("game05");

			typeCreate.enabled = false;
			typeCreateButton.SetActive(false);
			typeCreateLabel.localPosition = new Vector3(35f,1f,-1f);
			typeCreateSprite.dimensions = new Vector2(460f,60f);
			typeCreateSprite.transform.localPosition = new Vector3(35f,0f,0f);
			buttonCreate.SetActive(true);
		}else if(Config.gameTID.domain.Equals("baucua")){
			txtTableType.text = LanguageManager.GetText("game06");

			typeCreate.enabled = false;
			typeCreateButton.SetActive(false);
			typeCreateLabel.localPosition = new Vector3(35f,1f,-1f);
			typeCreateSprite.dimensions = new Vector2(460f,60f);
			typeCreateSprite.transform.localPosition = new Vector3(35f,0f,0f);
			buttonCreate.SetActive(true);
		}else if(Config.gameTID.domain.Equals("bacay")){
			txtTableType.text = LanguageManager.GetText("game11");

			typeCreate.enabled = false;
			typeCreateButton.SetActive(false);
			typeCreateLabel.localPosition = new Vector3(35f,1f,-1f);
			typeCreateSprite.dimensions = new Vector2(460f,60f);
			typeCreateSprite.transform.localPosition = new Vector3(35f,0f,0f);
			buttonCreate.SetActive(true);
		}else if(Config.gameTID.domain.Equals("phom")){
			txtTableType.text = LanguageManager.GetText("game07");

			typeCreate.enabled = true;
			typeCreateButton.SetActive(true);

		}else if(Config.gameTID.domain.Equals("binh")){
			txtTableType.text = LanguageManager.GetText("game08");

			typeCreate.enabled = true;
			typeCreateButton.SetActive(true);
		}else if(Config.gameTID.domain.Equals("lieng")){
			txtTableType.text = LanguageManager.GetText("game10");

			typeCreate.enabled = false;
			typeCreateButton.SetActive(false);
			typeCreateLabel.localPosition = new Vector3(35f,1f,-1f);
			typeCreateSprite.dimensions = new Vector2(460f,60f);
			typeCreateSprite.transform.localPosition = new Vector3(35f,0f,0f);
		}

		// Fresh arrival or no saved choice: Mega (index 1) is picked if it is on and gem covers
		// the first Mega bet, otherwise chip (0) if chip is on, otherwise -1. For example, with
		// Mega list "100#500", gem 50 and chip on, the result is 0.
		if(LockScene.lastScreen.Equals("ListGameScreen") || moneyTypeCurrent == -1){
			if(ConfigKeyInfo.getOnOffMega(Config.gameTID.domain)){
				// The first list entry acts as the entry threshold; int.Parse throws if that entry
				// is not an integer.
				int moneyOrder = int.Parse(ConfigKeyInfo.getListBetMega(Config.gameTID.domain).Split('#')[0]);
				if(Config.balance.gem >= moneyOrder){
					moneyType.SelectedIndex = 1;
				}else if(ConfigKeyInfo.getOnOffChip(Config.gameTID.domain)){
					moneyType.SelectedIndex = 0;
				}else{
					moneyType.SelectedIndex = -1;
				}
			}else if(ConfigKeyInfo.getOnOffChip(Config.gameTID.domain)){
				moneyType.SelectedIndex = 0;
			}else{
				moneyType.SelectedIndex = -1;
			}
		}else{
			moneyType.SelectedIndex = moneyTypeCurrent;
		}


	}

	/// <summary>
	/// The "^C…" prefix is an inline color code that tk2d text meshes read, so only the title after
	/// it shows as plain text.
	/// </summary>
	public void setUserInfo(){
		txtName.text = ""+Config.user.name;
		txtGold.text = ""+Config.FormatGold(Config.balance.gold);

		txtMega.text = ""+Config.FormatGold(Config.balance.gem);

		txtTaiPhu.text = "^Cf7931eff"+Config.user.taiphuTitle;

		Config.SetVipIcon(Config.user, iconVip);
	}

	public void connectSuccess(){
		avatar.material.mainTexture = Config.avatar; 
		txtName.text = ""+Config.user.name;
	}

	public void UpdateGold(){
		txtGold.text = ""+Config.FormatGold(Config.balance.gold);
		txtMega.text = ""+Config.FormatGold(Config.balance.gem);
	}

	public void UpdateUserStat(){
		txtLevel.text = "^Cf7931effLevel:^Cffffffff " + Config.userStat.level;
	}

	// Update is called once per frame
	void  Update (){

	}

	void  PlayNow (){

	}

	/// <summary>
	/// Rebuilds the scroll list as rows of four bets. First come the full rows, then one row for
	/// any remainder, then empty rows until there are at least three. For example, 10 bets give
	/// rows 0 and 1 full, row 2 holding two bets, and no padding; 5 bets give one full row, one row
	/// with a single bet, and one empty row.
	/// </summary>
	void ShowListBet(){
		foreach(Transform child in scrollableArea.ContentLayoutContainer.transform){
			Destroy(child.gameObject);
		}
		// Destroy takes effect only at the end of the frame, so the layout's item list is cleared
		// explicitly; this makes ItemCount restart at 0 for the new rows.
		scrollableArea.ContentLayoutContainer.layoutItems.RemoveRange(0,scrollableArea.ContentLayoutContainer.ItemCount);

		int numberPerPage = 4;

		if(moneyType.SelectedIndex == 0){
			listBet = ConfigKeyInfo.getListBetChip(Config.gameTID.domain).Split('#');
		}else if(moneyType.SelectedIndex == 1){
			listBet = ConfigKeyInfo.getListBetMega(Config.gameTID.domain).Split('#');
		}else{
			listBet = new string[0];
		}

		// Remembered here so that a later Setup can restore the same currency.
		moneyTypeCurrent = moneyType.SelectedIndex;

		string[] moneyOrder = new string[numberPerPage];

		int i = 0;
		for(i = 0; i < listBet.Length/numberPerPage; i++){
			// The prefab's z is aligned with the container before cloning so that each row sits at
			// the container's depth.
			prefabGame.transform.position = new Vector3(prefabGame.transform.position.x, prefabGame.transform.position.y, scrollableArea.ContentLayoutContainer.transform.position.z);
			tk2dUILayout obj = Instantiate(prefabGame);

			for(int j = 0; j < numberPerPage; j++){
				moneyOrder[j] = listBet[i * numberPerPage + j];
			}

			BetGameGroup group = obj.GetComponent<BetGameGroup>();
			group.SetGameGroup(moneyOrder);

			// Rows with an odd index show their background, giving alternating stripes.
			if(i % 2 != 0){
				group.bg.SetActive(true);
			}

			scrollableArea.ContentLayoutContainer.AddLayoutAtIndex(obj, tk2dUILayoutItem.FixedSizeLayoutItem(), scrollableArea.ContentLayoutContainer.ItemCount);
			obj.gameObject.SetActive(true);
		}
		if(listBet.Length % numberPerPage !=0){

			// The last row gets an array only as long as the remainder; for 10 bets it holds two
			// entries, listBet[8] and listBet[9].
			moneyOrder = new string[listBet.Length % numberPerPage];
			prefabGame.transform.position = new Vector3(prefabGame.transform.position.x, prefabGame.transform.position.y, scrollableArea.ContentLayoutContainer.transform.position.z);
			tk2dUILayout obj = Instantiate(prefabGame);

			for(int j = 0; j < listBet.Length%numberPerPage; j++){
				moneyOrder[j] = listBet[(listBet.Length/numberPerPage) * numberPerPage + j];
			}

			BetGameGroup group = obj.GetComponent<BetGameGroup>();
			group.SetGameGroup(moneyOrder);

			if(i % 2 != 0){
				group.bg.SetActive(true);
			}

			scrollableArea.ContentLayoutContainer.AddLayoutAtIndex(obj, tk2dUILayoutItem.FixedSizeLayoutItem(), scrollableArea.ContentLayoutContainer.ItemCount);
			obj.gameObject.SetActive(true);
			// Counts the partial row so the padding loop and stripe parity continue from the right
			// index.
			i++;
		}
		// Padding rows get no bet data and only take part in the striping.
		for(; i < 3; i++){
			prefabGame.transform.position = new Vector3(prefabGame.transform.position.x, prefabGame.transform.position.y, scrollableArea.ContentLayoutContainer.transform.position.z);
			tk2dUILayout obj = Instantiate(prefabGame);
			if(i % 2 != 0){
				BetGameGroup group = obj.GetComponent<BetGameGroup>();
				group.bg.SetActive(true);
			}
			scrollableArea.ContentLayoutContainer.AddLayoutAtIndex(obj, tk2dUILayoutItem.FixedSizeLayoutItem(), scrollableArea.ContentLayoutContainer.ItemCount);
			obj.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Resets the slider to 0 and keeps every bet where bet × maxBet ≤ balance. For example, with
	/// bets 100, 500 and 1000, maxBet 10 and gold 6000, it keeps 100 and 500. If none pass, it
	/// shows a buy message quoting the first bet and its required amount, and returns without
	/// opening the popup.
	/// </summary>
	void ShowCreatTablePopup(){
		slideBit.Value = 0;

		List<int> inListBet = new List<int>();

		if(moneyType.SelectedIndex == 0){
			// Xoa cac muc bet ko du tien

			int maxBet = ConfigKeyInfo.getMaxChip(Config.gameTID.domain);

			// These three domains replace the per-domain maximum with their own fixed requirement
			// value.
			if(Config.gameTID.domain.Equals("baucua")){
				maxBet = ConfigKeyInfo.getBauCuaReq();
			}else if(Config.gameTID.domain.Equals("xocdia")){
				maxBet = ConfigKeyInfo.getXocDiaReq();
			}else if(Config.gameTID.domain.Equals("bacay")){
				maxBet = ConfigKeyInfo.getBaCayReq();
			}

			for (int i = 0; i < listBet.Length; i++)
			{
				if(int.Parse(listBet[i]) * maxBet <= Config.balance.gold){
					inListBet.Add(int.Parse(listBet[i]));
				}
			}
			inListBet.Sort();
			if(inListBet.Count <= 0){ // Bảo bạn ko đủ tiền
				ThongBao.Instance.ShowInfoBuyChip(string.Format(LanguageManager.GetText("managetablescreen01"), Config.FormatGold(int.Parse(listBet[0])), LanguageManager.GetText("balance01"), Config.FormatGold(int.Parse(listBet[0]) * maxBet)));
				return;
			}
		}else if(moneyType.SelectedIndex == 1){
			int maxBet = ConfigKeyInfo.getMaxMega(Config.gameTID.domain);

			if(Config.gameTID.domain.Equals("baucua")){
				maxBet = ConfigKeyInfo.getBauCuaReq();
			}else if(Config.gameTID.domain.Equals("xocdia")){
				maxBet = ConfigKeyInfo.getXocDiaReq();
			}else if(Config.gameTID.domain.Equals("bacay")){
				maxBet = ConfigKeyInfo.getBaCayReq();
			}

			for (int i = 0; i < listBet.Length; i++)
			{
				if(int.Parse(listBet[i]) * maxBet <= Config.balance.gem){
					inListBet.Add(int.Parse(listBet[i]));
				}
			}
			inListBet.Sort();
			if(inListBet.Count <= 0){ // Bảo bạn ko đủ tiền
				ThongBao.Instance.ShowInfoBuyGem(string.Format(LanguageManager.GetText("managetablescreen01"), Config.FormatGold(int.Parse(listBet[0])), LanguageManager.GetText("balance02"), Config.FormatGold(int.Parse(listBet[0]) * maxBet)));
				return;
			}
		}

		popupCreateTable.transform.localPosition = new Vector3(0,0,200);
		popupCreateTable.SetActive(true);
		typeCreate.CollapseList();

		// For phom only, the second dropdown entry gets a new label before the popup is used.
		if(Config.gameTID.domain.Equals("phom")){
			typeCreate.enabled = true;
			typeCreate.ItemList[1] = "Cược lớn";
			typeCreate.UpdateList();
		}

		// The slider was just reset to 0, so this always selects the smallest affordable bet after
		// the sort.
		int viTriBatDau = 0;
		int max = inListBet.Count - 1;
		int value = (int)(slideBit.Value*max);
		inputBetNumber = inListBet[value + viTriBatDau];

		inputBet.text = Config.ConvertAmountToShortText(inputBetNumber);
	}

	/// <summary>
	/// Checks betChoice × multiplier against the balance of the selected currency; if it is short,
	/// it shows the buy message and creates nothing. Otherwise it goes to CreatTable.
	/// </summary>
	public void AutoCreatTable(){
		inputBetNumber = betChoice;
		if(moneyType.SelectedIndex == 0){
			int maxBet = ConfigKeyInfo.getMaxChip(Config.gameTID.domain);

			if(Config.gameTID.domain.Equals("baucua")){
				maxBet = ConfigKeyInfo.getBauCuaReq();
			}else if(Config.gameTID.domain.Equals("xocdia")){
				maxBet = ConfigKeyInfo.getXocDiaReq();
			}else if(Config.gameTID.domain.Equals("bacay")){
				maxBet = ConfigKeyInfo.getBaCayReq();
			}

			if(Config.balance.gold < inputBetNumber * maxBet){
				ThongBao.Instance.ShowInfoBuyChip(string.Format(LanguageManager.GetText("managetablescreen02"), Config.FormatGold(inputBetNumber), LanguageManager.GetText("balance01"), Config.FormatGold(inputBetNumber * maxBet)));
				return;
			}
		}else if(moneyType.SelectedIndex == 1){
			int maxBet = ConfigKeyInfo.getMaxMega(Config.gameTID.domain);

			if(Config.gameTID.domain.Equals("baucua")){
				maxBet = ConfigKeyInfo.getBauCuaReq();
			}else if(Config.gameTID.domain.Equals("xocdia")){
				maxBet = ConfigKeyInfo.getXocDiaReq();
			}else if(Config.gameTID.domain.Equals("bacay")){
				maxBet = ConfigKeyInfo.getBaCayReq();
			}

			if(Config.balance.gem < inputBetNumber * maxBet){
				ThongBao.Instance.ShowInfoBuyGem(string.Format(LanguageManager.GetText("managetablescreen02"), Config.FormatGold(inputBetNumber), LanguageManager.GetText("balance02"), Config.FormatGold(inputBetNumber * maxBet)));
				return;
			}
		}

		CreatTable();
	}

	/// <summary>
	/// Tweens the popup up to y 1000 over 0.3 s; CloseEnd then deactivates it when the tween
	/// completes.
	/// </summary>
	void CloseCreatTablePopup(){
		iTween.MoveTo(popupCreateTable,iTween.Hash( 
			(String)"y",1000,
			(String)"time",0.3f,
			(String)"easeType",iTween.EaseType.linear,
			(String)"onCompleteTarget",gameObject,
			(String)"onComplete","CloseEnd"
			));
	}

	void CloseEnd(){
		popupCreateTable.SetActive(false);
	}

	/// <summary>
	/// Currency index 0 is sent as 2 and index 1 as 1. binh uses TableMBCreate with type, phom uses
	/// TablePHOMCreate with type, and every other domain uses TableTLBaseCreate with solo. The lock
	/// overlay is then shown while the reply is pending.
	/// </summary>
	void CreatTable(){
		CloseCreatTablePopup();

		if(Config.gameTID.domain == "binh"){
			if(moneyType.SelectedIndex == 0){
				ClientRequest.TableMBCreate(inputBetNumber, type, 2);

			}else if(moneyType.SelectedIndex == 1){

				ClientRequest.TableMBCreate(inputBetNumber, type, 1);


			}
		}else if(Config.gameTID.domain != "phom"){
			if(moneyType.SelectedIndex == 0){
				ClientRequest.TableTLBaseCreate(inputBetNumber, 2, solo);
			}else if(moneyType.SelectedIndex == 1){

				ClientRequest.TableTLBaseCreate(inputBetNumber, 1, solo);
			}
		}else if(Config.gameTID.domain == "phom"){

			if(moneyType.SelectedIndex == 0){

				ClientRequest.TablePHOMCreate(inputBetNumber, type, 2);

			}else if(moneyType.SelectedIndex == 1){

				ClientRequest.TablePHOMCreate(inputBetNumber, type, 1);

			}
		}

		LockScene.Instance.gameObject.SetActive(true);

	}

	/// <summary>
	/// Uses the same affordability filter as ShowCreatTablePopup, then maps the slider to an index
	/// by truncation. With 4 affordable bets, max is 3 and slider 0.7 gives 2.1, so index 2, the
	/// third bet. The slider is then snapped to 2/3 so it sits exactly on that step.
	/// </summary>
	void ChangeSlide(){

		List<int> inListBet = new List<int>();

		if(moneyType.SelectedIndex == 0){
			// Xoa cac muc bet ko du tien

			int maxBet = ConfigKeyInfo.getMaxChip(Config.gameTID.domain);

			if(Config.gameTID.domain.Equals("baucua")){
				maxBet = ConfigKeyInfo.getBauCuaReq();
			}else if(Config.gameTID.domain.Equals("xocdia")){
				maxBet = ConfigKeyInfo.getXocDiaReq();
			}else if(Config.gameTID.domain.Equals("bacay")){
				maxBet = ConfigKeyInfo.getBaCayReq();
			}

			for (int i = 0; i < listBet.Length; i++)
			{
				if(int.Parse(listBet[i]) * maxBet <= Config.balance.gold){
					inListBet.Add(int.Parse(listBet[i]));
				}
			}
			inListBet.Sort();
		}else if(moneyType.SelectedIndex == 1){
			int maxBet = ConfigKeyInfo.getMaxMega(Config.gameTID.domain);

			if(Config.gameTID.domain.Equals("baucua")){
				maxBet = ConfigKeyInfo.getBauCuaReq();
			}else if(Config.gameTID.domain.Equals("xocdia")){
				maxBet = ConfigKeyInfo.getXocDiaReq();
			}else if(Config.gameTID.domain.Equals("bacay")){
				maxBet = ConfigKeyInfo.getBaCayReq();
			}

			for (int i = 0; i < listBet.Length; i++)
			{
				if(int.Parse(listBet[i]) * maxBet <= Config.balance.gem){
					inListBet.Add(int.Parse(listBet[i]));
				}
			}
			inListBet.Sort();
		}

		if(inListBet.Count <= 0){
			return;
		}

		int viTriBatDau = 0;
		int max = inListBet.Count - 1;
		int value = (int)(slideBit.Value*max);
		inputBetNumber = inListBet[value + viTriBatDau];
		inputBet.text = Config.ConvertAmountToShortText(inputBetNumber);

		// Cancels a pending snap from an earlier move, so only the latest value is applied.
		StopCoroutine("SetSlide");
		// When max is 0 only one bet fits; skipping the snap avoids dividing by zero.
		if(max > 0){
			StartCoroutine("SetSlide",(float)value/max );
		}
	}

	/// <summary>
	/// Waits one frame and then sets the slider, so the value is applied after the current call
	/// instead of during it.
	/// </summary>
	IEnumerator SetSlide (float value)
	{
		yield return null;
		slideBit.Value = value;
	}

	/// <summary>
	/// Sends the join request and shows the lock overlay until the result arrives.
	/// </summary>
	public void ChoiceTable(TableInfo tableInfo){
		ClientRequest.TableJoin(tableInfo);
		LockScene.Instance.gameObject.SetActive(true);
	}

	public void  Reset (){
	}

	/// <summary>
	/// Makes the overlay transparent before loading the game-list scene through it.
	/// </summary>
	void Quit(){
		LockScene.Instance.SetTransparent();
		LockScene.Instance.LoadLevel("ListGameScreen");
	}

	void  Find (){
	}

	/// <summary>
	/// Reuses an existing UserInfo panel if there is one; otherwise it loads the prefab from
	/// Resources, places it at z 200 and parents it under this screen.
	/// </summary>
	public void ShowUserInfo(){
		if(UserInfo.Instance == null){
			UserInfo obj = Instantiate(Resources.Load("UserInfo", typeof(UserInfo)), new Vector3(0,0,200),Quaternion.identity) as UserInfo;
			obj.gameObject.SetActive(true);
			obj.transform.parent = transform;
		}else{
			UserInfo.Instance.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The work is queued onto the main thread because it touches Unity objects. The invite is
	/// shown only if daily gold is not being received, more than 30 s have passed since
	/// MoiChoi.lastQuickJoin, and the table's currency matches the selection, using the same
	/// mapping CreatTable sends (index 0 with 2, index 1 with 1).
	/// </summary>
	public void ShowQuickJoin(string name, TableInfo _table){
		ThreadControl.QueueOnMainThread(delegate () { 
			if(!Config.isReceiveDailyGold){
				if((Time.time > MoiChoi.lastQuickJoin + 30)){
					if((moneyType.SelectedIndex == 0 && _table.currentMoney == 2) || (moneyType.SelectedIndex == 1 && _table.currentMoney == 1)){
						if(MoiChoi.Instance == null){
							MoiChoi obj2 = Instantiate(Resources.Load("MoiChoi", typeof(MoiChoi)), new Vector3(0,0,250),Quaternion.identity) as MoiChoi;
							obj2.transform.parent = transform;
						}
						MoiChoi.Instance.ShowQuickJoin(name, _table);
					}
				}
			}
		});
	}




	/// <summary>
	/// Loads the shop prefab from Resources and parents it under this screen.
	/// </summary>
	void Payment(){
		TheNewShop obj = Instantiate(Resources.Load("theNewShop", typeof(TheNewShop))) as TheNewShop;
		obj.transform.parent = gameObject.transform;
	}

	public void UpdateUserInfoVipTaiphu(){
		Config.SetVipIcon(Config.user, iconVip);
		txtTaiPhu.text = "^Cf7931eff"+Config.user.taiphuTitle;
	}

	/// <summary>
	/// Stores the bet and currency for ChoiceNormal and ChoiceSolo, and moves the popup to z 200
	/// before showing it.
	/// </summary>
	public void SetSolo(long _bet, int _currentMoney){
		bet = _bet;
		currentMoney = _currentMoney;
		soloPopup.transform.localPosition = new Vector3(0,0,200);
		soloPopup.SetActive(true);
	}

	/// <summary>
	/// Plays now with type 0 and count 4, also records solo as 4, and closes both popups, since it
	/// can be reached from either one.
	/// </summary>
	void ChoiceNormal(){
		ClientRequest.PlayNow(bet , currentMoney, 0, 4);
		type = 0;
		solo = 4;
		LockScene.Instance.gameObject.SetActive(true);
		CloseSoloPopup();
		CloseChoiceTypePopup();
	}

	/// <summary>
	/// Plays now with count 2 and closes only the solo popup.
	/// </summary>
	void ChoiceSolo(){
		ClientRequest.PlayNow(bet , currentMoney, 0, 2);
		solo = 2;
		LockScene.Instance.gameObject.SetActive(true);
		CloseSoloPopup();
	}

	void CloseSoloPopup(){
		iTween.MoveTo(soloPopup,iTween.Hash( 
			(String)"y",1000,
			(String)"time",0.3f,
			(String)"easeType",iTween.EaseType.linear,
			(String)"onCompleteTarget",gameObject,
			(String)"onComplete","CloseEndSoloType"
			));
	}

	void CloseEndSoloType(){
		soloPopup.SetActive(false);
	}

	/// <summary>
	/// Stores the bet and currency for ChoiceOther or ChoiceNormal and shows the popup with the
	/// given type label.
	/// </summary>
	public void SetChoiceType(long _bet, int _currentMoney, string _typeName){
		bet = _bet;
		currentMoney = _currentMoney;
		choiceTypePopup.transform.localPosition = new Vector3(0,0,200);
		choiceTypePopup.SetActive(true);
		typeName.text = _typeName;
	}

	/// <summary>
	/// Plays now with type 1 and count 4, and leaves solo as it was.
	/// </summary>
	void ChoiceOther(){
		ClientRequest.PlayNow(bet , currentMoney, 1, 4);
		type = 1;
		LockScene.Instance.gameObject.SetActive(true);
		CloseChoiceTypePopup();
	}

	void CloseChoiceTypePopup(){
		iTween.MoveTo(choiceTypePopup,iTween.Hash( 
			(String)"y",1000,
			(String)"time",0.3f,
			(String)"easeType",iTween.EaseType.linear,
			(String)"onCompleteTarget",gameObject,
			(String)"onComplete","CloseEndChoiceType"
			));
	}

	void CloseEndChoiceType(){
		choiceTypePopup.SetActive(false);
	}
}
