/*
 * Caches the last fetched update information as JSON in the profile, together with the time it was
 * checked. From that cache it decides whether another check is allowed and whether a newer version
 * exists. Latest loads from ccProfile.UpdateCache on first use and returns the in-memory instance
 * afterwards.
 */
using System;
using UnityEngine;

using Newtonsoft.Json;

public class ccUpdateCacheData
{
    public const int MIN_CHECK_WAIT = 1; // minutes

    private static ccUpdateCacheData _instance;
    

    public ccUpdateInformation Information;
    public DateTime LastChecked;

    [JsonIgnore]
    public static ccUpdateCacheData Latest
    {
        get { if(_instance != null) { return _instance; } 
              if(!string.IsNullOrEmpty(ccProfile.UpdateCache))
              {
                   _instance = FromData(ccProfile.UpdateCache);
                    return _instance;
              }
              return null;
            }
        set 
        {
            _instance = value;
        }
    }

    [JsonIgnore]
    public static TimeSpan TimeSinceLastCheck
    { 
        // With no cache the elapsed time is 9999 days, so any wait test passes.
        get { if(Latest == null)
                  return TimeSpan.FromDays(9999);

              return DateTime.Now - Latest.LastChecked;
            }
    }

    [JsonIgnore]
    public static bool IsMoreRecentThanCurrent
    {
        get { return (Latest == null) ? false : Latest.Information.IsMoreRecentThanCurrent; }
    }

    [JsonIgnore]
    public static bool IsAllowedToCheck
    {
        // Checking is allowed with no cache, or once more than MIN_CHECK_WAIT minutes have passed;
        // for example, 30 seconds after a save is 0.5 minutes and is refused.
        get { return (Latest == null) ? true : TimeSinceLastCheck.TotalMinutes > MIN_CHECK_WAIT; }
    }

    public static void Save(ccUpdateInformation info)
    {
        _instance = new ccUpdateCacheData();
        _instance.Information = info;
        _instance.LastChecked = DateTime.Now;

        // The assignment inside this log call is what writes the JSON to the profile, so the save
        // depends on this line.
        Debug.Log("UpdateCacheData: saved! data: "  +
            (ccProfile.UpdateCache = JsonConvert.SerializeObject(_instance))   
            );
    }

    public static ccUpdateCacheData FromData(string data)
    {
        return JsonConvert.DeserializeObject<ccUpdateCacheData>(data);
    }
}
