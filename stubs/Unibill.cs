// Stand-in for the billing service: nothing is ever bought here. It answers unpaid (count 0);
// only a test's own call completes, cancels or fails a purchase or restores transactions.
using System;
using System.Collections.Generic;

public class PurchasableItem
{
	public string Id;
}

public enum UnibillState { SUCCESS }

public static class Unibiller
{
	public static event Action<UnibillState> onInitialised;
	public static event Action<PurchasableItem> onPurchased, onCancelled, onFailed;
	public static event Action<bool> onTransactionsRestored;

	static Dictionary<string, int> purchases = new Dictionary<string, int>();

	public static void Initialise()
	{
		if (onInitialised != null)
			onInitialised(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		return new PurchasableItem { Id = id };
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		int count;
		return purchases.TryGetValue(item.Id, out count) ? count : 0;
	}

	// For tests alone: what the store would report.
	public static void CompletePurchase(string id)
	{
		purchases[id] = GetPurchaseCount(GetPurchasableItemById(id)) + 1;
		onPurchased(GetPurchasableItemById(id));
	}

	public static void CancelPurchase(string id) { onCancelled(GetPurchasableItemById(id)); }
	public static void FailPurchase(string id) { onFailed(GetPurchasableItemById(id)); }
	public static void RestoreTransactions() { onTransactionsRestored(true); }
}
