/*
 * A plain timer with no frame hook of its own, so its owner must call Update every frame. While
 * the timer is active, Update adds Time.deltaTime to Elapsed, stores Elapsed / Duration in
 * Progress, fires Tick once per elapsed interval and, when Elapsed reaches a positive Duration,
 * stops and raises Completed.
 */
using System;
using UnityEngine;

public class ccTimer
{
	#region Public Fields

	public float Elapsed;
	public float Duration;
	public float Progress;

	public float TickInterval;
    public float TickElapsed;
    public int TickCount;

    /// <summary>
    /// Should this object be reset to its initial state when it's stopped?
    /// </summary>
    public bool ShouldResetOnStop;

	#endregion

	#region Events

    public delegate void OnTimerCompleted(ccTimer timer);
	public event OnTimerCompleted Completed;

    public delegate void OnTimerTick(ccTimer timer);
    public event OnTimerTick Tick;

	#endregion

	#region Private Fields

	private ccTimerState _state;

	#endregion

	public bool IsActive
	{
		get { return _state == ccTimerState.Active; }
	}

	public ccTimerState State
	{
		get { return _state; }
	}

	#region Public Methods

	public void Update ()
	{
		if (_state == ccTimerState.Active)
		{
            // Tick time builds up only while a handler is attached, and any overshoot past the
            // interval is discarded when TickElapsed is reset.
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
			Progress = Elapsed / Duration;
				
			// Stop runs before Completed and also resets Elapsed and Progress when
			// ShouldResetOnStop is set, so handlers can call Start again from the callback.
			if (Duration > 0 && Elapsed >= Duration)
			{
				Stop();
				if (Completed != null)
					Completed(this);
			}
		}
	}

	/// <summary>
	/// Leaves TickCount and TickElapsed unchanged; only Reset clears TickCount.
	/// </summary>
	public void Start (float duration)
	{
		Elapsed = 0;
		Progress = 0;
		Duration = duration;
		_state = ccTimerState.Active;
	}

	public void Pause ()
	{
		_state = ccTimerState.Paused;
	}

	public void Resume ()
	{
		_state = ccTimerState.Active;
	}

	public void Stop ()
	{
		_state = ccTimerState.Stopped;
		
		if (ShouldResetOnStop)
			Reset();
	}

	public void Reset ()
	{
		_state = ccTimerState.Stopped;
		Elapsed = 0;
		Progress = 0;
        TickCount = 0;
	}

	#endregion
}
