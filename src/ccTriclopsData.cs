/*
 * Holds one player's persistent profile, serialized with Newtonsoft.Json: base and extra stat
 * points, energy, level, XP and match counters. Derived levels are marked JsonIgnore, so they are
 * computed on read and not stored. Match and season results feed the counters and XP through
 * ccSeason, upgrades set the extra points, and static helpers turn stat points into levels and
 * price upgrades.
 */
using UnityEngine;
using Newtonsoft.Json;

public class ccTriclopsData {
	#region  interface
	public const float PREMIUM_UPGRADE_DISCOUNT = 0.5f;
	public const int UPGRADE_BASE_COST_SPEED = 750;
	public const int UPGRADE_BASE_COST_POWER = 2500;
	public const int UPGRADE_BASE_COST_STRENGHT = 5000;
	public const int UPGRADE_BASE_COST_REACTION = 5000;
	public const int UPGRADE_GROW_COST_SPEED = 3750;
	public const int UPGRADE_GROW_COST_POWER = 3250;
	public const int UPGRADE_GROW_COST_STRENGHT = 5000;
	public const int UPGRADE_GROW_COST_REACTION = 5000;
	public const int MAX_LEVEL = 10;
	public const int STATS_LEVEL_REF = 50;
	public const int STATS_POINTS_PER_LEVEL = 5;
	public const int BASE_XP_THRES = 100;
	public const int TIRED_THRESHOLD = 30;
	public const int BASE_ENERGY_RECHARGE_RATE = 30;
	const float STATS_BOOST = 0f;
	const float STATS_RANGE = 5f;
	public ccTriclopsAbilityData[] Abilities;

	/// <summary>
	/// Not serialized, so every instance, loaded or new, starts with it true, and GetStats then
	/// resets the base stats to the current defaults.
	/// </summary>
	[JsonIgnore]
	public bool ShouldUseLatestBaseStats = true;

	public ccTriclopsData() {
		Name = "Default";
		Level =  1;
		Energy = 100f;
		BaseSpeed = 50f;
		BasePower = 50f;
		BaseStrenght = 60f;
		BaseReaction = 55f;
	}
	
	public ccTriclopsData(ccTriclopsStatType type, ccRegions locale) : this() {
		switch(type) {
			case ccTriclopsStatType.Power: BasePower = BasePower; break;
		case ccTriclopsStatType.Speed: BaseSpeed = BaseSpeed; break;
			case ccTriclopsStatType.Strenght: BaseStrenght = BaseStrenght; break;
		}
		Name = "na";
	}

	[JsonIgnore]
	public bool IsTired { get { return Energy < TIRED_THRESHOLD; } }
	[JsonIgnore]
	public int LevelSpeed { get { return GetLevel(BaseSpeed + ExtraSpeed); } }
	[JsonIgnore]
	public int LevelPower { get { return GetLevel(BasePower + ExtraPower); } }
	[JsonIgnore]
	public int LevelStrenght { get { return GetLevel(BaseStrenght + ExtraStrenght); } }
	[JsonIgnore]
	public int LevelReaction { get { return GetLevel(BaseReaction + ExtraReaction); } }
	[JsonIgnore]
	public int LevelAverage { get { return GetLevelAverage(LevelSpeed,LevelPower,LevelStrenght,LevelReaction); } }

	public float Energy { get; set; }
	public float BaseSpeed { get; set; }
	public float BasePower { get; set; }
	public float BaseStrenght { get; set; }
	public float BaseReaction { get; set; }
	public float ExtraSpeed { get; set; }
	public float ExtraPower { get; set; }
	public float ExtraStrenght { get; set; }
	public float ExtraReaction { get; set; }
	public string Name { get; set; }
	public int ID { get; set; }
	public int Level { get; set; }
	public int TotalXpEarned { get; set; }
	public int NumGoalsScored { get; set; }
	public int NumGoalsConceded { get; set; }
	public int NumMatchesPlayed { get; set; }
	public int NumMatchesWon { get; set; }
	public int NumMatchesTied { get; set; }
	public int NumMatchesLost { get; set; }


	/// <summary>
	/// Any outcome other than Win or Tie counts as a loss. Energy is replaced by the player's final
	/// energy, not added to.
	/// </summary>
	public void LogResult(ccMatchResult result) {
		if(result.MatchOutcome == ccMatchOutcome.Win) NumMatchesWon++;
		else if(result.MatchOutcome == ccMatchOutcome.Tie) NumMatchesTied++;
		else NumMatchesLost++;
		NumMatchesPlayed++;
		NumGoalsScored += result.FinalPlayerScore;
		NumGoalsConceded += result.FinalCpuScore;
		Energy = result.PlayerFinalEnergy;
		TotalXpEarned += ccSeason.CalculateXP(result);
	}

