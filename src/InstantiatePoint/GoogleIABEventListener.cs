/*
 * Turns purchase results into two static flags. A successful purchase, or an owned SKU from an
 * inventory query, sets is_BuyTank for "buyalltanks" or is_BuyExp for "maxlevel". Other SKUs are
 * ignored and failures are only logged. Subscribing in OnEnable and unsubscribing in OnDisable
 * means only an enabled instance reacts.
 */
using UnityEngine;

public class GoogleIABEventListener : MonoBehaviour
{
	public static bool is_BuyTank;
	public static bool is_BuyExp;

	void OnEnable ()
	{
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	void OnDisable ()
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}

	void queryInventorySucceededEvent (string[] ownedSkus)
	{
		foreach (string sku in ownedSkus)
			Bought (sku);
	}

	void purchaseSucceededEvent (string sku)
	{
		Bought (sku);
	}

	void purchaseFailedEvent (string error)
	{
		Debug.Log ("purchaseFailedEvent: " + error);
	}

	void Bought (string sku)
	{
		if (sku == "buyalltanks")
			is_BuyTank = true;
		else if (sku == "maxlevel")
			is_BuyExp = true;
	}
}
