/*
 * Flips a target transform between "on" and "off" position, rotation and scale on every timer
 * tick, producing a pulsing beat. Awake builds the timer and its tick handler, Start fills in
 * defaults and starts the timer, and Update advances it each frame.
 */
using UnityEngine;
using System;

public class ccBeatPulse : MonoBehaviour {

	public Transform Target;
    public float TickInterval;
    public float Duration;

    public bool IsPositionEnabled;
    public Vector3 Position_On;
    public Vector3 Position_Off;

    public bool IsRotationEnabled;
    public Vector3 Rotation_On;
    public Vector3 Rotation_Off;
    private Quaternion _rotation;

    public bool IsScaleEnabled;
    public Vector3 Scale_On;
    public Vector3 Scale_Off;

    private ccTimer _timer;
    private int _state;

    public void Awake() {
        _timer = new ccTimer();
        // TickInterval is copied here, so changing it after Awake does not alter the pulse rate.
        _timer.TickInterval = TickInterval;
        _timer.Tick += (timer) => {
            // _state alternates 0, 1, 0, ...; it starts at 0, so the first tick applies the On
            // values.
            _state = (_state + 1) % 2;
            if (IsPositionEnabled) {
                Target.localPosition = _state == 0 ? Position_Off : Position_On;
            }
            if (IsRotationEnabled) {
                _rotation = Quaternion.Euler(_state == 0 ? Rotation_Off : Rotation_On);
                Target.localRotation = _rotation;
            }
            if (IsScaleEnabled) {
                Target.localScale = _state == 0 ? Scale_Off : Scale_On;
            }
        };
    }

    public void Start() {
        if (Target == null) {
            Target = transform;
        }

        // Zero duration means pulse without end, done by running the timer for float max seconds.
        if (Duration == 0.0f) {
            Duration = Single.MaxValue;
        }

        _timer.Start(Duration);
    }

    public void Update() {
        _timer.Update();
    }
}
