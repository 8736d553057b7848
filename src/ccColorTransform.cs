/*
 * Tweens the color of sprite renderers from From to To on the timing kept by ccTransformBase. The
 * base Update advances Progress, then this Update writes the eased color to the targets. Awake
 * builds the delay timer, whose completion starts playback without a further delay, and refresh
 * can copy the first target's current color into From before each play.
 */
using UnityEngine;

public class ccColorTransform : ccTransformBase {
	public SpriteRenderer[]		Targets;
	public Color				From;
	public Color				To;

	private Color 				_color;

    //==============================================================================
    //==============================================================================
    public override void Awake () {
    	base.Awake();

    	if(Targets == null) {
    		// Falls back only when Targets is null; the `as` cast gives null if this object's
    		// renderer is not a SpriteRenderer.
    		Targets = new SpriteRenderer[] { renderer as SpriteRenderer, };
    	}

    	_numTargets = Targets.Length;

    	// Only a warning is logged; Awake carries on with the targets it has.
    	if(_numTargets == 0 || Targets[0] == null) {
    		Debug.LogWarning("Transform: there are no targets...");
    	}

    	_delayTimer = new ccTimer();
		// Calling Play(false) here starts the tween directly, so finishing the delay never
		// restarts it.
		_delayTimer.Completed += (timer) => {
			Play(false);
		};

		if(PlayOnAwake) {
			Play(true);
		}

		// This runs after a possible Play(true) above, so an inherited From is read before From is
		// written to the targets.
		if(SetOnAwake) {
			for(int i = 0; i < _numTargets; i++) {
				Targets[i].color = From;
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
		
		for(int i = 0; i < _numTargets; i++) {
			_color = Easer.EaseColor(Ease, From, To, Progress);

			Targets[i].color = _color;
		}
    }

    //===========================================================================
    //===========================================================================
    protected override void refresh () {
    	if(InheritFromState) {
			// Only the first target is read, so every target starts from that one color.
			From = Targets[0].color;
		}
    }
}
