// The season start's table: the trophy preview.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	private static void SeasonStartScene(GameObject root, ccScene scene)
	{
		Trophies(root);
	}

	/// <summary>The trophy selector: three champion trophies and two runner-up trophies (with rays) per division.</summary>
	private static void Trophies(GameObject root)
	{
		var trophies = Child<ccTrophySelector>(root, "Trophy");
		trophies.ChampionTrophies = Enumerable.Range(1, 3).Select(i => Child(trophies.gameObject, "Champion" + i)).ToArray();
		trophies.RunnerupTrophies_Div1 = RunnerUps(trophies.gameObject, 1);
		trophies.RunnerupTrophies_Div2 = RunnerUps(trophies.gameObject, 2);
		trophies.RunnerupTrophies_Div3 = RunnerUps(trophies.gameObject, 3);
	}

	private static GameObject[] RunnerUps(GameObject parent, int division)
	{
		return Enumerable.Range(2, 2).Select(rank =>
		{
			var trophy = Child(parent, "Div" + division + "Rank" + rank);
			Child<ccRays>(trophy, "Rays");
			return trophy;
		}).ToArray();
	}
}
