/*
 * Shows the season hub: season and division labels, a match timeline, and the player's team facing
 * the next opponent with flags, names, levels and Triclops views. Awake sends a finished season on
 * to the season-complete scene. Otherwise it starts a delay timer that fires the lightning
 * emitters, and Update ticks that timer each frame. Start reads fixtures, results and team data
 * from ccSeason.Instance and the profile. The handlers push the game, rating, trophy, level-up or
 * customize scenes.
 */
using UnityEngine;

public class ccSeasonScene : ccScene
{
	#region Public variables
	public UILabel SeasonLabel;
	public UILabel DivisionLabel;
	public UILabel TeamLabel;
	public ParticleSystem[] LightningEmitters;

	// Team widgets
	public ccFlag HomeTeamFlag;
	public ccFlag AwayTeamFlag;
	public UILabel HomeTeamLabel;
	public UILabel AwayTeamLabel;
	public UILabel HomeTeamLevelLabel;
	public UILabel AwayTeamLevelLabel;
	public ccTriclopsViewWidget HomeTriclops;
	public ccTriclopsViewWidget AwayTriclops;

	// Stats widgets
	public ccMatchStatsWidget StatsWins;
	public ccMatchStatsWidget StatsTies;
	public ccMatchStatsWidget StatsLoss;
	public ccMatchStatsWidget StatsGoalsFor;
	public ccMatchStatsWidget StatsGoalsAgainst;

	public float LightningDelay = 1.0f;
	#endregion
	
	#region Private variables
	private ccSeasonTimelineWidget _matchTimeline;
	private ccTrophyWidget _trophyWidget;
	private ccIapWidget _iapWidget;
	private ccTimer _lightningDelayTimer;
	private bool _hasWonTrophy;
	#endregion

	#region MonoBehaviour functions
	public override void Awake()
	{
		base.Awake();
		
		ccSeason season = ccSeason.Instance;
		
		// Check if the season is complete
		if (season.IsComplete)
		{
			// When the season is over the scene hands off at once and the lightning timer is never
			// created.
			ccSceneManager.Instance.Push(this, "SeasonCompleteScene");
		}
		else
		{
			_lightningDelayTimer = new ccTimer();
			_lightningDelayTimer.Completed += (ccTimer timer) => 
			{
				for (int i = 0; i < LightningEmitters.Length; i++)
				{
					// Play(true) also starts any child particle systems of each emitter.
					LightningEmitters[i].Play(true);
				}
			};
			_lightningDelayTimer.Start(LightningDelay);
		}
	}

	public override void Start()
	{
		ccSeason season = ccSeason.Instance;
		ccMatchFixture[] fixtures = ccSeason.Instance.Fixtures;
		ccMatchResult[] results = ccSeason.Instance.Results;

		// Set text labels
		SeasonLabel.text = ccStrings.SEASON + " " + season.Number;
		TeamLabel.text = ccCountryInfo.GetName_Translated(ccSeason.Instance.TeamIndex).ToUpper();
			
		int division = ccProfile.Current.DivisionNumber;
		DivisionLabel.text = ccSeason.GetDivisionName(division).ToUpper();
		
		// Match timeline
		_matchTimeline = FindObjectOfType<ccSeasonTimelineWidget>();
		_matchTimeline.Refresh(fixtures, results);

		ccMatchFixture match = season.IsComplete ? season.LastMatchFixture : season.NextMatchFixture;
		// Note: IsComplete is used to catch the case where the last match is played already	

		int homeTeamIndex = season.TeamIndex;
		// The player's team always takes the home side; only the opponent comes from the fixture.
		int awayTeamIndex = match.AwayTeam;
		
		HomeTeamFlag.Country = (ccCountries)homeTeamIndex;
		AwayTeamFlag.Country = (ccCountries)awayTeamIndex;
		
		int nextIndex = season.NextMatchIndex;
		
		_matchTimeline.NextMatch = nextIndex;

		ccCountry homeTeam = ccCountryHelper.Instance.GetCountry(homeTeamIndex);
		ccCountry awayTeam = ccCountryHelper.Instance.GetCountry(awayTeamIndex);

		HomeTeamLabel.text = ccProfile.Nickname.ToUpper();
		AwayTeamLabel.text = awayTeam.CpuTriclopsName.ToUpper();

		ccTriclopsData mainTriclops = ccProfile.Current.SelectedTriclops;
		
		HomeTeamLevelLabel.text = ccStrings.LEVEL + " " + mainTriclops.LevelAverage.ToString();
		AwayTeamLevelLabel.text = ccStrings.LEVEL + " " + awayTeam.GetCpuLevel().ToString();

		// Final Triclops setup
		HomeTriclops.Country = HomeTeamFlag.Country;
		AwayTriclops.Country = AwayTeamFlag.Country;

		HomeTriclops.Emotion = ccTriclopsEmotion.Happy;
		AwayTriclops.Emotion = ccTriclopsEmotion.Happy;
		
		// Determine club colours
		ccMatchKitColor homeTeamColor = homeTeam.HomeKitColor;
		ccMatchKitColor awayTeamColor = awayTeam.HomeKitColor;
		// Both sides are compared by their home kit colour. The home Triclops always gets
		// Refresh(false), and the away one gets true only when the two colours match.
		bool conflict = homeTeamColor == awayTeamColor;
		
		HomeTriclops.Refresh(false);
		AwayTriclops.Refresh(conflict);
		
		_iapWidget = FindObjectOfType<ccIapWidget>();
	}
	
	public override void Update()
	{
		// The timer is null when Awake redirected to the completed-season scene.
		if (_lightningDelayTimer != null)
		{
			_lightningDelayTimer.Update();
		}
		base.Update();
	}
	
	public void HandlePlayMatch()
	{
		ShouldExcludeFromSceneStack = true;

		ccSeason season = ccSeason.Instance;
		ccMatchDirector.MatchData = season.NextMatchFixture;
		ccMatchDirector.MatchType = ccMatchType.Season;
		
		// When a rating prompt is due, the rating scene is shown first and told to continue to
		// GameScene afterwards. The match data is already set on ccMatchDirector in either case.
		if (ccRatingScene.IsRatingDue)
		{
			ccRatingScene.NextScene = "GameScene";
			ccSceneManager.Instance.Push(this, "RatingScene");
		}
		else
		{
			ccSceneManager.Instance.Push(this, "GameScene");
		}
	}
	
	public void HandleContinue()
	{
		ccSceneManager.Instance.Push(this, "TrophyScene");
	}
	
	public void HandleSchedule(GameObject obj)
	{
		ccTransformBase t = obj.GetComponent<ccTransformBase>();
		t.Play(true);
	}

	public void HandleLevelUp()
	{
		ccSceneManager.Instance.Push(this, "LevelUpScene");
	}

	public void HandleCustomize()
	{
		ccSceneManager.Instance.Push(this, "CustomizeScene");
	}
	#endregion
	
	#region ccScene overrides
	public override void HandleBack()
	{
		// Back first dismisses an open purchase panel, with a button sound if the audio manager
		// exists. It leaves the scene only when no panel is visible.
		if (_iapWidget.IsVisible)
		{
			if (ccAudioManager.Instance != null)
			{
				ccAudioManager.Instance.PlayButton();
			}
			_iapWidget.Hide();
		}
		else
		{
			ccSceneManager.Instance.Back(this);
		}
	}
	#endregion
}
