/*
 * Static helper that handles every scene change once initialized and fetches update information
 * from the Parse "Updates" table. Init subscribes a handler to the scene manager's SceneChanged
 * event. That handler adjusts NGUI drag thresholds, logs how long the previous scene was shown,
 * restarts the timer, and shows or hides the Windows ad. Init then starts the first update check.
 * CheckForUpdates runs an asynchronous query, and its continuation publishes UpdateInformation and
 * clears the in-progress flag.
 */
using UnityEngine;
using Parse;
using System;

public static class ccTools
{
    public static Boolean IsInitialized { get; private set; }
    public static Boolean IsCheckingForUpdate { get; private set; }
    public static Boolean IsUpdateInformationAvailable { get; private set; }
    public static ccUpdateInformation UpdateInformation { get; private set; }
    /// <summary>
    /// Measured from the moment the SceneChanged handler recorded the current scene.
    /// </summary>
    public static TimeSpan ScreenDuration { get { return DateTime.Now - _screenEnterTimestamp; } }

    private static DateTime _screenEnterTimestamp;
    private static string _currentScene;

    static public void Init()
    {
        // Repeated calls stop here, so the scene handler is subscribed only once.
        if( IsInitialized )
        {
            return;
        }

        ccSceneManager.Instance.SceneChanged += delegate( string newScene )
        {
            refreshCameraSettings( newScene );

            // "ending" current screen duration
            if( !string.IsNullOrEmpty( _currentScene ) )
            {
                var secs = (int) ScreenDuration.TotalSeconds;
                // Seconds are rounded down to a multiple of 5, then clamped to 5..300. For
                // example, 3 becomes 0 and then 5, 47 becomes 45, and 412 becomes 410 and then
                // 300.
                secs -= secs % 5;
                secs = Mathf.Clamp( secs, 5, 300 );

                ccParseManager.Instance.LogScreenChange( _currentScene, secs.ToString() );

            }

            // "starting" new screen duration
            _currentScene = newScene;
            _screenEnterTimestamp = DateTime.Now;


            // Ads show only in the match scene and are hidden on any other scene, loaded or still
            // loading.
            if( newScene == "GameScene" )
            {
                ccWindowsAd.ShowAd();
            }
            else
            {
                ccWindowsAd.HideAd();
            }


        };

        CheckForUpdates();

        IsInitialized = true;
    }

    static public void CheckForUpdates()
    {
        // The throttle applies only once cached update data exists; TimeSinceLastCheck.Minutes is
        // the minutes component of the span, not its total minutes.
        if( ( ccUpdateCacheData.Latest != null ) && !ccUpdateCacheData.IsAllowedToCheck )
        {
            string ss = ( ccUpdateCacheData.TimeSinceLastCheck.Minutes ) + " mins";
            Debug.Log( "Tools: not allowed to check for updates. It's only been: " + ss );

            return;
        }

        // Prevents overlapping queries; the continuation clears this flag on both the failure and
        // success paths.
        if( IsCheckingForUpdate )
        {
            Debug.Log( "Tools: already checking for updates..." );
            return;
        }

        IsCheckingForUpdate = true;

        var columnName = ccUpdateInformation.AppliesToColumnName;

        ParseQuery<ParseObject> query = ParseObject.GetQuery( "Updates" );
        query = query.WhereEqualTo( columnName, true );                 // find the latest ROW for that "Applies To" column
        query = query.OrderByDescending( "createdAt" );                 // ... by latest date created

        query.FirstAsync().ContinueWith( t =>
        {
            if( t.IsFaulted )
            {
                ParseException e = null;
                var ss = string.Empty;
                // Only ParseException messages are gathered; other inner exceptions leave no text
                // in the log.
                foreach( var ex in t.Exception.InnerExceptions )
                {
                    if( ex is ParseException )
                    {
                        e = ex as ParseException;
                        ss += ( e.Message + "\n" );
                    }
                }

                Debug.Log( "Tools: find failed. exceptions: " + ss );
            }
            else
            {
                var pUpdate = t.Result;
                // Each successful check replaces UpdateInformation with a new object, and
                // IsUpdateInformationAvailable stays true from then on.
                UpdateInformation = new ccUpdateInformation();
                UpdateInformation.Load( pUpdate );

                IsUpdateInformationAvailable = true;

                Debug.Log( "Tools: downloaded update information for v" + UpdateInformation.Version );
            }

            IsCheckingForUpdate = false;
        } );

    }

    static void refreshCameraSettings( string activeScene )
    {
        int threshold;

        if( ( activeScene == "GameScene" ) || ( activeScene == "TrainingScene_1" ) )
        {
            // Match and training scenes scale the threshold with screen width. 1080 px / 2.7 gives
            // 400; 480 px gives 177, raised to 200; 2560 px gives 948, lowered to 800.
            threshold = (int) ( Screen.width / 2.7f );
            threshold = Mathf.Clamp( threshold, 200, 800 );
        }
        else
        {
            threshold = 40;
        }

        // Both mouse and touch thresholds are set on the first two NGUI cameras, so NGUICameras
        // must hold at least two.
        Garvitro.Instance.NGUICameras[0].mouseDragThreshold = threshold;
        Garvitro.Instance.NGUICameras[1].mouseDragThreshold = threshold;

        Garvitro.Instance.NGUICameras[0].touchDragThreshold = threshold;
        Garvitro.Instance.NGUICameras[1].touchDragThreshold = threshold;

        Debug.Log( "Tools: threshold changed to " + threshold );
    }
}
