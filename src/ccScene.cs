/*
 * Base behaviour for a scene's root object. Awake creates the scene manager if none exists yet and
 * connects the first ccBlinds found to the TransitionedIn and TransitionedOut callbacks. The Begin
 * methods open or close the blinds, or raise the callback at once when there are no blinds. Escape
 * starts a back navigation that waits for the transition out.
 */
using System;
using UnityEngine;

public class ccScene : MonoBehaviour
{
    #region Private Fields

    private const string _animatorTag = "garvitro:transition_animator";

	#endregion

    #region Public Fields

	/// <summary>
	/// Excludes this scene from being added to the scene stack.
	/// </summary>
	public bool ShouldExcludeFromSceneStack;
    public ccBlinds Transition;

    /// <summary>
    /// These are plain delegate fields, so assigning one replaces any earlier handler. The blinds
    /// handlers read them when the blinds finish, not when they are subscribed.
    /// </summary>
    public Action<ccScene> TransitionedIn;
    public Action<ccScene> TransitionedOut;
    
    #endregion

    #region Private Fields

    private Animator _transAnimator;

    #endregion

    #region MonoBehaviour

    public virtual void Awake()
    {
		//in case the scene manager is null due to starting here, create a new manager
		if(ccSceneManager.Instance == null)
		{
			ccSceneManager.Init(Application.loadedLevelName);
		}

        Transition = FindObjectOfType<ccBlinds>();

        if (Transition != null)
        {
            Transition.BlindsOpened += (sender, e) => TransitionedIn.Raise(this);
            Transition.BlindsClosed += (sender, e) => TransitionedOut.Raise(this);
        }

    }

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            HandleBack();
    }

    #endregion

    #region Virtual Methods

    public virtual void BeginTransitionIn()
    {
        if (Transition != null)
        {

            Transition.BeginOpenBlinds();
        }
        else
            TransitionedIn.Raise(this);
    }

    public virtual void BeginTransitionOut()
    {
        if (Transition != null)
        {
            Transition.BeginCloseBlinds();
        }
        else
            TransitionedOut.Raise(this);
    }

    public virtual void HandleBack()
    {
        if (ccAudioManager.Instance != null)
        {
            ccAudioManager.Instance.PlayButton();
        }

        // Passing this scene makes the manager wait for its transition out before loading the next
        // scene.
        ccSceneManager.Instance.Back(this);
    }

    #endregion
}
