using UnityEngine;

public class ccTrainingScene : ccScene
{
	#region Public variables
	public static string NextScene;
	public GameObject BackButton;
	#endregion
	
	#region Private variables
	private bool _isAllowedToQuit;
	#endregion
	
	#region MonoBehaviour methods
	public override void Awake()
	{
		// The exclusion flag is set before base.Awake, and the theme is paused for training.
		ShouldExcludeFromSceneStack = true;
		
		base.Awake();
		
		// Pause the main theme
		if (ccAudioManager.Instance != null)
		{
			ccAudioManager.Instance.MainTheme.Pause();
		}
	}
	
	public override void Start()
	{
		// Leaving is only allowed once basic training is complete, either from an earlier session
		// or through the event below.
		_isAllowedToQuit = ccProfile.IsBasicTrainingComplete;
		
		// Enable/Disable Back Button
		if (_isAllowedToQuit)
		{
			ccUtils.Show(BackButton);
		}
		else
		{
			ccUtils.Hide(BackButton);
		}
		
		// For back-handling after basic training is complete
		ccTrainingDirector.Instance.BasicTrainingComplete += () => 
		{
			_isAllowedToQuit = true;
		};
	}
	
	public override void Update()
	{
		// Allow escape upon basic training completed
		if (_isAllowedToQuit && Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape restores the theme before going back, because Awake paused it.
			if (ccAudioManager.Instance != null)
			{
				ccAudioManager.Instance.PlayTheme();
			}
			
			ccSceneManager.Instance.Back(this);
		}
	}

	public void HandleDone()
	{
		// restore the theme unless going to the match scene
        if (NextScene != "GameScene" && ccAudioManager.Instance != null)
        {
            ccAudioManager.Instance.PlayTheme();
        }

        ccSceneManager.Instance.Push(this, NextScene);
	}
	#endregion
}
