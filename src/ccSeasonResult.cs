/*
 * Summarizes a completed season as division, season number, goal totals and one integer outcome
 * code per match. `Set` fills it from the season's match results. Wins, ties, losses, points and
 * rank are worked out from the codes, using `ccSeason` helpers for points and rank. `SaveToParse`
 * uploads the summary when Parse is enabled and the player has an id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Newtonsoft.Json;
using Parse;

public class ccSeasonResult
{
	public ccSeasonResult()
	{
	}

	//============================
	// JSON PROPERTIES
	//============================
	public int SeasonNumber {
		get; set; }

	public int DivisionNumber {
		get; set; }
	
	public int MatchesPlayed {
		get; set; }
	
	public int GoalsScored {
		get; set; }
	
	public int GoalsConceded {
		get; set; }
	
	public int[] MatchOutcomes {
		get; set; }
	
	//============================
	// JSON IGNORED PROPERTIES
	//============================

	[JsonIgnore]
	public int Wins
	{
		get
		{
			int count = 0;
			// Counts up to `MatchesPlayed`, which `Set` makes equal to the length of
			// `MatchOutcomes`.
			for (int i = 0; i < MatchesPlayed; ++i)
			{
				if ((ccMatchOutcome)MatchOutcomes[i] == ccMatchOutcome.Win)
				{
					count++;
				}
			}
			return count;
		}
	}
	
	[JsonIgnore]
	public int Ties
	{
		get
		{
			int count = 0;
			for (int i = 0; i < MatchesPlayed; ++i)
			{
				if ((ccMatchOutcome)MatchOutcomes[i] == ccMatchOutcome.Tie)
				{
					count++;
				}
			}
			return count;
		}
	}

	[JsonIgnore]
	public int Losses
	{
		get
		{
			int count = 0;
			for (int i = 0; i < MatchesPlayed; ++i)
			{
				if ((ccMatchOutcome)MatchOutcomes[i] == ccMatchOutcome.Loss)
				{
					count++;
				}
			}
			return count;
		}
	}
	
	[JsonIgnore]
	public int Points
	{
		get
		{
			return ccSeason.CalculatePoints(MatchOutcomes);
		}
	}

	[JsonIgnore]
	public int Rank
	{
		get
		{
			// Uses the same rank rules as the live season, with this result's division.
			return ccSeason.CalculateRank(MatchOutcomes, DivisionNumber);
		}
	}
	
	public void Set(ccMatchResult[] results)
	{
		// Goal totals are added to rather than reset, so calling `Set` twice on one object counts
		// the goals twice.
		MatchesPlayed = results.Length;
		
		MatchOutcomes = new int[MatchesPlayed];
		for (int i = 0; i < MatchesPlayed; ++i)
		{
			MatchOutcomes[i] = (int)results[i].MatchOutcome;
			
			List<ccGoalData> goals = results[i].Goals;
			for (int j = 0; j < goals.Count; ++j)
			{
				// Goals flagged as CPU count against the player and all others count for them.
				if (goals[j].IsCPU)
				{
					GoalsConceded++;
				}
				else
				{
					GoalsScored++;
				}
			}
		}
	}
	
	public void SaveToParse()
	{
		// Returns quietly when the Parse manager is missing or disabled.
		if (ccParseManager.Instance == null || ccParseManager.Instance.IsEnabled == false){
			return;
		}
		
		if (ccProfile.HasPlayerId){
			
			ParseObject result = new ParseObject("SeasonResult");
			result["PlayerID"] = ccProfile.Current.PlayerId;
			result["Season"] = SeasonNumber;
			result["Division"] = DivisionNumber;
			// Team fields come from the current season singleton, not from this object.
			result["TeamIdx"] = ccSeason.Instance.TeamIndex;
			result["Team"] = ccCountryInfo.GetName(ccSeason.Instance.TeamIndex);
			result["NumMatches"] = MatchesPlayed;
			result["Scored"] = GoalsScored;
			result["Conceded"] = GoalsConceded;
			result["MatchOutcomes"] = GetMatchOutcomes();
			result["Platform"] = Application.platform.ToString();
			result["Version"] = Garvitro.Instance.Version.ToString();
			// The upload is started and not waited for, so the method returns before it completes.
			result.SaveAsync();
		}
		else{
			Debug.Log("SeasonResult: can't save season result to Parse as there's no player id");
		}
	}
	
	public string GetMatchOutcomes()
	{
		string outcomes = string.Empty;
		
		int max = MatchOutcomes.Length;
		for (int i = 0; i < max; ++i)
		{
			// Example: outcomes Win, Tie, Loss give "W,T,L"; any code other than win or tie is
			// written as L.
			if (MatchOutcomes[i] == (int)ccMatchOutcome.Win)
			{
				outcomes += "W";
			}
			else if (MatchOutcomes[i] == (int)ccMatchOutcome.Tie)
			{
				outcomes += "T";
			}
			else
			{
				outcomes += "L";
			}
			if (i < max - 1)
			{
				outcomes += ",";
			}
		}
		
		return outcomes;
	}
}
