/*
 * Moves the targets from From to To, easing the position by Progress each playing frame and
 * writing local or world position according to TargetLocal. Setup of targets and the delay timer
 * comes from ccVector3Transform, and refresh can take From from the first target's current
 * position.
 */
using UnityEngine;

public class ccTranslateTransform : ccVector3Transform {
	private Vector3 _position;

    //==============================================================================
    //==============================================================================
    public override void Awake () {
		base.Awake();

		// This runs after the base Awake, which may already have started playback and inherited
		// From.
		if(SetOnAwake) {
			for(int i = 0; i < _numTargets; i++) {
				if(TargetLocal) {
					Targets[i].localPosition = From;
				} else {
					Targets[i].position = From;
				}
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
		
		_position = Easer.EaseVector3(Ease, From, To, Progress);

		for(int i = 0; i < _numTargets; i++) {
			if(TargetLocal) {
				Targets[i].localPosition = _position;
			} else {
				Targets[i].position = _position;
			}
		}
    }

    //===========================================================================
    //===========================================================================
    protected override void refresh () {
    	if(InheritFromState) {
			// Only the first target is read, so targets in different places all jump to one shared
			// start.
			From = TargetLocal ? Targets[0].localPosition : Targets[0].position;
		}
    }
}
