/*
 * Tracks whether the object touches a collider tagged "game:field". On contact it plays a step
 * sound when sound effects are enabled and the move-sound timer is not active. IsSfxEnabled is
 * copied from the audio manager only once, at Start, so a later change to that setting is not
 * picked up.
 */
using UnityEngine;

public class ccTriclopsStepCollider : MonoBehaviour
{
    public AudioSource StepSfx;
    public bool IsOnGround;
    public bool IsSfxEnabled;

    private ccTimer _moveSfxTimer;

    public void Start()
    {
        if(ccAudioManager.Instance != null)
        {
            IsSfxEnabled = ccAudioManager.Instance.IsSfxEnabled;
        }

        _moveSfxTimer = new ccTimer();
    }

    public void Update()
    {
        _moveSfxTimer.Update();
    }

    public void OnColliderEnter2D(Collider2D c)
    {
        if(c.gameObject.tag == "game:field")
        {
            IsOnGround = true;

            if(!_moveSfxTimer.IsActive && IsSfxEnabled)
            {
                StepSfx.Play();
                Debug.Log("sfx!");
            }
        }

        Debug.Log("collided: " + c.gameObject.tag);
    }

    public void OnCollisionEnter2D(Collision2D c)
    {
        if(c.gameObject.tag == "game:field")
        {
            IsOnGround = true;

            if(!_moveSfxTimer.IsActive && IsSfxEnabled)
            {
                StepSfx.Play();
                Debug.Log("sfx!");
            }
        }

        Debug.Log("collided: " + c.gameObject.tag);
    }

    /// <summary>
    /// Leaving any field-tagged collider clears IsOnGround, even if another field collider is still
    /// touching.
    /// </summary>
    public void OnCollisionExit2D(Collision2D c)
    {
        if(c.gameObject.tag == "game:field")
        {
            IsOnGround = false;
        }
    }
}
