using UnityEngine;

/// <summary>
/// Main audio manager, which singlehandedly controls all music and sound effects in the game. The component is able to
/// play a main theme, a variety of internal ambient/action music played at intervals, as well as individual sound effects.
/// Each eligble audio source (i.e. sound effects), for which the manager is maintainer, exposed to it by the user, will
/// be customized using the manager's properties.
/// 
/// The implementation here is rather minimal, but can be appended by more sophisticated audio collections such as playlists,
/// jukeboxes and more. The identity of the data types is completely public and new common or game-specific methods can be
/// added/aggregated at any point, with minimal impact if any. As usual, use with caution and wait until this script is battle-tested
/// before trusting it 100%.
/// </summary>
public class ccAudioManager : MonoBehaviour
{
   //------------------------------------------------------------------------+
   // CONSTANTS                                                              |
   //------------------------------------------------------------------------+
   private const string _musicSettingKey  = "settings_music_on";
   /// <summary>
   /// Both keys are always written together by saveSettings, so loadSettings checks only the music
   /// key and expects the SFX key to exist too.
   /// </summary>
   private const string _sfxSettingKey = "settings_sfx_on"; 
   
   
   //------------------------------------------------------------------------+
   // VARIABLES: statics                                                     |
   //------------------------------------------------------------------------+
   private static ccAudioManager _instance = null;


   //------------------------------------------------------------------------+
   // VARIABLES: serialized                                                  |
   //------------------------------------------------------------------------+   
   /// <summary>
   /// Specifies whether the manager should start with mained sound or not. This should be loaded
   /// from the local settings file.
   /// </summary>
   public bool IsMusicEnabledToStart;

   /// <summary>
   /// Main theme audio clip that will be played on a loop.
   /// </summary>
   public AudioSource MainTheme;


   /// <summary>
   /// Sound effects attached to generic buttons. This exemplifies the way generic sound effects
   /// will be played throughout the game.
   /// </summary>
   public AudioSource ButtonSfx;



   //------------------------------------------------------------------------+
   // VARIABLES: instance                                                    |
   //------------------------------------------------------------------------+       
   /// <summary>
   /// Internal music-toggle state.
   /// </summary>
   private bool _isMusicEnabled = true;

   /// <summary>
   /// Internal SFX-toggle state.
   /// </summary>
   private bool _isSfxEnabled = true;



   //------------------------------------------------------------------------+
   // PROPERTIES: statics                                                    |
   //------------------------------------------------------------------------+    
   /// <summary>
   /// Direct reference to the Audio Manager instance.
   /// </summary>   
   public static ccAudioManager Instance 
   {
      // Null until the first instance's Awake has run; later duplicates never replace it.
      get { return _instance; }
   }



   //------------------------------------------------------------------------+
   // PROPERTIES: instance                                                   |
   //------------------------------------------------------------------------+   
   /// <summary>
   /// Toggles music on and off, thus muting the main theme track and disabling playback
   /// of auxiliary music audio clips as well.
   /// </summary>
   public bool IsMusicEnabled
   {
      get { return _isMusicEnabled; }
      set 
      {
         _isMusicEnabled = value;
        
         // Only a change of state touches playback: disabling stops a playing theme, enabling
         // starts a stopped one, and any other case leaves the audio alone.
         if(MainTheme.isPlaying)
         {
            if(!_isMusicEnabled) { MainTheme.Stop(); }
         }
         else if(_isMusicEnabled)
         {
            // Looping is forced on here, whatever the inspector value.
            MainTheme.loop = true;
            MainTheme.Play();
         }

         
         // Every assignment, even of an unchanged value, writes and flushes PlayerPrefs.
         saveSettings();

      }
   }


   /// <summary>
   /// Toggles sound effects playback.
   /// </summary>
   public bool IsSfxEnabled
   {
      get { return _isSfxEnabled; }
      set
      {
         _isSfxEnabled = value;

         // SFX muting goes through NGUI's global sound volume: 1 when enabled, 0 when disabled.
         NGUITools.soundVolume = _isSfxEnabled ? 1.0f : 0.0f;

         saveSettings();
      }
   }





