// The season summary's table: the counters of losses, wins, goals and the rank bonus, each with its
// own label and counting pace.
using UnityEngine;

public static partial class Scenes
{
	private static void SeasonCompleteScene(GameObject root, ccScene scene)
	{
		var summary = (ccSeasonCompleteScene)scene;
		summary.StatsCount_Lost = Counter(root, "Lost", 1, 0.2f);
		summary.StatsCount_Won = Counter(root, "Won", 1, 0.2f);
		summary.StatsCount_Goals = Counter(root, "Goals", 1, 0.1f);
		summary.RankBonusCount = Counter(root, "RankBonus", 25, 0.02f);
	}

	/// <summary>A count animator with its value label.</summary>
	private static ccCountAnimator Counter(GameObject root, string name, float increment, float interval)
	{
		var counter = Child<ccCountAnimator>(root, name);
		counter.ValueLabel = Child<UILabel>(counter.gameObject, name + "Count");
		counter.CountIncrement = increment;
		counter.CountInterval = interval;
		return counter;
	}
}
