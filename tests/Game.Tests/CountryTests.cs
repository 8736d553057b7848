/*
 * Checks that ccCountryHelper's team lists leave out the player's own team and split it by
 * difficulty without losing any team. It also checks that every team's season draws distinct
 * opponents whose difficulty follows the division.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CountryTests : GameTest
{
	/// <summary>
	/// Adds a new helper component, then returns the static Instance rather than the component just
	/// added.
	/// </summary>
	static ccCountryHelper Helper()
	{
		new GameObject("CountryHelper").AddComponent<ccCountryHelper>();
		return ccCountryHelper.Instance;
	}

	[Fact]
	public void TeamListsLeaveOutTheOwnTeam()
	{
		var helper = Helper();
		int own = (int)ccCountries.Brazil;
		var all = helper.GetCountries(own);
		var hard = helper.GetCountries(ccDifficulty.Hard, own);

		Assert.Equal(ccCountryInfo.NumCountries - 1, all.Count);
		Assert.DoesNotContain(own, all);
		Assert.DoesNotContain(own, hard);
		Assert.All(hard, i => Assert.Equal(ccDifficulty.Hard, helper.GetCountry(i).Difficulty));
		// Taken together, the lists for each difficulty must hold as many teams as the full list.
		Assert.Equal(all.Count, Enum.GetValues<ccDifficulty>().Sum(d => helper.GetCountries(d, own).Count));
	}

	[Theory]
	[InlineData(1, ccDifficulty.Very_Easy, 5, ccDifficulty.Easy)]
	[InlineData(2, ccDifficulty.Easy, 2, ccDifficulty.Medium)]
	[InlineData(3, ccDifficulty.Medium, 2, ccDifficulty.Hard)]
	public void SeasonDrawsDistinctOpponentsOfTheDivisionForEveryTeam(int division, ccDifficulty first, int numFirst, ccDifficulty rest)
	{
		var helper = Helper();
		foreach (ccCountries own in ccCountryInfo.Countries)
		{
			var season = new ccSeason(own) { Division = division };
			season.GenerateFixtures();
			var opponents = season.Fixtures.Select(f => f.AwayTeam).ToList();

			Assert.Equal(ccSeason.NUM_MATCHES, opponents.Distinct().Count());
			Assert.DoesNotContain((int)own, opponents);
			// For example, in division 1 the first five opponents must be Very_Easy and the other
			// five Easy.
			for (int i = 0; i < opponents.Count; i++)
				Assert.Equal(i < numFirst ? first : rest, helper.GetCountry(opponents[i]).Difficulty);
		}
	}
}
