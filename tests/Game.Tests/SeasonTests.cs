/*
 * Walks the season flow through its scenes by pressing named handlers. It covers starting a season
 * and the hub, playing or forfeiting a match, rematches in the season and in the arcade, the
 * end-of-season trophy, promotion and relegation, and the arcade's remembered teams and
 * head-to-head records. The helpers set up an Algeria player at the main menu and can fill season
 * results directly through SetResult, so a test reaches a season's end without playing every
 * match.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6, 8, 9 and 10: season start and hub, match over, season end and arcade.</summary>
public class SeasonTests : GameTest
{
	private static ccSeason Season { get { return ccSeason.Instance; } }

	private static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	private static string Label(string name)
	{
		// First throws when no label has the name, so a missing label fails the test.
		return Object.FindObjectsOfType<UILabel>().First(l => l.name == name).text;
	}

	private static void Press(string handler)
	{
		// The handler name is the assert's message, so a press that finds no handler names it in
		// the failure.
		Assert.True(Scenes.Press(handler), handler);
		Engine.RunFrame();
	}

	/// <summary>Runs until the scene is loaded and has started.</summary>
	private static void Reach(string scene, float seconds = 10f)
	{
		RunUntilScene(scene, seconds);
		// The extra frame lets the scene's start code run before labels are read.
		Engine.RunFrame();
	}

	/// <summary>A trained player of Algeria at the main menu, who has declined the rating prompt.</summary>
	private static void MainMenu()
	{
		Launch();
		ccProfile.Create((int)ccCountries.Algeria, false);
		ccProfile.Nickname = "Alex";
		ccProfile.IsBasicTrainingComplete = true;
		// With the prompt declined, RatingScene is not shown in place of the season flow, even
		// after several matches.
		ccRatingScene.IsRatingDeclined = true;
		Application.LoadLevel("MainScene");
		Reach("MainScene");
	}

	private static void SeasonHub()
	{
		MainMenu();
		EnterSeason();
	}

	/// <summary>Season on the main menu, then SeasonStartScene's Start, to the hub.</summary>
	private static void EnterSeason()
	{
		Press("HandleSeasonPressed");
		Reach("SeasonStartScene");
		Press("HandleStart");
		Reach("SeasonScene");
	}

	/// <summary>Ends the match with the given score, as its timer would, and continues past the end widget.</summary>
	private static void EndMatch(int home, int away)
	{
		Reach("GameScene");
		ccMatchDirector.Instance.HomeTeamScore = home;
		ccMatchDirector.Instance.AwayTeamScore = away;
		ccMatchDirector.Instance.EndMatch();
		// One second lets the end widget appear before Return is pressed.
		Engine.RunSeconds(1);
		Scenes.Key(KeyCode.Return, 1);
		Reach("MatchOverScene");
	}

	/// <summary>Records the next season results (wins first) as a played match does.</summary>
	private static void Record(int wins, int count)
	{
		for (int i = 0; i < count; i++)
		{
			// Each SetResult fills the next fixture, so results land in fixture order. For
			// example, Record(9, 9) gives nine 2 - 1 wins, and Record(3, 10) gives three wins and
			// then seven 0 - 1 losses.
			var fixture = Season.NextMatchFixture;
			Season.SetResult(new ccMatchResult { HomeTeam = (ccCountries)fixture.HomeTeam, AwayTeam = (ccCountries)fixture.AwayTeam,
				FinalHomeScore = i < wins ? 2 : 0, FinalAwayScore = 1, IsMatchComplete = true, MatchType = ccMatchType.Season });
		}
	}

	[Fact]
	public void SeasonStart_HubShowsTheNextOpponentAndPlayStartsTheFixture()
	{
		MainMenu();
		Press("HandleSeasonPressed");
		Reach("SeasonStartScene");
		Assert.Equal("SEASON 1", Label("SeasonLabel"));
		Assert.Equal("WIN 6 MATCHES", Label("Objective_Champ"));

		Press("HandleStart");
		Reach("SeasonScene");
		Assert.True(Season.HasStarted);
		// A season holds ten fixtures, all with Algeria at home.
		Assert.Equal(10, Season.Fixtures.Count(f => f != null && f.HomeTeam == (int)ccCountries.Algeria));
		var opponent = Season.Fixtures[0].AwayTeam;
		// The hub shows the first opponent's CPU triclops name in capitals.
		Assert.Equal(ccCountryHelper.Instance.GetCountry(opponent).CpuTriclopsName.ToUpper(), Label("AwayTeamLabel"));
		Assert.Equal((ccCountries)opponent, Find<ccSeasonScene>().AwayTeamFlag.Country);
		Assert.Equal((ccCountries)opponent, Find<ccSeasonTimelineWidget>().MatchWidgets[0].Flag.Country);

		Press("HandlePlayMatch");
		Reach("GameScene");
		// The director must get the fixture object itself, not a copy.
		Assert.Same(Season.Fixtures[0], ccMatchDirector.MatchData);
		Assert.Equal(ccMatchType.Season, ccMatchDirector.MatchType);
	}

	[Fact]
	public void SeasonStart_IsLeftOutOfTheWayBack()
	{
		SeasonHub();
		// Escape from the hub goes straight back to MainScene and skips SeasonStartScene.
		Scenes.Key(KeyCode.Escape, 1);
		Reach("MainScene");
	}

	[Fact]
	public void MatchOver_ForfeitIsRecordedAndContinueShowsTheNextFixture()
	{
		SeasonHub();
		Press("HandlePlayMatch");
		Reach("GameScene");
		Scenes.Key(KeyCode.Escape, 1);
		Assert.Equal(ccMatchState.Paused, ccMatchDirector.Instance.MatchState);
		// Pausing stops time with timeScale 0, and confirming the quit must restore it to 1.
		Assert.Equal(0f, Time.timeScale);
		Press("HandleQuit");
		Press("HandleYesClick");
		Assert.Equal(1f, Time.timeScale);
		Engine.RunSeconds(1);
		Scenes.Key(KeyCode.Return, 1);
		Reach("MatchOverScene");
		// A forfeit is scored 0 - 5 against the player.
		Assert.Equal("0", Label("HomeScoreLabel"));
		Assert.Equal("5", Label("AwayScoreLabel"));
		Assert.Equal("YOU LOST!", Label("MatchOutcomeLabel"));
		// Two seconds let the reward counters finish before their labels are read.
		Engine.RunSeconds(2);
		Assert.Equal("150", Label("CoinsRewardCount"));
		Assert.Equal("250", Label("CoinsLabel"));
		Assert.Equal("50", Label("XpRewardCount"));

		Press("HandleContinuePressed");
		Reach("SeasonScene");
		var result = Season.Results[0];
		Assert.True(result.IsForfeit && result.IsMatchComplete);
		Assert.Equal(ccMatchOutcome.Loss, result.MatchOutcome);
		Assert.Equal(5, result.FinalAwayScore);
		Assert.Equal(1, Season.NextMatchIndex);
		// This is the profile's first match, so the triclops's total XP equals the XP of this one
		// result.
		Assert.Equal(ccSeason.CalculateXP(result), ccProfile.Current.SelectedTriclops.TotalXpEarned);
		Assert.Equal(ccCountryHelper.Instance.GetCountry(Season.Fixtures[1].AwayTeam).CpuTriclopsName.ToUpper(), Label("AwayTeamLabel"));
		Assert.Equal("L", Label("ResultLabel"));
	}

	[Fact]
	public void Rematch_InASeasonCostsCoinsAndReplacesTheResult()
	{
		SeasonHub();
		Press("HandlePlayMatch");
		EndMatch(0, 1);
		// The 1000 extra coins make sure the rematch is affordable.
		ccProfile.Current.AddCoinsEarned(1000);
		int coins = ccProfile.Current.Coins;

		Press("HandleRematchPressed");
		// The first rematch costs REMATCH_COST_BASE.
		Assert.Equal(coins - ccSeason.REMATCH_COST_BASE, ccProfile.Current.Coins);
		EndMatch(3, 0);
		Assert.Equal(ccMatchOutcome.Win, Season.Results[0].MatchOutcome);
		Assert.True(Season.Results[0].IsRematch);
		// The rematch replaces result 0 instead of adding a result, so the next match index stays
		// 1.
		Assert.Equal(1, Season.NextMatchIndex);
	}

	[Fact]
	public void Rematch_WithoutEnoughCoinsStaysAndOpensTheCoinStore()
	{
		SeasonHub();
		Press("HandlePlayMatch");
		EndMatch(0, 1);
		int coins = ccProfile.Current.Coins;
		// A new player starts with fewer coins than the rematch costs.
		Assert.True(coins < Season.RematchCost);

		Press("HandleRematchPressed");
		Engine.RunSeconds(1);
		// The scene stays on MatchOverScene, no coins are taken, and the coin store opens.
		Assert.Equal("MatchOverScene", Application.loadedLevelName);
		Assert.Equal(coins, ccProfile.Current.Coins);
		Assert.True(Find<ccIapWidget>().IsVisible);
	}

	[Fact]
	public void Rematch_InTheArcadeLeavesTheNextSeasonMatchInItsOwnSlot()
	{
		MainMenu();
		Application.LoadLevel("ArcadeScene");
		Reach("ArcadeScene");
		Press("HandlePlayPressed");
		EndMatch(1, 0);
		Press("HandleRematchPressed");
		EndMatch(2, 0);
		// The flag is cleared when the arcade rematch ends. The season match that follows must
		// then fill result 0 as a new match and move the index to 1.
		Assert.False(ccMatchDirector.IsRematch);

		Press("HandleHomePressed");
		Reach("MainScene");
		EnterSeason();
		Press("HandlePlayMatch");
		EndMatch(1, 0);
		Assert.True(Season.Results[0].IsMatchComplete);
		Assert.Equal(1, Season.NextMatchIndex);
	}

	[Fact]
	public void SeasonEnd_ChampionGetsTheTrophyAndChoosesPromotion()
	{
		MainMenu();
		// Nine wins are recorded and the tenth is played, for ten wins in all.
		Record(9, 9);
		EnterSeason();
		Press("HandlePlayMatch");
		EndMatch(1, 0);
		Press("HandleContinuePressed");
		Reach("SeasonCompleteScene");
		Engine.RunSeconds(10);
		Assert.Equal("10", Label("WonCount"));
		Assert.Equal("1st", Label("RankLabel"));
		// The finished season is saved once in the team's season records.
		Assert.Single(ccSeasonRecordsHelper.Load(ccCountries.Algeria).SeasonResult);

		Press("HandleContinue");
		Reach("TrophyScene");
		Assert.Equal("BENCH LEAGUE CHAMPION", Label("CaptionLabel"));
		Press("HandleNextSeason");
		Reach("SeasonChoiceScene");
		Assert.Equal("PRO LEAGUE", Label("PromoteButtonLabel"));
		// A champion is offered no relegation, so that button is scaled to zero.
		Assert.Equal(Vector3.zero, Find<ccSeasonChoiceScene>().RelegateButton.transform.localScale);

		Press("HandlePromote");
		Reach("SeasonStartScene");
		Assert.Equal("PRO LEAGUE", Label("DivisionLabel"));
		Assert.Equal(2, Season.Division);
		Assert.Equal(2, Season.Number);
		Assert.False(Season.HasStarted);
	}

	[Fact]
	public void SeasonEnd_WithoutTrophyInTheFirstDivisionStartsTheNextSeason()
	{
		MainMenu();
		// Three wins out of ten is below the four-match minimum shown, so no trophy. In division
		// 1, continuing starts season 2 in the same division.
		Record(3, 10);
		Press("HandleSeasonPressed");
		Reach("NoTrophyScene");
		Assert.Equal("4", Label("MinMatchesLabel"));

		Press("HandleContinue");
		Reach("SeasonStartScene");
		Assert.Equal("SEASON 2", Label("SeasonLabel"));
		Assert.Equal(1, Season.Division);
	}

	[Fact]
	public void SeasonEnd_WithoutTrophyAboveTheFirstDivisionOffersRelegation()
	{
		MainMenu();
		ccProfile.Current.MoveToUpperDivision();
		// Moving up and starting a new season makes this season 2 in division 2, so relegating
		// afterwards must give season 3 in division 1.
		ccProfile.Current.CreateNewSeason();
		// Four wins out of ten still earns no trophy in this division.
		Record(4, 10);
		Press("HandleSeasonPressed");
		Reach("NoTrophyScene");
		Press("HandleContinue");
		Reach("SeasonChoiceScene");
		Assert.Equal(Vector3.zero, Find<ccSeasonChoiceScene>().PromoteButton.transform.localScale);
		Assert.Equal("BENCH LEAGUE", Label("RelegateButtonLabel"));

		Press("HandleRelegate");
		Reach("SeasonStartScene");
		Assert.Equal(1, Season.Division);
		Assert.Equal(3, Season.Number);
	}

	[Fact]
	public void Hub_OfACompleteSeasonMovesOnWithTheMarkerOnTheLastMatch()
	{
		MainMenu();
		Record(5, 10);
		Application.LoadLevel("SeasonScene");
		RunUntilScene("SeasonScene");
		Engine.RunFrame();
		// A direct Update call places the timeline marker before its position is compared.
		Find<ccSeasonScene>().Update();
		var timeline = Find<ccSeasonTimelineWidget>();
		// The marker must sit on the tenth match widget, after which the hub moves on to
		// SeasonCompleteScene.
		Assert.Equal(timeline.MatchWidgets[9].transform.localPosition, timeline.MatchFan.transform.localPosition);
		Reach("SeasonCompleteScene");
	}

	[Fact]
	public void Arcade_TeamsAreRememberedAndTheHeadToHeadIsRecorded()
	{
		MainMenu();
		Application.LoadLevel("ArcadeScene");
		Reach("ArcadeScene");
		Press("AwayTeam.HandleUpPressed");
		Press("HomeTeam.HandleUpPressed");
		// One press up on each selector makes the home team Argentina.
		Assert.Equal("ARGENTINA", Label("TeamLabel"));
		Press("HandlePlayPressed");
		EndMatch(2, 1);
		Press("HandleContinuePressed");
		Reach("ArcadeScene");
		var selectors = Object.FindObjectsOfType<ccTeamSelector>();
		// Back from the match, the arcade scene must show the same two teams again.
		Assert.Equal(ccCountries.Argentina, selectors[0].SelectedCountry);
		Assert.Equal(ccCountries.Australia, selectors[1].SelectedCountry);

		// Loading again reads what was saved. Stats is indexed by home team first, then away team.
		ccArcadeRecords.Load();
		var stats = ccArcadeRecords.Instance.Stats[(int)ccCountries.Argentina][(int)ccCountries.Australia];
		Assert.Equal(1, stats.MatchesPlayed);
		Assert.Equal(1, stats.Wins);
	}
}
