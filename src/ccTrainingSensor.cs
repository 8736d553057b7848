/*
 * A trigger zone for one training step. The first time a player collider enters, it raises
 * Triggered, may stop its particle emitter, plays its sound once if effects were on at Start, and
 * fades out its arrow. When that arrow's fade ends, the sensor raises Completed with itself. Reset
 * rearms it for reuse.
 */
using UnityEngine;
using System;

public class ccTrainingSensor : MonoBehaviour
{
    public Boolean IsTriggered;
    public Boolean StopEmitterWhenTriggered;
    public Boolean HasPlayedTriggerSfx;

    public ParticleSystem Emitter;
    public AudioSource TriggerSfx;
    public ccTrainingArrow Arrow;

    public event Action<ccTrainingSensorTriggers> Triggered;
    public event Action<ccTrainingSensor> Completed;

    private bool _isSfxEnabled;

    public void Start()
    {
        this.Arrow.Completed += delegate( ccTrainingArrow arrow )
        {
            EventExtensions.Raise( this.Completed, this );
        };

        // The sound setting is read once here, so later changes do not reach this sensor.
        _isSfxEnabled = ccAudioManager.Instance.IsSfxEnabled;
    }

    public void OnTriggerEnter2D( Collider2D c )
    {
        if (this.IsTriggered)
        {
            return;
        }

        // Only colliders tagged "game:triclops" set the flag; anything else leaves the sensor
        // armed.
        if( c.tag == "game:triclops" )
        {
            this.IsTriggered = true;
            EventExtensions.Raise( this.Triggered, ccTrainingSensorTriggers.Triclops );
        }

        // Reached only on a fresh player entry, since earlier triggers return above and other tags
        // leave IsTriggered false.
        if( this.IsTriggered )
        {
            if( this.StopEmitterWhenTriggered )
            {
                this.Emitter.Stop();
            }

            if( _isSfxEnabled && !this.HasPlayedTriggerSfx )
            {
                this.TriggerSfx.Play();
                this.HasPlayedTriggerSfx = true;
            }

            this.Arrow.FadeOut();
        }
    }

    /// <summary>
    /// Rearming also restarts the emitter and the arrow, so a sensor can be reused for a later
    /// step.
    /// </summary>
    public void Reset()
    {
        this.Arrow.Reset();
        this.Emitter.Play( true );
        this.IsTriggered = false;
        this.HasPlayedTriggerSfx = false;
    }
}
