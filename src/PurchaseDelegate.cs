using UnityEngine;

/// <summary>
/// Asks the store for a purchase or a restore and logs its answer.
/// </summary>
public class PurchaseDelegate : SingletonMB<PurchaseDelegate>
{
	public void Purchase(string _ProductId)
	{
		Debug.Log("Purchase " + _ProductId + ": " + (AppStore.Purchase(_ProductId) ? "paid" : "unpaid"));
	}

	public void RestorePurchase()
	{
		Debug.Log("Restore: " + (AppStore.Restore() ? "paid" : "unpaid"));
	}
}
