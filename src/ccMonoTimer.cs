/*
 * A frame-driven countdown timer component. Begin sets a duration, and each Update while the timer
 * is active adds Time.deltaTime, fires Tick at a fixed interval and, once the duration is reached,
 * stops and raises Completed. Pause, Resume, Stop and Reset only switch the state or clear
 * counters.
 */
using System;
using UnityEngine;

public class ccMonoTimer : MonoBehaviour
{
    #region Public Fields

    public AnimationCurve Curve;
    public float Elapsed;
    public float Duration;

    public float TickInterval;
    public float TickElapsed;
    public int TickCount;

    /// <summary>
    /// Should this object be reset to its initial state when it's stopped?
    /// </summary>
    public bool ResetWhenStopped;

    #endregion

    #region Events

    public event Action<ccMonoTimer> Completed;
    public event Action<ccMonoTimer> Tick;

    #endregion

    #region Private Fields

    private ccTimerState _state;
    private float _progress = 0.0f;

    #endregion

    public bool IsActive
    {
        get { return _state == ccTimerState.Active; }
    }

    public ccTimerState State
    {
        get { return _state; }
    }

    public float Progress
    {
        get 
        { 
            // Without a curve, Progress is Elapsed / Duration; with a curve, the curve is sampled
            // at the elapsed seconds, not at the 0 to 1 fraction.
            if(Curve == null) return _progress;
            else return Curve.Evaluate(Elapsed);
        }
    }

	#region Public Methods

	public void Update ()
	{
        if (_state == ccTimerState.Active)
        {
            // Tick time builds up only while a handler is attached and the interval is positive.
            // At most one tick fires per frame and any overshoot is dropped, so with a 1-second
            // interval and 0.6-second frames, ticks land at 1.2 and 2.4 seconds.
            if (Tick != null && TickInterval > 0.0f)
            {
                TickElapsed += Time.deltaTime;
                if (TickElapsed >= TickInterval)
                {
                    TickElapsed = 0.0f;
                    TickCount++;
                    Tick(this);
                }
            }

            Elapsed += Time.deltaTime;
            _progress = Elapsed / Duration;

            // A zero or negative duration never completes. Stop runs before Completed, so a
            // handler can call Begin to restart the timer.
            if (Duration > 0.0f && Elapsed >= Duration)
            {
                Stop();
                if (Completed != null)
                    Completed(this);
            }
        }
	}

    public void Begin(float duration)
    {
        _state = ccTimerState.Active;
        _progress = 0;
        Elapsed = 0;
        Duration = duration;
    }

    public void Pause()
    {
        _state = ccTimerState.Paused;
    }

    public void Resume()
    {
        _state = ccTimerState.Active;
    }

    public void Stop()
    {
        _state = ccTimerState.Stopped;
        
        if(ResetWhenStopped)
            Reset();
    }

    public void Reset()
    {
        _state = ccTimerState.Stopped;
        _progress = 0.0f;
        Elapsed = 0;
        TickCount = 0;
    }

    #endregion
}
