/*
 * Catalogue definition of an item: its identity, price, units, and the level it needs to unlock.
 */
using Newtonsoft.Json;

public class ccInventoryItemDescription
{
	public ccInventoryItemType Type { get; set; }
	public string Sku { get; set; }
	public string Name { get; set; }
	public int Price { get; set; }
	public int Units { get; set; }
	public int MinLevel { get; set; }
	public int LevelStat { get; set; }
	
	public bool CheckIsUnlocked(ccTriclopsData playerData) {
		// LevelStat picks which of the player's stat levels is compared with MinLevel; any value
		// outside the four named stats falls back to the average level.
		switch ((ccTriclopsStatType) LevelStat) {
			case ccTriclopsStatType.Speed: return playerData.LevelSpeed >= MinLevel;
			case ccTriclopsStatType.Power: return playerData.LevelPower >= MinLevel;
			case ccTriclopsStatType.Strenght: return playerData.LevelStrenght >= MinLevel;
			case ccTriclopsStatType.Reaction: return playerData.LevelReaction >= MinLevel;
			default: return playerData.LevelAverage >= MinLevel;
		}
	}
}
