/*
 * Singleton that runs coin-pack purchases through Unibill and keeps a saved record of each one.
 * PurchaseCoinPack saves a new record, keeps its callback in _pendingPurchases, sets the saved
 * pending flag and starts the store purchase. The Unibill complete, cancel and fail events then
 * find the record by SKU, update and save it, call the callback and drop the entry. When the
 * biller reports ready, SyncPurchases runs; if the pending flag survived from an earlier session,
 * it credits coins for records that are completed but still have the default status.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ccIapManager
{
	//
	// CONSTANTS
	//
	
	public static string[] IAP_COINPACK_SKUS = new string[] {
		"com.garvitro.triclopssoccer.v2014.iap.1", // get 100,000 coins
		"com.garvitro.triclopssoccer.v2014.iap.2", // get 500,000 coins
		"com.garvitro.triclopssoccer.v2014.iap.3" // get 5,000,000 coins
	};
	
	/// <summary>
	/// Coin amounts in the same order as IAP_COINPACK_SKUS, so one index (from GetSkuIndex, or
	/// packNumber - 1) reads both arrays.
	/// </summary>
	public static int[] IAP_COINPACK_AMOUNTS = new int[] {
		100000,
		500000,
		5000000
	};
	
    public const string IAP_FAIL_SKU = "IAP_FAILED";
    /// <summary>
    /// PlayerPrefs key whose presence alone marks a purchase that was started and not yet settled;
    /// see IsIapPending.
    /// </summary>
    public const string IAP_PENDING_KEY = "iap:pending_key";

    
	//
	// FIELDS
	//
	
	static ccIapManager _instance;
	Dictionary<ccIapPurchaseRecord, Action<string>> _pendingPurchases = new Dictionary<ccIapPurchaseRecord, Action<string>>();


	//
	// PROPERTIES
	//
	
	public static ccIapManager Instance {
		get {
			// The first access creates the instance, which also hooks the Unibill events and
			// starts Unibill initialisation.
			if (_instance == null) Initialize();
			return _instance;
		}
	}
	
    public static bool IsIapPending {
        get { return PlayerPrefs.HasKey(IAP_PENDING_KEY); }
        // True stores the key and false deletes it; both save PlayerPrefs at once, so the flag
        // outlasts a quit.
        set {
            if (value) { PlayerPrefs.SetInt(IAP_PENDING_KEY, 1); }
            else {
                if (PlayerPrefs.HasKey(IAP_PENDING_KEY)) PlayerPrefs.DeleteKey(IAP_PENDING_KEY);
            }
            
            PlayerPrefs.Save();
        }        
    }
    
	public bool IsReady { get; private set; }


    //
	// CONSTRUCTOR
	//
	
	private ccIapManager() {
		Unibiller.onBillerReady += (state) => {
			// Any state other than CRITICAL_ERROR counts as ready.
			IsReady = state != UnibillState.CRITICAL_ERROR;			
			if (IsReady) {
				SyncPurchases();			
			}
		};
		
		// Cancel and fail share one handler, so the caller gets IAP_FAIL_SKU for both.
		Unibiller.onPurchaseComplete += (item) => handlePurchaseSucceeded(item);
		Unibiller.onPurchaseCancelled += (item) => handlePurchaseFailed(item);
		Unibiller.onPurchaseFailed += (item) => handlePurchaseFailed(item);

		Unibiller.Initialise();
	}


    //
	// PUBLIC METHODS
	//
	
	public static void Initialize() {
		if (_instance == null) _instance = new ccIapManager();
	}
	
	public void SyncPurchases() {
		ccIapRecords.LoadOrCreate();
		if (IsIapPending) {
			var purchases = ccIapRecords.History.Purchases;
			foreach (var record in purchases) {
				// Credits only records already marked completed whose status was never moved off
				// the default; RestorePurchase then sets Success, so the same record is not
				// credited twice.
				if (!record.IsCompleted || record.Status != default(ccIapPurchaseResult)) continue;				
				RestorePurchase(record);
			}
		}
	
		// Cleared whether or not any record was restored.
		IsIapPending = false;
	}
	
	public void RestorePurchase(ccIapPurchaseRecord record) {
		var sku = record.Sku;
		var skuIndex = GetSkuIndex(sku);
		var amount = IAP_COINPACK_AMOUNTS[skuIndex];
		
		ccProfile.Current.AddCoinsPurchased(amount);
		ccProfile.Save();
		
		record.Status = ccIapPurchaseResult.Success;
		ccIapRecords.Save();
		
		Debug.Log("IapManager: restored coins. amount: " + amount);
	}
	
	public void PurchaseCoinPack(int packNumber, Action<string> callback) {
		// packNumber is 1-based: pack 2 maps to index 1, the second SKU.
		var packIndex = packNumber - 1;
		var sku = IAP_COINPACK_SKUS[packIndex];
	
		// When not ready, or when this SKU is already pending, it returns without calling the
		// callback.
		if (!IsReady) {
			Debug.Log("IapManager: Unibill isn't ready... Aborting purchase.");
			return;
		}
	
		// Allows at most one pending purchase per SKU.
		if (isPurchasePending(sku)) {
			Debug.Log("IapManager: already waiting to purchase "
				+ sku + ", ignoring purchase request"
			);
			return;
		}

		// store the purchase is in the records
		var record = new ccIapPurchaseRecord(sku);
		// The record is saved before the store purchase starts, so it is on disk even if the app
		// stops before Unibill answers.
		ccIapRecords.Add(record);
		ccIapRecords.Save();

		// save the purchase record stuff
		Debug.Log("IapManager: starting purchase of pack " + sku);
		_pendingPurchases.Add(record, callback);
		IsIapPending = true;

		Unibiller.initiatePurchase(sku, string.Empty);
	}

	public string GetCoinPackPrice(int packNumber) {
		if (!IsReady) {
			Debug.Log("IapManager: Unibill isn't ready...");
			// Placeholder price text shown until Unibill is ready.
			return "$-.--";
		}

		var packIndex = packNumber - 1;        
		var item = Unibiller.GetPurchasableItemById(IAP_COINPACK_SKUS[packIndex]);
		return item.localizedPriceString;
	}
	
	public static int GetAmount(int packNumber) {
		var packIndex = packNumber - 1;
		return IAP_COINPACK_AMOUNTS[packIndex];
	}

	public static int GetSkuIndex(string sku) {
		// Linear search that returns -1 when the SKU is not one of the coin packs.
		for (int i = IAP_COINPACK_SKUS.Length, j = 0; j < i; j++) {
			if (sku == IAP_COINPACK_SKUS[j]) return j;
		}
		return -1;
	}

    
	//
	// EVENTS HANDLERS
	//

    private void handlePurchaseSucceeded(PurchasableItem item) {
		// Only purchases started by this instance are in _pendingPurchases; any other item is
		// logged and ignored.
		var record = getPendingPurchase(item.Id);
		if (record == null) {
			Debug.Log("IapManager: not expecting purchase of " + item.Id + " ignoring purchase complete");
			return;
		}
		
		// Marking the record completed and saving it before the callback lets SyncPurchases credit
		// the coins on a later start if the Success status below is never saved.
		record.IsCompleted = true;
		record.UpdatedAt = DateTime.Now;
		ccIapRecords.Save();
    	
    	// raise the event
    	var callback = _pendingPurchases[record];
		callback.Raise(item.Id);
		
		// Setting Success after the callback marks the coins as granted, so SyncPurchases skips
		// this record.
		record.Status = ccIapPurchaseResult.Success;
		record.UpdatedAt = DateTime.Now;
		ccIapRecords.Save();
		
		// unregister the event and purchase data
		_pendingPurchases.Remove(record);
		// The saved pending flag stays set while other purchases are still outstanding.
		IsIapPending = _pendingPurchases.Count > 0;
		Debug.Log("IapManager: finished purchase of " + item.Id);
    }

    private void handlePurchaseFailed(PurchasableItem item) {
		var record = getPendingPurchase(item.Id);
		if (record == null) {
			Debug.Log("IapManager: not expecting purchase of " + item.Id + " ignoring purchase fail");
			return;
		}
		
		// A failed or cancelled record is completed with Fail status, so SyncPurchases never
		// credits it.
		record.IsCompleted = true;
		record.Status = ccIapPurchaseResult.Fail;
		record.UpdatedAt = DateTime.Now;
		ccIapRecords.Save();
		
    	// raise the event
    	var callback = _pendingPurchases[record];
		callback.Raise(IAP_FAIL_SKU);
			
    	// unregister the event and purchase data
		_pendingPurchases.Remove(record);
		IsIapPending = _pendingPurchases.Count > 0;
        Debug.Log("IapManager: failed to purchase " + item.Id);
    }
	

    //
    // UTILITIES
    //
	            
    private bool isPurchasePending(string sku) {
        return getPendingPurchase(sku) != null;
    }
    
    private ccIapPurchaseRecord getPendingPurchase(string sku) {
    	// Matches by SKU; PurchaseCoinPack refuses duplicates, so there is at most one entry per
    	// SKU.
    	foreach (var entry in _pendingPurchases) { 
    		if (entry.Key.Sku == sku) return entry.Key;
    	}
    	return null;
    }
}