	public void LogSeason(ccSeasonResult season) {
		TotalXpEarned += ccSeason.CalculateXP(season);
	}

	public void RechargeEnergy() {
		// Adds 30 and caps at 100, e.g. 85 becomes 100.
		Energy += BASE_ENERGY_RECHARGE_RATE;
		Energy = Mathf.Clamp(Energy, 0, 100);
	}

	public void UpgradeStat(ccTriclopsStatType stat, int newLevel) {
		// Sets rather than adds: the extra points become (newLevel - 1) × 5. So level 3 gives 10
		// extra, which with base speed 50 makes 60 and GetLevel 3.
		int upd = newLevel - 1;
		switch(stat) {
			case ccTriclopsStatType.Speed: ExtraSpeed = upd * STATS_POINTS_PER_LEVEL; break;
			case ccTriclopsStatType.Power: ExtraPower = upd * STATS_POINTS_PER_LEVEL; break;
			case ccTriclopsStatType.Strenght: ExtraStrenght = upd * STATS_POINTS_PER_LEVEL; break;
			case ccTriclopsStatType.Reaction: ExtraReaction = upd * STATS_POINTS_PER_LEVEL; break;
		}

		UnityEngine.Debug.Log("TriclopsData: upgraded " + stat);
		UnityEngine.Debug.Log("TriclopsData: ExSpeed: " + ExtraSpeed + ", ExPower: " + ExtraPower);
	}
	
	public ccSquadMemberStats GetStats() {
		// When the flag is set, the stored base values are overwritten with the constructor's
		// defaults before being summed.
		if(ShouldUseLatestBaseStats) {
			BaseSpeed = 50f;
			BasePower = 50f;
			BaseStrenght = 60f;
			BaseReaction = 55f;
		}
		ccSquadMemberStats obj = new ccSquadMemberStats();
		obj.Speed = BaseSpeed + ExtraSpeed;
		obj.Power = BasePower + ExtraPower;
		obj.Strenght = BaseStrenght + ExtraStrenght;
		obj.Reaction = BaseReaction + ExtraReaction;
		return obj;
	}

	public static int GetLevel(float statsValue) {
		// Points above 50, clamped to 0–100, give one level per 5, so levels run from 1 to 21.
		// E.g. 72 → 22 → 1 + 4 = 5; anything at or below 50 is level 1.
		int xpPoints = ((int)statsValue) - STATS_LEVEL_REF;
		xpPoints = Mathf.Clamp(xpPoints, 0, BASE_XP_THRES);
		return 1 + xpPoints / STATS_POINTS_PER_LEVEL;
	}

	public static int GetUpgradeCost(ccTriclopsStatType type, int currentLevel) {
		float cost = 0;

		// Cost = base + grow × ((L - 1) + 2^clamp(L - 1, 0, 8)), rounded down to a multiple of
		// 250. E.g. Speed at level 3: 2 + 4 = 6, so 750 + 3750 × 6 = 23250. From level 9 on the
		// power term stays at 256 while the linear term keeps growing.
		float baseGrowFactor = currentLevel - 1;
		baseGrowFactor = Mathf.Clamp(baseGrowFactor, 0, 8);
		float growFactor = currentLevel - 1 + Mathf.Pow(2f, baseGrowFactor);
		
		switch(type) {
			case ccTriclopsStatType.Speed: 
				cost += UPGRADE_BASE_COST_SPEED;
				cost += UPGRADE_GROW_COST_SPEED * growFactor;
				break;
			case ccTriclopsStatType.Power:
				cost += UPGRADE_BASE_COST_POWER; 
				cost += UPGRADE_GROW_COST_POWER * growFactor; 
				break;
			case ccTriclopsStatType.Strenght:
				cost += UPGRADE_BASE_COST_STRENGHT; 
				cost += UPGRADE_GROW_COST_STRENGHT * growFactor; 
				break;
			case ccTriclopsStatType.Reaction: 
				cost += UPGRADE_BASE_COST_REACTION; 
				cost += UPGRADE_GROW_COST_REACTION * growFactor; 
				break;
		}

		int integerPart = (int)cost;
		int remainder = integerPart % 250;
		return integerPart - remainder;
	}

	public static int GetLevelAverage(int lvlSpeed, int lvlPower, int lvlStrenght, int lvlReaction) {
		// Averages only the speed and power levels, truncated: 3 and 4 give 3.
		float sum = lvlSpeed + lvlPower;
		float avg = sum / 2f;
		return (int)avg;
	}
	#endregion
}

/// <summary>
/// Plain pair of integers held in Abilities.
/// </summary>
public class ccTriclopsAbilityData {
	public int Type;
	public int Value;
}
