// The shop's table: the coin counter and the coin store (ccIapWidget), whose packs slide in on load.
// CoinStore is the same pair in every scene that sells coins.
using UnityEngine;

public static partial class Scenes
{
	private static void ShopScene(GameObject root, ccScene scene)
	{
		CoinStore(root).EnterAnimations[0].PlayOnAwake = true;
	}

	/// <summary>The coin counter and the coin store with its three pack buttons (small, medium, large).</summary>
	public static ccIapWidget CoinStore(GameObject root)
	{
		var coins = Child<ccCoinsWidget>(root, "CoinsWidget");
		var store = coins.IapWidget = Child<ccIapWidget>(root, "IapWidget");
		store.EnterAnimations = new ccTransformBase[] { Child<ccTranslateTransform>(store.gameObject, "EnterAnimation") };
		return store;
	}
}
