/*
 * Drives the match ball's Rigidbody2D: each physics step it samples position and speed, turns a
 * velocity-aligned fire trail on and off, and clamps speed to MaxSpeed. Collisions play bounce or
 * post sounds, with a short timer holding back repeated bounce sounds, and field contact sets
 * HasHitGroundSinceLastShot. The reset methods stop the ball, place it at Kickoff_X, make the body
 * kinematic and restore normal drag, and ReleaseForKickoff hands it back to physics. Awake must
 * run before any other method because they all use _body.
 */
using UnityEngine;

public class ccBall : MonoBehaviour
{
    private const float SFX_TIMEOUT = 0.1f;
    
    public float MaxSpeed = 100.0f;

    // Kickoff Vars
    public bool IsAirbourne;
    public bool HasHitGroundSinceLastShot;
    public float Kickoff_X;
    public float Kickoff_Y = 2.8f;

    // Physics
    public float NormLinearDrag = 1.8f;
    public float GoalLinearDrag = 10.0f;
    public float NormAngularDrag = 0.1f;
    public float GoalAngularDrag = 1.0f;
    public float GroundLevel = 0.7f;

    public Vector2 Position;
    public ParticleSystem FireTrail;
    public float FireSpeedStartThreshold;
    public float FireSpeedStopThreshold;
    public bool IsFireTrailEnabled;
    public bool IsFireTrailEmitting;

    public SpriteRenderer BaseSprite;
    public SpriteRenderer OverlaySprite;
    public AudioSource SfxBounce;
    public AudioSource SfxPost;

    // Internal
    private ccTimer _sfxTimer;
    private bool _isSfxEnabled;
    private Rigidbody2D _body;
    private Transform _fireTrailTransform;

    // Cache
    private Vector2 _velocity;
    private float _speed;
    private Vector2 _v1;
    private Vector3 _v2;

    /// <summary>
    /// Only the two reset methods set the body kinematic and only ReleaseForKickoff clears it, so
    /// the kinematic flag serves as the frozen state.
    /// </summary>
    public bool IsFrozenForKickoff { get { return _body.isKinematic; } }

    public void Awake() {
        _body = GetComponent<Rigidbody2D>();
    }

    public void Start() {
        if (FireTrail == null) {
            IsFireTrailEnabled = false;
        } else {
            _fireTrailTransform = FireTrail.transform;
        }

        _sfxTimer = new ccTimer();
        // The sound setting is read once here, so a later change does not reach this ball until
        // Start runs again.
        _isSfxEnabled = ccAudioManager.Instance.IsSfxEnabled;

        // set color for current ball
        int ballIndex = ccCustomizer.GetSelected(ccCustomizationType.Ball);
        // -1 means no ball customization is selected and the default white and black colors apply;
        // any other value indexes BALL_DATA.
        if (ballIndex != -1) {
            ccCustomBallData data = ccCustomizer.BALL_DATA[ballIndex];
            BaseSprite.color = data.BaseColor;
            OverlaySprite.color = data.OverlayColor;
        } else {
            BaseSprite.color = Color.white;
            OverlaySprite.color = Color.black;
        }
    }

    public void Update() {
        _sfxTimer.Update();
    }

    public void FixedUpdate() {
        // Position is republished every physics step for other code to read; _velocity and _speed
        // feed the trail and speed limit below.
        Position = _body.position;
        _velocity = _body.velocity;
        _speed = _velocity.magnitude;

        // fire trail
        if (IsFireTrailEnabled) {
            // Hysteresis: emission starts only above the start threshold but stops only at or
            // below the stop threshold, so with start 20 and stop 10 a ball slowing from 25 to 15
            // keeps its trail.
            if (_speed > FireSpeedStartThreshold) {
                IsFireTrailEmitting = true;
            } else if (IsFireTrailEmitting) {
                IsFireTrailEmitting = _speed > FireSpeedStopThreshold;
            }

            if (IsFireTrailEmitting) {
                // rotate so that particle positions match ball velocity
                _v2.x = Mathf.Atan2(_velocity.y, _velocity.x) * Mathf.Rad2Deg;
                _v2.y = 90.0f;
                _v2.z = 0.0f;
                _fireTrailTransform.rotation = Quaternion.Euler(_v2);

                FireTrail.Emit(2); // HACK: number must be synced with MaxParticles in editor
            }
        }

        // limit speed
        if (_speed > MaxSpeed) {
            _v1 = _velocity.normalized * MaxSpeed;
            _body.velocity = _v1;
        }
    }

    public void OnCollisionEnter2D(Collision2D c) {
        if (c.gameObject.tag == "game:goal_post") {
            if (_isSfxEnabled) {
                SfxPost.Play();
            }
        } else if (c.gameObject.tag == "game:field") {
            // Goal post sounds ignore the timer, while field and triclops bounces share one 0.1 s
            // window, so a burst of contacts plays a single bounce.
            if (_isSfxEnabled && !_sfxTimer.IsActive) {
                SfxBounce.Play();
                _sfxTimer.Start(SFX_TIMEOUT);
            }
            // Set on every field contact, whether or not sound is enabled.
            HasHitGroundSinceLastShot = true;
        } else if (c.gameObject.tag == "game:triclops" && _isSfxEnabled && !_sfxTimer.IsActive) {
            SfxBounce.Play();
            _sfxTimer.Start(SFX_TIMEOUT);
        }
    }

    public void ResetForKickoff() {
        _body.velocity = Vector2.zero;
        _body.angularVelocity = 0.0f;

        // Only x and y are replaced; the transform's z is kept.
        Vector3 position = _body.transform.position;
        position.x = Kickoff_X;
        position.y = Kickoff_Y;
        _body.transform.position = position;
        _body.isKinematic = true;

        SetPhysics(false);
    }

    /// <summary>
    /// Same steps as ResetForKickoff but with the height chosen by the caller.
    /// </summary>
    public void ResetForTraining(float y) {
        _body.velocity = Vector2.zero;
        _body.angularVelocity = 0.0f;

        Vector3 position = _body.transform.position;
        position.x = Kickoff_X;
        position.y = y;
        _body.transform.position = position;
        _body.isKinematic = true;

        SetPhysics(false);
    }

    public void ReleaseForKickoff() {
        _body.isKinematic = false;
    }

    /// <summary>
    /// Clears the horizontal velocity component and selects the goal or normal drag pair; both
    /// reset methods call this with false.
    /// </summary>
    public void SetPhysics(bool isBallInGoal) {
        _v1 = _body.velocity;
        _v1.x = 0.0f;
        _body.velocity = _v1;

        _body.drag = isBallInGoal ? GoalLinearDrag : NormLinearDrag;
        _body.angularDrag = isBallInGoal ? GoalAngularDrag : NormAngularDrag;
    }
}
