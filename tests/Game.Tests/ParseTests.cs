using System;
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
}
