/*
 * Drives one player character in a two-player physics ball game. Awake finds the opposing goal,
 * its own energy bar, the opponent and the ball, and one of the Set* methods turns the stats into
 * forces, torques, timeouts, mass and scale through calculateDynamics. Move, Slide, Dash, Jump,
 * Shoot and DropBomb apply those values to the Rigidbody2D, and most of them spend Energy. Update
 * drives the timers, mirrors Energy to the bar, and puts the character to sleep when Energy runs
 * low until a recharge timer restores some of it. FixedUpdate caps upward speed and refreshes the
 * ball and opponent distances that Shoot reads.
 */
using System;
using UnityEngine;

public class ccTriclops : MonoBehaviour
{
	/// <summary>
	/// At this stat value every derived quantity equals its BASE, and each GROW is added once per
	/// 50 points above it, e.g. Speed 100 gives a move force of 60 + 40 * (100 - 50) / 50 = 100.
	/// </summary>
	public const float STATS_REF_POINT		= 50.0f;
	/// <summary>
	/// calculateDynamics compares the device frame rate against this to scale the Away side's
	/// movement.
	/// </summary>
	public const float STATS_REF_FRAMERATE  = 60.0f;

    private const float MOVE_FORCE_BASE			= 60.0f;		//speed stat
    private const float MOVE_FORCE_GROW			= 40.0f;		//speed stat

    private const float MOVE_TORQUE_BASE		= 130.0f;		//speed stat 
    private const float MOVE_TORQUE_GROW		= 70.0f;		//speed stat 

    private const float JUMP_FORCE_BASE			= 50.0f;		//speed stat
    private const float JUMP_FORCE_GROW			= 5.0f;			//speed stat

    private const float SHOT_FORCE_BASE			= 70.0f;		//power stat
    private const float SHOT_FORCE_GROW			= 60.0f;		//power stat

    private const float SHOT_THRES_BASE			= 4.25f;		//power stat
    private const float SHOT_THRES_GROW			= 1.75f;		//power stat

    private const float ANG_LIMIT_BASE			= 250.0f;		//speed stat
    private const float ANG_LIMIT_GROW			= 250.0f;		//speed stat

    /// <summary>
    /// The negative GROW makes higher Reaction shorten the shot cooldown: Reaction 100 gives 0.40 -
    /// 0.20 = 0.20 s, and Reaction 0 gives 0.60 s.
    /// </summary>
    private const float SHOT_TIMEOUT_BASE		= 0.40f;		//power stat
    private const float SHOT_TIMEOUT_GROW		= -0.20f;		//power stat

    private const float SLIDE_FORCE_BASE		= 20.0f;		//speed stat
    private const float SLIDE_FORCE_GROW		= 20.0f;		//speed stat

    private const float DASH_FORCE_BASE			= 140.0f;		//speed stat
    private const float DASH_FORCE_GROW			= 40.0f;		//speed stat

    /// <summary>
    /// Does not scale with stats, and is shared by Slide and Dash.
    /// </summary>
    private const float SLIDE_TORQUE_BASE		= 80.0f;		//speed stat
    
    private const float SHOT_PARTICLESIZE_BASE	= 3.0f;		//power stat
    private const float SHOT_PARTICLESIZE_GROW	= 1.5f;		//power stat

    private const float SFX_PITCH_BASE			= 0.80f;	//power stat
    private const float SFX_PITCH_GROW			= 0.40f;	//power stat

    private const float MAX_LIN_SPEED			= 25.0f;	//unity units / second
    private const float MAX_EXPLODED_SPEED		= 75.0f;	//unity units / second
    /// <summary>
    /// FixedUpdate clamps upward velocity to this unless IsExploded, which raises the cap to
    /// MAX_EXPLODED_SPEED.
    /// </summary>
    private const float MAX_VERT_SPEED			= 15.0f; 	//unity units / second
    
    private const float MOVE_TIMEOUT			= 1.00f;	//seconds

