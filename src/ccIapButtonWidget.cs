/*
 * Shop button for one coin pack. Setting IapType fetches that pack's price and coin amount from
 * the IAP manager and writes them to the labels, and a press passes this widget to the Pressed
 * listeners.
 */
using System;
using UnityEngine;

public class ccIapButtonWidget : MonoBehaviour
{
	private string _iapPrice;
	
	private int _iapType;
	
	//
	// EVENT HANDLERS
	//
	
	public Action<ccIapButtonWidget> Pressed;

	
	//
	// INSPECTOR WIRING
	//
	
	public string IapSku = string.Empty;
	public UILabel CostLabel;
	public UILabel AmountLabel;

    //
    // PROPERTIES
	//

    public string IapPrice {
        get { return _iapPrice; }
        set {
            _iapPrice = value;
            CostLabel.text = _iapPrice;
        }
    }
    
    public int IapType {
        get { return _iapType; }
        set {
            _iapType = value;
            IapPrice = ccIapManager.Instance.GetCoinPackPrice(_iapType);
			// The "#,###" format adds group separators, so 500000 shows as 500,000.
			AmountLabel.text = ccIapManager.GetAmount(_iapType).ToString("#,###");
        }
    }


    //
    // EVENT LISTENERS
	//

	public void HandlePress() { Pressed.Raise(this); }
}
