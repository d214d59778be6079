using UnityEngine;
using Xunit;

public class BillingTests
{
	static void Popup(string key)
	{
		App.Do("wait 1");
		Assert.True(Global.bShowPopupMsg);
		Assert.True(App.Shows(Global.GetLMStr(key)));
	}

	// One test: the stand-in's purchase count lasts the process, so the restore must come first.
	[Fact]
	public void OnlyACompletedPurchaseUnlocksThe3DButtonAndEachOutcomeShowsItsMessage()
	{
		App.Start(Global.LvlGallery);
		// Cleared first, so any later true comes from the purchase handler.
		Global.bShow3DButton = false;
		Unibiller.RestoreTransactions();
		Assert.False(Global.bShow3DButton);

		Unibiller.CancelPurchase(Global.sUnibillId3DView);
		Popup("purchaseCancelled");
		App.Do("click OK");
		Unibiller.FailPurchase(Global.sUnibillId3DView);
		Popup("purchaseFailed");
		App.Do("click OK");
		Assert.False(Global.bShow3DButton);

		Unibiller.CompletePurchase(Global.sUnibillId3DView);
		Popup("purchaseOK");
		Assert.True(Global.bShow3DButton);
		App.Do("click OK");
		Assert.False(Global.bShowPopupMsg);
		Assert.False(App.Shows(Global.GetLMStr("purchaseOK")));
	}
}