    /// <summary>
    /// Because _jumpCount resets on touching the field, this allows one jump per landing.
    /// </summary>
    private const int MAX_JUMPS					= 1;

    /// <summary>
    /// Sleep lasts this long, then Energy is set to ENERGY_RESTORE_AMOUNT (30), not back to 100.
    /// </summary>
    private const float ENERGY_RECHARGE_TIMEOUT	= 5.00f;	//seconds
    private const float ENERGY_RESTORE_AMOUNT   = 30.0f;

    /// <summary>
    /// Used as the move timer's tick interval, and each tick drains MoveCost.
    /// </summary>
    private const float MOVE_SFX_DELAY			= 0.1f;		//seconds	

    private const float SLIDE_TIMEOUT			= 0.3f;		//seconds	

    private const float DASH_TIMEOUT			= 0.65f;	//seconds	

    public GameObject	DazeStars;

    public ccSide		Side;
    public ccCountry	Country;

    public AudioSource	ShotSfx;
    public AudioSource	StepSfx;
    public AudioSource	JumpSfx;
    public AudioSource	YelpSfx;
    public AudioSource  DropSfx;

    /// <summary>
    /// Awake forces the sign: negative for Home, positive otherwise, so 5 becomes -5 for Home.
    /// </summary>
    public float    Kickoff_X			= 5.0f;
    public float    Kickoff_Y			= 0.0f;

    /// <summary>
    /// setStats resets this to 100, and actions spend it. Falling to ShotCost or below outside a
    /// recharge puts the character to sleep.
    /// </summary>
    public float	Energy				= 100.0f;
    public float    Power				= 50.0f;
    public float    Speed				= 50.0f;
    public float    Strenght			= 50.0f;
    public float    Reaction			= 50.0f;

    public float    DistToOppGoal		= 0.0f;
    public float    DistToOwnGoal		= 0.0f;
    /// <summary>
    /// Refreshed each FixedUpdate by UpdateState. Shoot compares it with _shotThreshold.
    /// </summary>
    public float    DistToBall			= 0.0f;
    public float    DistToOpp			= 0.0f;
    
    public Vector2  DispToBall;
    public Vector2  DispToOpp;

	/// <summary>
	/// Raises the vertical speed cap. The daze completion handler clears it.
	/// </summary>
	public bool IsExploded;
    public bool IsTraining;
    /// <summary>
    /// Set and cleared by leaving and touching objects tagged "game:field".
    /// </summary>
    public bool IsAirbourne		= false;

    public float MoveCost		= 1 * 0.07f; 
    public float ShotCost		= 1 * 3.0f;
    public float JumpCost		= 1 * 1.5f;
    public float DashCost		= 1 * 15.0f;

	public ParticleSystem ShotParticle;
	public ParticleSystem SleepParticle;
	
    private ccBombManager	_bombs;

	/// <summary>
	/// DropBomb only drops while NumBombsUsed is below this.
	/// </summary>
	public int NumBombsAvailable;
    public int NumBombsUsed;

    /// <summary>
    /// Derived from the stats in calculateDynamics, and zero until a Set* method runs.
    /// </summary>
    public float _moveForce;	
    public float _moveTorque;	
    public float _jumpForce;	
    public float _shotForce;	
    private float _shotThreshold;
    private float _angSpeedLimit;
    private float _shotTimeout;  
    public float _slideForce;
    public float _dashForce;
    private float _slideTorque;

	private float				_shotSize;	
	private float				_sfxPitch;	

    /// <summary>
    /// Created in Start and advanced from Update, so they depend on Start having run.
    /// </summary>
    private ccTimer				_moveTimer;
    private ccTimer				_jumpTimer;
    private ccTimer				_shotTimer;
    private ccTimer				_slideTimer;
    private ccTimer				_energyRechargeTimer;
    private ccTimer				_moveSfxTimer;

    private ccBall				_ball				= null;
    private GameObject			_opponent			= null;
	private GameObject			_oppGoal			= null;
	
