// Stands in for the Android Native plug-in (Google Play billing, the device's photo gallery) and its common singleton
// base SA_Singleton: billing sets up and lists the products added, but nothing is owned and every purchase and
// consume ends with a failed billing result, so nothing is paid or granted; the gallery hands back a blank picture.
// The purchase dialog and the gallery take the app to the background and back, as on a device.
using System;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return _instance;
		}
	}

	public static T Instance { get { return instance; } }
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string originalJson;
	public string signature;
}

public class BillingResult
{
	public BillingResult(bool success) { isSuccess = success; }
	public bool isSuccess { get; }
	public GooglePurchaseTemplate purchase { get; }
}

public class AndroidInventory
{
	public bool IsProductPurchased(string SKU)
	{
		return false;
	}
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	public AndroidInventory inventory = new AndroidInventory();
	private readonly System.Collections.Generic.List<string> products = new System.Collections.Generic.List<string>();

	public void addProduct(string SKU)
	{
		if (!products.Contains(SKU)) products.Add(SKU);
	}

	public void LoadStore(string base64EncodedPublicKey)
	{
		if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(new BillingResult(true));
	}

	public void retrieveProducDetails()
	{
		if (ActionRetrieveProducsFinished != null) ActionRetrieveProducsFinished(new BillingResult(products.Count > 0));
	}

	// Nobody pays here: the purchase ends unpaid.
	public void purchase(string SKU)
	{
		Host.Pause(true);
		Host.Pause(false);
		if (ActionProductPurchased != null) ActionProductPurchased(new BillingResult(false));
	}

	public void consume(string SKU)
	{
		if (ActionProductConsumed != null) ActionProductConsumed(new BillingResult(false));
	}

	public void Consume(string SKU)
	{
		consume(SKU);
	}
}

public class AndroidImagePickResult
{
	public Texture2D Image;
	public bool IsSucceeded { get { return Image != null; } }
}

// The device's photo gallery: the picture the user picks, here a blank 320 x 240 one.
public class AndroidCamera : SA_Singleton<AndroidCamera>
{
	public event Action<AndroidImagePickResult> OnImagePicked;

	public void GetImageFromGallery()
	{
		Host.Pause(true);
		Host.Pause(false);
		if (OnImagePicked != null) OnImagePicked(new AndroidImagePickResult { Image = new Texture2D(320, 240, TextureFormat.RGB24, false) });
	}
}
