// The arcade table: the home and away team selectors, each with its flag, pointing at each other.
using UnityEngine;

public static partial class Scenes
{
	private static void ArcadeScene(GameObject root, ccScene scene)
	{
		var home = TeamSelector(root, "HomeTeam", ccSide.Home);
		var away = TeamSelector(root, "AwayTeam", ccSide.Away);
		home.OtherTeam = away;
		away.OtherTeam = home;
	}

	private static ccTeamSelector TeamSelector(GameObject root, string name, ccSide side)
	{
		var selector = Child<ccTeamSelector>(root, name);
		selector.Side = side;
		Flag(selector.gameObject, "Flag");
		return selector;
	}
}
