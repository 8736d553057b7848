/*
 * Implements a droppable bomb mine. Drop places it beside the dropper with a constant push and
 * spin, pushes close triclops back and schedules Activate after ActivateTime. Once active, Update
 * advances the detonation timer and keeps applying force and torque, and the bomb explodes on
 * touching a triclops, ball or bomb or when the timer completes. Explode gives distance-scaled
 * impulses to triclops, other bombs and the ball, damages and dazes close triclops, sets off bombs
 * in range, and raises Exploded 0.1 s later. Start must run before Drop because it caches the
 * body, collider and scene objects.
 */
using UnityEngine;

public class ccBomb : MonoBehaviour
{
    private const float BLAST_LIN_IMPULSE = 100f;
    private const float BLAST_ANG_IMPULSE = 100f;
    private const float HEALTH_DAMAGE = 25f;
    private const float BLAST_RADIUS = 4f;
    private const float DAMAGE_RADIUS = 1.5f;

    public GameObject Container;
    public ParticleSystem DropEmitter;
    public ParticleSystem ExplosionEmitter;
    public ccScaleTransform DropAnimation;
    public ccColorTransform[] PulseAnimations;

    public float ExplosionFixedY = 0.2f;
    public float MoveForce = 100.0f;
    public float MoveTorque = 100.0f;
    public float ActivateTime = 1.0f;
    public float DetonateTime = 10.0f;
        
    /// <summary>
    /// Gates Update and collisions; it stays false until Activate, so a freshly dropped bomb cannot
    /// detonate during ActivateTime.
    /// </summary>
    public bool IsActive;
    public bool IsExploded { get; private set; }

    public System.Action<ccBomb> Exploded;

    private Rigidbody2D _body;
    private Collider2D _collider;

    private ccTriclops[] _triclops;
    private ccBall _ball;

    private ccTimer _detonateTimer;

    private float _torque;
    private Vector2 _force;

    public Rigidbody2D Body {
        get { return _body; }
    }

    public float Direction {
        get; private set;
    }

    public void Start() {
        if (Container == null) {
            Container = transform.parent.gameObject;
        }

        // Found once; recoil reads the first two entries, so at least two triclops are expected in
        // the scene.
        _triclops = FindObjectsOfType<ccTriclops>();
        _ball = FindObjectOfType<ccBall>();

        _body = GetComponent<Rigidbody2D>();
        _collider = GetComponent<Collider2D>();

        _detonateTimer = new ccTimer();
        _detonateTimer.Completed += (timer) => {
            Explode();
        };
    }

    public void Update() {
        if (IsActive) {
            _detonateTimer.Update();
            _body.AddTorque(_torque);
            _body.AddForce(_force);
        }
    }

    public void OnCollisionEnter2D(Collision2D c) {
        if (!IsActive)
            return;

        // Any other contact, such as the field, leaves the bomb moving.
        if (c.gameObject.tag == "game:triclops" ||
            c.gameObject.tag == "game:ball" ||
            c.gameObject.tag == "game:bomb") {
            Explode();
        }
    }

    public void Drop(Vector3 position, float direction) {
        _body.isKinematic = false;
        _collider.isTrigger = false;

        Direction = direction;

        // center force and torque to make realistic explosion
        _force = Vector2.zero;
        // Force and torque take opposite signs of direction: direction 1 with defaults gives push
        // (100, 0) and torque -100.
        _force.x = Direction * MoveForce;
        _torque = Direction * -MoveTorque;

        // move away from dropper
        position.x += Mathf.Sign(direction) * 1;
        Container.transform.localPosition = position;

        ccUtils.Show(Container);

        // show drop emitter
        ParticleSystem dropEmitter = Instantiate(DropEmitter) as ParticleSystem;
        dropEmitter.transform.position = Container.transform.position;
        dropEmitter.Play(true);

        // recoil
        applyRecoil(_triclops[0]);
        applyRecoil(_triclops[1]);


        // Invoke finds the method by name, so Activate must keep that name.
        Invoke("Activate", ActivateTime);
    }

