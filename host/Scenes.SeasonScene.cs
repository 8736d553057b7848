// The season hub's table: flags, triclops portraits, the timeline of ten matches and the coin store.
using UnityEngine;

public static partial class Scenes
{
	private static void SeasonScene(GameObject root, ccScene scene)
	{
		var hub = (ccSeasonScene)scene;
		hub.HomeTeamFlag = Flag(root, "HomeTeamFlag");
		hub.AwayTeamFlag = Flag(root, "AwayTeamFlag");
		hub.HomeTriclops = TriclopsView(root, "HomeTriclops");
		hub.AwayTriclops = TriclopsView(root, "AwayTriclops");

		var timeline = Child<ccSeasonTimelineWidget>(root, "Timeline");
		timeline.MatchWidgets = new ccSeasonTimelineMatchWidget[ccSeason.NUM_MATCHES];
		timeline.LinkWidgets = new ccSeasonTimelineLinkWidget[ccSeason.NUM_MATCHES - 1];
		for (int i = 0; i < ccSeason.NUM_MATCHES; i++)
		{
			var match = Child<ccSeasonTimelineMatchWidget>(timeline.gameObject, "Match" + (i + 1));
			match.transform.localPosition = new Vector3(100f * i, 0f, 0f);
			match.Flag = Flag(match.gameObject, "Flag");
			timeline.MatchWidgets[i] = match;
			if (i > 0) timeline.LinkWidgets[i - 1] = Child<ccSeasonTimelineLinkWidget>(timeline.gameObject, "Link" + i);
		}
		CoinStore(root);
	}

	/// <summary>A flag as its prefab holds it: one sprite per country.</summary>
	private static ccFlag Flag(GameObject parent, string name)
	{
		var flag = Child<ccFlag>(parent, name);
		flag.Sprites = new Sprite[ccCountryInfo.NumCountries];
		return flag;
	}

	/// <summary>A triclops portrait as its prefab holds it: the eye sprites and offsets for normal and other emotions.</summary>
	private static ccTriclopsViewWidget TriclopsView(GameObject parent, string name)
	{
		var view = Child<ccTriclopsViewWidget>(parent, name);
		view.EyeSprites = new Sprite[2];
		view.EyeOffsets = new Vector2[2];
		view.PupilOffsets = new Vector2[2];
		return view;
	}
}
