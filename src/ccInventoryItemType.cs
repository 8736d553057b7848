/// <summary>
/// Inventory item kinds; Bomb, with value 0, is the only member.
/// </summary>
public enum ccInventoryItemType
{
    Bomb,
};
