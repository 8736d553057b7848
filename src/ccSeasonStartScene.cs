/*
 * Introduces a season before it begins, showing its number, its division, the wins needed for
 * first, second and third place, and the champion trophy. HandleStart marks the season started,
 * saves it and moves to the season hub.
 */
using System;
using UnityEngine;

public class ccSeasonStartScene : ccScene
{
	#region Public variables
	public UILabel SeasonLabel;
	public UILabel DivisionLabel;
	public UILabel Objective_Champ;
	public UILabel Objective_2nd;
	public UILabel Objective_3rd;
	#endregion

	#region Private variables
	private ccTrophySelector _trophyWidget;
	#endregion

	#region MonoBehaviour functions
	public override void Awake()
	{
		ShouldExcludeFromSceneStack = true;

		base.Awake();

		// Arriving here for a season already marked started only logs an error; the scene still
		// loads normally.
		if (ccSeason.Instance != null && ccSeason.Instance.HasStarted)
		{
			Debug.LogError("NewSeasonScene: the current season has already started... we shouldn't be here...");
		}
	}

	public override void Start()
	{
		base.Start();
		
		int number = ccProfile.Current.SeasonNumber;
		int division = ccProfile.Current.DivisionNumber;
		string divisionName = ccSeason.GetDivisionName(division);
		
		SeasonLabel.text = ccStrings.SEASON + " " + number;
		DivisionLabel.text = divisionName.ToUpper();

		string[] objectives = new string[3];
		objectives[0] = ccStrings.WIN + " " + ccSeason.GetWinsForChamp(division) + " " + ccStrings.MATCHES;
		objectives[1] = ccStrings.WIN + " " + ccSeason.GetWinsFor2nd(division) + " " + ccStrings.MATCHES;
		objectives[2] = ccStrings.WIN + " " + ccSeason.GetWinsFor3rd(division) + " " + ccStrings.MATCHES;

		Objective_Champ.text = objectives[0].ToUpper();
		Objective_2nd.text = objectives[1].ToUpper();
		Objective_3rd.text = objectives[2].ToUpper();

		_trophyWidget = FindObjectOfType<ccTrophySelector>();
		// Place 1 is the same value ccTrophyScene passes for a champion, so this shows the
		// division's first-place trophy.
		_trophyWidget.SetTrophy(division, 1);
	}
	
	public void HandleStart()
	{
		ccSeason.Instance.HasStarted = true;
		ccSeason.Save();
		
		ccSceneManager.Instance.Push(this, "SeasonScene");
	}
	#endregion

	public override void HandleBack()
	{
		ccSceneManager.Instance.Back(this);
	}
}
