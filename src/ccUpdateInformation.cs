/*
 * Describes one published app update: a major.minor.build version, a creation date, and for each
 * store platform a download URL and an applies flag. Load fills it from a Parse object whose
 * column names match the fields. The JSON-ignored properties map the running platform to its flag,
 * its column name or its URL, and compare the update's version with the running app's version.
 */
using System;
using Newtonsoft.Json;

using Parse;

public class ccUpdateInformation
{
    /// <summary>
    /// These three numbers build the System.Version compared in IsMoreRecentThanCurrent.
    /// </summary>
    public int Version_Major;
    public int Version_Minor;
    public int Version_Build;
    public DateTime Date;

    /// <summary>
    /// Each URL starts as the bare scheme until Load replaces it.
    /// </summary>
    public string URL_iOS = "http://";
    public bool AppliesTo_iOS;

    public string URL_Android = "http://";
    public bool AppliesTo_Android;

    public string URL_WindowsPhone = "http://";
    public bool AppliesTo_WindowsPhone;

    public string URL_WindowsStore = "http://";
    public bool AppliesTo_WindowsStore;

    public string URL_MacStore = "http://";
    public bool AppliesTo_MacStore;

    [JsonIgnore]
    public Version Version
    {
        // The result is a three-part System.Version, compared by major, then minor, then build;
        // for example, 1.4.0 is newer than 1.3.9.
        get { return new Version(Version_Major, Version_Minor, Version_Build); }
    }

    [JsonIgnore]
    public bool IsMoreRecentThanCurrent
    {
        get 
        {   var v = Version; 
            // The running version comes from a singleton's Version property. The strict
            // greater-than means an equal version is not reported as newer.
            var current = Garvitro.Instance.Version;

            return (v > current);
        }
    }

    [JsonIgnore]
    public bool IsApplicableToPlatform
    {
        get 
        {
            // The three Metro processor types share the Windows Store flag; any unlisted platform
            // returns false, so no update applies there.
            switch (UnityEngine.Application.platform)
            {
                case UnityEngine.RuntimePlatform.Android:
                    return AppliesTo_Android;
                case UnityEngine.RuntimePlatform.IPhonePlayer:
                    return AppliesTo_iOS;
                case UnityEngine.RuntimePlatform.WP8Player:
                    return AppliesTo_WindowsPhone;
                case UnityEngine.RuntimePlatform.OSXPlayer:
                    return AppliesTo_MacStore;
                case UnityEngine.RuntimePlatform.MetroPlayerX64:
                    return AppliesTo_WindowsStore;
                case UnityEngine.RuntimePlatform.MetroPlayerARM:
                    return AppliesTo_WindowsStore;
                case UnityEngine.RuntimePlatform.MetroPlayerX86:
                    return AppliesTo_WindowsStore;
                case UnityEngine.RuntimePlatform.OSXEditor:
                    return AppliesTo_WindowsStore;
                case UnityEngine.RuntimePlatform.WindowsEditor:
                    return AppliesTo_WindowsStore;

                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// The property is static because it depends only on the running platform. It returns the name
    /// of the Parse column that holds this platform's applies flag, and unlisted platforms fall
    /// back to the Android column.
    /// </summary>
    [JsonIgnore]
    public static string AppliesToColumnName
    {   
        get {
            switch (UnityEngine.Application.platform)
            {
                case UnityEngine.RuntimePlatform.Android:
                    return "AppliesTo_Android";
                case UnityEngine.RuntimePlatform.IPhonePlayer:
                    return "AppliesTo_iOS";
                case UnityEngine.RuntimePlatform.WP8Player:
                    return "AppliesTo_WindowsPhone";
                case UnityEngine.RuntimePlatform.OSXPlayer:
                    return "AppliesTo_MacStore";
                case UnityEngine.RuntimePlatform.MetroPlayerX64:
                    return "AppliesTo_WindowsStore";
                case UnityEngine.RuntimePlatform.MetroPlayerARM:
                    return "AppliesTo_WindowsStore";
                case UnityEngine.RuntimePlatform.MetroPlayerX86:
                    return "AppliesTo_WindowsStore";
                case UnityEngine.RuntimePlatform.OSXEditor:
                    return "AppliesTo_WindowsStore";
                case UnityEngine.RuntimePlatform.WindowsEditor:
                    return "AppliesTo_WindowsStore";

                default:
                    return "AppliesTo_Android";
            }
        }
    }

    /// <summary>
    /// Returns the store link for the running platform, or an empty string on an unlisted one.
    /// </summary>
    [JsonIgnore]
    public string PlatformURL
    {
        get {
            switch (UnityEngine.Application.platform)
            {
                case UnityEngine.RuntimePlatform.Android:
                    return URL_Android;
                case UnityEngine.RuntimePlatform.IPhonePlayer:
                    return URL_iOS;
                case UnityEngine.RuntimePlatform.WP8Player:
                    return URL_WindowsPhone;
                case UnityEngine.RuntimePlatform.OSXPlayer:
                    return URL_MacStore;
                case UnityEngine.RuntimePlatform.MetroPlayerX64:
                    return URL_WindowsStore;
                case UnityEngine.RuntimePlatform.MetroPlayerARM:
                    return URL_WindowsStore;
                case UnityEngine.RuntimePlatform.MetroPlayerX86:
                    return URL_WindowsStore;
                case UnityEngine.RuntimePlatform.OSXEditor:
                    return URL_Android;
                case UnityEngine.RuntimePlatform.WindowsEditor:
                    return URL_Android;

                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// Each Get reads the column with the same name as the field, with that field's type.
    /// </summary>
    public void Load(ParseObject obj)
    {
        Version_Major = obj.Get<int>("Version_Major");
        Version_Minor = obj.Get<int>("Version_Minor");
        Version_Build = obj.Get<int>("Version_Build");

        AppliesTo_iOS = obj.Get<bool>("AppliesTo_iOS");
        AppliesTo_Android = obj.Get<bool>("AppliesTo_Android");
        AppliesTo_WindowsPhone = obj.Get<bool>("AppliesTo_WindowsPhone");
        AppliesTo_WindowsStore = obj.Get<bool>("AppliesTo_WindowsStore");
        AppliesTo_MacStore = obj.Get<bool>("AppliesTo_MacStore");

        URL_iOS = obj.Get<string>("URL_iOS");
        URL_Android = obj.Get<string>("URL_Android");
        URL_WindowsPhone = obj.Get<string>("URL_WindowsPhone");
        URL_WindowsStore = obj.Get<string>("URL_WindowsStore");
        URL_MacStore = obj.Get<string>("URL_MacStore");

        // The date comes from the object's CreatedAt, not from a column. CreatedAt is nullable, so
        // this cast throws when the object has no creation time.
        Date = (DateTime)obj.CreatedAt;
    }
}
