/*
 * Writes one fixed Color to a set of sprite renderers, either once at Start when SetOnAwake is on
 * or whenever Set is called later.
 */
using UnityEngine;

public class ccColorSetter : MonoBehaviour {
	public SpriteRenderer[]		Targets;
	public Color				Color;
	public bool					SetOnAwake;
	
	private int					_numTargets;

	//==============================================================================
	//==============================================================================
    public void Start () {
    	if(Targets == null || Targets.Length == 0) {
    		// With no targets assigned, the target is this object's own renderer.
    		Targets = new SpriteRenderer[] { GetComponent<SpriteRenderer>(), };
    	}

    	// The count is cached here, so a Set call before Start changes nothing, and resizing
    	// Targets afterwards is not seen.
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
