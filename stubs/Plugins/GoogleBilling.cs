// Stand-in for Prime31's Google In-App Billing plugin: an app store whose catalogue and payments only tests fill.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleSkuInfo
{
	public string productId { get; private set; }
	public string price { get; private set; }
	public string description { get; private set; }

	public GoogleSkuInfo(string productId, string price, string description)
	{
		this.productId = productId;
		this.price = price;
		this.description = description;
	}
}

public class GooglePurchase
{
	public string productId { get; private set; }

	public GooglePurchase(string productId)
	{
		this.productId = productId;
	}
}

public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void QueryInventorySucceeded(List<GooglePurchase> owned, List<GoogleSkuInfo> skus) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(owned, skus); }
	internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
	internal static void ConsumeSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
	internal static void ConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
}

public static class GoogleIAB
{
	static readonly Dictionary<string, GoogleSkuInfo> catalogue = new Dictionary<string, GoogleSkuInfo>();
	static readonly HashSet<string> paid = new HashSet<string>();
	static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();

	public static string PublicKey { get; private set; }

	public static void AddProduct(string sku, string price, string description)
	{
		catalogue[sku] = new GoogleSkuInfo(sku, price, description);
	}

	public static void SetPaid(string sku)
	{
		paid.Add(sku);
	}

	public static void SetOwned(string sku)
	{
		owned[sku] = new GooglePurchase(sku);
	}

	public static bool IsOwned(string sku)
	{
		return owned.ContainsKey(sku);
	}

	public static void Reset()
	{
		catalogue.Clear();
		paid.Clear();
		owned.Clear();
		PublicKey = null;
	}

	public static void init(string publicKey)
	{
		PublicKey = publicKey;
		GoogleIABManager.BillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> found = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			if (catalogue.ContainsKey(sku))
				found.Add(catalogue[sku]);
		GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(owned.Values), found);
	}

	public static void purchaseProduct(string sku)
	{
		if (!catalogue.ContainsKey(sku))
			GoogleIABManager.PurchaseFailed("Item unavailable: " + sku);
		else if (owned.ContainsKey(sku))
			GoogleIABManager.PurchaseFailed("Item already owned: " + sku);
		else if (!paid.Contains(sku))
			GoogleIABManager.PurchaseFailed("Payment declined: " + sku);
		else {
			owned[sku] = new GooglePurchase(sku);
			GoogleIABManager.PurchaseSucceeded(owned[sku]);
		}
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase;
		if (owned.TryGetValue(sku, out purchase)) {
			owned.Remove(sku);
			GoogleIABManager.ConsumeSucceeded(purchase);
		} else
			GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
	}
}
