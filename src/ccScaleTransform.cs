/*
 * Scales the targets from From to To, easing the Vector3 by Progress each playing frame. Scale is
 * always written to localScale, whatever TargetLocal holds; setup of targets and the delay timer
 * comes from ccVector3Transform.
 */
using UnityEngine;

public class ccScaleTransform : ccVector3Transform {
	private Vector3 _scale;

    //==============================================================================
    //==============================================================================
    public override void Awake () {
		base.Awake();

		if(SetOnAwake) {
			for(int i = 0; i < _numTargets; i++) {
				// This runs after the base Awake, which may already have started playback.
				Targets[i].localScale = From;
			}
		}
    }

    //==============================================================================
    //==============================================================================
    public override void Update () {
    	base.Update();

    	if(_state != ccAnimationState.Playing) {
			return;
		}
		
		_scale = Easer.EaseVector3(Ease, From, To, Progress);

		for(int i = 0; i < _numTargets; i++) {
			Targets[i].localScale = _scale;
		}
    }

    //===========================================================================
    //===========================================================================
    protected override void refresh () {
    	if(InheritFromState) {
			// From comes from the first target's local scale, for every target.
			From = Targets[0].localScale;
		}
    }
}
