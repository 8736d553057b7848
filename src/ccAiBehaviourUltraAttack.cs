using UnityEngine;

/// <summary>
/// Attacking behaviour: picks one action per update from the ball's zone and the CPU's position
/// relative to it.
/// </summary>
public class ccAiBehaviourUltraAttack : ccAiBehaviourBase
{
    public ccAiBehaviourUltraAttack(ccTriclops triclops, ccTriclopsAiHelper aiHelper) : base(triclops, aiHelper)
    {
    }

    public override void Update()
    {
        // Bomb evasion takes priority over every ball decision and ends the update when a jump is
        // critical.
        if (IsBombEvadeEnabled)
        {
            if (_aiHelper.IsBombJumpCritical)
            {
                _triclops.JumpImmediate();
                return;
            }
        }

        // Good news, somewhere near our zone?
        if (_aiHelper.IsBallInDefendZone)
        {
            // Are we chasing the ball efficiently?
            if (_aiHelper.IsBehindBall)
            {
                // If we're on the ball, shoot or jump
                if (_aiHelper.IsDirectlyBelowBall)
                {
                    shootOptimallyOrJump();
                }
                else
                {
                    shootSafelyOrMoveCloserToBall();
                }

                return;
            }

            // We're better off shooting backwards instead of chasing. Sounds flukey? o_O its actually optimal!
            if (_aiHelper.IsBelowBall)
            {
                // if we're below the ball & its far away. Shoot back!
                if (_aiHelper.IsBallInDangerZone)
                {
                    // if safe to shoot backwards, pew pew. shoot!
                    if (_aiHelper.IsSafeToShootBackwards)
                    {
                        // Uses the default Shoot overload, unlike the other shots here which pass
                        // false explicitly.
                        _triclops.Shoot();
                    }
                    else
                    {
                        moveToAndJumpOverBall();
                    }
                }
                else
                {
                    // lets try to get on him then?
                    if (_aiHelper.IsCloseEnoughToSlide)
                    {
                        slideToCpuGoal();
                    }
                    else
                    {
                        moveToBall();
                    }
                }
            }
            else
            {
                // Neither behind nor below the ball inside the defend zone: get past it by jumping
                // over.
                moveToAndJumpOverBall();
            }
        }
        else
        {
            // hey, not where we want to be? 
            if (_aiHelper.IsBehindBall)
            {
                // Try to shoot, and if not, move to sweetspot
                if (_aiHelper.IsShotOptimal)
                {
                    _triclops.Shoot(false);
                }
                else if (_aiHelper.IsBelowBall)
                {
                    // Also try to jump
                    if (_aiHelper.IsOptimallyBelowBall && !_aiHelper.IsBallInUserDangerZone)
                    {
                        _triclops.Jump();
                    }
                    else
                    {
                        // Move to the sweetspot slowly
                        if (_aiHelper.IsCloseEnoughToSlide)
                        {
                            moveToSweetSpotSlowly();
                        }
                        else
                        {
                            moveToSweetSpot();
                        }
                    }
                }
                else
                {
                    moveToSweetSpot();
                }

                return;
            }
            else if (_aiHelper.IsBelowBall)
            {
                // A fast ball outruns a slide, so the CPU matches its horizontal velocity until
                // close enough to shoot.
                if (_aiHelper.IsBallMovingFastX)
                {
                    if (_aiHelper.IsCloseEnoughToShoot)
                    {
                        _triclops.Shoot(false);
                    }
                    else
                    {
                        moveWithBallVelocityX();
                    }
                }
                else
                {
                    if (_aiHelper.IsCloseEnoughToSlide)
                    {
                        slideToCpuGoal();
                    }
                    else
                    {
                        moveToSweetSpot();
                    }
                }
            }
            else
            {
                moveToAndJumpOverBall();
            }
        }
    }
}
