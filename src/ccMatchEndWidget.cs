using System;
using UnityEngine;

/// <summary>
/// Match end screen: shows after the enter transforms finish, then waits for Return, a left click
/// or the countdown to run out before raising ContinueTriggered.
/// </summary>
public class ccMatchEndWidget : MonoBehaviour
{
    // FIELDS
    public UILabel EndLabel;
    public UILabel CountLabel;
    public float AutoContinueWait = 10f;
    public GameObject EnterTransform;
    public GameObject ExitTransform;

    // PRIVATE FIELDS
    private ccTimer _delayTimer;
    private ccTimer _continueTimer;
    private int _count;
    private ccTransformBase[] _enterTransforms;
    private ccTransformBase[] _exitTransforms;
    private bool _isTriggered = false;

    // EVENTS 
    public event EventHandler ContinueTriggered;

    // PROPERTIES
    public bool IsVisible { get; private set; }

    // METHODS
    public void Awake()
    {
        _enterTransforms = EnterTransform.GetComponents<ccTransformBase>();
        _exitTransforms = ExitTransform.GetComponents<ccTransformBase>();
    }

    public void Start()
    {
        if (EndLabel == null)
        {
            EndLabel = GetComponent<UILabel>();
        }

        // setup the continue timer
        _continueTimer = new ccTimer();
        _continueTimer.TickInterval = 1;
        _continueTimer.Tick += (timer) =>
        {
            // The label counts down once per second from AutoContinueWait; with a wait of 10 it
            // shows 9 to 0, and continue fires when the count would drop below zero.
            --_count;
            CountLabel.text = _count.ToString();
            if (_count < 0)
            {  
                onContinue();
            }
        };
        // Completed also continues, so the screen moves on even if the tick count never goes
        // negative.
        _continueTimer.Completed += (timer) =>
        {
            onContinue();
        };

        // setup the delay timer
        _delayTimer = new ccTimer();

        // display transform events
        _enterTransforms[0].Completed += (transform) =>
        {
            IsVisible = true;
            // The countdown starts only once the screen is fully shown, not when Show is called.
            _continueTimer.Start(AutoContinueWait);
        };
        _exitTransforms[0].Completed += (transform) =>
        {
            IsVisible = false;
        };
    }

    public void Update()
    {
        // Once continue has fired, input and the countdown stop until Show is called again, so the
        // event is raised at most once per showing.
        if (IsVisible && !_isTriggered && !_exitTransforms[0].IsPlaying)
        {
            // delay (it is required to have a delay because of the
            // next screen being shown after the continue event raise)
            if (_delayTimer.IsActive)
            {
                _delayTimer.Update();
                return;
            }

            // detect input
            if (Input.GetKeyDown(KeyCode.Return) ||
                Input.GetMouseButtonDown(0))
            {
                onContinue();
            }

            // update timer
            _continueTimer.Update();
        }
    }

    public void Show()
    {
        for (int i = 0; i < _enterTransforms.Length; ++i)
        {
            _enterTransforms[i].Play(false);
        }

        _isTriggered = false;
        _delayTimer.Start(0.5f);
        // Cast truncates, so a wait of 10.7 shows 10 as the first count.
        _count = (int)AutoContinueWait;
    }

    public void Hide()
    {
        for (int i = 0; i < _exitTransforms.Length; ++i)
        {
            _exitTransforms[i].Play(false);
        }
    }

    /// <summary>
    /// The flag is set before the handlers run, so a handler that calls Show resets it for the next
    /// showing.
    /// </summary>
    private void onContinue()
    {
        _isTriggered = true;

        if (ContinueTriggered != null)
        {
            ContinueTriggered(this, null);
        }
    }
}
