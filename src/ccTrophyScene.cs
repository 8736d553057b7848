/*
 * Shows the season's result: a champion title and particles when the season is won, otherwise a
 * second- or third-place message. It then sets the matching trophy and offers the next season
 * choice.
 */
using System;
using UnityEngine;

public class ccTrophyScene : ccScene
{
	#region Public variables
	public UILabel TitleLabel;
	public UILabel CaptionLabel;
	public UILabel SeasonLabel;

	public ParticleSystem Particles_Champion;
	public ParticleSystem Particles_Runnerup;
	#endregion
	
	#region Private variables
	private ccTrophySelector _trophy;
	#endregion
	
	#region public functions
	public override void Awake()
	{
		ShouldExcludeFromSceneStack = true;
		
		base.Awake();
	}
	
	public override void Start()
	{
		ccSeason season = ccSeason.Instance;
		int division = season.Division;
		int wins = season.Wins;
		
		int finished = 0;
		string title = string.Empty;
		string header = string.Empty;
		
		// Get the division name
		string division_name = ccSeason.GetDivisionName(division).ToUpper();
		
		// check first if they won the championship
		if (season.IsChampion)
		{
			// skip the check below
			finished = 1;
			title = division_name + " " + ccStrings.CHAMPION;
			
			header = ccStrings.CONGRATULATIONS;
			
			Particles_Champion.Play();
		}
		else
		{
			// Non-champions get place 2 when their wins reach the second-place threshold,
			// otherwise place 3. For example, with a threshold of 7, 8 wins gives 2 plus its
			// suffix and GREAT_JOB, while 6 wins gives 3 and WELL_DONE.
			finished = (wins >= ccSeason.GetWinsFor2nd(division)) ? 2 : 3;
			header = (wins >= ccSeason.GetWinsFor2nd(division)) ? ccStrings.GREAT_JOB : ccStrings.WELL_DONE;
			title = ccStrings.YOU_FINISHED_IN + " ";
			title += finished + ccUtils.GetSuffix(finished) + " ";
			title += ccStrings.POSITION;
			
			Particles_Runnerup.Play();
		}
		
		TitleLabel.text = header;
		CaptionLabel.text = title;
		SeasonLabel.text = ccStrings.SEASON + " " + ccSeason.Instance.Number;

		_trophy = FindObjectOfType<ccTrophySelector>();
		// Place 1, 2 or 3 picks the trophy for this division.
		_trophy.SetTrophy(season.Division, finished);
	}
	
	public override void Update()
	{
	}
	
	public void HandleNextSeason()
	{
		ccSceneManager.Instance.Push(this, "SeasonChoiceScene");       
	}
	#endregion
}
