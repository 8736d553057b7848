using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;


/// <summary>
/// Convinience/cross-cutting API for all entities.
/// </summary>
public class Garvitro : MonoBehaviour
{
   //------------------------------------------------------------------------+
   // CONSTANTS                                                              |
   //------------------------------------------------------------------------+   
   private const string KEY_FIRSTRUN         = "sw_firstrun";
   /// <summary>
   /// Counts app launches. It advances once in the first instance's init, not on every scene load.
   /// </summary>
   private const string KEY_NUMSESSIONS      = "sw_numsessions";
   private const string KEY_RATINGDECLINED   = "sw_ratingdeclined";

   /// <summary>
   /// Rating may be asked from the third counted session onward: NumSessions 3 passes, 2 does not.
   /// </summary>
   private const int    RATE_ASK_THRESHOLD   = 3;

   
   //------------------------------------------------------------------------+
   // VARIABLES: statics                                                     |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Garvitro component instance. We are using Singleton pattern here to ensure
   /// that only one framework component will be instantiated access Scene.
   /// </summary>
   private static Garvitro _instance = null;
   


   //------------------------------------------------------------------------+
   // VARIABLES: serialized                                                  |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Game version number, major component.
   /// </summary>
   public int VersionNumber_Major = 0;

   /// <summary>
   /// Game version number, minor component.
   /// </summary>
   public int VersionNumber_Minor = 0;

   /// <summary>
   /// Game version number, revision component.
   /// </summary>
   public int VersionNumber_Revision = 0;

   /// <summary>
   /// Game version number, build component.
   /// </summary>
   public int VersionNumber_Build = 0;


   /// <summary>
   /// List of NGUI camera in current scene. Used extensively when processing NGUI input.
   /// </summary>
   public UICamera[] NGUICameras;


   /// <summary>
   /// Applied in Start to Application.targetFrameRate. A value of 60 requests at most 60 frames per
   /// second.
   /// </summary>
   public int TargetFrameRate = 60;
   


   //------------------------------------------------------------------------+
   // VARIABLES: instance                                                    |
   //------------------------------------------------------------------------+
   public BuildPlusSO BuildPlus;
	


   //------------------------------------------------------------------------+
   // PROPERTIES: statics                                                    |
   //------------------------------------------------------------------------+   
   /// <summary>
   /// Direct reference to the Game instance.
   /// </summary>
   public static Garvitro Instance
   {
      get{ return _instance; }
   }



   //------------------------------------------------------------------------+
   // PROPERTIES: instance                                                   |
   //------------------------------------------------------------------------+	
   /// <summary>
   /// Whether this instance has been properly initialized.
   /// </summary>
   public bool IsInitialized 
   { 
      get;
      private set;
   }


   /// <summary>
   /// Whether the current application has been run on this device for the first time.
   /// </summary>
   public bool IsFirstRun
   {
      get;
      private set;
   }


   public int NumSessions
   {
      get;
      private set;
   }


   /// <summary>
   /// Rate-on-DAT-app is done at application-level mechanism. If user declines, 
   /// we never ask again.
   /// </summary>
   /// <see href="http://developer.apple.com/library/ios/#qa/qa1685/_index.html"/>
   private bool isRatingDeclinedByUser;
   public bool IsRatingDeclinedByUser
   {
      get{ return isRatingDeclinedByUser; }
      private set{ isRatingDeclinedByUser = value; }
   }
   

   /// <summary>
   /// Determines whether the current application state allows for an 'Ask for rating' 
   /// message to be displayed. Application-level booleans that control this are IsRatingDeclined 
   /// and RatingAskCount.
   /// 
   /// rating is only available after <paramref name="RATE_ASK_THRESHOLD"/> number
   /// of sessions have occurred, so that the user has effectively played the game for
   /// at least one session before. we shouldn't ask for rating until we believe the
   /// user actually enjoyed his first serious-test-like session; this is important to
   /// ensure more true positives (user rates & gives 5 stars).
   /// </summary>
   public bool IsAllowedToAskForRating
   {
      get
      {
         // Both conditions must hold. For example, NumSessions 5 with a stored decline still
         // returns false.
         return NumSessions >= RATE_ASK_THRESHOLD && !IsRatingDeclinedByUser;
      }
   }


