/*
 * Connects to Android billing and reports finished purchases to the game server. Init registers
 * every SKU in listSku, subscribes to purchase, consume and setup events, and loads the store, so
 * listSku must be filled first. A successful purchase is consumed at once. Each successful consume
 * of a listed SKU sends its JSON and signature with shopID through ClientRequest. After setup, any
 * listed product already owned is consumed and goes through the same reporting path. A purchase that
 * ends unpaid is told to the player.
 */
using System.Collections.Generic;
using UnityEngine;


public class Native : MonoBehaviour {

	private static Native instance;
	private string base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
	public static List<string> listSku = new List<string>();
	/// <summary>
	/// Shared by all purchases: set by purchase and read whenever a consume is reported, including
	/// consumes from UpdateStoreData, so it holds the latest purchase's value.
	/// </summary>
	public static int shopID = 0;
	public static bool isInit = false;

	public static Native Instance
	{
		get
		{
			return instance;
		}
	}

	private void Awake()
	{
		// A newer instance wins: the older one's GameObject is destroyed.
		if (instance != null)
		{
			GameObject.Destroy(instance.gameObject);
		}
		instance = this;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}


	public void Init()
	{


		InitAndroidIAP();
	}

	public static void purchase(string SKU,int shopid)
	{
		App360Plugin.Instance.lockApplicationPause = true;
		shopID = shopid;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);
	}

	public static void consume(string SKU)
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
	}

	void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
	{
		Debug.Log("hhhhhhhhhhhhhhhhh "+listSku.Count);

		// A SKU listed more than once is reported once per entry.
		for(int i=0;i<listSku.Count;i++)
		{
			if(purchase.SKU.Equals(listSku[i]))
			{
				Debug.Log("ggggggggggggggggggggggggggggggggggggg "+ purchase.SKU);
				ClientRequest.sendIAPPaymentInfo("android", purchase.originalJson, purchase.signature, shopID);
			}
		}

	}


	private void InitAndroidIAP() {


		for(int i=0; i< listSku.Count; i++)
		{
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(listSku[i]);
		}


		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

		SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore(base64EncodedPublicKey);
	}

	void OnProductPurchased (BillingResult result) {
		Debug.Log ("OnProductPurchased " +result.isSuccess);
		if(result.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(result.purchase.SKU);
		} else {
			Toat.Instance.ShowToat(LanguageManager.GetText("payment16"));
		}

	}



	void OnProductConsumed (BillingResult result) {
		Debug.Log ("OnProductConsumed " +result.isSuccess);
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		} else {
		}

	}


	void OnBillingConnected (BillingResult result) {
		// Unsubscribes first so later setup events do not run this again; isInit turns true only
		// on success.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

		if(result.isSuccess) {
			isInit = true;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;

		}
		
	}
	private static void OnRetrieveProductsFinised(BillingResult result) {

		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		
		
		
		if(result.isSuccess) {
						
			UpdateStoreData();
		} else {
		}
	}

	private static void UpdateStoreData() {
		for(int i =0; i< listSku.Count; i++)
		{
			// Owned listed products are consumed here, which triggers OnProductConsumed and
			// reports them.
			if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(listSku[i]))
			{

				SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(listSku[i]);
			}
		}
		
		
		
	}




}
