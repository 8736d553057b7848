using UnityEngine;

/// <summary>
/// One national team as ccCountryHelper loads it from Resources/Countries.csv: kit, the stats of
/// its computer player and the AI tuning the match uses when it plays the away side.
/// </summary>
public class ccCountry {
	#region  interface
	public string Name;
	public string CpuTriclopsName;
	public ccDifficulty Difficulty;
	public ccMatchKitColor HomeKitColor;
	public Sprite KitSpriteHome;
	public Sprite KitSpriteAway;
	public float Speed;
	public float Power;
	public float Strenght;
	public float Reaction;
	public float CpuDangerFactor_Offensive;
	public float CpuDefendFactor_Offensive;
	public float CpuDangerFactor_Defensive;
	public float CpuDefendFactor_Defensive;
	public float UserDangerFactor;
	public float UserDefendFactor;
	public float DefensiveModeDuration;
	public int GoalDiffForSwitchToDefensive;
	public ccSwitchEvent MentalitySwitchAfter;
	public ccAiMentality Mentality;

	/// <summary>
	/// The home kit colour, then the colour of text drawn on it.
	/// </summary>
	public Color[] GetColors() {
		switch(HomeKitColor) {
			case ccMatchKitColor.White: return new Color[] { Color.white, Color.black };
			case ccMatchKitColor.Black: return new Color[] { Color.black, Color.white };
			case ccMatchKitColor.Green: return new Color[] { Color.green, Color.white };
			case ccMatchKitColor.Blue: return new Color[] { Color.blue, Color.white };
			case ccMatchKitColor.Yellow: return new Color[] { Color.yellow, Color.black };
			default: return new Color[] { Color.red, Color.white };
		}
	}

	/// <summary>
	/// Level of the computer player, reckoned from its stats as the player's own level is.
	/// </summary>
	public int GetCpuLevel() {
		return ccTriclopsData.GetLevelAverage(ccTriclopsData.GetLevel(Speed), ccTriclopsData.GetLevel(Power),
			ccTriclopsData.GetLevel(Strenght), ccTriclopsData.GetLevel(Reaction));
	}

	/// <summary>
	/// The stats of the player's selected squad member.
	/// </summary>
	public ccSquadMemberStats GetUserStats() {
		return ccProfile.Current.SelectedTriclops.GetStats();
	}

	public ccSquadMemberStats GetCpuStats() {
		ccSquadMemberStats stats = new ccSquadMemberStats();
		stats.Speed = Speed;
		stats.Power = Power;
		stats.Strenght = Strenght;
		stats.Reaction = Reaction;
		return stats;
	}

	public string GetDifficultyName() {
		return Difficulty.ToString().Replace('_', ' ');
	}
	#endregion
}
