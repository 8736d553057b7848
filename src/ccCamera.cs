/*
 * Makes the camera follow the first of TargetObjects sideways with a dead zone, clamped so the
 * view edge stays Pad short of the goal posts, and optionally zooms by moving along z by how
 * spread out the other targets are. Start works out the view width at MaxZ and derives the clamp
 * from the ccGoal's x distance, and refresh redoes this whenever zoom changes Z. TriggerShake
 * hands a distance-scaled shake to the Vibration component.
 */
using UnityEngine;

public class ccCamera : MonoBehaviour
{
    public float Pad = 0.5f;
    public float MaxZ = -10.0f;
    public float MinZ = -15.0f;

    public float Min;
    public float Max;
    public float Zoom = 1.0f;
    public float MinZoom = 0.5f;
    public float MaxZoom = 1.0f;
    public float ZoomSpeed = 0.1f;
    public float TargetZoom = 1.0f;
    public float BaseWidth = 15.0f;
    public float WidthRatioThreshold = 0.7f;
    public float Z;
    public float ZRange;

    public float ShakeDistanceBase = 0.5f;
    public float ShakeDistanceGrow = 0.5f;
    public float ShakeRotationBase = 0.025f;
    public float ShakeRotationGrow = 0.025f;
    public float ShakeReferenceDistance = 15.0f;
    public float ShakeSpeed = 60.0f;
    public float ShakeDiminish = 0.5f;
    public int NumberOfShakes = 8;

    public Transform[] TargetObjects;
    public Vector2 ChaseThreshold;
    public bool IsZoomEnabled;

    public float CurrentWidth;
    public float WidthRatio;

    private Vibration _vibration;
    private Transform _camTransform;
    private Transform _goalTransform;
    private Vector3 _camPosition;
    private Vector3 _targPosition;
    private Vector3 _dispToTarget;
    private int _numTargets;
    private float _minX;
    private float _maxX;
    private float _fov;

    public void Start() {
        Camera camera = GetComponent<Camera>();
        _fov = camera.fieldOfView;

        float distance = Mathf.Abs(MaxZ);
        // View height at distance d is 2·d·tan(fov/2); fov 60 and d 10 give about 11.55, and
        // aspect 1.5 makes the width about 17.32.
        float fH = 2 * distance * Mathf.Tan(_fov * 0.5f * Mathf.Deg2Rad);
        float fW = fH * camera.aspect;

        ccGoal goal = FindObjectOfType<ccGoal>();
        _goalTransform = goal.transform;
        float distToGoalPost = Mathf.Abs(_goalTransform.position.x);

        // With a goal post at x 20, width 17.32 and Pad 0.5, extend is about 10.84, so camera x
        // stays within ±10.84 and the view edge stays Pad inside the post.
        float extend = distToGoalPost - fW / 2 - Pad;
        Min = -extend;
        Max = extend;
        _minX = Min;
        _maxX = Max;

        Z = MaxZ;
        ZRange = MaxZ - MinZ;

        _camTransform = transform;
        _numTargets = TargetObjects.Length;

        _vibration = GetComponent<Vibration>();
    }

    public void Update() {
        if (_numTargets > 0) {
            _camPosition = _camTransform.position;
            _targPosition = TargetObjects[0].position;

            _dispToTarget = _targPosition - _camPosition;
            // Dead zone: the camera moves only far enough to bring the target back to
            // ChaseThreshold.x, so with threshold 2 and the target 5 to the right it moves 3.
            if (Mathf.Abs(_dispToTarget.x) > ChaseThreshold.x) {
                float sign = Mathf.Sign(_dispToTarget.x);

                _camPosition.x = _camPosition.x + _dispToTarget.x - sign * ChaseThreshold.x;
                _camPosition.x = Mathf.Clamp(_camPosition.x, _minX, _maxX);
            }
            // z always comes from Z, which holds the current zoom.
            _camPosition.z = Z;
            _camTransform.position = _camPosition;

            // calc intended zoom
            if (IsZoomEnabled) {
                float min = float.MaxValue;
                float max = float.MinValue;
                // Starts at 1 because index 0 is the chased target; with no other targets min and
                // max keep their seeds, CurrentWidth is negative and zoom returns to MaxZoom.
                for (int i = 1; i < _numTargets; i++) {
                    if (TargetObjects[i].position.x < min) {
                        min = TargetObjects[i].position.x;
                    }
                    if (TargetObjects[i].position.x > max) {
                        max = TargetObjects[i].position.x;
                    }
                }

                CurrentWidth = max - min;
                WidthRatio = CurrentWidth / BaseWidth;

                // Below the threshold the camera zooms back in to MaxZoom.
                if (WidthRatio > WidthRatioThreshold) {
                    // Width 12 over base 15 gives ratio 0.8, above 0.7, so TargetZoom is 0.2 and
                    // is clamped up to MinZoom 0.5.
                    TargetZoom = 1.0f - WidthRatio;
                    TargetZoom = Mathf.Clamp(TargetZoom, MinZoom, MaxZoom);
                } else {
                    TargetZoom = MaxZoom;
                }

                // gradually zoom towards target zoom
                if (Zoom != TargetZoom) {
                    // Zoom moves at most ZoomSpeed per frame and snaps once closer, so 1.0 to 0.5
                    // at 0.1 takes five frames.
                    float diff = TargetZoom - Zoom;
                    if (Mathf.Abs(diff) < ZoomSpeed) {
                        Zoom = TargetZoom;
                    } else {
                        Zoom = Zoom + Mathf.Sign(diff) * ZoomSpeed;
                    }
                    
                    // Zoom 1 puts the camera at MaxZ and lower zoom pulls it back: with defaults
                    // zoom 0.5 gives Z = -15 + 0.5 × 5 = -12.5.
                    Z = MinZ + Zoom * ZRange;

                    refresh();
                }
            }
        }
    }

    /// <summary>
    /// Takes the target's x and z and keeps y, with no clamp; the next Update restores z to Z.
    /// </summary>
    public void ResetToTarget() {
        _camPosition = TargetObjects[0].position;
        _camPosition.y = _camTransform.position.y;
        _camTransform.position = _camPosition;
    }

    public void TriggerShake(float distance) {
        // energy blast shake
        float ratio = Mathf.Max(0.0f, 1.0f - distance / ShakeReferenceDistance);
        float posShake = ShakeDistanceBase + ShakeDistanceGrow * ratio;
        float rotShake = ShakeRotationBase + ShakeRotationGrow * ratio;
        Vector3 maxPosShake = new Vector3(posShake, posShake, 0.0f);
        Quaternion maxRotShake = new Quaternion(rotShake, rotShake, rotShake, rotShake);

        // The current local position is captured each time, so the shake centres on wherever
        // following has moved the camera.
        _vibration.originalPosition = _camTransform.localPosition;
        _vibration.StartShaking(maxPosShake, maxRotShake, ShakeSpeed, ShakeDiminish, NumberOfShakes);
    }

    private void refresh() {
        // the render camera was not updated by the time of start, so we recalc camera's point of view here.

        // update min/max range
        float distance = -Z;
        float fH = 2 * distance * Mathf.Tan(_fov * 0.5f * Mathf.Deg2Rad);
        float fW = fH * camera.aspect;

        float distToGoalPost = Mathf.Abs(_goalTransform.position.x);
        float extend = distToGoalPost - fW / 2 - Pad;
        Min = -extend;
        Max = extend;
        _minX = Min;
        _maxX = Max;
    }
}
