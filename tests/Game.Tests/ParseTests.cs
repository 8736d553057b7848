using System;
using System.IO;
using System.Linq;
using System.Threading;
using Parse;
using UnityEngine;
using Xunit;

public class ParseTests
{
	/// <summary>A fresh data folder (so a fresh Parse file) with Garvitro and a started ccParseManager.</summary>
	static ccParseManager StartGame()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ParseTests", Guid.NewGuid().ToString("N"));
		var game = new GameObject("Garvitro");
		game.SetActive(false);
		game.AddComponent<Garvitro>().BuildPlus = new BuildPlusSO { build = new BuildPlus.Build { versions = { new BuildPlus.Version { major = 1 } } } };
		game.SetActive(true);
		new GameObject("CountryHelper").AddComponent<ccCountryHelper>();
		return new GameObject("ParseManager").AddComponent<ccParseManager>();
	}

	static void RunUntil(Func<bool> done)
	{
		Assert.True(SpinWait.SpinUntil(() => { Engine.RunFrame(); return done(); }, 5000));
	}

	static int LoggedIn()
	{
		// the profile is made before the manager starts, so its creation sends nothing
		ccProfile.Create((int)ccCountries.Brazil, true);
		new GameObject("ParseLogin").AddComponent<ccParseLogin>();
		RunUntil(() => ccProfile.HasPlayerId);
		return (int)ccCountries.Brazil;
	}

	[Fact]
	public void LoginGivesTheProfileAnIdSavedWithIt()
	{
		StartGame();
		int team = LoggedIn();
		string id = ccProfile.Current.PlayerId;

		ccProfile.Load(team);
		Assert.Equal(id, ccProfile.Current.PlayerId);
		Assert.Single(ParseObject.GetQuery("_User").WhereEqualTo("objectId", id).FindAsync().Result);
	}

	[Fact]
	public void SyncCreatesThePlayersRowOnceThenUpdatesIt()
	{
		var parse = StartGame();
		LoggedIn();
		var query = ParseObject.GetQuery("PlayerStats").WhereEqualTo("PlayerID", ccProfile.Current.PlayerId);

		parse.SyncPlayerStats();
		RunUntil(() => !parse.IsSyncInProgress);
		Assert.Single(query.FindAsync().Result);

		ccProfile.Current.Coins = 1234;
		parse.SyncPlayerStats();
		RunUntil(() => !parse.IsSyncInProgress);
		Assert.Equal(1234, query.FindAsync().Result.Single().Get<int>("Coins"));
	}

	[Fact]
	public void CheckForUpdatesFindsTheNewestApplicableRow()
	{
		StartGame();
		string row = "{{'Version_Major':{0},'Version_Minor':{1},'" + ccUpdateInformation.AppliesToColumnName + "':{2},'createdAt':'{3}-01-01T00:00:00Z'}}";
		File.WriteAllText(ParseClient.DataFile, "{'Updates':[" + string.Join(",",
			string.Format(row, 1, 1, "true", 2020), string.Format(row, 1, 2, "true", 2021), string.Format(row, 2, 0, "false", 2022)) + "]}");
		ccUpdateCacheData.Latest = null;

		ccTools.CheckForUpdates();
		Assert.True(SpinWait.SpinUntil(() => !ccTools.IsCheckingForUpdate, 5000));
		Assert.Equal(new Version(1, 2, 0), ccTools.UpdateInformation.Version);
	}

	[Fact]
	public void LogErrorSkipsReportsWithinItsWait()
	{
		var parse = StartGame();
		Engine.RunFrame();
		parse.ErrorLogTime = DateTime.Now - parse.ErrorLogWait - TimeSpan.FromSeconds(1);

		parse.LogError("first", "");
		parse.LogError("within the wait", "");
		parse.ErrorLogWait = TimeSpan.Zero;
		Thread.Sleep(1);
		parse.LogError("after the wait", "");

		var outputs = ParseObject.GetQuery("Errors").FindAsync().Result.Select(r => r.Get<string>("Output"));
		Assert.Equal(new[] { "first", "after the wait" }, outputs.OrderBy(o => o.Length));
	}
}
