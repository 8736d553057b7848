/*
 * Loads and saves a team's season records file, using the same versioned scheme as the season. It
 * stores its own version key and reads JSON when that key is older than 0.6.0, otherwise BSON.
 * `Save` always writes BSON and then stores the app version, so later loads use BSON. The file
 * path comes from the team's country.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public static class ccSeasonRecordsHelper
{
	private const string		SAVEVERSION_KEY	= "season_records_helper:savegame_version";
	
	public static string SaveVersion
	{
		get
		{
			if (PlayerPrefs.HasKey(SAVEVERSION_KEY))
				return PlayerPrefs.GetString(SAVEVERSION_KEY);
			
			// A missing key reads as "0.0.0", which selects the JSON loader.
			return "0.0.0";
		}
		set
		{
			PlayerPrefs.SetString (SAVEVERSION_KEY, value);
			PlayerPrefs.Save();
		}
	}

	public static void ClearKeys()
	{
		PlayerPrefs.DeleteKey(SAVEVERSION_KEY);
	}
	
	public static ccSeasonRecords Load(ccCountries country)
	{
		Version ver = new Version(SaveVersion);
		Version rev01 = new Version("0.6.0");
		
		if (ver >= rev01){
			return load_R01(country);
		}
		else{
			return load_R00(country);
		}
	}
	
	static ccSeasonRecords load_R00(ccCountries country)
	{
		string path = ccProfile.GetPath(country, ccPathType.SeasonRecords);
		string json = ccFile.Load(path);
		
		Debug.Log("SeasonRecordHelper: loaded season records, using load_R00");
		// Returns whatever the JSON yields for the file's contents.
		return JsonConvert.DeserializeObject<ccSeasonRecords>(json);
	}
	
	static ccSeasonRecords load_R01(ccCountries country)
	{
		string path = ccProfile.GetPath(country, ccPathType.SeasonRecords);
		
		// A missing or unreadable file leaves record null, which callers take as no records.
		ccSeasonRecords record = ccFile.LoadBson<ccSeasonRecords>(path);
		
		Debug.Log("SeasonRecordHelper: loaded season records for " + ccCountryInfo.GetName(country) + ", using load_R01");
		return record;
	}
	
	public static void Save(ccSeasonRecords record)
	{
		save_R01(record);
		
		// The version is written only after the file has been saved.
		SaveVersion = Garvitro.Instance.Version.ToString();
	}

	static void save_R00(ccSeasonRecords record)
	{
		// The file location follows the record's own `TeamIndex`, so that field must be set before
		// saving.
		ccCountries country = (ccCountries)record.TeamIndex;
		
		string path = ccProfile.GetPath(country, ccPathType.SeasonRecords);
		string json = JsonConvert.SerializeObject(record);

		ccFile.Save(json, path);
		Debug.Log("SeasonRecordHelper: successfully saved to file:" + path + ", using save_R00");
	}
	
	static void save_R01(ccSeasonRecords record)
	{
		ccCountries country = (ccCountries)record.TeamIndex;
		
		string path = ccProfile.GetPath(country, ccPathType.SeasonRecords);

		ccFile.SaveBson(record, path);

		Debug.Log("SeasonRecordHelper: successfully saved to file:" + path + ", using save_R01");
	}
}
