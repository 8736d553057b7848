/*
 * Gathers the match state the CPU player's AI reads. Each physics step it records the ball, CPU
 * and user positions, the displacements between them and the goals, a sweet spot behind the ball,
 * and the nearest bomb, and it exposes boolean tests built on those values. Start finds the ball,
 * both players, both goals and the optional match director and bomb manager, and subscribes to
 * their events. Goal and sudden-death events, plus a timer in FixedUpdate, switch Mentality
 * between Defensive and Attacking, raise SwitchMentality, and call Refresh. Refresh recomputes the
 * shot distance and the zone thresholds that the zone properties compare against.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ccTriclopsAiHelper : MonoBehaviour {

	#region  interface
	public const float HYSTERESIS = 0.5f;
	public const float GOAL_HEIGHT = 2f;
	public float DefensiveModeDuration = 10f;
	public float CpuDangerFactor_Defensive = 0.9f;
	public float CpuDefendFactor_Defensive = 0.7f;
	public float CpuDangerFactor_Offensive = 0.8f;
	public float CpuDefendFactor_Offensive = 0.4f;
	public float UserDefendFactor = 0.2f;
	public float UserDangerFactor = 0.7f;
	public Material LineMaterial;
	public GameObject SweetSpotSprite;
	public bool IsSweetSpotVisible;
	public ccAiMentality Mentality;
	public ccSwitchEvent SwitchBackEvent;
	public int SwitchGoalDiff;
	public float DefensiveModeElapsed;
	public Vector2 DispCpuToBall;
	public Vector2 DispUsrToBall;
	public Vector2 DispCpuToSweetSpot;
	public Vector2 DispBallToUsrGoal;
	public Vector2 DispBallToCpuGoal;
	public Vector2 DispToCpuGoal;
	public Vector2 DispToUsrGoal;
	public Vector2 BallPosition;
	public Vector2 BallVelocity;
	public Vector2 CpuPosition;
	public Vector2 UsrPosition;
	public Vector2 SweetSpot;
	public int UsrLevel;
	public int CpuLevel;
	public event Action<ccAiMentality> SwitchMentality;

	public ccSide CpuSide { get { return _cpuSide; } }
	public bool IsBelowBall { get { return DispCpuToBall.y >= BELOWBALL_THRESHOLD_Y; } }
	public bool IsShotOptimal { get { return DispCpuToSweetSpot.magnitude <= SWEETSPOT_THRESHOLD; } }
	/// <summary>
	/// Compares x signs: true when the ball lies on the same side of the CPU as the user goal, so a
	/// push toward the ball is also a push toward that goal. Mathf.Sign(0) is 1, so a zero
	/// displacement counts as positive.
	/// </summary>
	public bool IsBehindBall { get { return Mathf.Sign(DispCpuToBall.x) == Mathf.Sign(DispToUsrGoal.x); } }
	public bool IsCloserToBall { get { return DispCpuToBall.magnitude < DispUsrToBall.magnitude; } }
	public bool IsCloseEnoughToShoot { get { return DispCpuToBall.magnitude <= _shotThreshold; } }
	public bool IsCloseEnoughToJump { get { return DispCpuToBall.magnitude <= JUMPOVER_THRESHOLD; } }
	public bool IsCloseEnoughToSlide { get { return Mathf.Abs(DispCpuToBall.x) <= SLIDE_THRESHOLD; } }
	public bool IsBallMovingFastX { get { return Mathf.Abs(BallVelocity.x) > BALL_VELOCITY_THRES_X; } }
	/// <summary>
	/// True when the ball's x velocity points toward the CPU goal. A ball with zero x velocity
	/// counts as moving in +x, because Mathf.Sign(0) is 1.
	/// </summary>
	public bool IsBallMovingToCpuGoal { get { return Mathf.Sign(BallVelocity.x) == Mathf.Sign(DispBallToCpuGoal.x); } }

	public readonly float SWEETSPOT_THRESHOLD = 1.0f;
	public readonly float JUMPOVER_THRESHOLD = 1.0f;
	public readonly float BOMBJUMP_THRESHOLD = 1.5f;
	public readonly float SLIDE_THRESHOLD = 1.75f;
	public readonly float BELOWBALL_THRESHOLD_X = 1.5f;
	public readonly float BELOWBALL_THRESHOLD_Y = 1.15f;
	public readonly float BELOWBALL_OPTIMAL_X = 0.7f;
	public readonly float BALL_VELOCITY_THRES_X = 8f;
	
	public void Start() {
		_ball = GameObject.FindObjectOfType<ccBall>();
		_cpuTriclops = GameObject.FindObjectOfType<ccTriclopsAiController>().GetComponent<ccTriclops>();
		_usrTriclops = GameObject.FindObjectOfType<ccTriclopsKeyboardController>().GetComponent<ccTriclops>();
		ccGoal[] goals = GameObject.FindObjectsOfType<ccGoal>();
		// Reads the first two goals found and keeps, for each player, the one whose Side matches
		// that player's; if the first does not match, the second is assumed to.
		_cpuGoal = goals[0].Side == _cpuTriclops.Side ? goals[0] : goals[1];
		_usrGoal = goals[0].Side == _usrTriclops.Side ? goals[0] : goals[1];
		_cpuSide = _cpuGoal.Side;
		
		if(ccMatchDirector.Instance != null) {
			ccMatchDirector.Instance.GoalScored += scored => {
				int homeScore = ccMatchDirector.Instance.HomeTeamScore;
				int awayScore = ccMatchDirector.Instance.AwayTeamScore;
				int scoreDiff = awayScore - homeScore;
				
				// There are three outcomes. Away ahead by at least SwitchGoalDiff goes Defensive,
				// while away ahead by less changes nothing. A tie reached by a goal from the side
				// other than the CPU's goes Attacking only when SwitchBackEvent is Tied. Any other
				// result (home ahead, or a tie scored by the CPU side) goes Attacking unless
				// SwitchBackEvent is Never. E.g. SwitchGoalDiff 2 and a 1–3 score for away: diff
				// 2, so Defensive.
				if(awayScore > homeScore) {
					if(scoreDiff >= SwitchGoalDiff) {
						// Each defensive spell, once entered, runs its full duration.
						if(Mentality != ccAiMentality.Defensive) DefensiveModeElapsed = 0f;
						Mentality = ccAiMentality.Defensive;
						SwitchMentality.Raise(Mentality);
					}
				}
				
				else if(awayScore == homeScore && scored != _cpuSide) {
					if(SwitchBackEvent == ccSwitchEvent.Tied) {
						Mentality = ccAiMentality.Attacking;
						SwitchMentality.Raise(Mentality);
					}
				}
				
				else if(SwitchBackEvent != ccSwitchEvent.Never) {
					Mentality = ccAiMentality.Attacking;
					SwitchMentality.Raise(Mentality);
				}
				
				// Runs after every goal, even when the mentality did not change, so the shot
				// threshold and the zones follow the current mentality.
				Refresh();
			};
			
			// Sudden death forces Attacking whatever the score or SwitchBackEvent, and leaves
			// DefensiveModeElapsed as it is.
			ccMatchDirector.Instance.SuddenDeathStarted += () => {
				Mentality = ccAiMentality.Attacking;
				SwitchMentality.Raise(Mentality);
				Refresh();
			};
		}

		// Half-length of the field, taken from the user goal's x distance from the origin; every
		// zone threshold is a fraction of it.
		_fieldExtent = Mathf.Abs(_usrGoal.transform.position.x);
		
		// Mirrors the thresholds for the home side. E.g. extent 10 on the home side gives defend
		// -2, danger -7, user defend 2 and user danger 7. Refresh later replaces these with the
		// mentality's factors.
		float factor = _cpuSide == ccSide.Home ? -1f : 1f;
		_defendZoneThreshold = factor * _fieldExtent * 0.2f;
		_dangerZoneThreshold = factor * _fieldExtent * 0.7f;
		_userDefendZoneThreshold = factor * _fieldExtent * -0.2f;
		_userDangerZoneThreshold = factor * _fieldExtent * -0.7f;
		
		if(IsSweetSpotVisible) ccUtils.Show(SweetSpotSprite);
		else ccUtils.Hide(SweetSpotSprite);

		ccBombManager bombManager = GameObject.FindObjectOfType<ccBombManager>();
		if(bombManager != null) {
			// Each dropped bomb is tracked by its body and removes itself when it explodes; both
			// paths resync the count that FixedUpdate loops over.
			bombManager.BombDropped += droppedBomb => {
				droppedBomb.Exploded += explodedBomb => {
					_bombs.Remove(explodedBomb.Body);
					refreshBombTracking();
				};
				_bombs.Add(droppedBomb.Body);
				refreshBombTracking();
			};
		}
	}
	
	public void FixedUpdate() {
		BallPosition = _ball.transform.position;
		BallVelocity = _ball.rigidbody2D.velocity;
		CpuPosition = _cpuTriclops.transform.position;
		UsrPosition = _usrTriclops.transform.position;
		
		DispCpuToBall = BallPosition - CpuPosition;
		DispUsrToBall = BallPosition - UsrPosition;
		DispBallToUsrGoal = _usrGoal.transform.position - _ball.transform.position;
		DispBallToCpuGoal = _cpuGoal.transform.position - _ball.transform.position;
		DispToCpuGoal = _cpuGoal.transform.position - _cpuTriclops.transform.position;
		DispToUsrGoal = _usrGoal.transform.position - _cpuTriclops.transform.position;
		
		// The sweet spot is one SWEETSPOT_THRESHOLD unit from the ball, on the side away from the
		// user goal. E.g. ball at (0,0) and user goal at (10,0): direction (1,0), so the sweet
		// spot is (-1,0).
		_v1 = DispBallToUsrGoal.normalized * SWEETSPOT_THRESHOLD;
		_v2 = _ball.transform.position;
		_v3 = _cpuTriclops.transform.position;
		
		SweetSpot = _v2 - _v1;
		// The sprite is moved every step, whether it is shown or hidden.
		SweetSpotSprite.transform.position = SweetSpot;
		DispCpuToSweetSpot = SweetSpot - _v3;

		// Defensive mode ends by itself: after DefensiveModeDuration seconds of fixed steps it
		// returns to Attacking and resets the timer.
		if(Mentality == ccAiMentality.Defensive) {
			DefensiveModeElapsed += Time.fixedDeltaTime;
			
			if(DefensiveModeElapsed >= DefensiveModeDuration) {
				DefensiveModeElapsed = 0f;
				Mentality = ccAiMentality.Attacking;
				SwitchMentality.Raise(Mentality);
				Refresh();
			}
		}
		
		// Picks the bomb nearest in x only; y is zeroed, so height is ignored. That bomb's
		// velocity is kept for IsBombApproaching. The loop reuses the _v1 scratch vector after the
		// sweet spot has finished with it.
		if(_numBombs > 0) {
			_dispToNearestBomb.x = float.MaxValue;
			for(int i=0; i<_numBombs; i++) {
				_v1.x = _bombs[i].transform.position.x - CpuPosition.x;
				_v1.y = 0f;
				if(Mathf.Abs(_v1.x) < Mathf.Abs(_dispToNearestBomb.x)) {
					_dispToNearestBomb = _v1;
					_nearestBombVelocity = _bombs[i].velocity;
				}
			}
		}
	}

	public void Refresh() {
		// The only place the shot distance is set: 80% of the CPU player's ShotThreshold.
		_shotThreshold = _cpuTriclops.ShotThreshold * 0.8f;

		// Fallback factors for any mentality not handled below; they match the fractions Start
		// uses.
		float cpuDefend = 0.2f;
		float cpuDanger = 0.7f;
		float userDefend = UserDefendFactor;
		float userDanger = UserDangerFactor;
		switch(Mentality) {
			case ccAiMentality.Defensive:
				cpuDefend = CpuDefendFactor_Defensive;
				cpuDanger = CpuDangerFactor_Defensive;
				break;
				
			case ccAiMentality.Attacking:
				cpuDefend = CpuDefendFactor_Offensive;
				cpuDanger = CpuDangerFactor_Offensive;
				break;
		}

		// Same mirroring as in Start. E.g. Defensive with default factors, extent 10 and the away
		// side: defend 7, danger 9, user defend -2, user danger -7.
		float factor = _cpuSide == ccSide.Home ? -1f : 1f;
		_defendZoneThreshold = factor * _fieldExtent * cpuDefend;
		_dangerZoneThreshold = factor * _fieldExtent * cpuDanger;
		_userDefendZoneThreshold = factor * _fieldExtent * -userDefend;
		_userDangerZoneThreshold = factor * _fieldExtent * -userDanger;
	}
	#endregion

	#region  protected
	private ccBall _ball;
	private ccTriclops _cpuTriclops;
	private ccTriclops _usrTriclops;
	private ccSide _cpuSide;
	private ccGoal _cpuGoal;
	private ccGoal _usrGoal;

	/// <summary>
	/// Bodies of the bombs currently on the field; _numBombs mirrors the list's count and is
	/// updated only through refreshBombTracking.
	/// </summary>
	List<Rigidbody2D> _bombs = new List<Rigidbody2D>();
	Vector2 _dispToNearestBomb;
	Vector2 _nearestBombVelocity;
	int _numBombs;

	float _fieldExtent;
	float _shotThreshold;
	float _defendZoneThreshold;
	float _dangerZoneThreshold;
	float _userDefendZoneThreshold;
	float _userDangerZoneThreshold;

	void refreshBombTracking() {
		_numBombs = _bombs.Count;
		// With no bombs, the nearest-bomb x becomes float.MaxValue and the velocity zero. Both
		// signs are then positive, so IsBombApproaching reads false.
		if(_numBombs == 0) {
			_dispToNearestBomb.x = float.MaxValue;
			_nearestBombVelocity = Vector2.zero;
		}
	}
	#endregion

	#region  helpers
	/// <summary>
	/// The zone tests compare x against the mirrored thresholds: on the home side a smaller x is
	/// deeper in, on the away side a larger one. The user zones use the opposite comparisons.
	/// </summary>
	public bool IsBallInDefendZone {
		get {
			if(_cpuSide == ccSide.Home) return BallPosition.x < _defendZoneThreshold;
			else return BallPosition.x > _defendZoneThreshold;
		}
	}
	
	public bool IsBallInDangerZone {
		get {
			if(_cpuSide == ccSide.Home) return BallPosition.x < _dangerZoneThreshold;
			else return BallPosition.x > _dangerZoneThreshold;
		}
	}
	
	public bool IsBallInUserDefendZone {
		get {
			if(_cpuSide == ccSide.Home) return BallPosition.x > _userDefendZoneThreshold;
			else return BallPosition.x < _userDefendZoneThreshold;
		}
	}
	
	public bool IsBallInUserDangerZone {
		get {
			if(_cpuSide == ccSide.Home) return BallPosition.x > _userDangerZoneThreshold;
			else return BallPosition.x < _userDangerZoneThreshold;
		}
	}
	
	public bool IsCpuInsideDefendZone {
		get {
			if(_cpuSide == ccSide.Home) return CpuPosition.x < _defendZoneThreshold;
			else return CpuPosition.x > _defendZoneThreshold;
		}
	}
	
	public bool IsCpuInsideDangerZone {
		get {
			if(_cpuSide == ccSide.Home) return CpuPosition.x < _dangerZoneThreshold;
			else return CpuPosition.x > _dangerZoneThreshold;
		}
	}
	
	public bool IsDirectlyBelowBall {
		get {
			return IsBehindBall && IsBelowBall && Mathf.Abs(DispCpuToBall.x) <= BELOWBALL_THRESHOLD_X;
		}
	}
	
	public bool IsOptimallyBelowBall {
		get {
			// Needs the x distance to the sweet spot to lie between 0.5 and BELOWBALL_OPTIMAL_X
			// (0.7), so standing exactly under it does not count. The ball must also not be moving
			// fast along x.
			return IsBelowBall && IsBehindBall && Mathf.Abs(DispCpuToSweetSpot.x) <= BELOWBALL_OPTIMAL_X && Mathf.Abs(DispCpuToSweetSpot.x) >= 0.5f && !IsBallMovingFastX;
		}
	}
	
	public bool IsSafeToShoot {
		get {
			// Needs at least 0.5 of x distance to the ball, so being nearly under it does not
			// count.
			return IsBehindBall && IsCloseEnoughToShoot && Mathf.Abs(DispCpuToBall.x) >= 0.5f;
		}
	}
	
	public bool IsSafeToShootBackwards {
		get {
			// Extends the CPU-to-ball line past the ball across the x distance to the CPU goal and
			// checks that it is at or above GOAL_HEIGHT there; only the y of the result is read.
			// E.g. direction (1,1), ball y 0.5 and the goal 4 away in x: rise 4, height 4.5 ≥ 2,
			// so true.
			if(!IsCloseEnoughToShoot) return false;
			
			_v1 = DispCpuToBall.normalized;
			_v1.y = Mathf.Abs(DispBallToCpuGoal.x * _v1.y / _v1.x) * Mathf.Sign(_v1.y);
			_v1.x = Mathf.Abs(DispBallToCpuGoal.x) * _v1.x;
			_v2 = BallPosition + _v1;
			return _v2.y >= GOAL_HEIGHT;
		}
	}
	
	/// <summary>
	/// True when the nearest bomb's x velocity points back toward the CPU, that is, opposite to the
	/// CPU-to-bomb displacement.
	/// </summary>
	public bool IsBombApproaching {
		get {
			return Mathf.Sign(_nearestBombVelocity.x) != Mathf.Sign(_dispToNearestBomb.x);
		}
	}
	
	public bool IsBombJumpCritical {
		get {
			return IsBombApproaching && Mathf.Abs(_dispToNearestBomb.x) <= BOMBJUMP_THRESHOLD;
		}
	}
	#endregion

	#region  cache
	/// <summary>
	/// Scratch vectors shared by FixedUpdate and IsSafeToShootBackwards; reading that property
	/// overwrites _v1 and _v2.
	/// </summary>
	private Vector2 _v1;
	private Vector2 _v2;
	private Vector2 _v3;
	#endregion
}