   public bool IsMobile
   {
      get
      {
         // Only these three runtime platforms count as mobile. The editor and desktop players
         // report false.
         return Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.WP8Player;
      }
   }


   public Version Version
   {
      // The three-argument constructor fills Major, Minor and Build, and the revision field is not
      // passed. Major 1, minor 2, build 7 gives "1.2.7".
      get{ return new Version(VersionNumber_Major, VersionNumber_Minor, VersionNumber_Build); }
     
   } 



   //------------------------------------------------------------------------+
   // PUBLIC INSTANCE METHODS                                                |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Perform the initialization step. This is the preferred instantiation
   /// pattern that should be used when subclassing, instead of the constructor.
   /// </summary>
   public void Awake() 
   {
      // The first instance wins. Any later copy is destroyed, and the static reference stays on
      // the original.
      if(_instance != null)
      {
         Destroy(this.gameObject);
      } 
      else 
      {
         _instance = this;
		 // init runs only for the surviving instance, so the session counter advances once per
		 // launch.
		 _instance.init();

         // Kept across scene loads so the singleton and its session data persist.
         DontDestroyOnLoad(this.gameObject);
      }

      // Overwrites the inspector version fields with the values from BuildPlus, when it holds one.
      BuildPlus.Version ver = BuildPlus.build.CurrentVersion;
      if(ver == null) { return; }

      VersionNumber_Major = ver.major;
      VersionNumber_Minor = ver.minor;
      VersionNumber_Build = ver.build;
   }



   public void Start()
   {
      Application.targetFrameRate = TargetFrameRate;
   }

      
   public void AskForRating()
   {
      // firstly, assert whether application allows for rating at the moment.
      if(!IsAllowedToAskForRating)
      {
         Debug.Log("Garvitro: not allowed to ask for rating! Aborting...");
         return;
      }

      
   }
   


   /// <summary>
   /// Invoke when user declines the rate message. Makes sure we never ask about
   /// rating again. <see ref="http://design.tutsplus.com/articles/how-to-nicely-ask-users-to-review-your-app--cms-21673"/>
   /// </summary>
   public void DeclineRating()
   {
      // already declined (should never be called anyway)
      if(IsRatingDeclinedByUser) { return; }

      // Setting the flag as well as the key means the current session stops asking at once, not
      // only after a restart.
      IsRatingDeclinedByUser = true;
      PlayerPrefs.SetInt(KEY_RATINGDECLINED, 1);
      PlayerPrefs.Save();
   }



   //------------------------------------------------------------------------+
   // INTERNAL METHODS                                                       |
   //------------------------------------------------------------------------+
   private void init()
   {
      // The first-run key is the only first-run test. Clearing PlayerPrefs makes the next launch a
      // first run again.
      IsFirstRun              = !PlayerPrefs.HasKey(KEY_FIRSTRUN);
      // Presence of the key counts as declined; the stored value is not read.
      IsRatingDeclinedByUser  = PlayerPrefs.HasKey(KEY_RATINGDECLINED);

      if(IsFirstRun)
      {
         PlayerPrefs.SetInt(KEY_FIRSTRUN, 1);
         PlayerPrefs.SetInt(KEY_NUMSESSIONS, 1);

         NumSessions = 1;
      }
      else
      {
         // The first run stored session 1, so this launch counts on from it.
         NumSessions = PlayerPrefs.GetInt(KEY_NUMSESSIONS);
         NumSessions++;
         PlayerPrefs.SetInt(KEY_NUMSESSIONS, NumSessions);
      }

      // One flush covers every key written above.
      PlayerPrefs.Save();

      
   }
}
