/*
 * Runs the match scene. It keeps itself out of the scene stack, pauses the main theme, and ties
 * ccMatchDirector events to ccEveryplayManager so recording starts, pauses and ends with the
 * match. Escape toggles the pause widget. Back returns to the previous scene after an arcade match
 * and pushes the season scene otherwise.
 */
using UnityEngine;

public class ccGameScene : ccScene
{
    private ccPauseWidget _pauseWidget;


    // Used to stop audio at end of match
    private ccTimer _recordEndTimer;


    public ccGameScene()
    {
    }

    public override void Awake()
    {
        // This scene hides the entire widget system.
        ShouldExcludeFromSceneStack = true;

        base.Awake();
        if (ccAudioManager.Instance != null)
        {
            ccAudioManager.Instance.MainTheme.Pause();
        }
        // The timer advances only through Update below while it is active, so its Completed
        // handler, which ends the recording, runs one second after the match completes.
        _recordEndTimer = new ccTimer();
        _recordEndTimer.Completed += (ccTimer timer) =>
        {
            ccEveryplayManager.Instance.EndRecording(ccMatchDirector.MatchResult);
        };

        _pauseWidget = FindObjectOfType<ccPauseWidget>();
    }

    /// <summary>
    /// Handlers are attached in Start, after Awake has found the pause widget, and are not detached
    /// in this class.
    /// </summary>
    public override void Start()
    {
        ccMatchDirector.Instance.MatchStarted += () =>
        {
            ccEveryplayManager.Instance.StartRecording();
        };

        ccMatchDirector.Instance.MatchPaused += () =>
        {
            ccEveryplayManager.Instance.PauseRecording();
        };

        ccMatchDirector.Instance.MatchUnPaused += () =>
        {
            // Recording resumes on unpause only while the match is live, so unpausing in any other
            // state leaves it paused.
            if (ccMatchDirector.Instance.MatchState == ccMatchState.Live)
            {
                ccEveryplayManager.Instance.StartRecording();
            }
        };

        ccMatchDirector.Instance.MatchResumed += () =>
        {
            ccEveryplayManager.Instance.StartRecording();
        };

        ccMatchDirector.Instance.MatchCompleted += () =>
        {
            // Must pause before match over scene because 
            // it could take some time before recording ends.
            _recordEndTimer.Start(1f); // seconds
        };

        ccMatchDirector.Instance.PostMatchReady += () =>
        {
            ccEveryplayManager.Instance.EndRecording(ccMatchDirector.MatchResult);

            ccSceneManager.Instance.Push(this, "MatchOverScene");
        };
    }

    public override void Update()
    {
        // User wants to pause the match
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HandlePause();
        }

        if (_recordEndTimer.IsActive)
        {
            _recordEndTimer.Update();
        }
    }

    public void HandlePause()
    {
        // Pause input is ignored once the match is over or while the pause widget shows a dialog.
        // Otherwise it toggles between resume and pause.
        if (ccMatchDirector.Instance.MatchState == ccMatchState.Over || _pauseWidget.IsDialogVisible)
        {
            return;
        }

        if (_pauseWidget.IsVisible)
        {
            _pauseWidget.HandleResume();
        }
        else
        {
            _pauseWidget.HandlePause();
        }
    }

    public override void HandleBack()
    {
        if (ccMatchDirector.MatchType == ccMatchType.Arcade)
        {
            ccSceneManager.Instance.Back(this);
        }
        else
        {
            // Season matches push SeasonScene afresh instead of calling Back.
            ccSceneManager.Instance.Push(this, "SeasonScene");
        }
    }
}
