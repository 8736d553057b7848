/*
 * Controls the crate used in the jumping lesson. It fades in and out through a ccSpriteFade and
 * plays a bounce sound when it hits the field or a player. It is held in place or dropped by
 * toggling its rigidbody's kinematic flag. HideCompleted fires only when a fade with a negative
 * Direction finishes.
 */
using UnityEngine;
using System;

public class ccTrainingCrate : MonoBehaviour
{
    private ccAudioController  _bounceSfx;
    private ccSpriteFade _fadeScript;
    private Rigidbody2D _body;

    public Boolean IsVisible { get { return _fadeScript.IsVisible; } }
    public event Action HideCompleted;

    public void Awake()
    {
        _body = base.GetComponent<Rigidbody2D>();
        _bounceSfx = base.GetComponentInChildren<ccAudioController>();

        _fadeScript = base.GetComponent<ccSpriteFade>();
        _fadeScript.Completed += delegate( ccSpriteFade fade )
        {
            if (fade.Direction < 0f )
            {
                EventExtensions.Raise( this.HideCompleted );
            }
        };
    }

    public void OnCollisionEnter2D( Collision2D c )
    {
        // Tags must match exactly. Other collisions make no sound, and neither does any collision
        // while sound effects are off.
        if( ( c.gameObject.tag == "game:field" ) || ( c.gameObject.tag == "game:triclops" ) )
        {
            if( ccAudioManager.Instance.IsSfxEnabled )
            {
                _bounceSfx.Play();
            }

        }
    }

    public void Show()
    {
        // The IsVisible checks keep a repeated Show or Hide from starting the same fade again.
        if( !_fadeScript.IsVisible )
        {
            _fadeScript.FadeIn();
        }
    }

    public void Hide()
    {
        if( _fadeScript.IsVisible )
        {
            _fadeScript.FadeOut();
        }
    }

    /// <summary>
    /// Puts the crate at the local origin at the given height and makes it kinematic, so physics
    /// leaves it there until Release is called.
    /// </summary>
    public void Reset( float y )
    {
        var v = Vector3.zero;
        v.y = y;
        base.transform.localPosition = v;
        _body.isKinematic = true;
    }

    public void Release()
    {
        _body.isKinematic = false;
    }
}
