/*
 * Drives the match scene end to end. The helpers reach it in one of two ways: through the season
 * menus, or by loading GameScene straight away with a Brazil against India arcade fixture. They
 * then press Return at each kickoff and move the ball into a goal to step the director through its
 * states. The tests cover keyboard control and dash energy, goals and sudden death, the recording
 * and its printed metadata, and the ad shown during play. They also cover the bomb's damage reach,
 * the CPU's force values, and the AI's mentality and level.
 */
using System;
using System.IO;
using System.Linq;
using Prime31.WinPhoneAds;
using UnityEngine;
using Xunit;

/// <summary>The match (GameScene): reached from a new player's Season button, played by keyboard against the CPU.</summary>
public class MatchTests : GameTest
{
	/// <summary>
	/// Returns the first loaded object of the type, or null when there is none.
	/// </summary>
	static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>A first run: nickname and team, then the main menu.</summary>
	static void NewPlayer()
	{
		// A fixed seed gives the same random draws on every run.
		UnityEngine.Random.seed = 3;
		FirstRun();
		ccProfile.IsBasicTrainingComplete = true; // training is a job of its own
	}

	/// <summary>A new player's Season, SeasonStartScene's Start and SeasonScene's Play.</summary>
	static ccMatchDirector EnterFromSeason(bool isNewPlayer = true)
	{
		// Passing false skips the first run, for a caller that has already set up a player and
		// changed its settings.
		if (isNewPlayer) NewPlayer();
		Scenes.Press("HandleSeasonPressed");
		RunUntilScene("SeasonStartScene");
		Scenes.Press("HandleStart");
		RunUntilScene("SeasonScene");
		Scenes.Press("HandlePlayMatch");
		RunUntilScene("GameScene");
		return ccMatchDirector.Instance;
	}

	/// <summary>The match scene loaded straight away for a profile, before its kickoff.</summary>
	static ccMatchDirector EnterDirect(float duration = 30f)
	{
		Launch();
		ccProfile.Create((int)ccCountries.Brazil, false);
		ccMatchDirector.MatchData = new ccMatchFixture { HomeTeam = (int)ccCountries.Brazil, AwayTeam = (int)ccCountries.India };
		ccMatchDirector.MatchType = ccMatchType.Arcade;
		Application.LoadLevel("GameScene");
		RunUntilScene("GameScene");
		// The duration can be set only after the scene has loaded, because the director instance
		// exists only then.
		ccMatchDirector.Instance.MatchDuration = duration;
		// One second lets the scene's start-up finish before the caller acts.
		Engine.RunSeconds(1);
		return ccMatchDirector.Instance;
	}

	/// <summary>Presses Return at each kickoff until the director reaches the state (at most the given seconds).</summary>
	static void PlayUntil(ccMatchDirector director, ccMatchState state, float seconds)
	{
		var start = Find<ccMatchStartWidget>();
		// The bound counts 60 frames per second, so 10 seconds allows 600 frames. The loop stops
		// as soon as the state is reached, and the assert fails if it never is.
		for (int i = 0; i < seconds * 60 && director.MatchState != state; i++)
			if (start.IsVisible) Scenes.Key(KeyCode.Return, 1); else Engine.RunFrame();
		Assert.Equal(state, director.MatchState);
	}

	/// <summary>Puts the ball into the goal that the side defends, as a shot that goes in would.</summary>
	static void BallInto(ccSide side)
	{
		foreach (var goal in UnityEngine.Object.FindObjectsOfType<ccGoal>())
			if (goal.Side == side) Find<ccBall>().transform.position = goal.transform.position;
		Engine.RunFrame();
	}

	[Fact]
	public void KeyboardMatchFromTheSeasonIsRecordedAndEndsInMatchOver()
	{
		var director = EnterFromSeason();
		// A 10-second match lets PlayUntil reach Over well within its 60-second bound.
		director.MatchDuration = 10f;
		Engine.RunSeconds(1);
		Scenes.Key(KeyCode.Return, 1);
		Assert.Equal(ccMatchState.Live, director.MatchState);
		var player = Find<ccTriclopsKeyboardController>().transform;
		float x = player.position.x;
		Scenes.Key(KeyCode.RightArrow, 60);
		Scenes.Key(KeyCode.Space, 1);
		Scenes.Key(KeyCode.X, 1);
		// Sixty frames of RightArrow must have carried the player more than five units to the
		// right.
		Assert.True(player.position.x > x + 5);
		// two short taps dash, at a cost of energy
		var triclops = player.GetComponent<ccTriclops>();
		float energy = triclops.Energy;
		// Each tap holds LeftArrow for 24 frames and is followed by a released frame, so the
		// second press counts as a separate tap.
		for (int i = 0; i < 2; i++) { Scenes.Key(KeyCode.LeftArrow, 24); Engine.RunFrame(); }
		Assert.True(triclops.Energy <= energy - triclops.DashCost);

		PlayUntil(director, ccMatchState.Over, 60);
		int home = director.HomeTeamScore, away = director.AwayTeamScore;
		// The match must end with at least one goal, so the score label and the stored result are
		// checked against real numbers.
		Assert.True(home + away > 0);
		Assert.Equal(home + " - " + away, Find<ccScoreWidget>().ScoreLabel.text);
		Engine.RunSeconds(1);
		Scenes.Key(KeyCode.Return, 1);
		// Return after the end widget leads to MatchOverScene, which stores the season result
		// checked below.
		RunUntilScene("MatchOverScene");
		var result = ccSeason.Instance.Results[0];
		Assert.Equal(new[] { home, away }, new[] { result.FinalHomeScore, result.FinalAwayScore });
		// The first result holds the match score, and the season moves on to its second fixture.
		Assert.Equal(1, ccSeason.Instance.NextMatchIndex);
	}

