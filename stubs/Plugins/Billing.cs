// Stand-in for the billing plug-ins (Google Play and Amazon). No store is reached: the product list
// comes back as asked, and every purchase fails as unpaid unless a test's own call has set Paid.
// Answers arrive through the manager events on a later frame, never inside the call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
	public override string ToString() { return "GooglePurchase " + productId; }
}

public class GoogleSkuInfo
{
	public string productId;
	public override string ToString() { return "GoogleSkuInfo " + productId; }
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void Supported() { billingSupportedEvent?.Invoke(); }
	/// <summary>
	/// The purchases list is always empty in this stub, so no earlier purchase is ever restored,
	/// unlike the plug-in, whose inventory answer also lists the products the user already owns.
	/// </summary>
	internal static void Inventory(List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), skus); }
	internal static void Purchased(GooglePurchase p) { purchaseSucceededEvent?.Invoke(p); }
	internal static void Failed(string error) { purchaseFailedEvent?.Invoke(error); }
	internal static void Consumed(GooglePurchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
}

public static class GoogleIAB
{
	/// <summary>Only a test's own call sets this; a purchase is unpaid otherwise.</summary>
	public static bool Paid;

	public static void init(string publicKey) { Engine.Later(GoogleIABManager.Supported); }
	/// <summary>
	/// The flag is ignored in this stub, while the plug-in turns its own log output on or off with
	/// it.
	/// </summary>
	public static void enableLogging(bool shouldEnable) { }

	public static void queryInventory(string[] skus)
	{
		var list = new List<GoogleSkuInfo>();
		foreach (var s in skus) list.Add(new GoogleSkuInfo { productId = s });
		Engine.Later(() => GoogleIABManager.Inventory(list));
	}

	public static void purchaseProduct(string sku)
	{
		if (Paid) Engine.Later(() => GoogleIABManager.Purchased(new GooglePurchase { productId = sku }));
		else Engine.Later(() => GoogleIABManager.Failed("unpaid"));
	}

	public static void consumeProduct(string sku) { Engine.Later(() => GoogleIABManager.Consumed(new GooglePurchase { productId = sku })); }
}

public class AmazonItem { public string sku; }
public class AmazonReceipt { public string sku; }

public static class AmazonIAPManager
{
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action itemDataRequestFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void Items(List<AmazonItem> items) { itemDataRequestFinishedEvent?.Invoke(new List<string>(), items); }
	internal static void Failed(string reason) { purchaseFailedEvent?.Invoke(reason); }
	internal static void Purchased(AmazonReceipt r) { purchaseSuccessfulEvent?.Invoke(r); }
}

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] skus)
	{
		var items = new List<AmazonItem>();
		foreach (var s in skus) items.Add(new AmazonItem { sku = s });
		Engine.Later(() => AmazonIAPManager.Items(items));
	}

	public static void initiatePurchaseRequest(string sku)
	{
		if (GoogleIAB.Paid) Engine.Later(() => AmazonIAPManager.Purchased(new AmazonReceipt { sku = sku }));
		else Engine.Later(() => AmazonIAPManager.Failed("unpaid"));
	}
}
