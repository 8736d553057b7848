/*
 * Shared timing and state for the tween components. Subclasses fill Targets, _numTargets and
 * _delayTimer in Awake; each frame Update advances the delay timer and, while Playing, Elapsed and
 * Progress, which the subclass Update then applies. LateUpdate checks for completion after those
 * writes, stops the tween, raises Completed and plays the transforms listed in PlayOnCompleted.
 * Play calls refresh first so a subclass can capture its start value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ccTransformBase : MonoBehaviour {
	public	bool 			PlayOnAwake;
	public	bool			SetOnAwake;
	public 	bool 			InheritFromState;
	public 	EaserEase		Ease;
	
	public 	float			Duration;
	public 	float			Elapsed;
	/// <summary>
	/// Ranges from 0 to 1 as Elapsed over Duration; with Duration 0, Elapsed stays 0 and Progress
	/// is 0/0, which is NaN in float arithmetic.
	/// </summary>
	public 	float			Progress;
	public  float 			Delay;

	protected ccAnimationState	_state;
	protected ccTimer			_delayTimer;
	protected int 				_numTargets;

	/// <summary>
	/// On completion, every ccTransformBase on each listed object is played with its own delay;
	/// null entries are skipped.
	/// </summary>
	public List<ccTransformBase> PlayOnCompleted = new List<ccTransformBase>();

	public event Action< ccTransformBase > Completed;
	public event Action< ccTransformBase > Paused;
	public event Action< ccTransformBase > Stopped;

	//======================================
	// PROPERTIES
	//======================================
	public bool IsPlaying {
		get { return _state == ccAnimationState.Playing; }
	}

	public ccAnimationState State {
		get { return _state; }
	}

    //==============================================================================
    //==============================================================================
	public virtual void Awake () {}

    //==============================================================================
    //==============================================================================
    public virtual void Update () {
    	// Delay update
    	if(_delayTimer.IsActive) {
			// _delayTimer is created in the subclasses' Awake, so it has to exist before the first
			// Update.
			_delayTimer.Update();
		}

		// Update animation
    	if(_state == ccAnimationState.Playing) {
			Elapsed += Time.deltaTime;
			
			// For example Duration 1, Elapsed 0.98 and deltaTime 0.05 give 1.03, clamped to 1, so
			// Progress is exactly 1 on the last frame.
			if(Elapsed > Duration) {
				Elapsed = Duration;
			}

			Progress = Elapsed / Duration;
    	}
    }

    //==============================================================================
    //==============================================================================
    public virtual void LateUpdate () {
    	// On completed
		if(_state == ccAnimationState.Playing && Elapsed >= Duration) {
			// Checked in LateUpdate so the subclass Update has already written the Progress 1
			// value before the state leaves Playing.
			onCompleted();
		}
    }
	
	//==============================================================================
	//==============================================================================
	public virtual void Play (bool withDelay)  {
		// refresh runs both when a delay starts and again when the timer later calls Play(false),
		// so an inherited From is taken at the moment playback really begins.
		refresh();

		// Starting a delay leaves the state as it is, so a tween already playing keeps running.
		if(withDelay && Delay > 0) {
			_delayTimer.Start(Delay);
		} else {
			// Only a Stopped tween restarts from 0; a Paused one resumes at its Elapsed, and
			// calling Play while already Playing changes nothing.
			if(_state == ccAnimationState.Stopped) {
				Elapsed = 0;
			}

			_state = ccAnimationState.Playing;
		}
    }

    //==============================================================================
	//==============================================================================
	public virtual void PlayImmediate () {
		Play(false);
	}

	//==============================================================================
	//==============================================================================
	public virtual void PlayWithDelay (float delay) {
		// The argument only decides whether to delay; the length waited is still the Delay field.
		bool withDelay = delay > 0;
		Play(withDelay);
	}

	//==============================================================================
	//==============================================================================
	public virtual void Pause () {
		_state = ccAnimationState.Paused;
		Paused.Raise(this);
	}

    //==============================================================================
    //==============================================================================
    public virtual void Stop () {
    	_state = ccAnimationState.Stopped;
    	Stopped.Raise(this);
    }

    //==============================================================================
    //==============================================================================
    protected void onCompleted () {
    	// The state is Stopped before Completed fires, so a handler that calls Play restarts from
    	// Elapsed 0.
    	_state = ccAnimationState.Stopped;
    	Completed.Raise(this);

    	// Play on complete
    	int 					numTransforms = 0;
    	ccTransformBase[] 		transforms = null; 
    	
    	for(int i = 0, length = PlayOnCompleted.Count; i < length; i++) {
    		if(PlayOnCompleted[i] == null) {
    			continue;
    		}

    		// If the list holds this same object, this component is played again, which gives a
    		// loop.
    		transforms = PlayOnCompleted[i].GetComponents<ccTransformBase>(); 
    		numTransforms = transforms.Length;

    		for(int j = 0; j < numTransforms; j++) {
				transforms[j].Play(true);
			}
    	}
    }

    //===========================================================================
    //===========================================================================
    protected virtual void refresh () {}
}