	[Fact]
	public void GoalsCountAndATieAtFullTimeGoesToSuddenDeathWhichTheNextGoalEnds()
	{
		// A one-second match reaches full time almost at once, so the 1 - 1 below is still a tie
		// then, and the director moves to sudden death.
		var director = EnterDirect(1f);
		PlayUntil(director, ccMatchState.Live, 2);
		// The ball goes into the goal that the away side defends, so the home side scores.
		BallInto(ccSide.Away);
		Assert.Equal(ccMatchState.Goal, director.MatchState);
		Assert.Equal("1 - 0", Find<ccScoreWidget>().ScoreLabel.text);
		PlayUntil(director, ccMatchState.Live, 10);
		BallInto(ccSide.Home);
		Assert.Equal("1 - 1", Find<ccScoreWidget>().ScoreLabel.text);

		PlayUntil(director, ccMatchState.Sudden_Death, 10);
		Assert.True(director.IsSuddenDeath);
		PlayUntil(director, ccMatchState.Live, 10);
		BallInto(ccSide.Away);
		PlayUntil(director, ccMatchState.Over, 10);
		Assert.Equal(2, director.HomeTeamScore);
		// Three goals in all: two for home and one for away.
		Assert.Equal(3, ccMatchDirector.MatchResult.Goals.Count);
		Assert.Equal(ccMatchDirector.MatchResult, ccMatchOverScene.MatchResult);
	}

	[Fact]
	public void MatchIsRecordedWithPausesAndStoppedWithItsMetadata()
	{
		Everyplay.StopRecording(); // a fresh recorder
		var director = EnterFromSeason();
		PlayUntil(director, ccMatchState.Live, 3);
		Assert.True(Everyplay.IsRecording());
		Scenes.Key(KeyCode.Escape, 1);
		Assert.True(Everyplay.IsPaused());
		Engine.RunFrame();
		Scenes.Key(KeyCode.Escape, 1);
		Assert.False(Everyplay.IsPaused());

		var log = new StringWriter();
		var output = Console.Out;
		// The recording's metadata is checked from what the game prints, so console output is
		// captured. It is restored in finally even if quitting throws.
		Console.SetOut(log);
		try
		{
			director.QuitMatch();
			// Runs 1.5 seconds so the recording has stopped before the checks.
			Engine.RunSeconds(1.5f);
		}
		finally { Console.SetOut(output); }
		Assert.False(Everyplay.IsRecording());
		Assert.Contains("recording stopped difficulty=", log.ToString());
		Assert.Contains("match_score=", log.ToString());
		Assert.Contains("competition=", log.ToString());
	}

	[Fact]
	public void ReplaysSettingOffRecordsNothing()
	{
		Everyplay.StopRecording();
		NewPlayer();
		Scenes.Press("HandleSettingsPressed");
		RunUntilScene("SettingsScene");
		Engine.RunFrame();
		// A single click flips the replays setting. A new player records by default, as the test
		// above shows, so this turns recording off.
		Scenes.Press("ReplaysCheckbox.HandleClick");
		Scenes.Press("HandleBack");
		RunUntilScene("MainScene");
		// The player already exists, so the first run is not repeated.
		var director = EnterFromSeason(false);
		PlayUntil(director, ccMatchState.Live, 3);
		Assert.False(Everyplay.IsRecording());
	}

