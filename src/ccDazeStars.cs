/*
 * Spins a ring of star transforms around a point above a target until a timer ends, then raises
 * Complete and destroys itself. The stars are spaced evenly on a circle of Radius in the local XZ
 * plane at Height, and the whole object follows Target each frame.
 */
using System;

using UnityEngine;

/// <summary>
/// Daze stars hover above the player on the pitch
/// </summary>
public class ccDazeStars : MonoBehaviour {

    public const float BASE_RADIUS = 0.8f;

    public Transform Target;
    public Transform[] Stars;

    public float Radius = 1.0f;

    public float Speed = 1.0f;
    private float _angle;
    private float _delta;

    public float Duration = 3;
    private ccTimer _timer;

    public float Height = 0.5f;

    private int _numStars;
    private Vector3 _pos;

    public Action<ccDazeStars> Complete;

    public void Awake() {
        _numStars = Stars.Length;
        // With 4 stars the spacing is 2π/4 = π/2 radians, a quarter turn apart.
        _delta = 2 * Mathf.PI / _numStars;
        _pos = Vector3.zero;

        _timer = new ccTimer();
        _timer.Completed += _ => complete();
    }

    public void Start() {
        _timer.Start(Duration);
    }

    public void Update() {
        _angle += Time.deltaTime * Speed;

        float a = 0;
        // _pos is reused below for the follow position, so y must be reset before the stars are
        // placed.
        _pos.y = Height;

        for (int i = 0; i < _numStars; i++) {
            a = _angle + _delta * i;

            _pos.x = Radius * Mathf.Cos(a);
            _pos.z = Radius * Mathf.Sin(a);

            Stars[i].transform.localPosition = _pos;
        }

        if (Target != null) {
            _pos = Target.transform.position;
            _pos.y += Height;

            this.transform.position = _pos;
        }

        _timer.Update();
    }

    public void Restart() {
        _timer.Start(Duration);
    }

    private void complete() {
        Complete.Raise(this);

        Destroy(this.gameObject);
    }
}
