/*
 * Coin shop panel with three pack buttons numbered 1 to 3. Start wires each button to a purchase
 * of its pack and sets the button types, which fetches prices from the IAP manager. Show plays the
 * enter animations and scales up the shade, and IsVisible turns true only when the first enter
 * animation completes. Hide clears IsVisible at once and plays the exit animations. A press starts
 * at most one purchase at a time, and its callback credits coins on success, logs the SKU and
 * hides the panel.
 */
using System;
using UnityEngine;

public class ccIapWidget : MonoBehaviour
{
	//
	// EVENT HANDLERS
	//
	
	public Action<bool> VisibilityChanged;
	
	
	//
	// INSPECTOR WIRING
	//
	
	public ccIapButtonWidget IapWidget_Small;
	public ccIapButtonWidget IapWidget_Medium;
	public ccIapButtonWidget IapWidget_Large;
	
	public ccTransformBase[] EnterAnimations;
	public ccTransformBase[] ExitAnimations;
	
	public bool IsVisible;
	
	public GameObject Shade;
	

    //
	// FIELDS
	//
	
	private bool _isPurchasePending;
	
	/// <summary>
	/// Shade scale while the panel is shown; the shade is zeroed at start and again after the exit
	/// animation.
	/// </summary>
	private Vector3 _shadeScale = new Vector3(0.01f, 0.01f, 1f);

    
	//
	// MONOBEHAVIOUR METHODS
	//

	public void Start() {
		IapWidget_Small.Pressed += (widget) => handlePurchase(1);
		IapWidget_Medium.Pressed += (widget) => handlePurchase(2);
		IapWidget_Large.Pressed += (widget) => handlePurchase(3);
		
		IapWidget_Small.IapType = 1;
		IapWidget_Medium.IapType = 2;
		IapWidget_Large.IapType = 3;
		
		EnterAnimations[0].Completed += (transform) => { 
			IsVisible = true;
			VisibilityChanged.Raise(IsVisible);
		};
		
		ExitAnimations[0].Completed += (transform) => { 
			Shade.transform.localScale = Vector3.zero;
			VisibilityChanged.Raise(IsVisible);
		};
		
		Shade.transform.localScale = Vector3.zero;
	}
	

    //
	// PUBLIC METHODS
	//
	
	public void Show() {
		for (int i = EnterAnimations.Length, j = 0; j < i; j++) {
			EnterAnimations[j].Play(true);			
		}
		
		Shade.transform.localScale = _shadeScale;
	}

	
	public void Hide() {
		for (int i = ExitAnimations.Length, j = 0; j < i; j++) {
			ExitAnimations[j].Play(true);			
		}
		
		IsVisible = false;
	}

	
	//
	// EVENT LISTENERS
	//

	public void HandleCancelPressed() {
		Hide();
	}


    //
    // UTILITIES
    //
    
    void handlePurchase(int packNumber) {
    	// Presses are ignored until the enter animation has finished, and while a purchase is
    	// outstanding.
    	if (!IsVisible || _isPurchasePending) return;
    
    	_isPurchasePending = true;
    	ccIapManager.Instance.PurchaseCoinPack(packNumber, new Action<string>(purchaseCallback));
    }
    
    void purchaseCallback(string sku) {
		if (sku == ccIapManager.IAP_FAIL_SKU) {
			Debug.Log("IapWidget: purchase failed");
		}
		else {
			// On success the SKU maps back to its amount; for example the second pack's SKU gives
			// index 1 and 500,000 coins.
			var skuIndex = ccIapManager.GetSkuIndex(sku);
			var amount = ccIapManager.IAP_COINPACK_AMOUNTS[skuIndex];

			ccProfile.Current.AddCoinsPurchased(amount);
			ccProfile.Save();
			Debug.Log("IapWidget: added coins. amount: " + amount);
		}
		
		ccParseManager.Instance.LogIAP(sku);
		_isPurchasePending = false;
		Hide();
    }
}