	[Fact]
	public void EnteringTheMatchShowsTheAdAndLeavingHidesIt()
	{
		ccWindowsAd.AdShown = null; // a static event, not cleared between tests
		EnterFromSeason();
		Engine.RunFrame();
		var controls = Find<ccAdjustTransformForWindowsAd>();
		var layout = Find<ccLayoutHelper>();
		Assert.True(ccWindowsAd.IsAdShowing);
		Assert.True(WinPhoneAd.IsShowing);
		// While the ad shows, the controls sit at WindowsAdPosition and the layout's PixelY is
		// -140. After leaving they must return to NormalPosition and -60.
		Assert.Equal(controls.WindowsAdPosition, controls.transform.localPosition);
		Assert.Equal(-140, layout.PixelY);

		ccMatchDirector.Instance.QuitMatch();
		Engine.RunSeconds(1);
		Scenes.Key(KeyCode.Return, 1);
		RunUntilScene("MatchOverScene");
		Assert.False(ccWindowsAd.IsAdShowing);
		Assert.False(WinPhoneAd.IsShowing);
		Assert.Equal(controls.NormalPosition, controls.transform.localPosition);
		Assert.Equal(-60, layout.PixelY);
		// the match scene's handlers left with it
		Assert.Null(ccWindowsAd.AdShown);
	}

	[Fact]
	public void BombDamagesOnlyWithinItsDamageRadiusAndDazesTheBlast()
	{
		EnterDirect();
		var triclops = UnityEngine.Object.FindObjectsOfType<ccTriclops>();
		var manager = Find<ccBombManager>();
		ccBomb bomb = null;
		manager.BombDropped += b => bomb = b;
		manager.Drop(new Vector3(-1, 0.3f, 0), 1f); // lands one unit on, at x = 0
		// triclops[0] stands 1.2 units from the bomb at x = 0 and triclops[1] stands 3 units away,
		// so only the first should be within the damage radius.
		triclops[0].ResetPosition(-1.2f, 0.3f);
		triclops[1].ResetPosition(3f, 0.3f);
		bomb.Activate();
		bomb.Explode();

		// The near one loses 25 energy while the far one keeps 100, yet both are dazed: the daze
		// reaches further than the damage.
		Assert.Equal(75f, triclops[0].Energy);
		Assert.Equal(100f, triclops[1].Energy);
		Assert.True(triclops[0].IsDazed && triclops[1].IsDazed);
	}

	[Fact]
	public void AwayTriclopsSlidesAndDashesFromStrengthFifty()
	{
		EnterDirect();
		var cpu = Find<ccTriclopsAiController>().GetComponent<ccTriclops>();
		var country = ccCountryHelper.Instance.GetCountry(ccCountries.India);
		// Sets both Speed and Strenght to 50 before the country is applied to the CPU.
		country.Speed = country.Strenght = 50;
		cpu.SetCpu(country, false);

		// At these values the forces must come to 20 for a slide and 140 for a dash.
		Assert.Equal(20f, cpu._slideForce);
		Assert.Equal(140f, cpu._dashForce);
		cpu.Slide(1);
		// Slide(1) must push the body to the right, giving a positive x velocity.
		Assert.True(cpu.GetComponent<Rigidbody2D>().velocity.x > 0);
	}

	/// <summary>Back to attacking after a defensive spell, the CPU judges its defend zone by the attacking factor.</summary>
	[Fact]
	public void CpuDefensiveSpellEndsWithTheAttackingZones()
	{
		EnterDirect();
		var helper = Find<ccTriclopsAiHelper>();
		helper.Mentality = ccAiMentality.Defensive;
		helper.DefensiveModeDuration = 0.2f;
		helper.Refresh();
		// The 0.2-second defensive spell must end within the 0.5 seconds run here, returning the
		// mentality to Attacking.
		Engine.RunSeconds(0.5f);
		Assert.Equal(ccAiMentality.Attacking, helper.Mentality);

		// extent is how far the home goal lies from the centre along x.
		float extent = Mathf.Abs(UnityEngine.Object.FindObjectsOfType<ccGoal>().First(g => g.Side == ccSide.Home).transform.position.x);
		// The ball sits midway between the zone edges that the two factors give. For example, with
		// extent 10 and factors 0.6 and 0.4 it is at x = 5, so the check passes only for one of
		// the two zones.
		Find<ccBall>().transform.position = new Vector3(extent * (helper.CpuDefendFactor_Offensive + helper.CpuDefendFactor_Defensive) / 2, 3, 0);
		Engine.RunFrame();
		Assert.True(helper.IsBallInDefendZone);
	}

	[Fact]
	public void CpuLevelSetAfterTheAiWokeTurnsBombEvasionOn()
	{
		EnterDirect();
		var helper = Find<ccTriclopsAiHelper>();
		// The behaviour is built before CpuLevel is raised, so its bomb evasion must follow a
		// level set afterwards.
		var attack = new ccAiBehaviourUltraAttack(Find<ccTriclopsAiController>().GetComponent<ccTriclops>(), helper);
		helper.CpuLevel = ccAiBehaviourBase.MIN_LEVEL_BOMBEVADE;
		Assert.True(attack.IsBombEvadeEnabled);
	}
}
