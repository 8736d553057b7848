/*
 * Shared setup for tweens that drive Transform targets: Awake resolves Targets, caches their
 * count, builds the delay timer whose completion calls Play(false), and starts playback when
 * PlayOnAwake is set. TargetLocal and the From and To vectors are read by the subclasses.
 */
using UnityEngine;

public class ccVector3Transform : ccTransformBase {
	public Transform[]	Targets;
	public bool			TargetLocal;
	public Vector3		From;
	public Vector3		To;

    //==============================================================================
    //==============================================================================
    public override void Awake () {
		base.Awake();

    	// Only a null array falls back to this object's transform; an assigned empty array is kept
    	// and only warned about.
    	if(Targets == null) {
    		Targets = new Transform[] { this.transform, };
    	}

    	_numTargets = Targets.Length;

    	if(_numTargets == 0 || Targets[0] == null) {
    		Debug.LogWarning("Transform: there are no targets...");
    	}

    	_delayTimer = new ccTimer();
		_delayTimer.Completed += (timer) => {
			Play(false);
		};

		// This runs before a subclass's SetOnAwake code, so refresh inherits From from the
		// targets' state at that point.
		if(PlayOnAwake) {
			Play(true);
		}
    }
}
