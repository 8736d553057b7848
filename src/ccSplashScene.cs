/*
 * Splash screen that fades a logo in, holds it, fades it out and then pushes the next scene. A
 * ccTimer advanced in Update moves _logoState through each phase from its Completed handler.
 */
using System;
using UnityEngine;

public class ccSplashScene : ccScene
{
	#region Public Fields

	public GameObject Logo;
    public float Duration = 3.0f;
    public string NextScene = "MainScene";
	#endregion
	#region Private Fields

	private const float LOGO_DURATION = 0.5f;

	private SpriteRenderer _logoSprite;
	private ccTimer _splashTimer;
    public int _logoState = 0;

	#endregion

	#region Constructors

    /// <summary>
    /// Construct a new instance
    /// </summary>
    public ccSplashScene()
    {
        
    }

	#endregion

	#region Public Methods

    public override void Awake()
    {
		// Keeps the splash off the scene stack when it pushes the next scene, so Back cannot
		// return here.
		ShouldExcludeFromSceneStack = true;
        base.Awake();

        if (ccProfile.IsExisting)
        {
            ccProfile.Load();
            ccSeason.Load();
		} else {
        	// Without a saved profile, navigation goes to nickname entry, which is told to
        	// continue on to team selection.
        	NextScene = "SetNicknameScene";
        	ccSetNicknameScene.NextScene = "TeamSelectScene";
            return;
        }
    }

	public override void Start ()
	{
		_splashTimer = new ccTimer ();

		// With the default Duration of 3, the sequence is a 0.5 s fade in, a 2 s hold and a 0.5 s
		// fade out, followed by a push to NextScene.
		_splashTimer.Completed += delegate(ccTimer timer)
		{
			_logoState++;
			if(_logoState == 1)
			{
				_logoSprite.color = Color.white;
				_splashTimer.Start(Duration - 1.0f);
			}
            else if (_logoState == 2)
            {
                _splashTimer.Start(LOGO_DURATION);
			}
			else if(_logoState == 3)
			{
				_logoSprite.color = Color.white * 0.0f;
                ccSceneManager.Instance.Push(this, NextScene);
			}
		};
		
		_splashTimer.Start (LOGO_DURATION);
		
		_logoSprite = Logo.GetComponent<SpriteRenderer>();
		_logoSprite.color = Color.white * 0.0f;
	}

	public override void Update ()
	{
		if (_splashTimer.IsActive)
		{
			_splashTimer.Update();

			// Completed may already have advanced the state and restarted the timer inside Update,
			// so a fade out starts at progress 0, which is fully opaque.
			if(_logoState == 0 || _logoState == 2)
			{
				float p = _splashTimer.Progress;
                p = _logoState == 2 ? 1.0f - p : p;
                _logoSprite.color = Color.white * p;
			}
		}
	}

	#endregion
}
