/*
 * Per-player inventory entry: type, SKU and name copied from a catalogue description, plus an
 * owned quantity. Description looks the catalogue entry up again by Type on every read and is left
 * out of JSON.
 */
using System;
using Newtonsoft.Json;

public class ccInventoryItemData
{
	//
	// SERIALIZABLE MEMBERS
	//

	public ccInventoryItemType Type { get; set; }
	public string Sku { get; set; }
	public string Name { get; set; }
	public int Qty { get; set; }
	
	//
	// WRAPPER PROPERTIES
	//
	
	[JsonIgnore]
	public ccInventoryItemDescription Description {
		get { return ccInventory.Get(Type); }
	}


    //
    // METHODS
	//
	
	public ccInventoryItemData() : base() {}
	
	public ccInventoryItemData(ccInventoryItemDescription description) : this() {
		// Qty is not copied and keeps its default of 0.
		CopyFrom(description);
	}
	
	public void CopyFrom(ccInventoryItemDescription description) {
		Type = description.Type;
		Sku = description.Sku;
		Name = description.Name;
	}
}
