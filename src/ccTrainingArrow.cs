/*
 * Bobs a training arrow sprite up and down around Center and fades it out on request. While
 * IsEnabled is set, Update moves it along a sine of elapsed time and, during a fade, drives its
 * alpha from the fade timer. When the one-second fade ends, Completed is raised with this arrow.
 * Reset restores full opacity and restarts the motion clock.
 */
using UnityEngine;
using System;

public class ccTrainingArrow : MonoBehaviour
{
    public Boolean IsEnabled;
    public Single Amplitude = 1f;
    public Single Frequency = 1f;
    public Single Center;

    private SpriteRenderer _sprite;
    private ccTimer _fadeTimer;

    private Vector3 _position;
    private Color _color;
    private float _time;

    public event Action<ccTrainingArrow> Completed;

    public void Awake()
    {
        _fadeTimer = new ccTimer();
        _fadeTimer.Completed += delegate( ccTimer timer )
        {
            EventExtensions.Raise( Completed, this );
        };

        _sprite = base.GetComponent<SpriteRenderer>();
        _color = _sprite.color;

        this.Reset();
    }

    public void Update()
    {
        if( this.IsEnabled )
        {
            _time += Time.deltaTime;

            // With Center 0, Amplitude 1 and Frequency 1, y swings between -1 and 1 once every 2π,
            // about 6.28 seconds. Only y and z of _position are assigned, so local x is set to 0.
            _position.y = this.Center + this.Amplitude * Mathf.Sin( this.Frequency * _time );
            base.transform.localPosition = _position;

            if( _fadeTimer.IsActive)
            {
                _fadeTimer.Update();

                // Alpha falls as progress rises: at progress 0.25 the alpha is 0.75.
                _color.a = 1f - _fadeTimer.Progress;
                _sprite.color = _color;
            }
        }
    }

    public void Reset()
    {
        _time = 0f;

        _fadeTimer.Stop();
        _color.a = 1f;
        _sprite.color = _color;

        // z is copied once here, so the sine motion keeps the sprite's current depth.
        _position.z = base.transform.localPosition.z;
    }

    public void FadeOut()
    {
        _fadeTimer.Start( 1f );
    }
}
