/*
 * Waits for a confirm input once its enter animation has finished, and raises StartTriggered once
 * per showing. Show plays the enter transforms and rearms input. The first enter and exit
 * transforms' Completed events set and clear IsVisible, which gates Update. Hide plays the exit
 * transforms.
 */
using System;
using UnityEngine;

public class ccMatchStartWidget : MonoBehaviour
{
    // FIELDS
    public UILabel StartLabel;
    public GameObject EnterTransform;
    public GameObject ExitTransform;

    // PRIVATE FIELDS
    private ccTransformBase[] _enterTransforms;
    private ccTransformBase[] _exitTransforms;
    private bool _isTriggered = false;

    // EVENTS 
    public event EventHandler StartTriggered;

    // PROPERTIES
    public bool IsVisible { get; private set; }

    // METHODS
    public void Awake()
    {
        // Start and Update use index 0 of each array, so each referenced object needs at least one
        // ccTransformBase component.
        _enterTransforms = EnterTransform.GetComponents<ccTransformBase>();
        _exitTransforms = ExitTransform.GetComponents<ccTransformBase>();
    }

    public void Start()
    {
        if (StartLabel == null)
        {
            StartLabel = GetComponent<UILabel>();
        }

        // display transform events
        _enterTransforms[0].Completed += (transform) =>
        {
            IsVisible = true;
        };
        _exitTransforms[0].Completed += (transform) =>
        {
            IsVisible = false;
        };
    }

    public void Update()
    {
        // Input counts only while the widget is visible, has not yet triggered this showing, and
        // the first exit transform is not playing, so a press during the exit animation is
        // ignored.
        if (IsVisible && !_isTriggered && !_exitTransforms[0].IsPlaying)
        {
            // detect input
            if (Input.GetKeyDown(KeyCode.Return) ||
                Input.GetMouseButtonDown(0))
            {
                if (StartTriggered != null)
                {
                    StartTriggered(this, null);
                }

                _isTriggered = true;
            }
        }
    }

    public void Show()
    {
        for (int i = 0; i < _enterTransforms.Length; ++i)
        {
            _enterTransforms[i].Play(false);
        }

        // Rearms the one-shot input for this showing; IsVisible still stays false until the first
        // enter transform completes.
        _isTriggered = false;
    }

    public void Hide()
    {
        for (int i = 0; i < _exitTransforms.Length; ++i)
        {
            _exitTransforms[i].Play(false);
        }
    }
}
