using UnityEngine;

/// <summary>
/// End-of-season summary. It counts losses, then wins, then goals, then the rank bonus, one after
/// another, and the coin labels follow each tick.
/// </summary>
public class ccSeasonCompleteScene : ccScene
{
	#region Public variables
	// Info Labels
	public UILabel SeasonLabel;
	public UILabel DivisionLabel;

	// Stats Labels
	public ccCountAnimator StatsCount_Won;
	public ccCountAnimator StatsCount_Goals;
	public ccCountAnimator StatsCount_Lost;

	// Bonus Coins Labels
	public ccCountAnimator RankBonusCount;
	public ccCountAnimator TotalCoinsCount;
	public UILabel RankLabel;
	public UILabel RankBonusLabel;
	public UILabel TotalCoinsLabel;
	public UILabel BonusLabel_Wins;
	public UILabel BonusLabel_Goals;
	
	// SFX
	public AudioSource TickSfx;

	public float RankDelay = 1.0f;
	#endregion

	#region Private variables
	private ccTimer _rankDelayTimer;
	#endregion

	#region MonoBehaviour functions
	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		ccSeason season = ccSeason.Instance;
		
		int number = season.Number;
		int division = season.Division;
		string divisionName = ccSeason.GetDivisionName(season.Division);
		
		SeasonLabel.text = ccStrings.SEASON + " " + number;
		DivisionLabel.text = divisionName.ToUpper();

		// These per-tick amounts only drive the running display. For example, division 2 gives 350
		// per win and 300 per goal. Each Completed handler then overwrites the label with the
		// totals from ccSeason.
		int bonusPerWin = ccSeason.BONUS_COINS_PER_WIN * division;
		int bonusPerGoal = ccSeason.BONUS_COINS_PER_GOAL_FOR * division;

		int goalBonus = 0;
		int winsBonus = 0;
		int totalBonus = 0;
		
		int totalGoalBonus = ccSeason.CalculateBonusCoinsFrom_Goals(season.Results, season.Division);
		int totalWinBonus = ccSeason.CalculateBonusCoinsFrom_Wins(season.Results, season.Division);
		int totalRankBonus = ccSeason.CalculateBonusCoinsFrom_Rank(season.Results, season.Division);

		// Hook up events to update the bonus coin count
		
		StatsCount_Goals.Tick += (ccCountAnimator counter) =>
		{
			// Update goals bonus
			goalBonus += bonusPerGoal;
			BonusLabel_Goals.text = ccUtils.Pluralize(goalBonus, "coin", "+#,###");
			
			// Update total bonus
			totalBonus += bonusPerGoal;
			TotalCoinsLabel.text = ccUtils.Pluralize(totalBonus, "coin", "+#,###");
		};
		
		StatsCount_Won.Tick += (ccCountAnimator counter) =>
		{
			// Update wins bonus
			winsBonus += bonusPerWin;
			BonusLabel_Wins.text = ccUtils.Pluralize(winsBonus, "coin", "+#,###");

			// Update total bonus
			totalBonus += bonusPerWin;
			TotalCoinsLabel.text = ccUtils.Pluralize(totalBonus, "coin", "+#,###");
		};

		// Hook up to counter completion event to start the next count
		StatsCount_Lost.Completed += (ccCountAnimator obj) =>
		{
			StatsCount_Won.StartCount(season.Wins);
		};

		StatsCount_Won.Completed += (ccCountAnimator obj) =>
		{
			// NOTE: set the final values in case the ticks didn't add up to the total
			BonusLabel_Wins.text = ccUtils.Pluralize(totalWinBonus, "coin", "+#,###");
			// Only wins have been counted at this point, so the total is reset to the exact win
			// bonus and any drift from ticks is dropped.
			totalBonus = totalWinBonus;
			TotalCoinsLabel.text = ccUtils.Pluralize(totalBonus, "coin", "+#,###");

			StatsCount_Goals.StartCount(season.GoalsScored);
		};

		StatsCount_Goals.Completed += (ccCountAnimator obj) =>
		{
			// NOTE: set the final values in case the ticks didn't add up to the total
			BonusLabel_Goals.text = ccUtils.Pluralize(totalGoalBonus, "coin", "+#,###");
			// The total is rebuilt from both exact bonuses rather than added to, so errors from
			// the tick sums cannot carry forward.
			totalBonus = totalWinBonus + totalGoalBonus;
			TotalCoinsLabel.text = ccUtils.Pluralize(totalBonus, "coin", "+#,###");

			// The rank bonus is held back by RankDelay seconds so it shows last in the sequence.
			_rankDelayTimer.Start(RankDelay);
		};
		
		// This timer is assigned before the count chain starts at the end of Start, because the
		// goals Completed handler starts it.
		_rankDelayTimer = new ccTimer();
		_rankDelayTimer.Completed += (ccTimer timer) =>
		{
			// Delay to make the Rank Bonus appear at the end of the sequence
			// Show rank
			int ord = season.Rank;
			string rankString = ord + ccUtils.GetSuffix(ord);
			
			RankLabel.text = rankString;
			playTickSfx();
			
			// Count Rank bonus
			RankBonusCount.StartCount(totalRankBonus);
		};
		
		// This reads the counter's current value instead of accumulating, so every tick recomputes
		// the total from the exact win and goal bonuses.
		RankBonusCount.Tick += (ccCountAnimator counter) =>
		{
			// Update rank bonus
			int rankBonus = (int)counter.CurrentValue;
			
			// Update total bonus
			totalBonus = totalWinBonus + totalGoalBonus + rankBonus;
			TotalCoinsLabel.text = ccUtils.Pluralize(totalBonus, "coin", "+#,###");
		};
		
		RankBonusCount.Completed += (ccCountAnimator counter) =>
		{
			// Update total bonus
			totalBonus = totalWinBonus + totalGoalBonus + totalRankBonus;
			TotalCoinsLabel.text = ccUtils.Pluralize(totalBonus, "coin", "+#,###");
		};
		
		
		// Reset labels
		RankLabel.text = "--";
		RankBonusLabel.text = "--";
		TotalCoinsLabel.text = "--";
		
		BonusLabel_Wins.text = string.Empty;
		BonusLabel_Goals.text = string.Empty;
		
		// This starts the chain: losses, then wins, then goals, then the delay, then the rank
		// bonus.
		StatsCount_Lost.StartCount(season.Losses);
	}

	public override void Update()
	{
		// The delay timer only advances while it is ticked here each frame.
		_rankDelayTimer.Update();
	}
	
	public void HandleContinue()
	{
		ccSeason season = ccSeason.Instance;
		
		// The trophy flag decides which result scene follows.
		if (season.HasWonTrophy)
		{
			ccSceneManager.Instance.Push(this, "TrophyScene");
		}
		else
		{
			ccSceneManager.Instance.Push(this, "NoTrophyScene");
		}
	}
	#endregion

	#region Private functions
	private void playTickSfx()
	{
		if (ccAudioManager.Instance.IsSfxEnabled)
		{
			TickSfx.Play();
		}
	}
	#endregion
}
