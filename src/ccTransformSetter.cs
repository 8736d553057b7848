/*
 * Saves the local position, rotation and scale of each target at Start, then Set writes the fixed
 * Position, Rotation and Scale and Reset writes the saved values back. The snapshot is taken
 * before the optional Set at Start, so Reset returns targets to their state before this component
 * ran. Each ApplyTo flag governs its channel in both Set and Reset.
 */
using UnityEngine;

public class ccTransformSetter : MonoBehaviour {
	public Transform[]	Targets;
	public Vector3		Position;
	public Vector3		Rotation;
	public Vector3		Scale;
	public Vector3[]	OriginalPositions;
	public Vector3[]	OriginalRotations;
	public Vector3[]	OriginalScales;

	public bool			ApplyTo_Position = true;
	public bool			ApplyTo_Rotation = true;
	public bool			ApplyTo_Scale = true;
	public bool			SetOnAwake = true;

	private int			_numTargets;

	//==============================================================================
	//==============================================================================
    public void Start () {
    	// Only null falls back to this object's transform; an empty array gives zero-length
    	// snapshots and nothing to set.
    	if(Targets == null) {
    		Targets = new Transform[] { this.transform, };
    	}

    	_numTargets = Targets.Length;

    	if(_numTargets == 0 || Targets[0] == null) {
    		Debug.LogWarning("Setter: there are no targets...");
    	}

    	// Store original values
    	OriginalPositions = new Vector3[_numTargets];
    	// These public arrays are rebuilt here, so any values entered in the inspector are
    	// replaced at Start.
    	OriginalRotations = new Vector3[_numTargets];
    	OriginalScales = new Vector3[_numTargets];

    	for(int i = 0; i < _numTargets; i++) {
			OriginalPositions[i] = Targets[i].localPosition;
			// Rotation is saved as Euler angles and rebuilt with Quaternion.Euler, which gives
			// back the same orientation even though eulerAngles are normalised to 0 to 360.
			OriginalRotations[i] = Targets[i].localRotation.eulerAngles;
			OriginalScales[i] = Targets[i].localScale;
		}

		if(SetOnAwake) {
    		Set();
    	}
	}

    //==============================================================================
    //==============================================================================
	public void Set () {
		for(int i = 0; i < _numTargets; i++) {
			if(ApplyTo_Position) {
				// Every target gets the same absolute values, not an offset from where it started.
				Targets[i].localPosition = Position;
			}

			if(ApplyTo_Rotation) {
				Targets[i].localRotation = Quaternion.Euler(Rotation);
			}

			if(ApplyTo_Scale) {
				Targets[i].localScale = Scale;
			}
		}
	}

    //==============================================================================
    //==============================================================================
	public void Reset () {
		// Unity also calls a method named Reset in the editor when the component is added or
		// reset; before Start, _numTargets is 0, so that call does nothing.
		for(int i = 0; i < _numTargets; i++) {
			if(ApplyTo_Position) {
				Targets[i].localPosition = OriginalPositions[i];
			}

			if(ApplyTo_Rotation) {
				Targets[i].localRotation = Quaternion.Euler(OriginalRotations[i]);
			}

			if(ApplyTo_Scale) {
				Targets[i].localScale = OriginalScales[i];
			}
		}
	}

}