    public void Explode() {
        // Makes Explode run once; IsExploded is set before other bombs are processed, so a chain
        // reaction cannot come back into this bomb.
        if (!IsActive || IsExploded) {
            return;
        }

        IsExploded = true;
        setAnimationState(false);

        // mark position where bomb left the ground
        Vector3 position = _body.transform.position;
        // The effect sits at a fixed height rather than at the bomb's y.
        position.y = ExplosionFixedY;

        // show detonation emitter in place of bomb mine
        ParticleSystem explEmitter = Instantiate(ExplosionEmitter) as ParticleSystem;
        explEmitter.transform.position = position;
        explEmitter.Play(true);

        ccSfxHelper sfxHelper = FindObjectOfType<ccSfxHelper>();
        sfxHelper.PlayExplosion(position);

        // affect triclops
        int count = _triclops.Length;
        for (int i = 0; i < count; i++) {
            applyBlastForce(_triclops[i]);
        }

        // effect bombs
        ccBomb[] bombs = FindObjectsOfType<ccBomb>();
        count = bombs.Length;
        for (int i = 0; i < count; i++) {
            // Skipping itself and already exploded bombs keeps a chain of explosions finite.
            if (bombs[i].gameObject == gameObject || bombs[i].IsExploded)
                continue;

            applyBlastForce(bombs[i]);
        }

        // affect ball
        applyBlastForce(_ball.rigidbody2D);

        // The manager destroys the container in response to Exploded, so the delay lets this
        // frame's effects start first.
        Invoke("onExploded", 0.1f);
    }

    public void Activate() {
        IsActive = true;
        setAnimationState(true);

        _detonateTimer.Start(DetonateTime);
    }

    public void Reset() {
        _body.isKinematic = true;
        _collider.isTrigger = true;

        IsActive = false;
        ccUtils.Hide(Container);
    }

    private void onExploded() {
        Exploded.Raise(this);
    }

    /// <summary>
    /// Every triclops within BLAST_RADIUS is flagged and dazed, but only those within DAMAGE_RADIUS
    /// lose HEALTH_DAMAGE energy.
    /// </summary>
    private void applyBlastForce(ccTriclops triclops) {
        float distance = applyBlastForce(triclops.rigidbody2D);
        if (distance <= BLAST_RADIUS) {
            // triclops damaged if close enough
            if (distance <= DAMAGE_RADIUS) {
                triclops.Energy -= HEALTH_DAMAGE;
            }

            triclops.IsExploded = true;
            triclops.Daze();
        }
    }

    private void applyBlastForce(ccBomb bomb) {
        float distance = applyBlastForce(bomb.rigidbody2D);
        if (distance <= BLAST_RADIUS) {
            bomb.Explode();
        }
    }

    private float applyBlastForce(Rigidbody2D target) {
        // The 3D transform positions are subtracted and converted to Vector2, which drops z.
        Vector2 diff = target.transform.position - _body.transform.position;
        Vector2 force = Vector2.zero;
        float distance = diff.magnitude;

        if (diff.magnitude <= BLAST_RADIUS) {
            // Strength falls linearly from 1 at the centre to 0 at the radius. A target 2 units to
            // the right gives ratio 0.5; its direction (1, 0) gets y clamped to 0.3 and is
            // renormalized to about (0.96, 0.29), giving an impulse near (48, 14).
            float ratio = 1 - diff.magnitude / BLAST_RADIUS;
            diff = diff.normalized;
            diff.y = Mathf.Clamp(diff.y, 0.3f, 0.9f);
            force = diff.normalized * ratio * BLAST_LIN_IMPULSE;
            target.AddForce(force, ForceMode2D.Impulse);

            // spinn
            float torque = BLAST_ANG_IMPULSE * ratio * Mathf.Sign(diff.x) * -1;
            target.AddTorque(torque, ForceMode2D.Impulse);
        }

        return distance;
    }

    private void applyRecoil(ccTriclops triclops) {
        Rigidbody2D target = triclops.rigidbody2D;
        Vector2 diff = target.transform.position - _body.transform.position;
        Vector2 force = Vector2.zero;
        // Recoil reaches only triclops within one unit and pushes them directly away with a fixed
        // impulse of 50.
        if (diff.magnitude <= 1.0f) {
            float lin = 50.0f;
            force = diff.normalized * lin;
            target.AddForce(force, ForceMode2D.Impulse);
        }
    }

    private void setAnimationState(bool shouldPlay) {
        if (shouldPlay) {
            // Playing starts only the first pulse animation, while stopping halts both.
            PulseAnimations[0].PlayImmediate();
        } else {
            PulseAnimations[0].Stop();
            PulseAnimations[1].Stop();
        }
    }
}
