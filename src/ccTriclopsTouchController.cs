/*
 * Turns on-screen UI buttons into triclops actions. Update samples the button states each frame
 * into pressed flags and drops bombs immediately. FixedUpdate then consumes the move, jump and
 * shoot flags, calls the triclops and clears them, so a press seen in Update is applied on the
 * next physics step. Start looks up the buttons by tag and records the slider's centre x in world
 * space; each touch position is turned into a signed move amount relative to that centre.
 */
using UnityEngine;

public class ccTriclopsTouchController : MonoBehaviour
{
    public bool IsShotRaiseEnabled = true;
    public bool IsPracticeMode = false;

    public SpriteRenderer MoveButtonSprite_Left;
    public SpriteRenderer MoveButtonSprite_Right;

    public UIButton MoveButton_Slider;
    public UIButton JumpButton;
    public UIButton ShootButton;
    public UIButton BombButton;

    public BoxCollider2D MoveCollider;
    public Camera Camera;

    // internal
    private ccTriclops _triclops;

    private float _moveCenter;
    private float _moveDelta;
    private Vector2 _v;

    private bool _isMoveTriggered;
    private bool _isMovePressed;
    private bool _wasMovePressed;


    private bool _isJumpPressed;
    private bool _isShootPressed;

    private bool _isBombTriggered;
    private bool _isBombPressed;
    private bool _wasBombPressed;
    
    public void Start()
    {
        MoveButton_Slider = GameObject.FindGameObjectWithTag("ui:button_move").GetComponent<UIButton>();
        JumpButton = GameObject.FindGameObjectWithTag("ui:button_jump").GetComponent<UIButton>();
        ShootButton = GameObject.FindGameObjectWithTag("ui:button_shoot").GetComponent<UIButton>();
        BombButton = GameObject.FindGameObjectWithTag("ui:button_bomb").GetComponent<UIButton>();

        _triclops = GetComponent<ccTriclops>();
        _moveCenter = MoveCollider.transform.position.x;

        if(IsPracticeMode)
        {
            IsShotRaiseEnabled = false;
        }

        RefreshButtons();
    }

    public void Update()
    {
        MoveButtonSprite_Left.color = Color.white;
        MoveButtonSprite_Right.color = Color.white;

        // Bomb edge detection runs before the match-state check, so _wasBombPressed stays current
        // even outside live play. Only the frame where the button goes from up to down sets
        // _isBombTriggered.
        _isBombPressed = BombButton.state == UIButtonColor.State.Pressed;
        _isBombTriggered = (_isBombPressed && !_wasBombPressed);
        _wasBombPressed = _isBombPressed;

        if(!IsPracticeMode &&
           ccMatchDirector.Instance.MatchState != ccMatchState.Live)
        {
            return;
        }

        // The delta is reset before the daze check, so it stays zero while dazed or when the
        // slider is not pressed.
        _moveDelta = 0;

        if(_triclops.IsDazed)
        {
            return;
        }

        // MOVE

        if(MoveButton_Slider.state == UIButtonColor.State.Pressed)
        {
            _v = MoveButton_Slider.Touch.pos;
            _v = Camera.ScreenToWorldPoint(_v);
            // The delta is the touch's signed world-space distance from the slider centre. For
            // example, a centre at x 2.0 and a touch at 3.5 give +1.5, which is passed unchanged
            // to Move.
            _moveDelta = (_v.x - _moveCenter);

            _isMovePressed = true;
        }

        _isMoveTriggered = (_isMovePressed && !_wasMovePressed);
        _wasMovePressed = _isMovePressed;

        if(_moveDelta > 0)
        {
            MoveButtonSprite_Left.color = Color.red;
        }
        else if(_moveDelta < 0)
        {
            MoveButtonSprite_Right.color = Color.red;
        }

        // JUMP

        if(JumpButton.state == UIButtonColor.State.Pressed)
        {
            _isJumpPressed = true;
        }

        // SHOOT

        if(ShootButton.state == UIButtonColor.State.Pressed)
        {
            _isShootPressed = true;
        }

        if(_isBombTriggered)
        {
            _triclops.DropBomb();
            // After a drop, the bomb button stays enabled only while bombs used remain below bombs
            // available.
            RefreshButtons();
        }
    }

    public void FixedUpdate()
    {
        // MOVE

        if(_isMovePressed)
        {
            if(_isMoveTriggered)
            {
            }

            _triclops.Move(_moveDelta);
            _isMovePressed = false;
        }

        if(_isJumpPressed)
        {
            _triclops.JumpImmediate();
            _isJumpPressed = false;
        }

        // SHOOT

        if(_isShootPressed)
        {
            _triclops.Shoot(IsShotRaiseEnabled);
            _isShootPressed = false;
        }
    }

    /// <summary>
    /// After restoreTime seconds, Invoke calls EnableMove, which turns the slider back on.
    /// JumpButton is not re-enabled by this call.
    /// </summary>
    public void DisableMoveAndJump(float restoreTime)
    {
        MoveButton_Slider.isEnabled = false;
        JumpButton.isEnabled = false;

        Invoke("EnableMove", restoreTime);
    }

    public void EnableMove()
    {
        MoveButton_Slider.isEnabled = true;
    }

    public void DisableShoot()
    {
        ShootButton.isEnabled = false;
    }
    
    public void EnableShoot()
    {
        ShootButton.isEnabled = true;
    }

    public void RefreshButtons()
    {
        BombButton.isEnabled = (_triclops.NumBombsUsed < _triclops.NumBombsAvailable);
    }
}
