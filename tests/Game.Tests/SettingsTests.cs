/*
 * Exercises the settings-side scenes from a first run. It covers highscore boards built from
 * PlayerStats rows, the settings toggles, the bug report, stats refresh, nickname, language and
 * reset, and the rating prompt. It also covers update checks and the error and analytics rows.
 * Rows are written to and read from the Parse data file, and writing invalid text into that file
 * makes the server's answers fail. Printed captures console output so that OpenURL calls and
 * exceptions can be checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Parse;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Highscores, Settings, Rating, Update and the Parse rows they and the analytics leave, from a first run.</summary>
public class SettingsTests : GameTest
{
	/// <summary>A first run through the start to MainScene; the player is logged in and synced.</summary>
	static ccParseManager NewPlayer()
	{
		FirstRun();
		// The extra second gives the login and the first stats sync time to finish.
		Engine.RunSeconds(1);
		return ccParseManager.Instance;
	}

	static void Go(string handler, string scene)
	{
		Assert.True(Scenes.Press(handler));
		RunUntilScene(scene);
		// Half a second lets the new scene start and run any fetch it begins.
		Engine.RunSeconds(0.5f);
	}

	static void Page(string handler)
	{
		Scenes.Press(handler);
		Engine.RunSeconds(0.5f);
	}

	/// <summary>What the game prints (OpenURL, exceptions) while the action runs.</summary>
	static string Printed(Action action)
	{
		var writer = new StringWriter();
		// Output and errors go to one writer. Both are restored in finally even if the action
		// throws, so later code prints normally.
		TextWriter output = Console.Out, error = Console.Error;
		Console.SetOut(writer);
		Console.SetError(writer);
		try { action(); }
		finally { Console.SetOut(output); Console.SetError(error); }
		return writer.ToString();
	}

	static List<ParseObject> Rows(string className)
	{
		// The query answers within a frame, so one frame runs before Result is read.
		var task = ParseObject.GetQuery(className).FindAsync();
		Engine.RunFrame();
		return task.Result.ToList();
	}

	/// <summary>Another player's row, as put in the Parse file.</summary>
	static void Stats(string nickname, int championships, int matches)
	{
		var row = new ParseObject("PlayerStats");
		// The nickname also serves as PlayerID, so each such row counts as a different player.
		row["PlayerID"] = nickname;
		row["Nickname"] = nickname;
		row["TeamIdx"] = (int)ccCountries.Brazil;
		row["NumLeagueWins_Div1"] = championships;
		row["NumMatches"] = matches;
		row.SaveAsync();
	}

	static void Update(int minor, bool applies = true)
	{
		var row = new ParseObject("Updates");
		row["Version_Major"] = 1;
		row["Version_Minor"] = minor;
		// A row marked as not applying must not be offered, even when its version is higher.
		row[ccUpdateInformation.AppliesToColumnName] = applies;
		row["URL_Android"] = "https://store.example/triclops";
		row.SaveAsync();
	}

	/// <summary>Runs frames until the update check's answer is in (it comes off the main thread).</summary>
	static void Checked()
	{
		// Fails if the check is still running after five seconds.
		Assert.True(SpinWait.SpinUntil(() => { Engine.RunFrame(); return !ccTools.IsCheckingForUpdate; }, 5000));
	}

	static IEnumerable<string> Names(ccLeaderboardsWidget board, int count)
	{
		// Reads the nicknames of the board's first rows, in order.
		return board.Rows.Take(count).Select(r => r.NicknameLabel.text);
	}

	#region Highscores (15)

	[Fact]
	public void HighscoresListPlayerStatsRowsHighestFirst()
	{
		NewPlayer();
		Stats("Bo", 3, 1);
		Stats("Cy", 7, 1);
		Stats("Di", 1, 1);
		Go("HandleHighscoresPressed", "HighscoreScene");

		var board = Object.FindObjectOfType<ccHighscoreScene>().Widgets[0];
		// the new player's 0 championships leave the fourth row blank
		Assert.Equal(new[] { "CY", "BO", "DI", "- - - -" }, Names(board, 4));
		// The top row shows CY's 7 championships.
		Assert.Equal("7", board.Rows[0].ValueLabel.text);

		// a board shown again within its cache duration keeps the rows fetched
		Stats("Ed", 9, 1);
		// ED's 9 championships would lead if the board fetched again. CY still on top therefore
		// shows that the cached rows were used.
		Page("HandleNext");
		Page("HandlePrevious");
		Assert.Equal("CY", board.Rows[0].NicknameLabel.text);
	}

	[Fact]
	public void NextAndPreviousPageThroughTheBoards()
	{
		NewPlayer();
		Go("HandleHighscoresPressed", "HighscoreScene");
		var scene = Object.FindObjectOfType<ccHighscoreScene>();
		// On the first board there is nothing before it, so Previous is disabled.
		Assert.False(scene.PrevButton.isEnabled);

		Page("HandleNext");
		Assert.Equal("MOST CHAMPIONSHIPS", scene.HighscoreLabel.text);
		Assert.Equal(ccSeason.GetDivisionName(2).ToUpper(), scene.DivisionLabel.text);
		Assert.True(scene.PrevButton.isEnabled);

		Page("HandlePrevious");
		Assert.Equal(ccSeason.GetDivisionName(1).ToUpper(), scene.DivisionLabel.text);
		Assert.False(scene.PrevButton.isEnabled);

		int pages = 1;
		// pages counts the boards visited until Next is disabled. That count must equal the number
		// of widgets, and the last board is MOST SEASONS.
		for (; scene.NextButton.isEnabled; pages++) Page("HandleNext");
		Assert.Equal(scene.Widgets.Length, pages);
		Assert.Equal("MOST SEASONS", scene.HighscoreLabel.text);
	}

	[Fact]
	public void HighscoresShowTheLoadingErrorWhenTheServerCannotAnswer()
	{
		NewPlayer();
		// Invalid JSON in the data file makes every query fail, so the board shows its error text.
		File.WriteAllText(ParseClient.DataFile, "{ broken");
		Go("HandleHighscoresPressed", "HighscoreScene");

		Assert.Equal("COULD NOT LOAD SCORES", Object.FindObjectOfType<ccLeaderboardsWidget>().LoadingLabel.text);
	}

	/// <summary>The first run's and each main-menu visit's stats sync update one row (19), shown once on the matches board.</summary>
	[Fact]
	public void RepeatedSyncsKeepOneRowPerPlayer()
	{
		NewPlayer();
		ccPlayerStats.Instance.NumMatchesPlayed = 3;
		// Each trip through Settings returns to the main menu, which syncs the stats again.
		for (int i = 0; i < 2; i++)
		{
			Go("HandleSettingsPressed", "SettingsScene");
			Go("HandleBack", "MainScene");
		}
		// a lookup that fails, as the server can't be reached, saves no second row
		var rows = File.ReadAllText(ParseClient.DataFile);
		// The file's contents are saved, broken for one round trip, then written back.
		File.WriteAllText(ParseClient.DataFile, "{ broken");
		Scenes.Press("HandleSettingsPressed");
		RunUntilScene("SettingsScene");
		Scenes.Press("HandleBack");
		RunUntilScene("MainScene");
		Engine.RunFrame();
		File.WriteAllText(ParseClient.DataFile, rows);
		Engine.RunSeconds(1);
		Stats("Bo", 1, 5);
		// After Bo's row is added there must be exactly two rows: the player's and Bo's.
		Assert.Equal(2, Rows("PlayerStats").Count);

		Go("HandleHighscoresPressed", "HighscoreScene");
		var scene = Object.FindObjectOfType<ccHighscoreScene>();
		while (scene.HighscoreLabel.text != "MOST MATCHES PLAYED") Page("HandleNext");
		// Widgets[6] is the matches board. BO's 5 matches come first, ALEX's 3 second, and the
		// third row is blank.
		Assert.Equal(new[] { "BO", "ALEX", "- - - -" }, Names(scene.Widgets[6], 3));
		Assert.Equal("3", scene.Widgets[6].Rows[1].ValueLabel.text);
	}

	#endregion

	#region Settings (16)

	[Fact]
	public void SettingsTogglesRenamesReportsABugAndChecksForUpdates()
	{
		NewPlayer();
		Go("HandleSettingsPressed", "SettingsScene");
		bool music = ccAudioManager.Instance.IsMusicEnabled, sfx = ccAudioManager.Instance.IsSfxEnabled, replays = ccEveryplayManager.IsEnabled;
		Scenes.Press("MusicCheckbox.HandleClick");
		Scenes.Press("SfxCheckbox.HandleClick");
		Scenes.Press("ReplaysCheckbox.HandleClick");
		Assert.Equal(!music, ccAudioManager.Instance.IsMusicEnabled);
		Assert.Equal(!sfx, ccAudioManager.Instance.IsSfxEnabled);
		Assert.Equal(!replays, ccEveryplayManager.IsEnabled);

		// The bug report prints an OpenURL call with a mailto address.
		Assert.Contains("OpenURL: mailto:", Printed(() => Scenes.Press("HandleReportBug")));

		// refresh rebuilds the stats from the (empty) season records and syncs them
		ccPlayerStats.Instance.NumMatchesPlayed = 7;
		// Changed values let the refresh show what it rebuilt: no matches, the current coins and
		// season 1.
		ccProfile.Current.AddCoins(1000);
		Scenes.Press("HandleRefreshStats");
		Engine.RunSeconds(0.5f);
		var row = Rows("PlayerStats").Single();
		Assert.Equal(0, row.Get<int>("NumMatches"));
		Assert.Equal(ccProfile.Current.Coins, row.Get<int>("Coins"));
		Assert.Equal(1, row.Get<int>("Season"));
		// with no records file the stats stay as they are, and are synced
		File.Delete(ccProfile.GetPath(ccProfile.Current.TeamIndex, ccPathType.SeasonRecords));
		ccPlayerStats.Instance.NumMatchesPlayed = 5;
		Scenes.Press("HandleRefreshStats");
		Engine.RunSeconds(0.5f);
		Assert.Equal(5, Rows("PlayerStats").Single().Get<int>("NumMatches"));

		// The update check from Settings opens UpdateScene, and Back returns to Settings.
		Go("HandleCheckForUpdate", "UpdateScene");
		Go("HandleBack", "SettingsScene");

		Go("HandleChangeNickname", "SetNicknameScene");
		// The typed nickname then appears in capitals on the settings label.
		Scenes.TypeText("Bea");
		Go("HandleNext", "SettingsScene");
		Assert.Equal("NICKNAME: BEA", Object.FindObjectOfType<ccSettingsScene>().NicknameLabel.text);
		Go("HandleBack", "MainScene");
	}

	[Fact]
	public void LanguageCycleWrapsBothWaysAndTheLabelFollows()
	{
		NewPlayer();
		Go("HandleSettingsPressed", "SettingsScene");
		var label = Object.FindObjectOfType<ccSettingsScene>().LanguageLabel;

		// Previous from English wraps to the last language, Polish, and Next wraps back to English
		// at index 0.
		Scenes.Press("HandleLanguagePrev");
		Assert.Equal("POLISH", label.text);
		Assert.Equal("Polish", I2.Loc.LocalizationManager.CurrentLanguage);

		Scenes.Press("HandleLanguageNext");
		Assert.Equal("ENGLISH", label.text);
		Assert.Equal(0, ccProfile.Language);

		Scenes.Press("HandleLanguagePrev");
		Go("HandleBack", "MainScene");
		// Polish stays chosen after leaving Settings, so the main menu's season button is
		// translated.
		Assert.Equal("ROZPOCZNIJ GRĘ", Object.FindObjectOfType<ccMainScene>().SeasonButtonLabel.text);
	}

	[Fact]
	public void ResetDialogNoKeepsTheProfileYesClearsIt()
	{
		NewPlayer();
		Go("HandleSettingsPressed", "SettingsScene");

		Scenes.Press("HandleReset");
		// Answering No keeps both the profile and the current scene.
		Scenes.Press("HandleNoClick");
		Engine.RunSeconds(1);
		Assert.True(ccProfile.IsExisting);
		Assert.Equal("SettingsScene", Application.loadedLevelName);

		Scenes.Press("HandleReset");
		// Answering Yes deletes the profile and goes back to SetNicknameScene.
		Scenes.Press("HandleYesClick");
		RunUntilScene("SetNicknameScene");
		Assert.False(ccProfile.IsExisting);
	}

	#endregion

	#region Rating (17)

	[Fact]
	public void RatingIsAskedOnceAfterFiveMatches()
	{
		NewPlayer();
		ccProfile.IsBasicTrainingComplete = true;
		// At four matches, Season goes straight to SeasonStartScene.
		ccPlayerStats.Instance.NumMatchesPlayed = 4;
		Go("HandleSeasonPressed", "SeasonStartScene");
		Go("HandleBack", "MainScene");

		ccPlayerStats.Instance.NumMatchesPlayed = 5;
		// At five matches RatingScene comes first. Declining stores KEY_RATING_NO, so the next
		// press goes straight on.
		Go("HandleSeasonPressed", "RatingScene");
		Go("HandleDecline", "SeasonStartScene");
		Go("HandleBack", "MainScene");
		Go("HandleSeasonPressed", "SeasonStartScene");
		Assert.True(PlayerPrefs.HasKey(ccRatingScene.KEY_RATING_NO));
	}

	#endregion

	#region Update (18)

	[Fact]
	public void NewerUpdateIsShownFromTheMainMenuAndGetUpdateOpensTheStore()
	{
		ccUpdateScene.HasBeenDisplayed = false; // a static field: false in a new process
		// Three rows: version 1.0, version 1.1, and version 1.2 marked as not applying. Only 1.1
		// should be offered.
		Update(0);
		Update(1);
		Update(2, false);
		NewPlayer();
		Checked();
		Go("HandleSettingsPressed", "SettingsScene");
		Go("HandleBack", "MainScene");
		// After the check's answer is in, returning to the main menu opens UpdateScene.
		RunUntilScene("UpdateScene");
		Engine.RunFrame();

		Assert.Equal("VER. 1.1.0", Object.FindObjectOfType<ccUpdateScene>().NewVersionLabels[1].text);
		// The profile's update cache must hold version 1.1.0.
		Assert.Equal(new Version(1, 1, 0), ccUpdateCacheData.FromData(ccProfile.UpdateCache).Information.Version);
		Assert.Contains("OpenURL: https://store.example/triclops", Printed(() => Scenes.Press("HandleGetUpdate")));
	}

	/// <summary>Nothing has cached the update yet when Settings opens the scene (GAPS D).</summary>
	[Fact]
	public void CheckFromSettingsShowsTheNewerUpdate()
	{
		Update(1);
		NewPlayer();
		Checked();
		Go("HandleSettingsPressed", "SettingsScene");
		// Any exception printed while the scene opens would show up in the captured text.
		string printed = Printed(() => Go("HandleCheckForUpdate", "UpdateScene"));

		Assert.DoesNotContain("Exception", printed);
		Assert.Equal("VER. 1.1.0", Object.FindObjectOfType<ccUpdateScene>().NewVersionLabels[1].text);
	}

	[Fact]
	public void SameVersionIsNotOffered()
	{
		// The only row is version 1.0, which this test expects not to be offered, so the scene
		// shows the NO_UPDATE title and an empty version label.
		Update(0);
		NewPlayer();
		Go("HandleSettingsPressed", "SettingsScene");
		Go("HandleCheckForUpdate", "UpdateScene");
		Checked();
		Engine.RunFrame();

		var scene = Object.FindObjectOfType<ccUpdateScene>();
		Assert.Equal(ccStrings.NO_UPDATE, scene.TitleLabel.text);
		Assert.Equal("", scene.NewVersionLabels[1].text);
	}

	#endregion

	#region Slips (GAPS D)

	[Fact]
	public void MostGoalsRequirementTranslatesItsTerm()
	{
		// Target 10 must be written into the translated requirement text.
		Assert.Equal("SCORE 10 GOALS IN A SEASON", new ccMostGoalsScoredAchievement { Target = 10 }.Requirement);
	}

	#endregion

	#region Error reports and analytics (20)

	[Fact]
	public void LoggedErrorsAndSceneChangesBecomeRows()
	{
		var parse = NewPlayer();
		// Setting the last log time just beyond the wait lets the first error report at once,
		// while the second falls within the wait.
		parse.ErrorLogTime = DateTime.Now - parse.ErrorLogWait - TimeSpan.FromSeconds(1);
		// a second error manager, as a scene holding one would bring, leaves the reporting to the first
		new GameObject("ErrorManager").AddComponent<ccErrorManager>();
		// One frame lets the second manager start before any error is logged.
		Engine.RunFrame();
		Debug.LogError("boom");
		Debug.LogError("within the wait");
		Go("HandleSettingsPressed", "SettingsScene");
		Go("HandleBack", "MainScene");

		// Only the first error becomes an Errors row.
		Assert.Equal(new[] { "boom" }, Rows("Errors").Select(r => r.Get<string>("Output")));
		// The move to SettingsScene must leave a Scene Changes row naming the scene.
		Assert.Contains(Rows("Analytics"), r => r.Get<string>("Event") == "Scene Changes"
			&& r.Get<Dictionary<string, string>>("Dimensions")["Scene Name"] == "SettingsScene");
	}

	#endregion
}
