/*
 * Holds the player's current league season as a lazily loaded singleton. `Create` builds ten
 * fixtures against opponents drawn by division difficulty. `SetResult` and `SetResultRematch`
 * store each match, save the season and award coins. `FinalizeResult` updates the team and calls
 * `EndSeason` once the last match is complete, which records the season and pays the season bonus.
 * The season file is BSON when the saved version key is 0.6.0 or later and JSON otherwise, and
 * `Save` always writes BSON. The static helpers turn arrays of results or raw outcome codes into
 * points, ranks, XP and coins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Newtonsoft.Json;
using Parse;

public class ccSeason
{
	// ============================
	// CONSTANTS
	// ============================
	const string SAVEVERSION_KEY = "season:savegame_version";

	/// <summary>
	/// Sizes the `Fixtures` and `Results` arrays, and `IsComplete` checks the slot at
	/// `NUM_MATCHES-1`.
	/// </summary>
	public const int NUM_MATCHES = 10;

	public const int NUM_DIVISIONS		= 3;
	public const int MIN_DIVISION 		= 1;
	
	/// <summary>
	/// Trophy thresholds for division 1; `GetWinsFor*` adds one win for each division above 1.
	/// </summary>
	public const int BASE_WINS_FOR_CHAMP	= 6;
	public const int BASE_WINS_FOR_2ND		= 5;
	public const int BASE_WINS_FOR_3RD		= 4;
	
	/// <summary>
	/// Used only by `CalculateRematchCost`, where the per-division and per-win amounts are charged
	/// once for every win so far.
	/// </summary>
	public const int REMATCH_COST_BASE		= 450;
	public const int REMATCH_COST_PER_DIV	= 100;
	public const int REMATCH_COST_PER_WIN	= 100;
	
	/// <summary>
	/// In the per-match and per-season coin formulas these amounts are multiplied by the division
	/// number.
	/// </summary>
	public const int COINS_PER_GAME           = 150;
	public const int BONUS_COINS_PER_WIN      = 175;
	public const int BONUS_COINS_PER_TIE      = 25;
	public const int BONUS_COINS_PER_GOAL_FOR = 150;
	public const int BONUS_COINS_PER_RANK     = 175;
	
	public const int BONUS_COINS_FOR_CHAMPION = 1750;
	public const int BONUS_COINS_FOR_RUNNERUP = 750;

	public const int XP_PER_GAME	= 50;
	public const int XP_PER_WIN		= 50;
	public const int XP_PER_GOAL	= 10;
	public const int XP_PER_RANK  	= 50;
	public const int XP_PER_SEASON 	= 200;

	/// <summary>
	/// `CalculatePoints` applies the win and tie values to either result objects or raw outcome
	/// codes.
	/// </summary>
	public const int POINTS_WIN		= 3;
	public const int POINTS_TIE		= 1;
	public const int POINTS_PER_RANK = 3;

	public const int FORFEIT_SCORE	= 5;

	/// <summary>
	/// Indexed by division minus one in `GetDivisionName`, so valid divisions are 1 to 3.
	/// </summary>
	static string[] _divisionNames = new string[]{ "Bench League", "Pro League", "Masters League" };
	
	// ============================
	// MEMBERS
	// ============================
	static ccSeason _instance;
	
	// ============================
	// GETTERS/SETTERS
	// ============================
	public static ccSeason Instance
	{
		// Loads on first access; if no profile exists `Load` returns without setting `_instance`,
		// so this can still return null.
		get
		{
			if (_instance == null)
			{
				Load();
			}
			return _instance;
		}
	}

	public static string SaveVersion
	{
		get
		{
			// A missing key yields "0.0.0", which `Load` treats as older than 0.6.0 and so reads
			// the season as JSON.
			if (PlayerPrefs.HasKey(SAVEVERSION_KEY))
				return PlayerPrefs.GetString(SAVEVERSION_KEY);
			
			return "0.0.0";
		}
		set
		{
			PlayerPrefs.SetString (SAVEVERSION_KEY, value);
			PlayerPrefs.Save();
		}
	}
	
	// ============================
	// NON-JSON PROPERTIES
	// ============================
	
	[JsonIgnore]
	public int NextMatchIndex
	{
		get
		{
			// Returns the first slot whose result is not complete, or -1 once every match has been
			// played; every `Results` entry must be non-null.
			int count = Results.Length;
			for (int i = 0; i < count; ++i){
				if (Results[i].IsMatchComplete == false){
					return i;
				}
			}
			return -1;
		}
	}
	
	[JsonIgnore]
	public ccMatchFixture LastMatchFixture
	{
		get
		{
			// Always the final slot of the season, whether or not it has been played.
			int index = Fixtures.Length-1;
			return Fixtures[index];
		}
	}

	[JsonIgnore]
	public ccMatchFixture NextMatchFixture
	{
		get
		{
			int index = NextMatchIndex;
			
			if (index > -1 && index < Fixtures.Length){
				return Fixtures[index];
			}
			
			return null;
		}
	}
	
	[JsonIgnore]
	public ccMatchResult NextMatchResult
	{
		get
		{
			int index = NextMatchIndex;
			if (index > -1 && index < Results.Length){
				return Results[index];
			}
			
			return null;
		}
		set
		{
			// When every match is complete the index is -1 and the assignment is silently dropped.
			int index = NextMatchIndex;
			if (index > -1){
				Results[index] = value;
			}
		}
	}
	
	[JsonIgnore]
	public int RematchCost
	{
		get
		{
			return CalculateRematchCost(Results, Division);
		}
	}

	[JsonIgnore]
	public int Wins
	{
		get
		{
			return CountOutcomes(Results, ccMatchOutcome.Win);
		}
	}

	[JsonIgnore]
	public int Ties
	{
		get
		{
			return CountOutcomes(Results, ccMatchOutcome.Tie);
		}
	}

	[JsonIgnore]
	public int Losses
	{
		get
		{
			return CountOutcomes(Results, ccMatchOutcome.Loss);
		}
	}

	[JsonIgnore]
	public int GoalsScored
	{
		get
		{
			// Home score counts as the player's goals because `GenerateFixtures` puts the player's
			// team at home in every fixture.
			return CountGoals(Results, ccSide.Home);
		}
	}

	[JsonIgnore]
	public int GoalsConceded
	{
		get
		{
			return CountGoals(Results, ccSide.Away);
		}
	}
	
	[JsonIgnore]
	public bool IsComplete
	{
		get
		{
			// Looks only at the last slot, so the season counts as finished once the tenth match
			// is complete.
			int lastMatch = ccSeason.NUM_MATCHES-1;

			return Results[lastMatch].IsMatchComplete;
		}
	}

	[JsonIgnore]
	public int Rank
	{
		get
		{
			return CalculateRank(Results, Division);
		}
	}

	[JsonIgnore]
	public bool IsPromoted
	{
		get
		{
			// The top division never promotes; elsewhere third-place wins are needed, e.g.
			// division 1 needs 4 and division 2 needs 5.
			if (Division >= ccSeason.NUM_DIVISIONS){
				return false;
			}
			else if (Wins < GetWinsFor3rd(Division)){
				return false;
			}
			
			return true;				
		}
	}

	[JsonIgnore]
	public bool IsChampion
	{
		get
		{
			int winsNeeded = GetWinsForChamp(Division);
			return Wins >= winsNeeded;
		}
	}

	[JsonIgnore]
	public bool HasWonTrophy
	{
		get
		{
			// True for any top-three finish, since third place needs the fewest wins.
			int winsNeeded = GetWinsFor3rd(Division);
			return Wins >= winsNeeded;
		}
	}

	[JsonIgnore]
	public ccSeasonRecords MatchRecords
	{
		// Not serialized; filled only by `LoadMatchRecords` and null until that runs.
		get; private set;
	}

	// ============================
	// JSON PROPERTIES
	// ============================
	public int Number {
		get; set; }
	public int Division {
		get; set; }
	public int TeamIndex {
		get; set; }
	
	public bool HasStarted {
		get; set; }

	public ccMatchFixture[] Fixtures {
		get; set; }
	
	public ccMatchResult[] Results {
		get; set; }

	// ============================
	// CLASS IMPLEMENTATION
	// ============================
	public ccSeason()
	{
		// Both arrays start with null entries, which `GenerateFixtures` replaces; the members that
		// read `Results` need those entries set.
		Fixtures = new ccMatchFixture[NUM_MATCHES];
		Results = new ccMatchResult[NUM_MATCHES];
	}

	public ccSeason(ccCountries selectedTeam) : this()
	{
		TeamIndex = (int)selectedTeam;
	}
	
	// ============================
	// CLASS METHODS
	// ============================
	public static void Create(int seasonNumber, int divisionNumber)
	{
		// Replaces any existing season in memory; this method does not write the season file
		// itself.
		_instance = new ccSeason(ccProfile.Current.Country);
		
		_instance.Number = seasonNumber;
		_instance.Division = divisionNumber;
		// Replaces the index the constructor took from the profile's `Country` with the profile's
		// `TeamIndex`.
		_instance.TeamIndex = ccProfile.Current.TeamIndex;

		_instance.GenerateFixtures();

		if (seasonNumber == 1)
		{
			// The first season writes an empty records file for the team, which `EndSeason` later
			// loads and appends to.
			ccSeasonRecordsHelper.Save(new ccSeasonRecords{ TeamIndex = ccProfile.Current.TeamIndex });
		}

		Debug.Log("Season: successfully created season number " + seasonNumber);
	}
	
	public static void Save()
	{
		if (_instance == null){
			Debug.LogError("Season: trying to save when instance = null");
			return;
		}
		
		// The version key is written after the file, so the next `Load` reads the file back as
		// BSON.
		save_R01();
		
		SaveVersion = Garvitro.Instance.Version.ToString();
	}	
	
	static void save_R00()
	{
		string json = JsonConvert.SerializeObject(_instance);
		
		string path = ccProfile.GetPath(_instance.TeamIndex, ccPathType.Season);
		ccFile.Save(json, path);
		
		Debug.Log("Season: successfully saved season using save_R00");
	}

	static void save_R01()
	{
		string path = ccProfile.GetPath(_instance.TeamIndex, ccPathType.Season);
		
		ccFile.SaveBson(_instance, path);

		Debug.Log("Season: successfully saved season using save_R01");
	}
	
	public static void Load()
	{
		if (ccProfile.Current == null){
			Debug.LogError("Season: cannot load season when profile doesn't exits");
			return;
		}
		
		// `System.Version` compares part by part, so "0.10.0" counts as newer than "0.6.0".
		Version ver = new Version(SaveVersion);
		Version rev01 = new Version("0.6.0");
		
		if (ver >= rev01){
			load_R01();
		}
		else{
			load_R00();
		}
	}
	
	static void load_R00()
	{
		int teamIndex = ccProfile.Current.TeamIndex;
		
		string path = ccProfile.GetPath(teamIndex, ccPathType.Season);
		string json = ccFile.Load(path);
		
		_instance = JsonConvert.DeserializeObject<ccSeason>(json);
		
		Debug.Log("Season: successfully loaded season, using load_R00");
	}
	
	static void load_R01()
	{
		int teamIndex = ccProfile.Current.TeamIndex;
		
		string path = ccProfile.GetPath(teamIndex, ccPathType.Season);
		
		_instance = ccFile.LoadBson<ccSeason>(path);
		
		Debug.Log("Season: successfully loaded season, using load_R01");
	}
	
	public static void LoadMatchRecords()
	{
		// Needs a loaded or created season, since `_instance` is read directly rather than through
		// `Instance`.
		ccCountries country = (ccCountries)_instance.TeamIndex;
		
		_instance.MatchRecords = ccSeasonRecordsHelper.Load(country);
	}

	public static void ClearKeys()
	{
		PlayerPrefs.DeleteKey(SAVEVERSION_KEY);
	}
	
	public void GenerateFixtures()
	{
		int maxCountries = ccCountryInfo.Countries.Count;
		int nextCountry = -1;

		ccCountryHelper helper = ccCountryHelper.Instance;
		
		List<int> countriesVeryEasy = helper.GetCountries(ccDifficulty.Very_Easy, TeamIndex);
		List<int> countriesEasy 	= helper.GetCountries(ccDifficulty.	Easy	 , TeamIndex);
		List<int> countriesMed		= helper.GetCountries(ccDifficulty.	Medium	 , TeamIndex);
		List<int> countriesHard		= helper.GetCountries(ccDifficulty.	Hard	 , TeamIndex);
		
		int maxCountriesVeryEasy = countriesVeryEasy.Count;
		int maxCountriesEasy	 = countriesEasy.Count;
		int maxCountriesMed		 = countriesMed.Count;
		int maxCountriesHard	 = countriesHard.Count;
		
		int chanceVeryEasy	= 0,
			chanceEasy		= 0,
			chanceMed		= 0,
			chanceHard		= 0;

		// Each value is the number of matches taken from that bucket, and the four add up to 10;
		// any division other than 1 or 2 gets the hardest mix.
		switch(Division)
		{
		case 1: // has 5 very easy, 5 easy, 0 med, 0 hard
			chanceVeryEasy	= 5;
			chanceEasy		= 5;
			chanceMed		= 0;
			chanceHard		= 0;
			break;
		
		case 2: // has 2 easy, 8 med, 0 hard
			chanceVeryEasy	= 0;
			chanceEasy		= 2;
			chanceMed		= 8;
			chanceHard		= 0;
			break;
		
		default: // has 2 med, 8 hard
			chanceVeryEasy	= 0;
			chanceEasy		= 0;
			chanceMed		= 2;
			chanceHard		= 8;
			break;
		}
		
		// Reseeds Unity's generator from the clock; the cast keeps only the low bits of the tick
		// count.
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		for (int i = 0; i < NUM_MATCHES; ++i)
		{
			// Slots fill bucket by bucket. In division 2, matches 0–1 draw from easy and 2–9 from
			// medium.
			if (i < chanceVeryEasy)
			{
				// choose from countriesVeryEasy
				nextCountry = UnityEngine.Random.Range(0, maxCountriesVeryEasy);
				nextCountry = countriesVeryEasy[nextCountry];
				// Removing the drawn country by value prevents repeat opponents within a bucket.
				// Each bucket must therefore hold at least as many countries as draws, or the
				// index throws.
				countriesVeryEasy.Remove(nextCountry);
				maxCountriesVeryEasy = countriesVeryEasy.Count;
			}
			else if (i < chanceVeryEasy + chanceEasy)
			{
				// choose from countriesEasy
				nextCountry = UnityEngine.Random.Range(0, maxCountriesEasy);
				nextCountry = countriesEasy[nextCountry];
				countriesEasy.Remove(nextCountry);
				maxCountriesEasy = countriesEasy.Count;
			}
			else if (i < chanceVeryEasy + chanceEasy + chanceMed)
			{
				// chose from countriesMed
				nextCountry = UnityEngine.Random.Range(0, maxCountriesMed);
				nextCountry = countriesMed[nextCountry];
				countriesMed.Remove(nextCountry);
				maxCountriesMed = countriesMed.Count;
			}
			else
			{
				// choose from countriesHard
				nextCountry = UnityEngine.Random.Range(0, maxCountriesHard);
				nextCountry = countriesHard[nextCountry];
				countriesHard.Remove(nextCountry);
				maxCountriesHard = countriesHard.Count;
			}		

			// Each result is created alongside its fixture with the same teams, so `Results[i]`
			// always mirrors `Fixtures[i]`.
			Fixtures[i] = new ccMatchFixture();
			
			Fixtures[i].HomeTeam = TeamIndex;
			Fixtures[i].AwayTeam = nextCountry;
			
			Results[i] = new ccMatchResult();
			Results[i].HomeTeam = (ccCountries)Fixtures[i].HomeTeam;
			Results[i].AwayTeam = (ccCountries)Fixtures[i].AwayTeam;
		}
	}
	
	public void SetResult(ccMatchResult result)
	{
		// Fills the first incomplete slot. The season is saved before coins, the profile, Parse
		// and player stats are updated.
		NextMatchResult = result;
	
		// SAVE
		Save();
		
		// Coins are credited once for each stored result, including a replayed match in
		// `SetResultRematch`.
		int coins = CalculateCoins(result, Division);
		ccProfile.Current.AddCoinsEarned(coins);
		ccProfile.Save();
		
		result.SaveToParse();

		ccPlayerStats.Instance.Set(result, this.Division);
		ccPlayerStats.Save(false);
	}


	public void SetResultRematch(ccMatchResult result)
	{
		// Replaces the most recently played match. With 3 played, `NextMatchIndex` is 3, so slot 2
		// is overwritten; before any match is played the index is -1 and the call is rejected.
		int index = this.IsComplete ? ccSeason.NUM_MATCHES-1 : this.NextMatchIndex - 1;
		
		if (index < 0){
			Debug.LogError("MatchDirector: there's a problem with rematch");
			return;
		}
		
		this.Results[index] = result;
		
		// SAVE
		Save();
		
		// COINS
		int coins = CalculateCoins(result, Division);
		ccProfile.Current.AddCoinsEarned(coins);
		ccProfile.Save();
		
		result.SaveToParse();

		ccPlayerStats.Instance.Set(result, this.Division);
		ccPlayerStats.Save(false);
	}
	
	public void FinalizeResult(ccMatchResult result, ccTriclopsData playerData)
	{
		// TRICLOPS
		playerData.LogResult(result);

		// other triclops recharge
		ccTriclopsData[] team = ccProfile.Current.Triclops;
		// Every member other than the one who played recharges; this relies on `Triclops` holding
		// at least `NUM_TRICLOPS` entries.
		for (int i = 0; i < ccProfile.NUM_TRICLOPS; ++i){
			if (team[i].ID != playerData.ID){
				team[i].RechargeEnergy();
			}
		}

		// PROFILE
		ccProfile.Save();
		ccProfile.ClearMatchResultCache();
		
		// Must run after the result has been stored, since `IsComplete` reads the last slot of
		// `Results`.
		if (this.IsComplete)
		{
			this.EndSeason();
		}
	}
	
	public void EndSeason()
	{
		// SEASON RESULT
		ccSeasonResult seasonResult = new ccSeasonResult();
		seasonResult.SeasonNumber  = Number;
		seasonResult.DivisionNumber = Division;
		// Builds the outcome codes and goal totals from every slot, so this expects all matches to
		// be complete.
		seasonResult.Set(Results);
		seasonResult.SaveToParse();

		// SEASON RECORDS
		ccSeasonRecords records = ccSeasonRecordsHelper.Load((ccCountries)TeamIndex);
		records.AddSeason(seasonResult);
		ccSeasonRecordsHelper.Save(records);
		Debug.Log("Season: season stats saved successfully");
		
		// TRICLOPS
		ccTriclopsData[] team = ccProfile.Current.Triclops;
		for (int i = 0; i < ccProfile.NUM_TRICLOPS; ++i)
		{
			team[i].LogSeason(seasonResult);
			// Each member's energy is refilled to 100 for the next season.
			team[i].Energy = 100;
		}
		
		// PROFILE
		int coins = CalculateCoins(seasonResult);
		ccProfile.Current.AddCoinsEarned(coins);
		
		ccProfile.Save();

		ccPlayerStats.Instance.Set(seasonResult);
		ccPlayerStats.Save(true);
	}
	
	public string GetDivisionName()
	{
		return GetDivisionName(Division);
	}
	
	// ============================
	// STATIC METHODS
	// ============================
	public static int CalculateRematchCost(ccMatchResult[] results, int div)
	{
		int baseCost = ccSeason.REMATCH_COST_BASE;
		// Example: division 2 with 3 wins gives a penalty of 100, then (100 + 100) × 3 = 600 added
		// to the base of 450, so the cost is 1050.
		int pPenalty = REMATCH_COST_PER_DIV * (div-1);
		int wPenalty = (pPenalty + ccSeason.REMATCH_COST_PER_WIN) * CountWins(results);

		return baseCost + wPenalty;
	}

	public static int CalculatePoints(ccMatchResult[] results)
	{
		int wins = 0;
		int ties = 0;
		
		for (int i = 0, count = results.Length; i < count; ++i){
			if (results[i].MatchOutcome == ccMatchOutcome.Win){
				wins++;
			}
			else if (results[i].MatchOutcome == ccMatchOutcome.Tie){
				ties++;
			}
		}

		// Example: 3 wins and 2 ties give 3×3 + 2×1 = 11 points.
		return wins*ccSeason.POINTS_WIN + ties*ccSeason.POINTS_TIE;
	}

	public static int CalculatePoints(int[] outcomes)
	{
		int wins = 0;
		int ties = 0;
		
		for (int i = 0, count = outcomes.Length; i < count; ++i){
			if (outcomes[i] == (int)ccMatchOutcome.Win){
				wins++;
			}
			else if (outcomes[i] == (int)ccMatchOutcome.Tie){
				ties++;
			}
		}

		return wins*ccSeason.POINTS_WIN + ties*ccSeason.POINTS_TIE;
	}

	public static int CountWins(ccMatchResult[] results)
	{
		return CountOutcomes(results, ccMatchOutcome.Win);
	}

	public static int CountWins(int[] outcomes)
	{
		return CountOutcomes(outcomes, ccMatchOutcome.Win);
	}

	public static int CountOutcomes(ccMatchResult[] results, ccMatchOutcome outcome)
	{
		int count = 0;

		for (int i = 0, max = results.Length; i < max; ++i)
		{
			if (results[i].MatchOutcome == outcome){
				count++;
			}
		}

		return count;
	}

	public static int CountOutcomes(int[] outcomes, ccMatchOutcome outcome)
	{
		int count = 0;
		
		for (int i = 0, max = outcomes.Length; i < max; ++i)
		{
			if (outcomes[i] == (int)outcome){
				count++;
			}
		}
		
		return count;
	}

	public static int CountGoals(ccMatchResult[] results, ccSide side)
	{
		int goals = 0;

		for (int i = 0, max = results.Length; i < max; ++i)
		{
			goals += (side == ccSide.Home ? results[i].FinalHomeScore : results[i].FinalAwayScore);
		}

		return goals;
	}

	public static int CalculateRank(ccMatchResult[] results, int div)
	{
		int maxMatches = results.Length;
		int numWins    = CountWins(results);
		// Starts from matches minus wins, then trophy thresholds override it. In division 1 with
		// 10 matches, 5 wins gives 2, 2 wins gives 8 and 0 wins gives 10.
		int rank       = maxMatches - numWins;

		int numWins4Champ = GetWinsForChamp(div);
		int numWins4Second	= GetWinsFor2nd(div);
		int numWins4Third	= GetWinsFor3rd(div);
		
		
		     if (numWins >= numWins4Champ){ rank = 1; } // is champion
		else if (numWins >= numWins4Second){ rank = 2; } // is 2nd
		else if (numWins >= numWins4Third ){ rank = 3; } // is 3rd

		return Mathf.Clamp(rank, 1, maxMatches);
	}

	public static int CalculateRank(int[] outcomes, int div)
	{
		int maxMatches = outcomes.Length;
		int numWins    = CountWins(outcomes);
		int rank       = maxMatches - numWins;

		int numWins4Champ = GetWinsForChamp(div);
		int numWins4Second	= GetWinsFor2nd(div);
		int numWins4Third	= GetWinsFor3rd(div);
		
		
		     if (numWins >= numWins4Champ){ rank = 1; } // is champion
		else if (numWins >= numWins4Second){ rank = 2; } // is 2nd
		else if (numWins >= numWins4Third ){ rank = 3; } // is 3rd

		return Mathf.Clamp(rank, 1, maxMatches);
	}

	public static int CalculateXP(ccMatchResult result)
	{
		int xp = 0;
		
		if (result.MatchOutcome == ccMatchOutcome.Win){
			xp += ccSeason.XP_PER_WIN;
		}
		
		xp += ccSeason.XP_PER_GAME;
		// Example: a win with 2 player goals gives 50 + 50 + 20 = 120 XP.
		xp += ccSeason.XP_PER_GOAL*result.FinalPlayerScore;
		
		return xp;
	}

	static public int CalculateXP(ccSeasonResult result)
	{
		int xp = 0;

		xp += XP_PER_SEASON;
		// Inverts rank so better finishes pay more: rank 2 gives 9, for 200 + 50×9 = 650 XP.
		int rank = ccSeason.NUM_MATCHES - result.Rank + 1;
		xp += XP_PER_RANK * rank;
		
		return xp;
	}

	static public int CalculateCoins(ccMatchResult result, int div)
	{
		// Arcade matches earn nothing, before any other rule applies.
		if (result.MatchType == ccMatchType.Arcade)
		{
			return 0;
		}
		
		int coins = COINS_PER_GAME;

		if (result.MatchOutcome == ccMatchOutcome.Win){
			coins += BONUS_COINS_PER_WIN;
		}
		
		coins += result.FinalPlayerScore*BONUS_COINS_PER_GOAL_FOR;
		// Example: a division 2 win with 3 player goals gives (150 + 175 + 3×150) × 2 = 1550.
		coins *= div;

		return coins;
	}

	static public int CalculateCoins(ccSeasonResult result)
	{
		int div		 = result.DivisionNumber;
		int goals	 = result.GoalsScored;
		
		return CalculateCoins(result.MatchOutcomes, goals, div);
	}

	static public int CalculateCoins(int[] results, int goals, int div)
	{
		int coins = 0;

		coins += CalculateBonusCoinsFrom_Rank(results, div);
		coins += CalculateBonusCoinsFrom_Wins(results, div);
		// Here goals come from the caller, which for a season result is the count of non-CPU goals
		// taken in `ccSeasonResult.Set`.
		coins += goals * ccSeason.BONUS_COINS_PER_GOAL_FOR * div;

		return coins;
	}

	static public int CalculateCoins(ccMatchResult[] results, int div)
	{
		int coins = 0;
		coins += CalculateBonusCoinsFrom_Rank(results, div);
		coins += CalculateBonusCoinsFrom_Wins(results, div);
		// This overload counts goals from the home score of each result instead.
		coins += CalculateBonusCoinsFrom_Goals(results, div);

		return coins;
	}

	static public int CalculateBonusCoinsFrom_Rank(ccMatchResult[] results, int div)
	{
		int wins = CountWins(results);
		int rank = CalculateRank(results, div);

		return CalculateBonusCoinsFrom_Rank(wins, rank, div);
	}

	static public int CalculateBonusCoinsFrom_Rank(int[] results, int div)
	{
		int wins = CountWins(results);
		int rank = CalculateRank(results, div);
		
		return CalculateBonusCoinsFrom_Rank(wins, rank, div);
	}

	static public int CalculateBonusCoinsFrom_Rank(int wins, int rank, int div)
	{
		// champion gets bonus
		int coins = 0;
		// Example: division 1 with 6 wins is champion, giving 1750 plus the rank-1 bonus of 175 ×
		// 10 × 1, for 3500 in total.
		if (wins >= GetWinsForChamp(div))
		{
			coins += ccSeason.BONUS_COINS_FOR_CHAMPION * div;

		}
		// other trophy places get the runner-up bonus
		else if (wins >= GetWinsFor3rd(div))
		{
			coins += ccSeason.BONUS_COINS_FOR_RUNNERUP * div;
		}
		
		// Rank 1 maps to 10 and rank 10 to 1.
		int rankBasedBonus = ccSeason.NUM_MATCHES - rank + 1;
		
		return coins + ccSeason.BONUS_COINS_PER_RANK * rankBasedBonus * div;
	}

	static public int CalculateBonusCoinsFrom_Wins(ccMatchResult[] results, int div)
	{
		int wins = CountWins(results);
		
		return (ccSeason.BONUS_COINS_PER_WIN * wins * div);
	}

	static public int CalculateBonusCoinsFrom_Wins(int[] results, int div)
	{
		int wins = CountWins(results);
		
		return (ccSeason.BONUS_COINS_PER_WIN * wins * div);
	}

	static public int CalculateBonusCoinsFrom_Goals(ccMatchResult[] results, int div)
	{
		int goals = CountGoals(results, ccSide.Home);
		
		return goals * ccSeason.BONUS_COINS_PER_GOAL_FOR * div;
	}

	public static string GetDivisionName(int div)
	{
		// Division 1 reads index 0; values outside 1 to 3 throw.
		return _divisionNames[div-1];
	}
	public static int GetWinsForChamp(int div)
	{
		// default == 6 ... for each division moved up, increse by 1
		return ccSeason.BASE_WINS_FOR_CHAMP + div - 1;
	}
	
	public static int GetWinsFor2nd(int div)
	{
		// default == 5 ... for each division moved up, increse by 1
		return ccSeason.BASE_WINS_FOR_2ND + div - 1;
	}
	
	public static int GetWinsFor3rd(int div)
	{
		// default == 4 ... for each division moved up, increse by 1
		return ccSeason.BASE_WINS_FOR_3RD + div - 1;
	}
}
