// The high-score table: one leaderboard page per board, each with its rows and flags; the first slides in on load.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Each leaderboard page gets this many rows, named Row1 to Row10.
	/// </summary>
	private const int LeaderboardRows = 10;

	private static void HighscoreScene(GameObject root, ccScene scene)
	{
		// Eight pages: three each of Championships and Goals, then MatchesPlayed and
		// SeasonsPlayed.
		var boards = new[]
		{
			ccLeaderboardType.Championships, ccLeaderboardType.Championships, ccLeaderboardType.Championships,
			ccLeaderboardType.Goals, ccLeaderboardType.Goals, ccLeaderboardType.Goals,
			ccLeaderboardType.MatchesPlayed, ccLeaderboardType.SeasonsPlayed,
		};
		var widgets = new ccLeaderboardsWidget[boards.Length];
		for (int i = 0; i < boards.Length; i++)
		{
			var widget = widgets[i] = Child<ccLeaderboardsWidget>(root, "Leaderboard" + i);
			widget.Type = boards[i];
			// i % 3 + 1 gives divisions 1, 2 and 3 for pages 0 to 2 and 3 to 5 (page 4 gives 2);
			// the other boards get 0.
			widget.Division = boards[i] == ccLeaderboardType.Championships || boards[i] == ccLeaderboardType.Goals ? i % 3 + 1 : 0;
			widget.EnterTransform = Child<ccTranslateTransform>(widget.gameObject, "EnterTransform");
			// Only the first page slides in on load.
			widget.EnterTransform.PlayOnAwake = i == 0;
			widget.Rows = new ccLeaderboardRow[LeaderboardRows];
			for (int r = 0; r < LeaderboardRows; r++)
			{
				var row = widget.Rows[r] = Child<ccLeaderboardRow>(widget.gameObject, "Row" + (r + 1));
				row.Flag = Child<ccFlag>(row.gameObject, "Flag");
				// One null sprite slot per country, so FillTree leaves the array as it is.
				row.Flag.Sprites = new Sprite[ccCountryInfo.NumCountries];
			}
		}
		((ccHighscoreScene)scene).Widgets = widgets;
	}
}