	private ccTriclopsEye		_eye				= null;
	private ccTriclopsTrail		_trail				= null;
	private ccPowerbarWidget	_energyBar			= null;
	private ccDazeStars			_activeDaze			= null;
	
	private int  _jumpCount					= 0;
	/// <summary>
	/// Set when Jump is called in the air, and consumed by the next landing in OnCollisionEnter2D.
	/// </summary>
	private bool _isJumpQueued				= false;
	private bool _isSfxEnabled				= false;
    /// <summary>
    /// The ratio of real frame time to the target frame time, clamped to 0.8–1.5. Only Move uses
    /// it.
    /// </summary>
    private float _timeModifier				= 1.0f;
	private float _targetDeltaTime			= 0.0f;
	/// <summary>
	/// One quarter of _shotForce, pushing the shooter back along the shot line.
	/// </summary>
	private float _recoilForce				= 0.0f;

    private Rigidbody2D _body		= null;
    /// <summary>
    /// Scratch vectors reused to avoid allocating in the physics methods.
    /// </summary>
    private Vector2		_v1;
    private Vector2		_v2;

    /// <summary>
    /// Raised only when the ball was in range, not on every Shoot call.
    /// </summary>
    public event Action ShotTaken;

    public float ShotThreshold { get { return _shotThreshold; } }
    public bool IsFacingEnabled { get { return _eye.IsFacingEnabled; } set { _eye.IsFacingEnabled = value; } }
    public bool IsDazed { get { return _eye.IsDazed; } }
    public bool IsJumpAllowed { get { return _jumpCount < MAX_JUMPS; } }
    public bool IsShotAllowed { get { return !_shotTimer.IsActive; } } 
    
    /// <summary>
    /// Assumes exactly two goals, two energy bars and two ccTriclops exist. It picks the bar on its
    /// own Side, and the goal and character on the other side.
    /// </summary>
    public void Awake()
    {   
        var goals = FindObjectsOfType<ccGoal>();
		
        _oppGoal = (goals[0].Side == this.Side) ? goals[1].gameObject : goals[0].gameObject;

		var widgets = FindObjectsOfType<ccPowerbarWidget>();
        
        _energyBar = (widgets[0].Side == this.Side) ? widgets[0] : widgets[1];

		var triclopses = FindObjectsOfType<ccTriclops>();
        
		_opponent  = (triclopses[0].Side == this.Side) ? triclopses[1].gameObject : triclopses[0].gameObject;

		_body = GetComponent<Rigidbody2D>();

         _eye = GetComponentInChildren<ccTriclopsEye>(); 
        _trail = GetComponentInChildren<ccTriclopsTrail>(); 

        _ball = FindObjectOfType<ccBall>();
        _bombs = FindObjectOfType<ccBombManager>();
        
        // Mathf.Abs drops any sign set in the inspector before the side's sign is applied.
        Kickoff_X = (Side == ccSide.Home ? -1 : 1) * Mathf.Abs(Kickoff_X);
    }

    public void Start()
    {   
        _jumpTimer = new ccTimer();
        _shotTimer = new ccTimer();
		_slideTimer = new ccTimer();
		_moveSfxTimer = new ccTimer();

        _moveTimer = new ccTimer();
        _moveTimer.TickInterval = MOVE_SFX_DELAY;
        // While Energy is positive each tick removes MoveCost, so Energy can end up to one
        // MoveCost below zero.
        _moveTimer.Tick += (timer) =>
        {   
            if (Energy <= 0)
            {   return;
            }

            Energy -= MoveCost;
        };

        _energyRechargeTimer = new ccTimer();
        // Runs after the sleep period: it restores 30 energy, wakes the eye and stops the sleep
        // particles.
        _energyRechargeTimer.Completed += (timer) =>
        {   
            Energy       = ENERGY_RESTORE_AMOUNT;
            _eye.State	 = ccTriclopsEyeState.Normal;
			SleepParticle.Stop();             
        };
        
		// At 60 fps this is about 0.0167 s, the denominator of _timeModifier.
		_targetDeltaTime = 1.0f / Garvitro.Instance.TargetFrameRate;
		_isSfxEnabled = ccAudioManager.Instance.IsSfxEnabled;
		           
        // On these mobile platforms the keyboard controller is removed, so only other controllers
        // drive the character.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.WP8Player)
        {
            var gamepad = GetComponent<ccTriclopsKeyboardController>();
            if (gamepad != null) Destroy(gamepad);
        }
    }

