// Stand-in for the app store's billing: there is no store here. Every purchase answers unpaid.
using UnityEngine;

public class GSSInAppPurchases
{
	public static void PurchaseItem(string id, IGSSInAppPurchases listener)
	{
		Debug.Log("Store: purchase of " + id + " not paid");
		listener.PurchaseFailed(id);
	}
}
