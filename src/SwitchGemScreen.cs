/*
 * Runs a shop screen with five tabs picked by the shopType toggle group: a chip list requested
 * with payment "gem", a gem list with several payment methods, a VIP list, a taiphu list and a
 * gift-code tab. Start hides or shifts payment buttons based on Config.listPaymentType and the
 * mcc/mnc values, then opens the tab named by Config.shopType. Tab and payment changes go through
 * setType or setPaymentType, which set the type and paymentType fields and call sendRequest;
 * sendRequest shows the LockScene overlay and issues the matching ClientRequest call. The public
 * Init methods take an item list, hide the overlay, empty every scroll area with ClearAllList and
 * instantiate one prefab per item. Balances, the VIP countdown and the scroll arrows are refreshed
 * from Update and the button handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using tofu.god.model;
using System;

public class SwitchGemScreen : MonoBehaviour {

    /// <summary>
    /// Set in Awake and exposed through Instance so other code can reach the live screen.
    /// </summary>
    private static SwitchGemScreen instance;

    public tk2dUIScrollableArea autoScrollableArea;
    /// <summary>
    /// Template cloned once per item in the gem and chip lists; its position is changed before each
    /// clone.
    /// </summary>
    public tk2dUILayout itemPrefab;
    public tk2dUIToggleButtonGroup shopType;
    public tk2dUIToggleButtonGroup buygold;
    public tk2dUIToggleButtonGroup buygem;
    public tk2dTextMesh goldvl;
    public tk2dTextMesh gemvl;
    public tk2dUIScrollableArea autoScrollableAreaVip;
    public tk2dUILayout itemPrefabVip;
    public tk2dUIScrollableArea autoScrollableAreaTaiphu;
    public tk2dUILayout itemPrefabTaiPhu;
    public tk2dTextMesh taiphuNowLabel;
    public tk2dTextMesh taiphuNextLabel;
    public tk2dTextMesh taiphuCountDownLabel;
    //gift code
    public GameObject tabGiftCode;
    public tk2dUITextInput inputCode;
    public tk2dTextMesh info;
    public tk2dTextMesh code;

    public static SwitchGemScreen Instance
    {
        get
        {
            return instance;
        }
    }
    public GameObject tabvip1;
    public GameObject tabvip2;
    public GameObject next;
    public GameObject prev;
	/// <summary>
	/// Items shown in the main scroll area; InitShopGem copies entries into it, while InitShopGold
	/// replaces it with the caller's list.
	/// </summary>
	public List<ShopItem> Items = new List<ShopItem>();
    /// <summary>
    /// Selected tab as sendRequest reads it: 0 chip, 1 gem, 2 VIP, 3 taiphu, 4 gift code.
    /// </summary>
    public int type = 1;
    /// <summary>
    /// Payment method passed to the chip and gem requests; Start and setType overwrite this default
    /// before any request goes out.
    /// </summary>
    public string paymentType = "smsplus";

    /// <summary>
    /// Starts true, Start sets it false, and Update then rebuilds the VIP countdown once and sets
    /// it back, so the countdown is not recomputed every frame.
    /// </summary>
    public bool isUpdated=true;
	/// <summary>
	/// Keeps one live screen: an older instance's GameObject is destroyed and this one takes its
	/// place.
	/// </summary>
	void Awake() {
        if (instance != null) {
            Destroy(instance.gameObject);
        }
        instance = this;
    }
	// Use this for initialization
	void Start () {
        Debug.Log("Application.targetFrameRate = " + Application.targetFrameRate);
        type = 1;
        shopType.SelectedIndex = 1;
        // The gift-code tab (toggle 4) is hidden only when config key "mamoi" reads exactly
        // "false"; any other value shows it.
        if (ConfigKeyInfo.GetConfigByKey("mamoi").Equals("false"))
        {
            shopType.ToggleBtns[4].gameObject.SetActive(false);
        }
        else
        {
            shopType.ToggleBtns[4].gameObject.SetActive(true);
        }
        // Without "card", toggle 1 is hidden and toggles 2, 0 and 3 each move 200 units left to
        // close the gap.
        if (!Config.listPaymentType.Contains("card"))
        {
            buygem.ToggleBtns[1].gameObject.SetActive(false);

            buygem.ToggleBtns[2].gameObject.transform.position = new Vector3(buygem.ToggleBtns[2].gameObject.transform.position.x - 200, buygem.ToggleBtns[2].gameObject.transform.position.y, buygem.ToggleBtns[2].gameObject.transform.position.z);
            buygem.ToggleBtns[0].gameObject.transform.position = new Vector3(buygem.ToggleBtns[0].gameObject.transform.position.x - 200, buygem.ToggleBtns[0].gameObject.transform.position.y, buygem.ToggleBtns[0].gameObject.transform.position.z);
            buygem.ToggleBtns[3].gameObject.transform.position = new Vector3(buygem.ToggleBtns[3].gameObject.transform.position.x - 200, buygem.ToggleBtns[3].gameObject.transform.position.y, buygem.ToggleBtns[3].gameObject.transform.position.z);
        }
        else
        {
            buygem.ToggleBtns[1].gameObject.SetActive(true);

        }
        // Without "smsplus", gold toggle 1 and gem toggle 2 are hidden and gem toggles 0 and 3
        // move another 200 left; with neither card nor smsplus listed they end 400 units left of
        // where they started.
        if (!Config.listPaymentType.Contains("smsplus"))
        {//bỏ tab smsplus của vàng
            buygold.ToggleBtns[1].gameObject.SetActive(false);

            buygem.ToggleBtns[2].gameObject.SetActive(false);
            buygem.ToggleBtns[0].gameObject.transform.position = new Vector3(buygem.ToggleBtns[0].gameObject.transform.position.x - 200, buygem.ToggleBtns[0].gameObject.transform.position.y, buygem.ToggleBtns[0].gameObject.transform.position.z);//iap tra the
            buygem.ToggleBtns[3].gameObject.transform.position = new Vector3(buygem.ToggleBtns[3].gameObject.transform.position.x - 200, buygem.ToggleBtns[3].gameObject.transform.position.y, buygem.ToggleBtns[3].gameObject.transform.position.z);
        }
        else
        {
            //chan lai
            if (Config.mcc.Equals("452"))
            {
                if (Config.mnc.Equals("01") || Config.mnc.Equals("02") || Config.mnc.Equals("04"))
                {
                    buygem.ToggleBtns[2].gameObject.SetActive(true);
                }
                else
                {
                    buygem.ToggleBtns[2].gameObject.SetActive(false);
                    buygem.ToggleBtns[0].gameObject.transform.position = new Vector3(buygem.ToggleBtns[0].gameObject.transform.position.x - 200, buygem.ToggleBtns[0].gameObject.transform.position.y, buygem.ToggleBtns[0].gameObject.transform.position.z);
                    buygem.ToggleBtns[3].gameObject.transform.position = new Vector3(buygem.ToggleBtns[3].gameObject.transform.position.x - 200, buygem.ToggleBtns[3].gameObject.transform.position.y, buygem.ToggleBtns[3].gameObject.transform.position.z);
                }
            }
            else
            {
                buygem.ToggleBtns[2].gameObject.SetActive(false);
                buygem.ToggleBtns[0].gameObject.transform.position = new Vector3(buygem.ToggleBtns[0].gameObject.transform.position.x - 200, buygem.ToggleBtns[0].gameObject.transform.position.y, buygem.ToggleBtns[0].gameObject.transform.position.z);//iap tra the
                buygem.ToggleBtns[3].gameObject.transform.position = new Vector3(buygem.ToggleBtns[3].gameObject.transform.position.x - 200, buygem.ToggleBtns[3].gameObject.transform.position.y, buygem.ToggleBtns[3].gameObject.transform.position.z);
            }
        }
        // The bank toggle only follows whether "bank" is listed; it is never moved.
        if (!Config.listPaymentType.Contains("bank"))
        {
            buygem.ToggleBtns[3].gameObject.SetActive(false);
        }
        else
        {
            buygem.ToggleBtns[3].gameObject.SetActive(true);

        }
        // Shows the overlay while the first list is requested; each Init method hides it again.
        LockScene.Instance.gameObject.SetActive(true);

        buygem.gameObject.SetActive(true);
        // Gem toggle 1 (card) is the default choice; the last branch below switches it to 0 (iap)
        // when card is not offered.
        buygem.SelectedIndex = 1;
        
        // Opens the tab named by Config.shopType; values outside 0 to 4 fall to the last branch,
        // which stays on the gem tab with card, or iap when card is not offered.
        if(Config.shopType==0){
            shopType.SelectedIndex = 0;
            setType();
            sendRequest(0, "gem");
        }else if(Config.shopType==3){
            shopType.SelectedIndex = 3;
            setType();
            sendRequest(3, "");
        }else if(Config.shopType==2){
            DoiVip();
        }else if(Config.shopType==1){
            napGem();
        }else if(Config.shopType==4){
            // For 4 the chip tab is chosen through setType, which itself sends a request.
            type = 0;
            paymentType = "gem";
            shopType.SelectedIndex=0;
            setType();
        }else{
            type = 1;
            paymentType = "card";
            if (!Config.listPaymentType.Contains("card"))
            {
                paymentType = "iap";
                buygem.SelectedIndex = 0;
            }
        }
        // Runs after every branch above, using type and paymentType as that branch left them, so
        // branches that already called setType or sendRequest issue more than one request.
        sendRequest(type, paymentType);
        gemvl.text ="¶" + Config.FormatGold(Config.balance.gem);
        goldvl.text ="©" + Config.FormatGold(Config.balance.gold);
        // The ^C prefixes are colour codes inside the text: the title is drawn in one colour and
        // the value in white.
        taiphuNowLabel.text = "^Cfc9200ff" + Config.user.taiphuTitle + ": ^Cffffffff" + Config.user.taiphu;
        if (isUpdated)
        {

            isUpdated = false;

        }

	}
    void Update()
    {
        // Runs once after Start. vipDay is read as seconds counted from 1970-01-01 07:00 UTC and
        // compared with the local clock; vipDay 0 or an expiry in the past shows the "payment10"
        // text, otherwise "userinfo06" is filled with the expiry's hour, minute, day, month and
        // year.
        if (!isUpdated)
        {
            isUpdated = true;
            long vipDay = Config.user.vipDay;
            System.DateTime d = new DateTime(1970, 1, 1, 7, 0, 0, DateTimeKind.Utc);
            System.DateTime dVip = d.AddSeconds(vipDay);
            TimeSpan dNow = dVip - System.DateTime.Now;
            if (vipDay > 0 && dNow.TotalMinutes>0)
            {
                taiphuCountDownLabel.text = String.Format(LanguageManager.GetText("userinfo06"), dVip.Hour, dVip.Minute, dVip.Day, dVip.Month, dVip.Year);
            }
            else
            {
                taiphuCountDownLabel.text = LanguageManager.GetText("payment10");
            }

        }
        // While tab 4 is selected the balance labels are refreshed every frame.
        if (shopType.SelectedIndex == 4)
        {
            UpdateGold();
        }
    }
    /// <summary>
    /// Writes the balances with ¶ for gem and © for gold, the same format Start uses.
    /// </summary>
    public void UpdateGold()
    {
        gemvl.text = "¶" + Config.FormatGold(Config.balance.gem);
        goldvl.text = "©" + Config.FormatGold(Config.balance.gold);
    }
    /// <summary>
    /// Reads the tab from shopType, shows only that tab's panels and buttons, picks a default
    /// payment method and requests the tab's list.
    /// </summary>
    void setType()
    {
        type = shopType.SelectedIndex;
        switch (type)
        {
            case 0://du moi
                autoScrollableArea.transform.parent.gameObject.SetActive(true);
                // The VIP list is toggled two parents above its scroll area, while the main and
                // taiphu lists use their direct parent.
                autoScrollableAreaVip.transform.parent.gameObject.transform.parent.gameObject.SetActive(false);
                autoScrollableAreaTaiphu.transform.parent.gameObject.SetActive(false);
                tabGiftCode.SetActive(false);
                buygold.gameObject.SetActive(true);
                    buygold.SelectedIndex = 0;
                buygem.gameObject.SetActive(false);
                break;
            case 1://shop
                autoScrollableArea.transform.parent.gameObject.SetActive(true);
                autoScrollableAreaVip.transform.parent.gameObject.transform.parent.gameObject.SetActive(false);
                autoScrollableAreaTaiphu.transform.parent.gameObject.SetActive(false);
                tabGiftCode.SetActive(false);
                buygold.gameObject.SetActive(false);
                buygem.gameObject.SetActive(true);
                buygem.SelectedIndex = 1;
                break;

            case 2://vip
                autoScrollableArea.transform.parent.gameObject.SetActive(false);
                autoScrollableAreaVip.transform.parent.gameObject.transform.parent.gameObject.SetActive(true);
                autoScrollableAreaTaiphu.transform.parent.gameObject.SetActive(false);
                tabGiftCode.SetActive(false);
                buygold.gameObject.SetActive(false);
                buygem.gameObject.SetActive(false);
                break;
            case 3://taiphu
                autoScrollableArea.transform.parent.gameObject.SetActive(false);
                autoScrollableAreaVip.transform.parent.gameObject.transform.parent.gameObject.SetActive(false);
                autoScrollableAreaTaiphu.transform.parent.gameObject.SetActive(true);
                tabGiftCode.SetActive(false);
                buygold.gameObject.SetActive(false);
                buygem.gameObject.SetActive(false);
                break;
            case 4:
                autoScrollableArea.transform.parent.gameObject.SetActive(false);
                autoScrollableAreaVip.transform.parent.gameObject.transform.parent.gameObject.SetActive(false);
                autoScrollableAreaTaiphu.transform.parent.gameObject.SetActive(false);
                buygold.gameObject.SetActive(false);
                buygem.gameObject.SetActive(false);
                
                tabGiftCode.SetActive(true);
                break;

        }
        // The chip tab always pays with gem; every other tab starts with card, or iap when card is
        // missing, and on tab 1 the iap toggle is selected to match.
        if (type == 0)
        {
            paymentType = "gem";
        }
        else
        {
            paymentType = "card";
            if (!Config.listPaymentType.Contains("card"))
            {
                paymentType = "iap";
                if (type == 1)
                {
                    buygem.SelectedIndex = 0;
                }
            }
        }
        // Every tab change resets Config.PAYMENT_TYPE to 2, whichever payment method was picked
        // above.
        Config.PAYMENT_TYPE = 2;
        // The request is sent before the lists are cleared; ClearAllList only touches the
        // displayed items.
        sendRequest(type, paymentType);
        ClearAllList();
    }
    /// <summary>
    /// Maps the selected payment toggle to paymentType and requests the list again for the current
    /// type. The gold group is checked first, so when both groups are active its choice wins.
    /// </summary>
    void setPaymentType()
    {
        if (buygold.gameObject.activeSelf)
        {
            switch (buygold.SelectedIndex)
            {
                case 0:
                    paymentType = "gem";
                    break;
                case 1:
                    paymentType = "smsplus";
                    break;
            }
        }
        else if (buygem.gameObject.activeSelf)
        {
            // Each gem toggle also sets Config.PAYMENT_TYPE: iap 5, card 3, smsplus 2, bank 4; an
            // index outside 0 to 3 leaves both values unchanged.
            switch (buygem.SelectedIndex)
            {
                case 0:
                    paymentType = "iap";
                    Config.PAYMENT_TYPE = 5;
                    break;
                case 1:
                    paymentType = "card";
                    Config.PAYMENT_TYPE = 3;
                    break;
                case 2:
                    paymentType = "smsplus";
                    Config.PAYMENT_TYPE = 2;
                    break;
                case 3:
                    paymentType = "bank";
                    Config.PAYMENT_TYPE = 4;
                    break;
            }
        }
        sendRequest(type, paymentType);
        ClearAllList();
        Debug.Log("vao 3");
    }
    /// <summary>
    /// Empties all three scroll areas by destroying child objects and removing layout entries, so
    /// the next Init starts from an empty list; Items belongs to the main list only and is cleared
    /// with it.
    /// </summary>
    public void ClearAllList()
    {
        foreach (Transform child in autoScrollableArea.contentContainer.transform)
        {
            if (child != null)
            {
                // Unity's Destroy takes effect at the end of the frame, so the children stay in
                // the hierarchy until then, while the layout list below is emptied right away.
                Destroy(child.gameObject);
            }
        }
        // RemoveRange from 0 with ItemCount drops every layout entry; on an empty container it
        // removes nothing.
        autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange(0, autoScrollableArea.ContentLayoutContainer.ItemCount);
        Items.Clear();

        foreach (Transform child2 in autoScrollableAreaVip.contentContainer.transform)
        {
            if (child2 != null)
            {
                Destroy(child2.gameObject);
            }
        }
        autoScrollableAreaVip.ContentLayoutContainer.layoutItems.RemoveRange(0, autoScrollableAreaVip.ContentLayoutContainer.ItemCount);



        foreach (Transform child3 in autoScrollableAreaTaiphu.contentContainer.transform)
        {
            if (child3 != null)
            {
                Destroy(child3.gameObject);
            }
        }
        autoScrollableAreaTaiphu.ContentLayoutContainer.layoutItems.RemoveRange(0, autoScrollableAreaTaiphu.ContentLayoutContainer.ItemCount);
    }
	/// <summary>
	/// Shows the main list and the gem payment buttons, hides the overlay and rebuilds the list
	/// from listItem.
	/// </summary>
	public void InitShopGem(List<ShopItem> listItem){
        autoScrollableArea.transform.parent.gameObject.SetActive(true);
        autoScrollableAreaVip.transform.parent.gameObject.transform.parent.gameObject.SetActive(false);
        buygem.gameObject.SetActive(true);
        LockScene.Instance.gameObject.SetActive(false);
        ClearAllList();
		// ClearAllList has just emptied Items, so after AddRange it holds exactly the new entries,
		// copied into this list.
		Items.AddRange (listItem);
        for (int tabIndex = 0; tabIndex < Items.Count; tabIndex++) {
            Vector3 p = itemPrefab.transform.position;
            // The prefab's z is matched to the content container before cloning so each clone gets
            // that depth; the prefab itself keeps the changed position.
            p.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;

            itemPrefab.transform.position = p;
            tk2dUILayout item = (tk2dUILayout)Instantiate(itemPrefab);
            Transform tab = item.transform;
            ShopItemPrefab m = tab.gameObject.GetComponent<ShopItemPrefab>();
            
            // Mode 0 is passed for gem items; InitShopGold passes 1 to the same prefab.
            m.Init(Items[tabIndex], 0);
            // Inserting at ItemCount appends, so items appear in list order.
            autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(item, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableArea.ContentLayoutContainer.ItemCount);

        }
        // Sets the arrow buttons for the new item count.
        resetScroll();
	}
    /// <summary>
    /// Shows the VIP panel and fills it with one VipItemGame per entry; Items is left as it is and
    /// the arrows are not reset.
    /// </summary>
    public void InitShopVip(List<ShopItem> listItem)
    {
        LockScene.Instance.gameObject.SetActive(false);
        tabvip1.SetActive(false);
        tabvip2.SetActive(true);
        autoScrollableArea.transform.parent.gameObject.SetActive(false);
        // This activates three parents above the VIP scroll area, one level higher than setType
        // uses when it hides or shows the VIP list.
        autoScrollableAreaVip.transform.parent.gameObject.transform.parent.gameObject.transform.parent.gameObject.SetActive(true);
        ClearAllList();
        for (int tabIndex = 0; tabIndex < listItem.Count; tabIndex++)
        {
            Vector3 p = itemPrefabVip.transform.position;
            p.z = autoScrollableAreaVip.ContentLayoutContainer.transform.position.z;
            itemPrefabVip.transform.position = p;
            tk2dUILayout item = (tk2dUILayout)Instantiate(itemPrefabVip);
            VipItemGame m = item.GetComponent<VipItemGame>();
            m.SetVipItem(listItem[tabIndex]);
            autoScrollableAreaVip.ContentLayoutContainer.AddLayoutAtIndex(item, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableAreaVip.ContentLayoutContainer.ItemCount);
            
        }

        // Moves tabvip2 back to its local origin, as dk does.
        tabvip2.transform.localPosition = new Vector3(0, 0, 0);  
    }
    /// <summary>
    /// Shows the taiphu panel with the current total and title from Config.user and fills it with
    /// one TaiPhuItemGame per entry.
    /// </summary>
    public void InitShopTaiPhu(int needVND, String title, List<ShopItem> listItem)
    {
        taiphuNextLabel.text = "^Cfc9200ffVIP tích lũy hiện tại: ^Cffffffff" + Config.user.taiphu + "^Cfc9200ff Danh hiệu: ^Cffffffff" + Config.user.taiphuTitle;
        autoScrollableArea.transform.parent.gameObject.SetActive(false);
        autoScrollableAreaTaiphu.transform.parent.gameObject.SetActive(true);
        LockScene.Instance.gameObject.SetActive(false);
        ClearAllList();
        for (int tabIndex = 0; tabIndex < listItem.Count; tabIndex++)
        {
            Vector3 p = itemPrefabTaiPhu.transform.position;
            p.z = autoScrollableAreaTaiphu.ContentLayoutContainer.transform.position.z;
            itemPrefabTaiPhu.transform.position = p;
            tk2dUILayout item = (tk2dUILayout)Instantiate(itemPrefabTaiPhu);
            TaiPhuItemGame m = item.GetComponent<TaiPhuItemGame>();
            m.SetVipItem(listItem[tabIndex]);
            autoScrollableAreaTaiphu.ContentLayoutContainer.AddLayoutAtIndex(item, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableAreaTaiphu.ContentLayoutContainer.ItemCount);
            
        }
    }
    /// <summary>
    /// Same steps as InitShopGem, but for the chip list with the gold payment buttons.
    /// </summary>
    public void InitShopGold(List<ShopItem> listItem)
    {
        autoScrollableArea.transform.parent.gameObject.SetActive(true);
        autoScrollableAreaVip.transform.parent.gameObject.transform.parent.gameObject.SetActive(false);
        LockScene.Instance.gameObject.SetActive(false);
        buygold.gameObject.SetActive(true);
        ClearAllList();
        // Assigns the caller's list itself, so Items and listItem are the same object; a later
        // ClearAllList clears that list too.
        Items = listItem;
      
        for (int tabIndex = 0; tabIndex < Items.Count; tabIndex++)
        {
            Vector3 p = itemPrefab.transform.position;
            p.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;

            itemPrefab.transform.position = p;
            tk2dUILayout item = (tk2dUILayout)Instantiate(itemPrefab);
            Transform tab = item.transform;
            ShopItemPrefab m = tab.gameObject.GetComponent<ShopItemPrefab>();

            m.Init(Items[tabIndex], 1);
            if (Items[tabIndex] == null)
            {
                Debug.Log("NULVK");
            }
            autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(item, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableArea.ContentLayoutContainer.ItemCount);

        }
        resetScroll();
    }
    /// <summary>
    /// Stores shop type 1 before leaving, so when this screen opens again Start goes to the gem tab
    /// through napGem.
    /// </summary>
    public void Back()
    {
        Config.shopType = 1;
        LockScene.Instance.LoadLevelBack();
    }
    /// <summary>
    /// Selects the VIP tab; setType already sends a request for type 2, and the call below sends
    /// another one, with no payment method, since the VIP request takes none.
    /// </summary>
    public void DoiVip()
    {
        shopType.SelectedIndex = 2;
        setType();
        sendRequest(2, "");
	}

    /// <summary>
    /// Reloads this screen through LockScene, so Awake and Start run again with the current
    /// Config.shopType.
    /// </summary>
    public void NapGem()
    {
        LockScene.Instance.LoadLevel("SwitchGemScreen");
    }
	public void close(){
		Destroy (this.gameObject);
	}

    /// <summary>
    /// Selects the gem tab; setType sends the request.
    /// </summary>
    public void napGem()
    {
        shopType.SelectedIndex = 1;
        setType();
      
    }
    /// <summary>
    /// Requests the chip list paid with gem without changing the selected tab or clearing the
    /// lists.
    /// </summary>
    public void napChip(){
        
        sendRequest(0, "gem");

    }


    /// <summary>
    /// Shows the overlay, then sends the request that matches the shop type; paymentType is used
    /// only for types 0 and 1. Any type outside 0 to 4 sends nothing and leaves the overlay
    /// showing.
    /// </summary>
    public void sendRequest(int shoptype,string paymentType)
    {
        LockScene.Instance.gameObject.SetActive(true);
        if (shoptype == 0)
        {
            ClientRequest.requestShopChip(paymentType);
        }
        else if (shoptype == 1)
        {
            ClientRequest.requestShopGem(paymentType);
        }
        else if (shoptype == 2)
        {
            ClientRequest.requestShopVip();
        }
        else if (shoptype == 3)
        {
            ClientRequest.requestShopTaiPhu();
        }//myGiftCode
        else if (shoptype == 4)
        {
            ClientRequest.requestMyGiftCode();
        }
       
            
    }
    /// <summary>
    /// Same steps as napGem: selects the gem tab.
    /// </summary>
    private void NapTaiPhu()
    {
        shopType.SelectedIndex = 1;
        setType();
    }

    /// <summary>
    /// Sends the typed code only when the input is not empty; the overlay shown here is hidden when
    /// InitGiftCodeTab or receiveResult runs.
    /// </summary>
    private void sendGiftCode()
    {
        if (!inputCode.Text.Equals(""))
        {
            LockScene.Instance.gameObject.SetActive(true);
            ClientRequest.sendGiftCode(inputCode.Text);
        }
    }
    /// <summary>
    /// Text longer than 10 characters is shown as a message with the "payment11" label; shorter
    /// text is shown as a code, so "AB12CD" gives the "payment12" info and the "payment13" text
    /// followed by AB12CD.
    /// </summary>
    public void InitGiftCodeTab(String codeText)
    {
        LockScene.Instance.gameObject.SetActive(false);
        if (codeText.Length>10)
        {
            info.text = codeText;
            code.text = LanguageManager.GetText("payment11");
        }
        else
        {
            info.text = LanguageManager.GetText("payment12");
            code.text = LanguageManager.GetText("payment13")+codeText;
        }
    }
	/// <summary>
	/// Hides the overlay and shows "packet04" for result 1 and "packet08" for any other value.
	/// </summary>
	public void receiveResult(int result){
		LockScene.Instance.gameObject.SetActive(false);
		ThongBao.Instance.ShowInfo(LanguageManager.GetText(result == 1 ? "packet04" : "packet08"));
	}

    /// <summary>
    /// After a rebuild the scroll is taken to be at its start: fewer than 5 items hide both arrows,
    /// otherwise only next shows.
    /// </summary>
    void resetScroll()
    {
        
        if (autoScrollableArea.ContentLayoutContainer.ItemCount < 5)
        {
            next.SetActive(false);
            prev.SetActive(false);
        }
        else
        {
            next.SetActive(true);
            prev.SetActive(false);
        }
    }
    /// <summary>
    /// Counts child objects of the content container rather than layout items, so objects passed to
    /// Destroy still count until the frame ends. Value 1 means the end and 0 the start; anything
    /// between shows both arrows.
    /// </summary>
    void Scroll()
    {
        if (autoScrollableArea.contentContainer.transform.childCount < 5)
        {
            next.SetActive(false);
            prev.SetActive(false);
        }
        else
        {
            if (autoScrollableArea.Value == 1)
            {
                next.SetActive(false);
                prev.SetActive(true);
            }
            else if (autoScrollableArea.Value == 0)
            {
                next.SetActive(true);
                prev.SetActive(false);
            }
            else
            {
                next.SetActive(true);
                prev.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Moves back by 0.4 of the scroll range and clamps at 0; from 0.3 it goes straight to 0.
    /// </summary>
    void OnPrev()
    {
        if (autoScrollableArea.Value - 0.4f <= 0)
        {
            autoScrollableArea.Value = 0;
        }
        else
        {
            autoScrollableArea.Value -= 0.4f;
        }
    }
    /// <summary>
    /// Moves on by 0.4 and clamps at 1: from 0, three presses give 0.4, 0.8 and then 1.
    /// </summary>
    void OnNext()
    {
        if (autoScrollableArea.Value + 0.4f >= 1)
        {
            autoScrollableArea.Value = 1;
        }
        else
        {
            autoScrollableArea.Value += 0.4f;
        }
    }
    /// <summary>
    /// Hides tabvip1 and returns tabvip2 to its local origin, the same two steps InitShopVip
    /// applies.
    /// </summary>
    void dk()
    {
        tabvip1.SetActive(false);
        tabvip2.transform.localPosition = new Vector3(0, 0, 0); 
    }

    /// <summary>
    /// Sends a fixed embedded string as "ios" payment info with an empty string and 0 as the last
    /// two arguments, without using any shop state.
    /// </summary>
    void TestIAP()
    {
        String signature = "ewoJInNpZ25hdHVyZSIgPSAiQXJtNlZWWG5FaVVBYkNla3R4czNOY05hcS9Cb3Vo\r\n\r\nckk0enpIN25yYlc0RTg0cjRBOUNrQnZxU24wRTlvQ052dWpYM3pkV0h3UE5xVEQx\r\n\r\nZkpxMU9EYmU2M29sUGJGNDJwalVWTU1xUXlNaHR1Q2VxSXAzQTJPY0U3TGtzdUpP\r\n\r\neVFQeUUyczRUOEgwTkJzUFBqUDlONFBFd21KdFNSTjB2QzlLdVdpUnorUGF2TUFB\r\n\r\nQURWekNDQTFNd2dnSTdvQU1DQVFJQ0NCdXA0K1BBaG0vTE1BMEdDU3FHU0liM0RR\r\n\r\nRUJCUVVBTUg4eEN6QUpCZ05WQkFZVEFsVlRNUk13RVFZRFZRUUtEQXBCY0hCc1pT\r\n\r\nQkpibU11TVNZd0pBWURWUVFMREIxQmNIQnNaU0JEWlhKMGFXWnBZMkYwYVc5dUlF\r\n\r\nRjFkR2h2Y21sMGVURXpNREVHQTFVRUF3d3FRWEJ3YkdVZ2FWUjFibVZ6SUZOMGIz\r\n\r\nSmxJRU5sY25ScFptbGpZWFJwYjI0Z1FYVjBhRzl5YVhSNU1CNFhEVEUwTURZd056\r\n\r\nQXdNREl5TVZvWERURTJNRFV4T0RFNE16RXpNRm93WkRFak1DRUdBMVVFQXd3YVVI\r\n\r\nVnlZMmhoYzJWU1pXTmxhWEIwUTJWeWRHbG1hV05oZEdVeEd6QVpCZ05WQkFzTUVr\r\n\r\nRndjR3hsSUdsVWRXNWxjeUJUZEc5eVpURVRNQkVHQTFVRUNnd0tRWEJ3YkdVZ1NX\r\n\r\nNWpMakVMTUFrR0ExVUVCaE1DVlZNd2daOHdEUVlKS29aSWh2Y05BUUVCQlFBRGdZ\r\n\r\nMEFNSUdKQW9HQkFNbVRFdUxnamltTHdSSnh5MW9FZjBlc1VORFZFSWU2d0Rzbm5h\r\n\r\nbDE0aE5CdDF2MTk1WDZuOTNZTzdnaTNvclBTdXg5RDU1NFNrTXArU2F5Zzg0bFRj\r\n\r\nMzYyVXRtWUxwV25iMzRucXlHeDlLQlZUeTVPR1Y0bGpFMU93QytvVG5STStRTFJD\r\n\r\nbWVOeE1iUFpoUzQ3VCtlWnRERWhWQjl1c2szK0pNMkNvZ2Z3bzdBZ01CQUFHamNq\r\n\r\nQndNQjBHQTFVZERnUVdCQlNKYUVlTnVxOURmNlpmTjY4RmUrSTJ1MjJzc0RBTUJn\r\n\r\nTlZIUk1CQWY4RUFqQUFNQjhHQTFVZEl3UVlNQmFBRkRZZDZPS2RndElCR0xVeWF3\r\n\r\nN1hRd3VSV0VNNk1BNEdBMVVkRHdFQi93UUVBd0lIZ0RBUUJnb3Foa2lHOTJOa0Jn\r\n\r\nVUJCQUlGQURBTkJna3Foa2lHOXcwQkFRVUZBQU9DQVFFQWVhSlYyVTUxcnhmY3FB\r\n\r\nQWU1QzIvZkVXOEtVbDRpTzRsTXV0YTdONlh6UDFwWkl6MU5ra0N0SUl3ZXlOajVV\r\n\r\nUllISytIalJLU1U5UkxndU5sMG5rZnhxT2JpTWNrd1J1ZEtTcTY5Tkluclp5Q0Q2\r\n\r\nNlI0Szc3bmI5bE1UQUJTU1lsc0t0OG9OdGxoZ1IvMWtqU1NSUWNIa3RzRGNTaVFH\r\n\r\nS01ka1NscDRBeVhmN3ZuSFBCZTR5Q3dZVjJQcFNOMDRrYm9pSjNwQmx4c0d3Vi9a\r\n\r\nbEwyNk0ydWVZSEtZQ3VYaGRxRnd4VmdtNTJoM29lSk9PdC92WTRFY1FxN2VxSG02\r\n\r\nbTAzWjliN1BSellNMktHWEhEbU9Nazd2RHBlTVZsTERQU0dZejErVTNzRHhKemVi\r\n\r\nU3BiYUptVDdpbXpVS2ZnZ0VZN3h4ZjRjemZIMHlqNXdOelNHVE92UT09IjsKCSJw\r\n\r\ndXJjaGFzZS1pbmZvIiA9ICJld29KSW05eWFXZHBibUZzTFhCMWNtTm9ZWE5sTFdS\r\n\r\naGRHVXRjSE4wSWlBOUlDSXlNREUxTFRBM0xUTXhJREV4T2pBNU9qUTFJRUZ0WlhK\r\n\r\ncFkyRXZURzl6WDBGdVoyVnNaWE1pT3dvSkluVnVhWEYxWlMxcFpHVnVkR2xtYVdW\r\n\r\neUlpQTlJQ0ppWXprMFl6WTVaR0V6Tm1ReFkyTmtOemszT0RZek5tVmtNek0yTVRO\r\n\r\naU9EWXdaV1E0WVdZMklqc0tDU0p2Y21sbmFXNWhiQzEwY21GdWMyRmpkR2x2Ymkx\r\n\r\ncFpDSWdQU0FpTVRBd01EQXdNREUyTlRrek1ERXpPU0k3Q2draVluWnljeUlnUFNB\r\n\r\naU1TNHlMallpT3dvSkluUnlZVzV6WVdOMGFXOXVMV2xrSWlBOUlDSXhNREF3TURB\r\n\r\nd01UWTFPVE13TVRNNUlqc0tDU0p4ZFdGdWRHbDBlU0lnUFNBaU1TSTdDZ2tpYjNK\r\n\r\ncFoybHVZV3d0Y0hWeVkyaGhjMlV0WkdGMFpTMXRjeUlnUFNBaU1UUXpPRE0yTmpF\r\n\r\nNE5UazRPU0k3Q2draWRXNXBjWFZsTFhabGJtUnZjaTFwWkdWdWRHbG1hV1Z5SWlB\r\n\r\nOUlDSTBORUpDTlRBM055MUNSa016TFRRME1qQXRRVVJCUVMwME9UZ3hPVFJGUVRZ\r\n\r\nMU56WWlPd29KSW5CeWIyUjFZM1F0YVdRaUlEMGdJbWRsYlM0eElqc0tDU0pwZEdW\r\n\r\ndExXbGtJaUE5SUNJNU9UZzBORGd6TmpRaU93b0pJbUpwWkNJZ1BTQWlZMjl0TG0x\r\n\r\nbFoyRXVkMmx1TG0xbFoyRjNhVzRpT3dvSkluQjFjbU5vWVhObExXUmhkR1V0YlhN\r\n\r\naUlEMGdJakUwTXpnek5qWXhPRFU1T0RraU93b0pJbkIxY21Ob1lYTmxMV1JoZEdV\r\n\r\naUlEMGdJakl3TVRVdE1EY3RNekVnTVRnNk1EazZORFVnUlhSakwwZE5WQ0k3Q2dr\r\n\r\naWNIVnlZMmhoYzJVdFpHRjBaUzF3YzNRaUlEMGdJakl3TVRVdE1EY3RNekVnTVRF\r\n\r\nNk1EazZORFVnUVcxbGNtbGpZUzlNYjNOZlFXNW5aV3hsY3lJN0Nna2liM0pwWjJs\r\n\r\ndVlXd3RjSFZ5WTJoaGMyVXRaR0YwWlNJZ1BTQWlNakF4TlMwd055MHpNU0F4T0Rv\r\n\r\nd09UbzBOU0JGZEdNdlIwMVVJanNLZlE9PSI7CgkiZW52aXJvbm1lbnQiID0gIlNh\r\n\r\nbmRib3giOwoJInBvZCIgPSAiMTAwIjsKCSJzaWduaW5nLXN0YXR1cyIgPSAiMCI7\r\n\r\nCn0=";
        
        ClientRequest.sendIAPPaymentInfo("ios", signature, "", 0);
    }
    /// <summary>
    /// Takes 100 gold and adds 100 gem locally, then shows the purchase message the deltas select;
    /// here lastAddGold is -100 and lastAddGem is 100, so the gem-only branch runs with effect 2.
    /// </summary>
    void TestLinhTinh()
    {
        long gold=Config.balance.gold -100;
        int gem= Config.balance.gem + 100;
        // Deltas are new value minus old, taken before the balances are overwritten below.
        Config.lastAddGold = gold - Config.balance.gold;
        Config.lastAddGem = gem - Config.balance.gem;

        Config.balance.gold = gold;
        Config.balance.gem = gem;
        String info = "";
        // Effect code 1 is for gold only, 2 for gem only and 3 when both rose or neither did.
        if (Config.lastAddGold > 0 && Config.lastAddGem <= 0)
        {
            info = "Mua thành công " + Config.FormatGold(Config.lastAddGold) + "^Cffffffff©^Cff9100ff\nChúc may mắn.";
            ThongBao.Instance.ShowInfoWithCoinEffect(info, 1);
        }
        else if (Config.lastAddGold <= 0 && Config.lastAddGem > 0)
        {
            info = "Mua thành công " + Config.FormatGold(Config.lastAddGem) + "^Cffffffff¶^Cff9100ff\nChúc may mắn.";
            ThongBao.Instance.ShowInfoWithCoinEffect(info, 2);
        }
        else if (Config.lastAddGold > 0 && Config.lastAddGem > 0)
        {
            info = "Mua thành công " + Config.FormatGold(Config.lastAddGold) + "^Cffffffff©^Cff9100ff và " + Config.FormatGold(Config.lastAddGem) + "^Cffffffff¶^Cff9100ff\nChúc may mắn.";
            ThongBao.Instance.ShowInfoWithCoinEffect(info, 3);
        }
        else
        {
            info = "Nạp tiền thành công. Chúc may mắn.";
             ThongBao.Instance.ShowInfoWithCoinEffect(info, 3);
        }
    }
}
