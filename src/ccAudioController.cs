/*
 * Plays the AudioSource on request and, when DelayTime is positive, starts a timer of that length;
 * while the timer is active, further Play calls are ignored. Update advances the timer each frame,
 * so the lockout depends on this component being enabled.
 */
using UnityEngine;

public class ccAudioController : MonoBehaviour {
	public AudioSource		AudioSource;
	public float 			DelayTime;
	
	private ccTimer 		_timer;

	//==============================================================================
	//==============================================================================
    public void Awake () {
    	// An AudioSource set in the inspector is kept; otherwise the one on this GameObject is
    	// used.
    	if(AudioSource == null) {
    		AudioSource = GetComponent<AudioSource>();
    	}

    	_timer = new ccTimer();
    }

    //==============================================================================
    //==============================================================================
    public void Update () {
    	if(_timer.IsActive) {
    		_timer.Update();
    	}
    }

    //==============================================================================
    //==============================================================================
    public void Play () {
    	if(!_timer.IsActive) {
    		AudioSource.Play();

    		// With DelayTime 0 no timer starts, so every call plays.
    		if(DelayTime > 0) {
    			_timer.Start(DelayTime);
    		}
    	}
    }
}
