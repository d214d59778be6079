/*
 * Static callbacks for purchase events: each result posts a localized popup through Global flags,
 * and both a purchase and a restore recheck whether the 3D view item is owned.
 */
using UnityEngine;

public static class UnibillHandler 
{
	
	public static void Check3DButtonPurchase ()
	{
		PurchasableItem item = Unibiller.GetPurchasableItemById ( Global.sUnibillId3DView );
		
		int iCount = Unibiller.GetPurchaseCount ( item );
			
		// Only a count of exactly 1 shows the 3D button; 0 or any other count leaves bShow3DButton
		// unchanged, since nothing here sets it to false.
		if ( iCount == 1 )
		{
			Global.bShow3DButton = true;
		}
	}
	
	public static void onInitialised (UnibillState result)
	{
	}
	
	// Signalled once the billing server has acknowledged a purchase.
	public static void onPurchased (PurchasableItem item)
	{
		Debug.Log("Purchase OK: " + item.Id);
		Global.bShowPopupMsg = true;
		Global.sPopupMsg = Global.GetLMStr("purchaseOK");
		Check3DButtonPurchase ();
	}
	public static void onTransactionsRestored (bool success)
	{
		Check3DButtonPurchase ();
	}
	
	// Signalled when the user cancels a PurchaseRequest
	public static void onCancelled (PurchasableItem item)
	{
		Debug.Log("Purchase cancelled: " + item.Id);
		Global.bShowPopupMsg = true;
		Global.sPopupMsg = Global.GetLMStr("purchaseCancelled");
	}
	
	// Called when an attempted purchase fails.
	public static void onFailed (PurchasableItem item)
	{
		Debug.Log("Purchase failed: " + item.Id);
		Global.bShowPopupMsg = true;
		Global.sPopupMsg = Global.GetLMStr("purchaseFailed");
	}
}
