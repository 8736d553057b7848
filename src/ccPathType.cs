/// <summary>
/// Eight path kinds, from Profile (0) through IapReceipts (7).
/// </summary>
public enum ccPathType
{
    Profile,
    Season,
    SeasonRecords,
    Squad,
    Inventory,
    Arcade,
	PlayerStats,
	IapReceipts
};
