/*
 * Rotates the targets from Euler angles From to To: the angles are eased as a Vector3 and turned
 * into a rotation with Quaternion.Euler on each playing frame. TargetLocal chooses local or world
 * rotation for writing and for inheriting From. Setup of Targets and the delay timer comes from
 * ccVector3Transform.
 */
using UnityEngine;

public class ccRotateTransform : ccVector3Transform {
	private Vector3 _rotation;

    //==============================================================================
    //==============================================================================
    public override void Awake () {
		// The base sets up Targets, the count and the delay timer, and may already call Play,
		// before From is applied below.
		base.Awake();

		if(SetOnAwake) {
			for(int i = 0; i < _numTargets; i++) {
				if(TargetLocal) {
					Targets[i].localRotation = Quaternion.Euler(From);
				} else {
					Targets[i].rotation = Quaternion.Euler(From);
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
		
		_rotation = Easer.EaseVector3(Ease, From, To, Progress);

		for(int i = 0; i < _numTargets; i++) {
			if(TargetLocal) {
				Targets[i].localRotation = Quaternion.Euler(_rotation);
			} else {
				Targets[i].rotation = Quaternion.Euler(_rotation);
			}
		}
    }

    //===========================================================================
    //===========================================================================
    protected override void refresh () {
    	if(InheritFromState) {
			Quaternion rotation = TargetLocal ? Targets[0].localRotation : Targets[0].rotation;
			// eulerAngles comes back in the range 0 to 360, so a rotation set from -90 degrees is
			// inherited as 270.
			From = rotation.eulerAngles;
		}
    }
}
