/*
 * Covers launch, profile creation, main-menu navigation, the home screen and saving, driving the
 * game through the GameTest launch helpers and pressing handlers by name. Press fails the test on
 * a missing handler and runs a frame; Reach waits for a scene and one more frame; Label reads the
 * first UILabel of a given name. Restart keeps the data folder, so the files from a first run are
 * read back on the next launch.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1-4 and 23: launch, new profile, main menu, home screen and saves, through the start.</summary>
public class StartJobsTests : GameTest
{
	private static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	private static string Label(string name)
	{
		// First throws when no label has the name, failing the test.
		return UnityEngine.Object.FindObjectsOfType<UILabel>().First(l => l.name == name).text;
	}

	private static void Press(string handler)
	{
		Assert.True(Scenes.Press(handler), handler);
		Engine.RunFrame();
	}

	/// <summary>Runs until the scene is loaded and has started.</summary>
	private static void Reach(string scene)
	{
		RunUntilScene(scene);
		Engine.RunFrame();
	}

	[Fact]
	public void Launch_FirstRunAsksForANickname_LaterRunsGoToMain()
	{
		FirstRun();
		// After a restart the session count is 2 and the game goes straight to MainScene without
		// asking for a nickname.
		Assert.Equal(1, PlayerPrefs.GetInt("sw_numsessions"));
		Assert.False(Garvitro.Instance.IsRatingDeclinedByUser);

		Restart();
		Reach("MainScene");
		Assert.Equal(2, Garvitro.Instance.NumSessions);
		Assert.False(Garvitro.Instance.IsRatingDeclinedByUser);
	}

	/// <summary>The arrow keys turn the carousel to the third team, which Proceed makes the profile of; Escape then leaves the game.</summary>
	[Fact]
	public void NewProfile_NicknameAndTeamPickedWithArrowKeysBecomeTheProfile()
	{
		FirstRun();
		Engine.RunFrame();

		Assert.Equal("HI, ALEX", Label("NicknameLabel"));
		Assert.Equal("100 coins", Label("CoinsLabel"));
		// Two DownArrow presses in FirstRun end on Australia, and the profile and season files are
		// named after it.
		Assert.Equal(ccCountries.Australia, Find<ccMainScene>().Flag.Country);
		foreach (var file in new[] { "Australia.tsprf", "Australia.tsssn", "Australia.tsssr", "arcade.tsarc", "player.tssts" })
			Assert.True(File.Exists(Path.Combine(DataDir, file)), file);

		Scenes.Key(KeyCode.Escape, 1);
		Engine.RunSeconds(2);
		Assert.Equal("MainScene", Application.loadedLevelName);
	}

	[Fact]
	public void NewProfile_EmptyNicknameStillMovesOn()
	{
		Launch();
		Reach("SetNicknameScene");
		Press("HandleNext");
		Reach("TeamSelectScene");
		// An empty nickname is kept as the empty string.
		Assert.Equal("", ccProfile.Nickname);
	}

	[Fact]
	public void Carousel_KeysGoOnFromTheTeamDraggedIntoTheSensor()
	{
		Launch();
		Reach("SetNicknameScene");
		Press("HandleNext");
		Reach("TeamSelectScene");

		// Turn the carousel three buttons on: the sensor sees the fourth team and selects it.
		var button = Find<ccTeamSelectButton>();
		// One step turns the carousel by 2π / NumCountries radians, and dividing by
		// DragSensitivity turns that angle into drag distance, so three steps leave country 3 in
		// the sensor.
		button.OnDrag(new Vector2(0f, 3f * 2f * Mathf.PI / ccCountryInfo.NumCountries / Find<ccTeamCarousel>().DragSensitivity));
		button.OnDragEnd();
		Engine.RunFrame();
		Assert.Equal((ccCountries)3, Find<ccTeamSelectScene>().SelectedCountry);

		Scenes.Key(KeyCode.DownArrow, 1);
		// A DownArrow then a carousel press moves one step on, from 3 to 4.
		Press("Carousel.HandlePressed");
		Assert.Equal((ccCountries)4, Find<ccTeamSelectScene>().SelectedCountry);
	}

	/// <summary>A tap on a team far from the sensor turns the carousel to it and selects it; a second tap makes its profile.</summary>
	[Fact]
	public void Carousel_TapSelectsTheTeamAndASecondTapConfirmsIt()
	{
		Launch();
		Reach("SetNicknameScene");
		Press("HandleNext");
		Reach("TeamSelectScene");

		// The first tap turns the carousel for about two seconds to Ghana; the second tap confirms
		// and writes Ghana.tsprf.
		Press("Team16.HandlePressed");
		Engine.RunSeconds(2);
		Assert.Equal(ccCountries.Ghana, Find<ccTeamSelectScene>().SelectedCountry);

		Press("Team16.HandlePressed");
		Reach("MainScene");
		Assert.True(File.Exists(Path.Combine(DataDir, "Ghana.tsprf")));
	}

	[Fact]
	public void MainMenu_EachHandlerReachesItsSceneAndBackReturns()
	{
		FirstRun();
		var scenes = new[]
		{
			"HandleSeasonPressed", "TrainingScene_1", "HandlePracticePressed", "TrainingScene_1", "HandleLevelUpPressed", "LevelUpScene",
			"HandleShopPressed", "ShopScene", "HandleSettingsPressed", "SettingsScene", "HandleCustomizePressed", "CustomizeScene",
			"HandlePowerupsPressed", "PowerupsScene", "HandleAchievements", "AchievementScene", "HandleHighscoresPressed", "HighscoreScene",
			"HandleProfilePressed", "SetNicknameScene",
		};
		// The array holds handler and scene pairs, so i steps by 2; Season and Practice both lead
		// to TrainingScene_1 for a new profile.
		for (int i = 0; i < scenes.Length; i += 2)
		{
			Press(scenes[i]);
			Reach(scenes[i + 1]);
			Press("HandleBack");
			Reach("MainScene");
		}
		// Escape twice before the blinds close goes back once
		Press("HandleSettingsPressed");
		Reach("SettingsScene");
		Scenes.Key(KeyCode.Escape, 1);
		Scenes.Key(KeyCode.Escape, 1);
		Reach("MainScene");
		// The second Escape does not carry on into a quit from the main menu.
		Assert.False(Engine.QuitRequested);

		var output = new StringWriter();
		var console = Console.Out;
		// Captures console output, where the opened link is written; finally restores the real
		// console even when the press fails.
		Console.SetOut(output);
		try { Press("HandleFacebook"); }
		finally { Console.SetOut(console); }
		Assert.Contains("OpenURL: https://www.facebook.com/", output.ToString());
	}

	[Fact]
	public void Home_SelectorChangesTheTriclops_PlayGoesOn_ResetClearsTheProfile()
	{
		Launch();
		Application.LoadLevel("StartScene");
		Reach("StartScene");
		// Without a profile StartScene reports none found, and Return goes to team selection.
		Assert.StartsWith("Profile not found", Label("StatusLabel"));
		Scenes.Key(KeyCode.Return, 1);
		Reach("TeamSelectScene");
		Press("HandleProceed");
		Reach("MainScene");

		Application.LoadLevel("StartScene");
		Reach("HomeScene");
		// The third button selects index 2, the indices being zero-based.
		Press("HandleTriclops_3");
		Assert.Equal(2, ccProfile.SelectedTriclopsIndex);
		Assert.True(Find<ccTriclopsSelectorWidget>().TriclopsViews[2].IsSelected);

		Press("HandlePlay");
		Reach("SeasonScene");
		Press("HandleBack");
		Reach("HomeScene");
		Press("HandleReset");
		Reach("StartScene");
		Assert.False(ccProfile.IsExisting);
	}

	[Fact]
	public void Home_ATiredTriclopsCannotPlay()
	{
		FirstRun();
		// Triclops 1 is the one HandleTriclops_2 selects, so with only 10 energy Play keeps the
		// home scene.
		ccProfile.Current.Triclops[1].Energy = 10f;
		Application.LoadLevel("StartScene");
		Reach("HomeScene");
		Press("HandleTriclops_2");
		Press("HandlePlay");
		Engine.RunFrame();
		Assert.Equal("HomeScene", Application.loadedLevelName);
	}

	[Fact]
	public void Saves_ProfileAndSettingsAreReadBackAfterARestart()
	{
		FirstRun();
		Application.LoadLevel("StartScene");
		Reach("HomeScene");
		// This selection of index 1 is read back after the restart.
		Press("HandleTriclops_2");

		Restart();
		Reach("MainScene");
		Assert.Equal("HI, ALEX", Label("NicknameLabel"));
		Assert.Equal(ccCountries.Australia, ccProfile.Current.Country);
		Assert.Equal(1, ccProfile.Current.SeasonNumber);
		Assert.Equal(100, ccProfile.Current.Coins);
		Assert.Equal(1, ccProfile.SelectedTriclopsIndex);
		Assert.NotNull(ccSeason.Instance);
		Assert.Equal(2, Garvitro.Instance.NumSessions);

		// a profile whose file is gone loads as none
		File.Delete(Path.Combine(DataDir, "Australia.tsprf"));
		Restart();
		Assert.Null(ccProfile.Current);
	}
}
