// The match-over table: flags, triclops portraits, the coin and XP rewards' counting pace and the
// coin store.
using UnityEngine;

public static partial class Scenes
{
	private static void MatchOverScene(GameObject root, ccScene scene)
	{
		var over = (ccMatchOverScene)scene;
		over.HomeFlag = Flag(root, "HomeFlag");
		over.AwayFlag = Flag(root, "AwayFlag");
		over.HomeTriclops = TriclopsView(root, "HomeTriclops");
		over.AwayTriclops = TriclopsView(root, "AwayTriclops");
		over.Counter_Coins = Counter(root, "CoinsReward", 25, 0.05f);
		over.Counter_XP = Counter(root, "XpReward", 10, 0.05f);
		CoinStore(root);
	}
}
