// The first scene's table: the game's persistent objects and the splash logo.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The game's version, as the BuildPlus asset holds it.</summary>
	public static readonly int[] GameVersion = { 1, 0, 0 };

	/// <summary>
	/// Runs once, from Scenes.Start. Objects made with Persistent are built inactive; Build fills
	/// and activates them after this table returns, before the scene root.
	/// </summary>
	private static void SplashScene(GameObject root, ccScene scene)
	{
		var buildPlus = new BuildPlusSO { build = new BuildPlus.Build() };
		// The build asset gets a single version, major 1, minor 0, build 0, from GameVersion.
		buildPlus.build.versions.Add(new BuildPlus.Version { major = GameVersion[0], minor = GameVersion[1], build = GameVersion[2] });
		var garvitro = Persistent<Garvitro>("Garvitro");
		garvitro.BuildPlus = buildPlus;
		// Two UICameras are made as children of the Garvitro object.
		garvitro.NGUICameras = new[] { Child<UICamera>(garvitro.gameObject, "UICamera"), Child<UICamera>(garvitro.gameObject, "UICamera3D") };
		Persistent<ccCountryHelper>("CountryHelper");
		Persistent<ccAudioManager>("AudioManager");
		Persistent<ccErrorManager>("ErrorManager");
		Persistent<ccParseManager>("ParseManager");
		Persistent<ccParseLogin>("ParseLogin");
		Persistent<ccEveryplayManager>("EveryplayManager");
		// The popup and its animations are wired under the manager before Build fills it.
		AchievementPopup(Persistent<ccAchievementManager>("AchievementManager"));
		Persistent<ccDialogWidget>("DialogWidget");
		((ccSplashScene)scene).Logo = Child(root, "Logo", typeof(SpriteRenderer));
	}
}
