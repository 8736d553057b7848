/*
 * Base for CPU triclops behaviours. A subclass's Update chooses among the protected helpers on
 * each call, and each helper reads a ccTriclopsAiHelper query and turns it into a ccTriclops
 * command: a move, a controlled move, a slide, a jump or a shot. Movement helpers pass the x part
 * of a displacement or velocity, so its sign sets the direction. Each helper logs a label when
 * IsLogEnabled is true, which is the default.
 */
using UnityEngine;

/// <summary>
/// Main update class for triclops Ai
/// </summary>
public abstract class ccAiBehaviourBase
{
    /// <summary>
    /// Whether the CPU Ai avoids the bomb; read on each update, so the CPU level that
    /// ccMatchDirector.SetupTeams sets applies
    /// </summary>
    public bool IsBombEvadeEnabled { get { return _aiHelper.CpuLevel >= MIN_LEVEL_BOMBEVADE; } }

    /// <summary>
    /// CPU level at or above this turns bomb evasion on; lower levels never dodge.
    /// </summary>
    public const int MIN_LEVEL_BOMBEVADE = 5;

    /// <summary>
    /// Forces the recipient triclops to debug lots of information. By default, this is
    /// enabled. Disable it otherwise.
    /// </summary>
    public bool IsLogEnabled = true;

    /// <summary>
    /// These are the body this behaviour drives and the helper that answers its questions about the
    /// ball, the goals and the bomb. Both are set once by the constructor.
    /// </summary>
    protected ccTriclops _triclops;
    protected ccTriclopsAiHelper _aiHelper;

    public ccAiBehaviourBase(ccTriclops triclops, ccTriclopsAiHelper aiHelper)
    {
        _triclops = triclops;
        _aiHelper = aiHelper;
    }

    public abstract void Update();

    /// <summary>
    /// The shot wins when it is optimal. Otherwise the triclops jumps only if it is optimally below
    /// the ball, and if neither holds, no command is issued on this call.
    /// </summary>
    protected void shootOptimallyOrJump()
    {
        if (_aiHelper.IsShotOptimal)
        {
            _triclops.Shoot(false);
        }
        else if (_aiHelper.IsOptimallyBelowBall)
        {
            _triclops.Jump();
        }

        if (IsLogEnabled)
        {
            Debug.Log("shootOptimallyOrJump");
        }
    }

    /// <summary>
    /// The fallback moves toward the sweet spot through DispCpuToSweetSpot, not toward the ball
    /// itself.
    /// </summary>
    protected void shootSafelyOrMoveCloserToBall()
    {
        if (_aiHelper.IsSafeToShoot)
        {
            _triclops.Shoot(false);
        }
        else
        {
            moveToSweetSpot();
        }

        if (IsLogEnabled)
        {
            Debug.Log("shootSafelyOrMoveCloserToBall");
        }
    }

    /// <summary>
    /// When the CPU is close enough, jumpOverBall moves and jumps in the same call. Otherwise it
    /// only closes the distance.
    /// </summary>
    protected void moveToAndJumpOverBall()
    {
        if (_aiHelper.IsCloseEnoughToJump)
        {
            jumpOverBall();
        }
        else
        {
            moveToBall();
        }

        if (IsLogEnabled)
        {
            Debug.Log("moveToAndJumpOverBall");
        }
    }

    protected void moveToBall()
    {
        float xDisp = _aiHelper.DispCpuToBall.x;
        _triclops.MoveAI(xDisp);

        if (IsLogEnabled)
        {
            Debug.Log("moveToBall");
        }
    }

    protected void moveToBallSlowly()
    {
        // Normalizing makes the input independent of distance. For example, a displacement of (3,
        // 4) normalizes to (0.6, 0.8), so the controlled move gets 0.3, and the value never
        // exceeds 0.5 in size.
        float xDisp = _aiHelper.DispCpuToBall.normalized.x;
        _triclops.MoveControlled(xDisp * 0.5F);

        if (IsLogEnabled)
        {
            Debug.Log("moveToBallSlowly");
        }
    }

    protected void moveWithBallVelocityX()
    {
        // The CPU mirrors the ball's horizontal velocity rather than heading for its position.
        float xDisp = _aiHelper.BallVelocity.x;
        _triclops.MoveAI(xDisp);

        if (IsLogEnabled)
        {
            Debug.Log("moveWithBallVelocityX");
        }
    }

    protected void moveToCpuGoal()
    {
        float xDisp = _aiHelper.DispToCpuGoal.x;
        _triclops.MoveAI(xDisp);

        if (IsLogEnabled)
        {
            Debug.Log("moveToCpuGoal");
        }
    }

    protected void slideToCpuGoal()
    {
        float xDisp = _aiHelper.DispToCpuGoal.x;
        _triclops.Slide(xDisp);

        if (IsLogEnabled)
        {
            Debug.Log("slideToCpuGoal");
        }
    }

    protected void moveToSweetSpot()
    {
        float xDisp = _aiHelper.DispCpuToSweetSpot.x;
        _triclops.MoveAI(xDisp);

        if (IsLogEnabled)
        {
            Debug.Log("moveToSweetSpot");
        }
    }

    protected void moveToSweetSpotSlowly()
    {
        // Unlike moveToBallSlowly, the displacement is not normalized, so the input still grows
        // with distance: an x of 4 gives 2. The log label matches moveToSweetSpot's.
        float xDisp = _aiHelper.DispCpuToSweetSpot.x;
        _triclops.MoveControlled(xDisp * 0.5F);

        if (IsLogEnabled)
        {
            Debug.Log("moveToSweetSpot");
        }
    }

    protected void jumpOverBall()
    {
        // The move toward the ball is issued before the immediate jump, so the jump is taken along
        // with horizontal movement on the same call.
        moveToBall();
        _triclops.JumpImmediate();

        if (IsLogEnabled)
        {
            Debug.Log("jumpOverBall");
        }
    }
}
