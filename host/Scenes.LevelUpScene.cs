// The level-up table: the speed and power upgrades, the triclops shown, the coin counter and store.
using UnityEngine;

public static partial class Scenes
{
	private static void LevelUpScene(GameObject root, ccScene scene)
	{
		var levelUp = (ccLevelUpScene)scene;
		levelUp.Upgrade_Speed = Child<ccTriclopsStatsUpgradeWidget>(root, "Upgrade_Speed");
		levelUp.Upgrade_Speed.Type = ccTriclopsStatType.Speed;
		levelUp.Upgrade_Power = Child<ccTriclopsStatsUpgradeWidget>(root, "Upgrade_Power");
		levelUp.Upgrade_Power.Type = ccTriclopsStatType.Power;
		Child<ccTriclopsViewWidget>(root, "Triclops");
		CoinStore(root);
	}
}
