/*
 * Singleton popup that shows one special offer through a child ShopItemPrefab initialised as shop
 * id 4, sets Config.showIAP while it exists, and slides away before destroying itself.
 */
using UnityEngine;
using tofu.god.model;

public class SpecialOfferTypeMission : MonoBehaviour {

	public tk2dTextMesh info;
	public ShopItem thisshopitem;
	public ShopItemPrefab shopitem;

	static SpecialOfferTypeMission instance;
	public static SpecialOfferTypeMission Instance
	{
		get
		{
			return instance;
		}
	}
	void Awake()
	{
		// A newer instance destroys the previous popup's object, so only one remains.
		if(instance!=null)
		{
			Destroy(instance.gameObject);
		}
		instance = this;
	}
	void OnDestroy()
	{
		Config.showIAP = false;
	}
	void Start () {
		Config.showIAP = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init(ShopItem listItem,string text,int shopid)
	{
		LockScene.Instance.gameObject.SetActive(false);
		this.info.text = text;
		thisshopitem = listItem;
		// Always passes 4, SHOP_OFFER, whatever shopid is given.
		this.shopitem.Init(thisshopitem, 4);
	}
	
	public void Close()
	{
		SoundManager.Instance.close();
		// Moves the popup to y 1000 over 0.3 seconds, then CloseEnd destroys it.
		iTween.MoveTo(gameObject,iTween.Hash("y",1000,"time",0.3f,"easeType", iTween.EaseType.easeInQuad,"onComplete","CloseEnd"));
	}
	
	void CloseEnd()
	{
		Destroy(gameObject);
	}
}
