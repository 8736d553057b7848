/*
 * Shop row for one inventory item. Assigning Data fills the name, level and price labels and calls
 * Refresh. Refresh shows the owned quantity, or LOCKED when PlayerData does not meet the item's
 * level requirement. It also colours the price red when the current profile cannot afford it,
 * enables the buy button only when unlocked, and switches between the locked and unlocked
 * containers. PlayerData must be set before Data, and Data before Start, because Refresh reads
 * both.
 */
using System;
using UnityEngine;

public class ccInvItemPurchaseWidget : MonoBehaviour
{
	//
	// EVENT HANDLERS
	//
	
	public Action<ccInvItemPurchaseWidget> Pressed;


    //
    // INSPECTOR WIRING
    //

    public UILabel NameLabel;
    public UILabel QtyLabel;
    public UILabel PriceLabel;
    public UILabel LevelLabel;
    public UIButton PurchaseButton;
    
    //
    // INSPECTOR SETTINGS
    //
    
    public GameObject UnlockedContainer;
    public GameObject LockedContainer;
    
    //
    // FIELDS
    //
    
    ccInventoryItemDescription _itemData;

    //
    // PROPERTIES
    //
    
    public bool IsUnlocked {
    	get { return _itemData.CheckIsUnlocked(PlayerData); }
    }
    
    public ccTriclopsData PlayerData { get; set; }
	

    public ccInventoryItemDescription Data {
        get { return _itemData; }
        set {
            _itemData = value;
            // For example, the name bomb shows as BOMBs.
            NameLabel.text = _itemData.Name.ToUpper() + "s";
            LevelLabel.text = "LVL " + _itemData.MinLevel;
            
            var price = _itemData.Price;
            // The "#,###" format turns zero into an empty string, so zero is written out as "0";
            // 10000 shows as 10,000.
            PriceLabel.text = price == 0 ? "0" : price.ToString("#,###");

			Refresh();
        }
    }

    
    //
    // MONOBEHAVIOUR METHODS
    //

    public void Start() {
		Refresh();
    }
    
   	//
   	// EVENT LISTENERS
   	//
   	
    public void HandlePress() { Pressed.Raise(this); }
    
    
    //
    // UTILITY METHODS
    //
    
    public void Refresh() {
		if (IsUnlocked) {
    		var item = ccProfile.Current.GetItem(_itemData.Type);
			var qty = item == null ? 0 : item.Qty;
	        // The same zero case as the price label: "#,###" alone would leave the label empty for
	        // zero.
	        QtyLabel.text = qty == 0 ? "0" : qty.ToString("#,###");
		}
		else {
    		QtyLabel.text = "LOCKED";
		}
		
		// price color check        
        var coins = ccProfile.Current.Coins;
        var isAffordable = coins >= Data.Price;
        PriceLabel.color = isAffordable ? Color.white : Color.red;
        PurchaseButton.isEnabled = IsUnlocked;

		ccUtils.SetVisibility(UnlockedContainer, IsUnlocked);
		ccUtils.SetVisibility(LockedContainer, !IsUnlocked);
    }
}
