/*
 * Static catalogue of item descriptions, holding one entry, the bomb. Lookup by type or by SKU
 * returns null when nothing matches, and GetItem wraps a found description in a new item data
 * object.
 */
using System;

public static class ccInventory
{
	//
	// FIELDS
	//
	
	static ccInventoryItemDescription[] _items = new ccInventoryItemDescription[]
	{
		new ccInventoryItemDescription() {
			Type = ccInventoryItemType.Bomb,
			Sku = "item.consumable.bomb",
			Name = "bomb",
			Price = 10000,
			Units = 5,
			MinLevel = 4,
			LevelStat = 0,				
		},
	};
	
	//
	// METHODS
	//

	public static ccInventoryItemDescription Get(ccInventoryItemType itemType) {
		for (int i = _items.Length, j = 0; j < i; j++) {
			if (_items[j].Type == itemType) return _items[j];
		}
		return null;
	}
	
	public static ccInventoryItemDescription Get(string sku) {
		for (int i = _items.Length, j = 0; j < i; j++) {
			if (_items[j].Sku == sku) return _items[j];
		}
		return null;
	}
	
	public static string GetName(ccInventoryItemType item) {
		// Indexes the array by the enum's numeric value, so it needs each type's value to equal
		// its position in _items.
		return _items[(int) item].Name.ToUpper();
	}
	
	public static ccInventoryItemData GetItem(ccInventoryItemType type)
	{
		var description = ccInventory.Get(type);
		if (description != null) {
			return new ccInventoryItemData(description);
		}
		return null;
	}	
}
