/*
 * Shows a singleton list of shop offers. Init fills a scrollable layout with one ShopItemPrefab
 * per item, and Update rewrites the gem, gold and taiphu text every frame from Config.
 * Config.showIAP is true from Start until the popup is destroyed. Closing either asks for
 * confirmation first or, in CMS mode, slides the popup up at once; both paths end in CloseEnd,
 * which destroys it.
 */
using tofu.god.model;
using System.Collections.Generic;
using UnityEngine;

public class SpecialOfferPopup : MonoBehaviour {
	public tk2dUIScrollableArea autoScrollableArea;
	public tk2dUILayout itemPrefab;
	public tk2dTextMesh info;
	public tk2dTextMesh gemvl;
	public tk2dTextMesh goldvl;
	public tk2dTextMesh taiphu;
	private static SpecialOfferPopup instance;
	private bool isCMS = false;
	public static SpecialOfferPopup Instance {
		get { 
			return instance;
		}
	}
	public List<ShopItem> listShopObject = new List<ShopItem> ();

	void Awake(){
		if (instance != null) {
			Destroy(instance.gameObject);
		}
		instance = this;
	}

	void OnDestroy() {
		if (instance == this) {
			Config.showIAP = false;
			instance = null;
		}
	}

	// Use this for initialization
	void Start () {
		Config.showIAP = true;
	}


	
	// Update is called once per frame
	void Update () {
		gemvl.text = "¶" + Config.ConvertAmoutToTextWithSeparator(Config.balance.gem);
		goldvl.text = "©" + Config.ConvertAmoutToTextWithSeparator(Config.balance.gold);
		taiphu.text = "^CFF9000FF" + Config.user.taiphuTitle + ": ^CFFFFFFFF"  + Config.user.taiphu;
	}

	void Close(){
		if (!isCMS) {
			// The last two strings match the cancel and close methods below, which the dialog
			// calls back on this GameObject.
			ThongBao.Instance.ShowInfo (LanguageManager.GetText ("specialoffer01"), LanguageManager.GetText ("button13"), LanguageManager.GetText ("button06"), gameObject, gameObject, "cancel", "close");		
		} else {
			// Moves to y 1000 over 0.3 seconds, then iTween calls CloseEnd.
			iTween.MoveTo(gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.linear, "onComplete", "CloseEnd"));
		}
	}

	void cancel(){
		ThongBao.Instance.Ok();
	}

	void  close() {
		ThongBao.Instance.Ok();
		SoundManager.Instance.close();
		// A confirmed close tells the server the offer is cancelled before the popup slides away.
		ClientRequest.offerCancel ();
		iTween.MoveTo(gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.linear, "onComplete", "CloseEnd"));		
	}

	void CloseEnd() {
		// Only a non-CMS offer also hides the offer object on the game list screen.
		if (!isCMS && ListGameScreen.Instance != null) {
			ListGameScreen.Instance.gameObjectOffer.SetActive(false);
		}
		Destroy (gameObject);
	}

	void CloseEnd2() {
		Destroy (gameObject);
	}

	public void ClearAllList() {
		foreach (Transform item in autoScrollableArea.contentContainer.transform)
		{
			if (item != null)
			{
				// Destroy is deferred to the end of the frame, so children can be destroyed while
				// iterating; the layout's item list is emptied separately below.
				GameObject.Destroy(item.gameObject);
			}
		}
		if (autoScrollableArea != null) {
			autoScrollableArea.ContentLayoutContainer.layoutItems.RemoveRange (0, autoScrollableArea.ContentLayoutContainer.ItemCount);
		}
		listShopObject.Clear ();
	}

	public void Init(List<ShopItem> listItem, string text, int shopid, bool _isCMS) {
		isCMS = _isCMS;
		// Null text always falls back to the default message, but empty text does so only outside
		// CMS mode.
		if (text == null || (text == string.Empty && !isCMS)) {
			this.info.text = LanguageManager.GetText("specialoffer03");
		} else {
			this.info.text = text;
		}
		ClearAllList();
		listShopObject.AddRange (listItem);
		for (int i = 0; i < listShopObject.Count; i++) {
			// The prefab is moved to the container's z before cloning, so every clone starts at
			// that depth.
			Vector3 pos = itemPrefab.transform.position;
			pos.z = autoScrollableArea.ContentLayoutContainer.transform.position.z;
			itemPrefab.transform.position = pos;
			tk2dUILayout obj = Instantiate(itemPrefab) as tk2dUILayout;
			Transform objItem = obj.transform;
			ShopItemPrefab itemS = objItem.gameObject.GetComponent<ShopItemPrefab>();
			itemS.Init (listShopObject[i],listShopObject[i].shopId);
			
			if (autoScrollableArea != null) {
				autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(obj, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableArea.ContentLayoutContainer.ItemCount);
				// With fewer than four items, the area is shifted right by 110 for each missing
				// item: 1 gives 440, 2 gives 330 and 3 gives 220. Four or more items keep the
				// current position.
				if (listItem.Count < 4) {
					switch (listItem.Count)
					{
					case 1:
						autoScrollableArea.gameObject.transform.localPosition = new Vector3 (440, 0f, 0f);
						break;
					case 2:
						autoScrollableArea.gameObject.transform.localPosition = new Vector3 (330, 0f, 0f);
						break;
					case 3:
						autoScrollableArea.gameObject.transform.localPosition = new Vector3 (220, 0f, 0f);
						break;
					} 

				} 
			}
		}
	}
}
