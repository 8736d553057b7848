/*
 * Counts a label's number up toward TargetValue by CountIncrement every CountInterval, with an
 * optional start delay, prefix and suffix or pluralized text, tick sounds and hiding when done.
 * StartCount sets the target and either waits on the delay timer or starts counting at once. Each
 * tick advances and shows the value, and finishCounting either stops the count timer or reuses it
 * to time the hide delay.
 */
using UnityEngine;
using System;

public class ccCountAnimator : MonoBehaviour {
	
	public UILabel ValueLabel;
    public float CountIncrement = 1;
    public float CountInterval = 1.0f;
    public string PrefixTerm;
    public string SuffixTerm;
    public bool EnablePluralize;
    public bool PlayOnStart;
    public float StartDelay;
    public float TargetValue;
	public float CurrentValue;
    public bool EnableHideOnComplete;
    public float HideDelay = 2.0f;

    public AudioSource TickSfx;
    public bool EnableSfxOnlyAtTheEnd;

	public event Action<ccCountAnimator> Completed;
    public event Action<ccCountAnimator> Tick;
	
	private bool _isFinishedCounting;
	private ccTimer _countTimer;
	private ccTimer _delayTimer;

	public void Awake() {
		if (ValueLabel == null) {
			ValueLabel = GetComponent<UILabel>();
		}
		if (ValueLabel == null) {
			Debug.LogError("CountAnimator: target label not found. I needs one to work!!");
		}
		
		_delayTimer = new ccTimer();
		_delayTimer.Completed += (timer) => {
			startCounting();
		};
		
		_countTimer = new ccTimer();
		_countTimer.TickInterval = CountInterval;
		_countTimer.Tick += (timer) => {
			// The last step is shortened to land exactly: target 10 from 9.5 with increment 1 goes
			// straight to 10, and a current value above the target also snaps to it.
			if (TargetValue - CurrentValue < CountIncrement) {
				CurrentValue = TargetValue;
			}
			else {
				CurrentValue += CountIncrement;
			}
			
			_isFinishedCounting = TargetValue == CurrentValue;
			if (_isFinishedCounting) { 
				finishCounting();
			}
			
			if (!EnableSfxOnlyAtTheEnd) {
                if (ccAudioManager.Instance.IsSfxEnabled) {
                    TickSfx.Play();
                }
			}
			
			if (EnablePluralize) {
				ValueLabel.text = PrefixTerm + ccUtils.Pluralize(
                    (int)CurrentValue, SuffixTerm, "#,###");
			}
			else {
				ValueLabel.text = PrefixTerm + CurrentValue.ToString("#,###") + SuffixTerm;
			}
			
			Tick.Raise(this);
		};
		
		_countTimer.Completed += (timer) => {
			// With EnableHideOnComplete this is the end of the HideDelay run started by
			// finishCounting.
			if (_isFinishedCounting) {
				ccUtils.Hide(gameObject);
			}
		};
		
		if (PlayOnStart) {
			// Runs from Awake and truncates TargetValue to an int.
			StartCount((int)TargetValue);
		}
	}
	
	public void Update() {
		_countTimer.Update();
		_delayTimer.Update();
	}
	
	public void StartCount(int targetValue) {
		TargetValue = targetValue;

		if (StartDelay > 0f) {
			_delayTimer.Start(StartDelay);
		}
		else {
			startCounting();
		}
	}
	
	private void startCounting() {
		// Already at the target: finish at once without ticking.
		if (CurrentValue == TargetValue) {
			finishCounting();
		} else {
			// Effectively unbounded; the run ends through finishCounting. A hide-delay run may
			// have left the interval at zero.
			_countTimer.TickInterval = CountInterval;
			_countTimer.Start(99999.0f);
		}
	}
	
	private void finishCounting() {
		_isFinishedCounting = true;
		if (EnableSfxOnlyAtTheEnd && ccAudioManager.Instance.IsSfxEnabled) {
			TickSfx.Play();
		}

        if (EnableHideOnComplete) {
            // A zero interval turns the count timer into a plain delay; startCounting restores
            // CountInterval for the next run.
            _countTimer.TickInterval = 0.0f;
            _countTimer.Start(HideDelay);
        } else {
            _countTimer.Stop();
        }

		Completed.Raise(this);
	}
}
