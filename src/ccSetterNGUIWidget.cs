/*
 * Writes one fixed Color to NGUI widgets, at Start when SetOnAwake is on or whenever Set is
 * called.
 */
using UnityEngine;

public class ccSetterNGUIWidget : MonoBehaviour {
	public UIWidget[]		Targets;
	public Color			Color;
	public bool				SetOnAwake;
	
	private int				_numTargets;

	//==============================================================================
	//==============================================================================
    public void Start () {
    	// Only null falls back to this object's UIWidget; an assigned empty array is kept, and Set
    	// then does nothing.
    	if(Targets == null) {
    		Targets = new UIWidget[] { GetComponent<UIWidget>(), };
    	}

    	// Cached at Start, so Set called earlier loops zero times.
    	_numTargets = Targets.Length;

    	if(SetOnAwake) {
    		Set();
    	}
    }

    //==============================================================================
    //==============================================================================
	public void Set () {
		for(int i = 0; i < _numTargets; i++) {
			Targets[i].color = Color;
		}
	}
}