   //------------------------------------------------------------------------+
   // PUBLIC INSTANCE METHODS                                                |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Performs the initialization step. This is the preferred instantiation
   /// pattern that should be used when subclassing, instead of the constructor.
   /// </summary>
   public void Awake() 
   {
      // Comparing with this keeps the live instance from destroying itself if Awake runs on it
      // again.
      if(_instance != null && _instance != this)
      {
         // Removes the whole duplicate GameObject, not only this component.
         Destroy(this.gameObject);
      } else
      {
         _instance = this;

         // Settings are loaded before Start reads IsMusicEnabled to decide on playback.
         loadSettings();

         DontDestroyOnLoad(this.gameObject);
         Debug.Log("AudioManager: initialized successfully...");
        
      }             
   }
    

   /// <summary>
   /// Plays the main theme after all entities have been successfully initialized
   /// and all managers are up and running.
   /// </summary>
   public void Start()
   {
      // Reads the property without running its setter, so nothing is saved here. The theme starts
      // only when it is idle and the plugin call returns false.
      if(IsMusicEnabled && !MainTheme.isPlaying && !iOSSoundPlugin.IsMusicPlaying())
      {
         MainTheme.loop = true;
         MainTheme.Play();
      }
   }



   /// <summary>
   /// Callback that is invoked when the application resumes execution, or when the
   /// application enters the foreground.
   /// </summary>
   public void OnEnable()
   {
      // Reloads only the backing fields. Unlike the property setters, this changes neither theme
      // playback nor NGUI's sound volume.
      loadSettings();
   }



   /// <summary>
   /// Callback that is invoked when the application loses or gains focus.
   /// </summary>
   public void OnApplicationFocus(bool hasFocus)
   {
		
      // Rereads the stored values on regaining focus, so values saved while unfocused are picked
      // up.
      if(hasFocus) { loadSettings(); }
   }



   /// <summary>
   /// Plays the main theme.
   /// </summary>
   public void PlayTheme()
   {
      // Unlike the setter and Start, this does not force looping.
      if(IsMusicEnabled) { MainTheme.Play(); }
   }


   /// <summary>
   /// Pauses the main theme.
   /// </summary>
   public void PauseTheme()
   {
      if(MainTheme.isPlaying) { MainTheme.Pause(); }
   }

   
   /// <summary>
   /// Stops playback of the main theme.
   /// </summary>
   public void StopTheme()
   {
      MainTheme.Stop();
   }


   /// <summary>
   /// Simple example of the playing scheme of a button sound effect, which DOES NOT make
   /// use of NGUI and its below SFX playback mechanism.
   /// <see ref="http://www.tasharen.com/forum/index.php?topic=4450.msg22318#msg22318"/>
   /// </summary>
   public void PlayButton()
   {

      // Gated on the local flag, not on NGUI's volume, so this sound follows IsSfxEnabled
      // directly.
      if(_isSfxEnabled && ButtonSfx != null) { ButtonSfx.Play(); }
   }
   
    
	
   //------------------------------------------------------------------------+
   // INTERNAL METHODS                                                       |
   //------------------------------------------------------------------------+	
   private void loadSettings()
   {
      if(PlayerPrefs.HasKey(_musicSettingKey))
      {
         // Any stored value other than 1 reads as disabled.
         _isMusicEnabled = (PlayerPrefs.GetInt(_musicSettingKey) == 1);
         _isSfxEnabled = (PlayerPrefs.GetInt(_sfxSettingKey) == 1);
      } 
      else
      {
         // First run: stores the current values, both on by default, so later loads find the keys.
         saveSettings();
      }
   }
	
	
   private void saveSettings()
   {
      // Booleans are stored as 1 or 0 because PlayerPrefs has no bool type.
      int musicValue = _isMusicEnabled ? 1 : 0;
      int sfxValue = _isSfxEnabled ? 1 : 0;
		
      PlayerPrefs.SetInt(_musicSettingKey, musicValue);
      PlayerPrefs.SetInt(_sfxSettingKey, sfxValue);
      PlayerPrefs.Save();
   }

   
}