    public void Update()
    {   
        _moveTimer.Update();
        _jumpTimer.Update();
        _shotTimer.Update();
        _slideTimer.Update();
        
        // Only pushes a new target when Energy changed, leaving the bar to animate toward it.
        if (_energyBar.TargetEnergy != Energy)
        {   _energyBar.TargetEnergy  = Energy;
        }

        if (_energyBar.IsUpdateRequired)
        {   _energyBar.DoUpdate();
        }

        // While recharging, only that timer advances. Otherwise dropping to ShotCost (3) or below
        // calls activateSleep, which zeroes Energy and starts the recharge, so sleep cannot
        // restart until the 30 energy is back.
        if (_energyRechargeTimer.IsActive)
        {   _energyRechargeTimer.Update();
        }
        else
        if (Energy <= ShotCost)
        {   activateSleep();
        }

		// E.g. at 30 fps against a 60 fps target, 0.0333 / 0.0167 = 2, which is clamped to 1.5.
		_timeModifier = Time.deltaTime / _targetDeltaTime; 
		_timeModifier = Mathf.Clamp(_timeModifier, 0.8f, 1.5f);
    }

    public void FixedUpdate()
    {   
		_v1     = _body.velocity;
		// Only upward speed is capped, and falling speed is left alone.
		float m = IsExploded ? MAX_EXPLODED_SPEED : MAX_VERT_SPEED;	

        if (_v1.y > m)
        {   _v1.y       = m;
            _body.velocity = _v1;
        }

        UpdateState();    
    }

    public void UpdateState()
    {   
		DispToBall = _ball.transform.position - _body.transform.position;
		DistToBall = DispToBall.magnitude;

		DispToOpp  = _opponent.transform.position - _body.transform.position;
        DistToOpp  = DispToOpp.magnitude;     
    }

    /// <summary>
    /// Landing resets the jump count before the queued jump fires, so the queued Jump passes its
    /// own checks.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D c)
    {   
        if (c.gameObject.tag == "game:field")
        {   IsAirbourne = false;
            _jumpCount = 0;

            if (_isJumpQueued)
			{ 	Jump();
			}
        }
    }

    public void OnCollisionExit2D(Collision2D c)
    {   
        if (c.gameObject.tag == "game:field")
        {   IsAirbourne = true;
        }
    }

    /// <summary>
    /// Ignored while asleep. A second daze restarts the existing star widget rather than spawning
    /// another.
    /// </summary>
    public void Daze()
    {   
        if (_eye.State == ccTriclopsEyeState.Sleep)
        {   Debug.Log("Triclops: can't be dazed whilst asleep!");
            return;
        }
        
        if (IsDazed)
        {   
			_activeDaze.Restart(); 
        }
        else
        {   
			activateDaze();
        }

        _eye.State = ccTriclopsEyeState.Daze;
    }
    
    public void Move(float dir)
    {   
        if (Energy <= 0)
        {   return;
        }

		// Only the sign of dir matters, and Mathf.Sign treats zero as positive.
		dir = Mathf.Sign(dir);
        _v1.x = dir * _moveForce * _timeModifier;
        _v1.y = 0.0f;

        _body.AddForce(_v1);
        // The torque has the opposite sign to the force so the body rolls the way it moves.
        _body.AddTorque(dir * -_moveTorque * _timeModifier);

        // Keeps a 0.5 s drain window running, and the tick handler set up in Start charges energy
        // during it.
        if (!_moveTimer.IsActive)
        {   _moveTimer.Start(0.5f);
        }      

        if (IsFacingEnabled && _eye.Facing != dir)
        {   _eye.Facing = (int)dir;
        }
    }

