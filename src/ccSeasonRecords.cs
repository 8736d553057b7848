/*
 * Keeps every finished season for one team, found by season number, and is loaded and saved by
 * `ccSeasonRecordsHelper`.
 */
using System.Collections.Generic;
using UnityEngine;

public class ccSeasonRecords
{
	public ccSeasonRecords()
	{
		// The list starts empty, so `AddSeason` works on a fresh object.
		SeasonResult = new List<ccSeasonResult>();
	}
	
	public int TeamIndex {
		get; set; }

	public List<ccSeasonResult> SeasonResult {
		get; set; }

	public void AddSeason(ccSeasonResult stats)
	{
		SeasonResult.Add(stats);
	}

	public ccSeasonResult GetSeasonResult(int seasonNumber)
	{
		// Returns the first entry with that number, or null if there is none.
		foreach (ccSeasonResult seasonResult in SeasonResult)
		{
			if (seasonResult.SeasonNumber == seasonNumber)
			{
				return seasonResult;
			}
		}
		return null;
	}
}
