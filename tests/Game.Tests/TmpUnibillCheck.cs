using UnityEngine;
using Xunit;
public class TmpUnibillCheck
{
	[Fact]
	public void Flow()
	{
		Engine.Reset();
		string got = null;
		ccIapManager.Instance.PurchaseCoinPack(1, s => got = s);
		Assert.Equal(ccIapManager.IAP_FAIL_SKU, got);
		got = null;
		var sku = ccIapManager.IAP_COINPACK_SKUS[1];
		// pending purchase must exist to pay: start a purchase and pay by hand before fail? fail is synchronous, so pay afterwards is ignored
		Unibiller.PayForTest(sku);
		Assert.Null(got);
		Assert.Equal("-.--", ccIapManager.Instance.GetCoinPackPrice(2));
		Everyplay.StartRecording(); Everyplay.PauseRecording(); Assert.True(Everyplay.IsPaused()); Everyplay.SetMetadata("a", 1); Everyplay.StopRecording(); Everyplay.PlayLastRecording();
		ccWindowsAd.ShowAd(); Assert.True(ccWindowsAd.IsAdShowing); ccWindowsAd.HideAd(); Assert.False(ccWindowsAd.IsAdShowing);
	}
}