    /// <summary>
    /// The same as Move, but without _timeModifier scaling.
    /// </summary>
    public void MoveAI(float dir)
    {   
        if (Energy <= 0)
        {   return;
        }

		dir = Mathf.Sign(dir);
        _v1.x = dir * _moveForce;
        _v1.y = 0.0f;

        _body.AddForce(_v1);
        _body.AddTorque(dir * -_moveTorque);

        if (!_moveTimer.IsActive)
        {   _moveTimer.Start(0.5f);
        }      

        if (IsFacingEnabled && _eye.Facing != dir)
        {   _eye.Facing = (int)dir;
        }
    }

    /// <summary>
    /// Analog variant: pow scales the force linearly with no sign clamp, and the facing is left
    /// unchanged.
    /// </summary>
    public void MoveControlled(float pow)
    {   
        if (Energy <= 0)
        {   return;
        }

        _v1.x = pow * _moveForce;
        _v1.y = 0.0f;

        _body.AddForce(_v1);
        _body.AddTorque(pow * -_moveTorque);

        if (!_moveTimer.IsActive)
        {   _moveTimer.Start(0.5f);
        }
    }

    /// <summary>
    /// Works on the ground only and costs no energy. _slideTimer acts as a cooldown shared with
    /// Dash.
    /// </summary>
    public void Slide(float dir)
    {   
        if (Energy <= 0 || _slideTimer.IsActive || IsAirbourne)
        {   return;
        }

		dir = Mathf.Sign(dir);
        _v1.x = dir * _slideForce;
        _v1.y = 0.0f;

        _body.AddForce(_v1, ForceMode2D.Impulse);
        _body.AddTorque(dir * -_slideTorque, ForceMode2D.Impulse);

        _slideTimer.Start(SLIDE_TIMEOUT);
    }

    /// <summary>
    /// Unlike Slide, this works in the air, costs DashCost (15) and holds the shared cooldown
    /// longer (0.65 s).
    /// </summary>
    public void Dash(float dir)
    {   
        if (Energy <= 0 || _slideTimer.IsActive)
        {   return;
        }

		dir = Mathf.Sign(dir);
        _v1.x = dir * _dashForce;
        _v1.y = 0.0f;

        _body.AddForce(_v1, ForceMode2D.Impulse);
        _body.AddTorque(dir * -_slideTorque, ForceMode2D.Impulse);

        Energy -= DashCost;
        _trail.Trigger();
        _slideTimer.Start(DASH_TIMEOUT);
    }

    public void Jump()
    {   
        if (Energy < JumpCost || _jumpCount >= MAX_JUMPS)
        {   return;
        }

        // Energy and jump count are checked before queuing, so a queued jump may still be refused
        // on landing if energy has since dropped.
        if (IsAirbourne)
        {   _isJumpQueued = true;
            return;
        }

        _v1.x = 0.0f;
        _v1.y = _jumpForce;

        _body.AddForce(_v1, ForceMode2D.Impulse);

        _isJumpQueued = false;
        _jumpCount++;

        Energy -= JumpCost;

        if (_isSfxEnabled)
        {   JumpSfx.Play();
		}
    }

    /// <summary>
    /// Skips the airborne check, so it jumps even in the air when the count allows it.
    /// </summary>
    public void JumpImmediate()
    {   
        if (Energy < JumpCost || _jumpCount >= MAX_JUMPS)
        {   return;
        }

        _v1.x = 0.0f;
        _v1.y = _jumpForce;

        _body.AddForce(_v1, ForceMode2D.Impulse);
        
		_isJumpQueued = false;
        _jumpCount++;

        Energy -= JumpCost;

		if (_isSfxEnabled)
        {   JumpSfx.Play();
		}
    }

    public void Shoot()
    {   
        Shoot(isAutoRaiseAllowed:false);
    }

