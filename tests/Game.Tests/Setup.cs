using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Gives each test a fresh engine and an empty data folder.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Reset();
		ResetStatics();
		I2.Loc.LocalizationManager.CurrentLanguage = ccStrings.LOC_ENGLISH;
		Application.persistentDataPath = DataDir;
	}

	/// <summary>Clears the game's singletons and static properties, as a new process would have them.</summary>
	private static void ResetStatics()
	{
		var flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		foreach (var t in typeof(ccScene).Assembly.GetTypes().Where(t => t.Namespace == null && !t.ContainsGenericParameters))
			foreach (var f in t.GetFields(flags).Where(f => !f.IsLiteral && !f.IsInitOnly && (f.Name == "_instance" || f.Name.EndsWith("k__BackingField"))))
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
	}

	/// <summary>Starts the game as the start (host/) does: SplashScene with the persistent objects.</summary>
	protected static void Launch()
	{
		Scenes.Start();
		Engine.RunFrame();
	}

	/// <summary>Quits as the start does and launches again on the same data folder, as a new process would.</summary>
	protected static void Restart()
	{
		Scenes.Quit();
		Engine.Reset();
		ResetStatics();
		Launch();
	}

	/// <summary>A first run through the start: nickname Alex, the third team picked with the arrow keys, then the main menu.</summary>
	protected static void FirstRun()
	{
		Launch();
		RunUntilScene("SetNicknameScene");
		Scenes.TypeText("Alex");
		Scenes.Press("HandleNext");
		RunUntilScene("TeamSelectScene");
		Engine.RunFrame();
		Scenes.Key(KeyCode.DownArrow, 1);
		Scenes.Key(KeyCode.DownArrow, 1);
		Engine.RunSeconds(2);
		Scenes.Press("HandleProceed");
		RunUntilScene("MainScene");
	}

	/// <summary>Runs frames until the named scene is loaded (at most the given seconds).</summary>
	protected static void RunUntilScene(string scene, float seconds = 10f)
	{
		for (int i = 0; i < seconds * 60 && Application.loadedLevelName != scene; i++) Engine.RunFrame();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	public void Dispose()
	{
		Engine.Reset();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
