// Stands in for Prime31's Google In-App Billing plug-in: a billing service that always answers unpaid, reported as "iab: ..." lines.
using System;
using UnityEngine;

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		Engine.Output("iab: init");
	}

	public static void queryInventory(string[] skus)
	{
		Engine.Output("iab: query " + string.Join(",", skus) + " -> owned: none");
		// The events fire at once, inside this call, while the real plug-in delivers its results
		// later from Android.
		GoogleIABManager.Answer(null, null, new string[0]);
	}

	public static void purchaseProduct(string sku)
	{
		Engine.Output("iab: purchase " + sku + " -> failed (unpaid)");
		GoogleIABManager.Answer(null, "unpaid: " + sku, null);
	}
}

public static class GoogleIABManager
{
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string[]> queryInventorySucceededEvent;

	static GoogleIABManager()
	{
		Engine.resetting += () => { purchaseSucceededEvent = purchaseFailedEvent = null; queryInventorySucceededEvent = null; };
	}

	public static void TestPurchase(string sku)
	{
		Engine.Output("iab: test purchase " + sku + " -> paid");
		Answer(sku, null, null);
	}

	internal static void Answer(string boughtSku, string error, string[] ownedSkus)
	{
		if (boughtSku != null && purchaseSucceededEvent != null) purchaseSucceededEvent(boughtSku);
		if (error != null && purchaseFailedEvent != null) purchaseFailedEvent(error);
		if (ownedSkus != null && queryInventorySucceededEvent != null) queryInventorySucceededEvent(ownedSkus);
	}
}
