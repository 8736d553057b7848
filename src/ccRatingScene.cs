/*
 * Decides when to ask for a store rating and records the player's answer in PlayerPrefs.
 * IsRatingDue is true only when neither answer is stored and at least MIN_THRESHOLD matches have
 * been played. Both buttons store an answer and push NextScene, which callers such as the main
 * scene set before pushing this scene.
 */
using UnityEngine;


public class ccRatingScene : ccScene
{
    // Constants ===============================================================
    public const string KEY_RATING_YES      = "rating:yes";
    public const string KEY_RATING_NO       = "rating:no";
    public const string KEY_RATING_REQ      = "rating:requestplaycount";
    public const string URL_ANDROID         = "https://play.google.com/store/apps/details?id=com.example.triclopssoccer";
    public const string URL_IOS             = "https://itunes.apple.com/us/app/super-triclops-soccer/id000000000?mt=8";
    public const string URL_WP8             = "http://www.windowsphone.com/en-us/store/app/super-triclops-soccer/00000000-0000-0000-0000-000000000000";
    public const int    MIN_THRESHOLD = 5;
    
    public static string NextScene;
    /// <summary>
    /// The getter checks only that the key exists; the setter stores 1 and saves at once, whatever
    /// value is assigned.
    /// </summary>
    public static bool IsRatingComplete
    {
        get{
            return PlayerPrefs.HasKey(KEY_RATING_YES);
        }
        set
        {
            PlayerPrefs.SetInt(KEY_RATING_YES, 1);
            PlayerPrefs.Save();
        }
    }
    public static bool IsRatingDeclined
    {
        get{
            return PlayerPrefs.HasKey(KEY_RATING_NO);
        }
        set
        {
            PlayerPrefs.SetInt(KEY_RATING_NO, 1);
            PlayerPrefs.Save();
        }
    }
    
    
    public static bool IsRatingDue
    {
        get{
            // If True (complete or declined), return false
            if (IsRatingComplete || IsRatingDeclined)
            {
                return false;
            }
            // Get match played count
            // If min threshold not yet reached, return false
            if (ccPlayerStats.Instance != null)
            {
                int playCount = ccPlayerStats.Instance.NumMatchesPlayed;
                return playCount >= MIN_THRESHOLD;
            }
            else
            {
                return false;
            }
        }
    }
    
    
    // Methods =================================================================
    public override void Start()
    {
    }
    
    
    // Buttons
    public void HandleRate()
    {
        string url = string.Empty;
        // On any other platform url stays empty, so no store page opens, but the answer is still
        // recorded.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                url = URL_ANDROID;
                break;
            case RuntimePlatform.IPhonePlayer:
                url = URL_IOS;
                break;
            case RuntimePlatform.WP8Player:
                url = URL_WP8;
                break;
        }
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
        // Marked complete as soon as Rate is pressed, whether or not a store page opened.
        IsRatingComplete = true;
        ccSceneManager.Instance.Push(this, NextScene);
    }
    
    
    public void HandleDecline()
    {
        IsRatingDeclined = true;
        ccSceneManager.Instance.Push(this, NextScene);
    }
}
