/// <summary>
/// Told by the store how a purchase ended.
/// </summary>
public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string id);
	void PurchaseFailed(string id);
}
