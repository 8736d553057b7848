/*
 * Static holder of the purchase history, read from and written to a BSON file at the IAP receipts
 * path of profile slot 0. LoadOrCreate loads that file if it exists and otherwise creates and
 * saves an empty history. Add loads lazily when History is still null. A separate save-version
 * string lives in PlayerPrefs and reads as "0.0.0" when unset.
 */
using UnityEngine;

public static class ccIapRecords
{
	const string SAVEVERSION_KEY = "iap:savegame_version";
	
	public static string SaveVersion {
		get {
			return PlayerPrefs.HasKey(SAVEVERSION_KEY)
				? PlayerPrefs.GetString(SAVEVERSION_KEY)
				: "0.0.0";
		}
		set {
			PlayerPrefs.SetString(SAVEVERSION_KEY, value);
			PlayerPrefs.Save();
		}
	}
	
	public static ccIapPurchaseHistory History { get; private set; }
	
	//
	// METHODS
	//
	
	public static void ClearKeys() {
		PlayerPrefs.DeleteKey(SAVEVERSION_KEY);
	}
	
	public static bool Exists() {
		var path = ccProfile.GetPath(0, ccPathType.IapReceipts);
		return ccFile.Exists(path);
	}
	
	public static void Create() {
		History = new ccIapPurchaseHistory();
		Debug.Log("IapRecords: created new history");
		Save();
	}
	
	public static void Save() {
		// Calling Save before any load or create only logs and writes nothing.
		if (History == null) {
			Debug.Log("IapRecords: cannot save when history is null");
			return;
		}
		var path = ccProfile.GetPath(0, ccPathType.IapReceipts);
		ccFile.SaveBson(History, path);
	}
	
	public static void Load() {
		var path = ccProfile.GetPath(0, ccPathType.IapReceipts);
		History = ccFile.LoadBson<ccIapPurchaseHistory>(path);
		Debug.Log("IapRecords: loaded history with " + History.Purchases.Count + " records");
	}
	
	public static void LoadOrCreate() {
		if (Exists()) Load();
		else Create();
	}

	//
	// METHODS
	//
	
	public static void Add(ccIapPurchaseRecord record) {
		if (History == null) LoadOrCreate();
		History.Add(record);
	}
}
