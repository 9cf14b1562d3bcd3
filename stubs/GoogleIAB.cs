// Stand-in for Google Play in-app billing as the Prime31 plugin gives it (GoogleIAB, the
// GoogleIABManager events, GooglePurchase, GoogleSkuInfo). It takes no payment: billing is
// supported, the inventory lists the products asked for with placeholder texts and no price, and
// every purchase fails (unpaid) unless a test's own call set GoogleIAB.TestPurchasesSucceed. Each
// call is reported (Engine.Report "billing"); its event fires on the next frame, as the store's
// answer comes back later (StoreManager sets its waiting flags after the call returns).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased = 0 }
	/// <summary>The app's package: the stand-in knows none, so it is empty.</summary>
	public string packageName { get; private set; }
	public string productId { get; private set; }
	public GooglePurchaseState purchaseState { get; private set; }
	internal GooglePurchase(string sku, GooglePurchaseState state) { packageName = string.Empty; productId = sku; purchaseState = state; }
}

public class GoogleSkuInfo
{
	/// <summary>What a product's price reads when the store gives none.</summary>
	internal const string c_NoPrice = "---";
	public string productId { get; private set; }
	public string title { get; private set; }
	public string description { get; private set; }
	public string price { get; private set; }
	/// <summary>Placeholder texts: the product id as title and description, and no price.</summary>
	internal GoogleSkuInfo(string sku) { productId = sku; title = sku; description = sku; price = c_NoPrice; }
}

public static class GoogleIAB
{
	/// <summary>
	/// Test-only, and only a test's own call sets it: when true, a purchase succeeds (state
	/// Purchased) and the product is owned until consumed. False by default: purchases fail.
	/// </summary>
	public static bool TestPurchasesSucceed;
	/// <summary>The BILLING_RESPONSE_RESULT_ERROR code that comes with an unpaid purchase's failure.</summary>
	internal const int c_ResponseError = 6;

	static List<GooglePurchase> s_Owned = new List<GooglePurchase>();

	/// <summary>Starts billing: it is supported.</summary>
	public static void init(string publicKey)
	{
		Engine.Report("billing", "init");
		GoogleIABManager.Post(() => GoogleIABManager.FireBillingSupported());
	}

	/// <summary>The products asked for (placeholder texts, no price) and the owned purchases.</summary>
	public static void queryInventory(string[] skus)
	{
		Engine.Report("billing", "queryInventory " + string.Join(",", skus));
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus) infos.Add(new GoogleSkuInfo(sku));
		List<GooglePurchase> owned = new List<GooglePurchase>(s_Owned);
		GoogleIABManager.Post(() => GoogleIABManager.FireQueryInventorySucceeded(owned, infos));
	}

	/// <summary>Fails unpaid; succeeds only when a test set TestPurchasesSucceed.</summary>
	public static void purchaseProduct(string sku, string developerPayload = "")
	{
		if (!TestPurchasesSucceed) {
			Engine.Report("billing", "purchaseProduct " + sku + ": failed (unpaid)");
			GoogleIABManager.Post(() => GoogleIABManager.FirePurchaseFailed("unpaid: no payment is taken here", c_ResponseError));
			return;
		}
		Engine.Report("billing", "purchaseProduct " + sku + ": purchased (test)");
		GooglePurchase purchase = new GooglePurchase(sku, GooglePurchase.GooglePurchaseState.Purchased);
		s_Owned.RemoveAll(p => p.productId == sku);
		s_Owned.Add(purchase);
		GoogleIABManager.Post(() => GoogleIABManager.FirePurchaseSucceeded(purchase));
	}

	/// <summary>Uses up an owned product; fails for one not owned.</summary>
	public static void consumeProduct(string sku)
	{
		GooglePurchase owned = s_Owned.Find(p => p.productId == sku);
		if (owned == null) {
			Engine.Report("billing", "consumeProduct " + sku + ": failed (not owned)");
			GoogleIABManager.Post(() => GoogleIABManager.FireConsumePurchaseFailed("not owned: " + sku));
			return;
		}
		s_Owned.Remove(owned);
		Engine.Report("billing", "consumeProduct " + sku + ": consumed");
		GoogleIABManager.Post(() => GoogleIABManager.FireConsumePurchaseSucceeded(owned));
	}

	/// <summary>Forgets the purchases, the test switch and the listeners (Engine.Reset's call).</summary>
	internal static void Reset()
	{
		TestPurchasesSucceed = false;
		s_Owned.Clear();
		GoogleIABManager.Reset();
	}
}

/// <summary>
/// The store's answers. As in the plugin, a manager object in the scene receives them: it is made
/// on the first call and fires what was posted on its next Update.
/// </summary>
public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
#pragma warning disable CS0414 // never fired here: billing is supported and the inventory is always answered
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore CS0414
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	static GoogleIABManager s_Manager;
	static List<Action> s_Posted = new List<Action>();

	internal static void Post(Action answer)
	{
		if (s_Manager == null) s_Manager = new GameObject("GoogleIABManager").AddComponent<GoogleIABManager>();
		s_Posted.Add(answer);
	}

	/// <summary>Fires what was posted before this frame; what those handlers post waits for the next.</summary>
	void Update()
	{
		if (s_Posted.Count == 0) return;
		Action[] now = s_Posted.ToArray();
		s_Posted.Clear();
		foreach (Action a in now) a();
	}

	internal static void FireBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void FireQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}
	internal static void FirePurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void FirePurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }
	internal static void FireConsumePurchaseSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
	internal static void FireConsumePurchaseFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }

	internal static void Reset()
	{
		s_Manager = null;
		s_Posted.Clear();
		billingSupportedEvent = null;
		billingNotSupportedEvent = null;
		queryInventorySucceededEvent = null;
		queryInventoryFailedEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		consumePurchaseSucceededEvent = null;
		consumePurchaseFailedEvent = null;
	}
}
