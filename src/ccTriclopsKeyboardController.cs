/*
 * Reads keyboard axes to drive a ccTriclops. FixedUpdate passes horizontal movement, jump and
 * shoot straight to the triclops. Update, outside practice mode only, counts short horizontal taps
 * to trigger a dash, and drops a bomb when the down arrow is pressed. Both loops do nothing while
 * the triclops is dazed, or when the match is not live unless practice mode is on. Both loops
 * write _moveDir, so a dash goes in the last nonzero direction seen.
 */
using UnityEngine;

public class ccTriclopsKeyboardController : MonoBehaviour
{
    public bool IsShotRaiseEnabled = true;
    public bool IsPracticeMode = false;

    public bool IsMoveAndJumpDisabled = false;
    public bool IsShootDisabled = false;

    private ccTriclops _triclops;
    private ccBombManager _bombs;
    private float _moveDir;
    private float _moveTime;
    private float _moveTaps;
    private const float TAP_THRESHOLD = 0.75f;

    public void Start()
    {
        _triclops = GetComponent<ccTriclops>();
        if(IsPracticeMode)
        {
            // Practice mode forces shots without the raise, overriding the inspector value.
            IsShotRaiseEnabled = false;
        }
    }

    public void FixedUpdate()
    {
        if(!IsPracticeMode && 
           ccMatchDirector.Instance.MatchState != ccMatchState.Live)
        {
            return;
        }

        if(_triclops.IsDazed)
        {
            return;
        }


        var axis = Input.GetAxis("Horizontal");
        var jump = Input.GetAxis("Jump");
        var shoot = Input.GetAxis("Shoot");

        // The two disable flags are read only in practice mode; in a live match they have no
        // effect.
        if(IsPracticeMode)
        {
            if(IsMoveAndJumpDisabled)
            {
                axis = 0;
                jump = 0;
            }

            if(IsShootDisabled)
            {
                shoot = 0;
            }
        }

        if(axis != 0)
        {
            _moveDir = axis;
            this._triclops.MoveAI(axis);
        }

        if(jump != 0)
        {
            this._triclops.JumpImmediate();
        }

        if(shoot != 0)
        {
            this._triclops.Shoot(IsShotRaiseEnabled);
        }
    }

    public void Update()
    {
        if(!IsPracticeMode)
        {
            if(ccMatchDirector.Instance.MatchState != ccMatchState.Live) { return; }

            if(_triclops.IsDazed)
            {
                return;
            }

            var axis = Input.GetAxis("Horizontal");
            if(axis != 0)
            {
                _moveDir = axis;
                _moveTime += Time.deltaTime;
            }
            else
            {
                // On release, a hold shorter than TAP_THRESHOLD counts as a tap; a longer hold
                // resets the count. For example, two presses of 0.2 s each bring _moveTaps to 2,
                // which dashes in _moveDir and resets the count.
                if(_moveTime > 0)
                {
                    if(_moveTime < TAP_THRESHOLD)
                    {
                        _moveTaps++;
                        if(_moveTaps >= 2)
                        {
                            this._triclops.Dash(_moveDir);
                            _moveTaps = 0;
                        }
                    }
                    else
                    {
                        _moveTaps = 0;
                    }

                    _moveTime = 0;
                }
            }

            if(Input.GetKeyDown(KeyCode.DownArrow))
            {
                this._triclops.DropBomb();
            }
        }
    }
}
