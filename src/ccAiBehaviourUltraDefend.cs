/*
 * Defensive CPU behaviour. After an optional bomb-dodge jump, it plays cautiously while the ball
 * is in the user's defend zone and defensively otherwise. Each path ends in one base helper or one
 * direct ccTriclops command.
 */
using UnityEngine;

public class ccAiBehaviourUltraDefend : ccAiBehaviourBase
{
    public ccAiBehaviourUltraDefend(ccTriclops triclops, ccTriclopsAiHelper aiHelper) : base(triclops, aiHelper)
    {
    }

    public override void Update()
    {
        if (IsBombEvadeEnabled)
        {
            if (_aiHelper.IsBombJumpCritical)
            {
                _triclops.JumpImmediate();
                // Returning here skips all ball play for this call, so a critical bomb takes
                // priority whenever evasion is enabled.
                return;
            }
        }

        // Do we need to play cautiously?
        if (_aiHelper.IsBallInUserDefendZone)
        {
            playCautiously();
        }
        else
        {
            playDefensively();
        }
    }

    private void playCautiously()
    {
        if (_aiHelper.IsBelowBall)
        {
            // Only a fast ball heading toward the CPU goal sends the triclops back home. In any
            // other case it edges toward the ball at half input.
            if (_aiHelper.IsBallMovingFastX && _aiHelper.IsBallMovingToCpuGoal)
            {
                moveToCpuGoal();
            }
            else
            {
                moveToBallSlowly();
            }
        }
        else
        {
            shootSafelyOrMoveCloserToBall();
        }
    }

    /// <summary>
    /// Inside its defend zone it contests the ball, checking in order: behind the ball, inside the
    /// danger zone, then below the ball. Outside that zone it shoots with true only when safe, and
    /// otherwise heads back toward its own goal.
    /// </summary>
    private void playDefensively()
    {
        if (_aiHelper.IsCpuInsideDefendZone)
        {
            // Reset to defend area
            if (_aiHelper.IsBehindBall)
            {
                if (_aiHelper.IsDirectlyBelowBall)
                {
                    shootOptimallyOrJump();
                }
                else
                {
                    shootSafelyOrMoveCloserToBall();
                }
            }
            else if (_aiHelper.IsCpuInsideDangerZone)
            {
                shootSafelyOrMoveCloserToBall();
            }
            else if (_aiHelper.IsBelowBall)
            {
                // A backward shot needs both the ball in the danger zone and a safe backward
                // angle. Failing that, it slides when close enough and chases the ball otherwise.
                if (_aiHelper.IsBallInDangerZone && _aiHelper.IsSafeToShootBackwards)
                {
                    _triclops.Shoot(false);
                }
                else if (_aiHelper.IsCloseEnoughToSlide)
                {
                    slideToCpuGoal();
                }
                else
                {
                    moveToBall();
                }
            }
            else
            {
                moveToAndJumpOverBall();
            }
        }
        else
        {
            // Let's go home
            if (_aiHelper.IsSafeToShoot)
            {
                _triclops.Shoot(true);
            }
            else
            {
                moveToCpuGoal();
            }
        }
    }
}
