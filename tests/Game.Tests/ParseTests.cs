using System;
using System.IO;
using System.Linq;
using System.Threading;
using Parse;
using UnityEngine;
using Xunit;

public class ParseTests : GameTest
{
	/// <summary>Garvitro and a started ccParseManager, in the test's fresh data folder (so a fresh Parse file).</summary>
	static ccParseManager StartGame()
	{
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

	/// <summary>The rows a query finds; the stand-in server answers at the end of a frame.</summary>
	static System.Collections.Generic.List<ParseObject> Found(ParseQuery<ParseObject> query)
	{
		var task = query.FindAsync();
		Engine.RunFrame();
		return task.Result.ToList();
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
		Assert.Single(Found(ParseObject.GetQuery("_User").WhereEqualTo("objectId", id)));
	}

	[Fact]
	public void SyncCreatesThePlayersRowOnceThenUpdatesIt()
	{
		var parse = StartGame();
		LoggedIn();
		var query = ParseObject.GetQuery("PlayerStats").WhereEqualTo("PlayerID", ccProfile.Current.PlayerId);

		parse.SyncPlayerStats();
		RunUntil(() => !parse.IsSyncInProgress);
		Assert.Single(Found(query));

		ccProfile.Current.Coins = 1234;
		parse.SyncPlayerStats();
		RunUntil(() => !parse.IsSyncInProgress);
		Assert.Equal(1234, Found(query).Single().Get<int>("Coins"));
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
		RunUntil(() => !ccTools.IsCheckingForUpdate);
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

		var outputs = Found(ParseObject.GetQuery("Errors")).Select(r => r.Get<string>("Output"));
		Assert.Equal(new[] { "first", "after the wait" }, outputs.OrderBy(o => o.Length));
	}
}