    /// <summary>
    /// The ball and the opponent can both be pushed by one shot. Energy and the cooldown are spent
    /// even when neither is in range.
    /// </summary>
    public void Shoot(bool isAutoRaiseAllowed)
    {   
        if (Energy < ShotCost || _shotTimer.IsActive)
        {   return;
        }

        if (DistToBall < _shotThreshold)
        {
			// A linear falloff from 2.5 at contact to 0 at the threshold, e.g. a distance of 2.125
			// with threshold 4.25 gives (1 - 0.5) * 2.5 = 1.25.
			float proximity = (1.0f - DistToBall / _shotThreshold) * 2.5f; 
			_v1 = DispToBall.normalized * _shotForce * proximity;
            
            if (isAutoRaiseAllowed)
            {   
				// A nearly flat shot at a ball below GroundLevel gets an 8x vertical boost. When
				// DispToBall.x is zero the slope is infinite, so no boost is applied.
				float slope = Mathf.Abs(DispToBall.y / DispToBall.x);
                if (slope < 0.1f && _ball.Position.y < _ball.GroundLevel)
                {   _v1.y *= 8.0f;
                }
            }
			
            _ball.rigidbody2D.AddForce(_v1, ForceMode2D.Impulse);
            
			_v1 = -DispToBall.normalized * _recoilForce;
			
			_body.AddForce(_v1, ForceMode2D.Impulse);

            // Spin is opposite in sign to the horizontal direction to the ball and scales with
            // proximity.
            float spin = Mathf.Sign(DispToBall.x) * -10.0f * proximity;
            _ball.rigidbody2D.AddTorque(spin, ForceMode2D.Impulse);

            _ball.HasHitGroundSinceLastShot = false;

            ShotTaken.Raise();
        }

        if (DistToOpp < _shotThreshold)
        {
			// The opponent gets the same falloff without the 2.5 multiplier, so at most one shot
			// force.
			float proximity = (1.0f - DistToOpp / _shotThreshold) * 1.0f;
            _v1 = DispToOpp.normalized * _shotForce * proximity;
            
			_opponent.rigidbody2D.AddForce(_v1, ForceMode2D.Impulse);            
        }

        Energy -= ShotCost;
        ShotParticle.Play(true);  
		if (_isSfxEnabled) {
            ShotSfx.Play();
		}
		  
        _shotTimer.Start(_shotTimeout);
    }

    public void DropBomb()
    {   
        if (NumBombsUsed < NumBombsAvailable)
        {   
			Vector3 selfPos = _body.transform.localPosition;
			Vector3 oppPos  = _opponent.transform.localPosition;
			// Bombs are dropped toward whichever side the opponent is on.
			float   oppDir  = Mathf.Sign( oppPos.x - selfPos.x );
            
			_bombs.Drop(selfPos, oppDir);

            if (_isSfxEnabled)
            {   DropSfx.Play();
			}
            
			NumBombsUsed++;
        }
    }

    /// <summary>
    /// Clears motion and sets the character upright at the side-adjusted kickoff spot, keeping z.
    /// </summary>
    public void ResetForKickoff()
    {   
		_body.velocity = Vector2.zero;
		_body.angularVelocity = 0.0f;
		
		Vector3 v = _body.transform.position;
		
		v.x = Kickoff_X;
		v.y = Kickoff_Y;
		
		_body.transform.position = v;
		_body.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    public void StopMoving()
    {   
		_body.velocity = Vector2.zero;
        _body.angularVelocity = 0.0f;
    }

    /// <summary>
    /// Unlike ResetForKickoff, this keeps the current rotation.
    /// </summary>
    public void ResetPosition(float x, float y)
    {
        _body.velocity = Vector2.zero;
        _body.angularVelocity = 0.0f;

        Vector3 v = _body.transform.position;

        v.x = x;
        v.y = y;

        _body.transform.position = v;
    }

    /// <summary>
    /// Uses the user's squad stats, and also turns on facing.
    /// </summary>
    public void SetTraining(ccCountry country, bool isAwayKit)
    {
        Country			  = country;
        IsTraining        = true;
        IsFacingEnabled   = true;
        
        ccSquadMemberStats stats = country.GetUserStats();
        setStats(stats.Speed, stats.Power, stats.Strenght, stats.Reaction); 
        GetComponent<ccTriclopsMatchKit>().Set(country, isAwayKit);
    }

    /// <summary>
    /// Uses the country's own stats rather than the user's squad stats.
    /// </summary>
    public void SetCpu(ccCountry country, bool isAwayKit)
    {
        Country = country;
        setStats(country.Speed, country.Power, country.Strenght, country.Reaction); 
        GetComponent<ccTriclopsMatchKit>().Set(country, isAwayKit);
    }

    public void SetUser(ccCountry country, bool isAwayKit)
    {   
        Country			  = country; 

        ccSquadMemberStats stats = country.GetUserStats();
        setStats(stats.Speed, stats.Power, stats.Strenght, stats.Reaction);
        GetComponent<ccTriclopsMatchKit>().Set(country, isAwayKit);
    }

    public void SetUser(ccTriclopsData data, ccCountry country, bool isAwayKit)
    {   
        Country = country;

        ccSquadMemberStats stats = data.GetStats();
        setStats(stats.Speed, stats.Power, stats.Strenght, stats.Reaction);
        GetComponent<ccTriclopsMatchKit>().Set(country, isAwayKit);
    }

    /// <summary>
    /// Always refills Energy to 100 before recomputing the dynamics.
    /// </summary>
    private void setStats(float speed, float power, float strenght, float reaction)
    {   
        Energy		= 100.0f;
        Speed		= speed;
        Power		= power;
        Strenght	= strenght;
        Reaction	= reaction;

        calculateDynamics();
    }

    private void calculateDynamics()
    {
        // Each value is BASE + GROW * (stat - 50) / 50, e.g. Power 80 gives shot force 70 + 60 *
        // 0.6 = 106, threshold 5.3 and recoil 26.5.
        _moveForce	  = MOVE_FORCE_BASE  + MOVE_FORCE_GROW  *					   (Speed    - STATS_REF_POINT) / STATS_REF_POINT;
        _slideForce	  = SLIDE_FORCE_BASE + SLIDE_FORCE_GROW *					   (Speed	 - STATS_REF_POINT) / STATS_REF_POINT;		
        _dashForce	  = DASH_FORCE_BASE  + DASH_FORCE_GROW  *					   (Speed	 - STATS_REF_POINT) / STATS_REF_POINT;
        _moveTorque	  = MOVE_TORQUE_BASE + MOVE_TORQUE_GROW *					   (Speed	 - STATS_REF_POINT) / STATS_REF_POINT;
        _jumpForce	  = JUMP_FORCE_BASE  + JUMP_FORCE_GROW  *					   (Speed	 - STATS_REF_POINT) / STATS_REF_POINT;
        _shotForce	  = SHOT_FORCE_BASE  + SHOT_FORCE_GROW  *					   (Power	 - STATS_REF_POINT) / STATS_REF_POINT;
        _shotSize	  = SHOT_PARTICLESIZE_BASE + SHOT_PARTICLESIZE_GROW *		   (Power	 - STATS_REF_POINT) / STATS_REF_POINT;
		// Inverted: higher Power lowers the pitch. Power 50 gives 1.2, and Power 100 gives 0.8.
		_sfxPitch     = SFX_PITCH_BASE   + SFX_PITCH_GROW   *                (1.0f - (Power	 - STATS_REF_POINT) / STATS_REF_POINT);
        _shotThreshold  = SHOT_THRES_BASE  + SHOT_THRES_GROW  *					   (Power	 - STATS_REF_POINT) / STATS_REF_POINT;	
        _shotTimeout	  = SHOT_TIMEOUT_BASE+ SHOT_TIMEOUT_GROW *				   (Reaction - STATS_REF_POINT) / STATS_REF_POINT;
        _angSpeedLimit = ANG_LIMIT_BASE   + ANG_LIMIT_GROW * 					   (Speed	 - STATS_REF_POINT) / STATS_REF_POINT;

		_recoilForce  = _shotForce * 0.25f;
		_slideTorque  = SLIDE_TORQUE_BASE;

        ShotParticle.startSize = _shotSize;
        ShotSfx.pitch		   = _sfxPitch;
		JumpSfx.pitch		   = _sfxPitch;
        YelpSfx.pitch          = _sfxPitch;

        // Mass and scale change relative to their current values, so each call applies them again.
        // Strength 75 gives percent 0.5, mass x1.5 and scale +0.25.
        float oldMass = _body.mass;
        float percent = (Strenght - STATS_REF_POINT) / STATS_REF_POINT;

        _body.mass = oldMass + (oldMass * percent);

        Vector3 scale   = gameObject.transform.localScale;

        scale.x		   += (0.5f * percent);
        scale.y		   += (0.5f * percent);

        gameObject.transform.localScale = scale;

        // The Away side is scaled by strength a second time and then by frame rate. A 30 fps
        // target gives 0.5, which is clamped to 0.9. On Medium or Hard, 60 fps gives 1/0.9 ≈ 1.11,
        // which is clamped to 1.1.
        if (Side == ccSide.Away)
        {   _slideForce = _slideForce * (1 + percent);
            _dashForce  = _dashForce  * (1 + percent);
            _jumpForce  = _jumpForce  * (1 + percent);
            _moveTorque = _moveTorque * (1 + percent);
            _moveForce  = _moveForce  * (1 + percent);

			float deviceFrameRate = Application.targetFrameRate;

			if (deviceFrameRate == 0)
			{   deviceFrameRate = Garvitro.Instance.TargetFrameRate;
			}

			float frac  = deviceFrameRate / STATS_REF_FRAMERATE;

			if (Country.Difficulty == ccDifficulty.Medium ||
				Country.Difficulty == ccDifficulty.Hard)
			{   frac /= 0.90f;
			}
			
			frac = Mathf.Clamp(frac, 0.9f, 1.1f);  
			
            _moveForce      *= frac;
            _moveTorque     *= frac;
            _angSpeedLimit  *= frac;          
        }
    }		

    /// <summary>
    /// Spawns the stars as a sibling 0.5 units above, sized to this character's x scale. Their
    /// completion clears IsExploded and _activeDaze and resets the eye.
    /// </summary>
    private void activateDaze()
    {
        var clone = Instantiate(DazeStars) as GameObject;

        clone.transform.parent = this.transform.parent;

        var pos = transform.position;
        
	    pos.y += 0.5f;

		clone.transform.position = pos;

        var widget   = clone.GetComponent<ccDazeStars>();

		widget.Complete += (dazeWidget) =>
		{   IsExploded = false;
            _eye.State           = ccTriclopsEyeState.Normal;
			_activeDaze          = null; 
        };

		widget.Radius = ccDazeStars.BASE_RADIUS * transform.localScale.x;
		widget.Height = 0.4f;
		widget.Target = transform;

		if (_isSfxEnabled)
		{	YelpSfx.Play();
		}

		_activeDaze = widget;
    }

    /// <summary>
    /// Zeroes Energy so the recharge always restores from nothing to 30.
    /// </summary>
    private void activateSleep()
    {
		Energy = 0.0f;        
        SleepParticle.Play();
        _eye.State = ccTriclopsEyeState.Sleep;
        _energyRechargeTimer.Start(ENERGY_RECHARGE_TIMEOUT);
    }

    /// <summary>
    /// Returns the same x and y increments calculateDynamics adds to the scale, with z left at
    /// zero. Strength 100 gives 0.5.
    /// </summary>
    public static Vector3 GetScaleIncrease(float strenght)
    {
        float percent = (strenght - STATS_REF_POINT) / STATS_REF_POINT;
        
        return new Vector3 { x = 0.5f * percent,
                             y = 0.5f * percent};
    }
}
