/*
 * Runs the basic training scene as a singleton, stepping through movement, jumping, shooting and
 * complete. Setup wires the goals and every move sensor to this director. A sensor's Triggered
 * event stops the player, and in the shooting lesson also swaps movement for shooting. Its
 * Completed event advances to the next step or stage. SetStage clears the scene, builds the new
 * lesson, records the stage and plays the exit animation, whose completion updates the title.
 * Scoring a goal ends training and raises BasicTrainingComplete.
 */
using UnityEngine;
using System;

public class ccTrainingDirector : MonoBehaviour
{
    static private ccTrainingDirector _instance;
    static public ccTrainingDirector Instance { get { return _instance; } }

    public ccTrainingStage Stage { get; private set; }
    public int TrainingStep;

    /// <summary>
    /// Player x positions: index 0 at scene start, 1 and 2 for the two jumping steps, and 3 for
    /// shooting.
    /// </summary>
    [SerializeField]
    public Single[] PlayerStartPositions = new[] { 0f, -10f, 10f, -10f };
    
    private ccBall _ball;
    private ccCamera _camera;
    private ccGoal[] _goals;
    private ccStadium _stadium;
    private ccSfxHelper _sfxHelper;
    private ccTrainingCrate _crate;

    private int _userIdx;
    private ccTriclops[] _triclops;
    private ccTriclopsAiHelper _aiHelper;
    private ccTriclopsTouchController _touchController;
    private ccTriclopsKeyboardController _keyboardController;
    private ccTrainingInstructionsWidget _instructorWidget;

    public ccTrainingSensor[] MoveSensors;
    public GameObject DoneButton;
    public ccTransformBase LessonExitAnimation;
    public ccTransformBase TrainingDoneAnimation;

    /// <summary>
    /// _triclopsY is only read in this class, so players are reset at y 0.
    /// </summary>
    private Single _triclopsY;
    private Vector3 _v1;
    public event Action BasicTrainingComplete;

    public void Awake()
    {
        // A newer director destroys the earlier director component before taking the static
        // reference.
        if( _instance != null )
        {
            Destroy( _instance );
        }

        _instance = this;

        _instructorWidget = FindObjectOfType<ccTrainingInstructionsWidget>();
        _touchController = FindObjectOfType<ccTriclopsTouchController>();
        _keyboardController = FindObjectOfType<ccTriclopsKeyboardController>();
        _keyboardController.IsPracticeMode = true;
    }

    public void Start()
    {
        _ball = FindObjectOfType<ccBall>();
        _triclops = FindObjectsOfType<ccTriclops>();
        _camera = FindObjectOfType<ccCamera>();
        _aiHelper = FindObjectOfType<ccTriclopsAiHelper>();
        _sfxHelper = FindObjectOfType<ccSfxHelper>();
        _stadium = FindObjectOfType<ccStadium>();
        _crate = FindObjectOfType<ccTrainingCrate>();

        // Each finished fade-out puts the crate back at height 5 and makes it kinematic, ready for
        // the next jumping lesson.
        _crate.HideCompleted += delegate ()
       {
           _crate.Reset( 5f );
       };

        _crate.Hide();

        this.Setup();
        this.SetStage( ccTrainingStage.BasicMovement );

        // Titles change only after the exit animation completes, and the widget then waits its own
        // delay before showing them.
        LessonExitAnimation.Completed += delegate( ccTransformBase anim)
        {
            this.finishSetStage();
        };
    }

    private void moveToNextLesson()
    {
        // Each stage has two steps. Step 0 advances to step 1 in the same stage, and in shooting
        // it also shows the shoot instruction. From step 1, movement and jumping move on to the
        // next stage, where SetStage resets the step to 0. Shooting at step 1 changes nothing
        // here.
        if( this.TrainingStep == 0 )
        {
            if( Stage == ccTrainingStage.BasicShooting )
            {
                _instructorWidget.SetSubtitle( 3 ); // shoot
            }

            this.TrainingStep++;
        }
        else if( Stage == ccTrainingStage.BasicMovement )
        {
            this.SetStage( ccTrainingStage.BasicJumping );
        }
        else if( Stage == ccTrainingStage.BasicJumping )
        {
            this.SetStage( ccTrainingStage.BasicShooting );
        }


        setupTraining();
    }
    private void finishSetStage()
    {
        _instructorWidget.SetTitle( (int) this.Stage );
    }

    private void handleGoalTrigger()
    {
        // Only the first goal counts; once complete, later goals return here.
        if( Stage == ccTrainingStage.BasicComplete )
        {
            return;
        }

        this.SetStage( ccTrainingStage.BasicComplete );

        if( ccAudioManager.Instance.IsSfxEnabled )
        {
            _sfxHelper.PlayCheer();
        }
    }

    private void handleMoveTrigger( ccTrainingSensorTriggers trigger )
    {
        if( Stage == ccTrainingStage.BasicComplete )
        {
            return;
        }

        if( trigger == ccTrainingSensorTriggers.Triclops )
        {
            // At shooting step 0, reaching the sensor disables movement and jumping: for 3 s on
            // touch, and by flag on the keyboard. It then enables shooting on both.
            if( TrainingStep == 0 )
            {
                if( Stage == ccTrainingStage.BasicShooting )
                {
                    _touchController.DisableMoveAndJump( 3f );
                    _keyboardController.IsMoveAndJumpDisabled = true;

                    _touchController.EnableShoot();
                    _keyboardController.IsShootDisabled = false;
                }

            }

            // A player entering any sensor stops player 0, in every lesson stage.
            _triclops[0].StopMoving();
        }
    }

    private void setupTraining()
    {
        // Only the three lesson stages are set up here; BasicComplete does nothing in this switch.
        switch( Stage )
        {
            case ccTrainingStage.BasicMovement:
                {
                    this.setupBasicMovement();
                }
                break;
            case ccTrainingStage.BasicJumping:
                {
                    this.setupBasicJumping();
                }
                break;
            case ccTrainingStage.BasicShooting:
                {
                    this.setupBasicShooting();
                }
                break;
        }
    }

    private void setupBasicComplete()
    {
        // Marks the profile as done with basic training, shows the last instruction (index 4) and
        // plays the done animation before notifying listeners.
        ccProfile.IsBasicTrainingComplete = true;

        _instructorWidget.SetSubtitle( 4 );
        TrainingDoneAnimation.Play( true );

        EventExtensions.Raise(this.BasicTrainingComplete );
    }

    private void setupBasicMovement()
    {
        // The step picks the sensor: step 0 uses MoveSensors[0] and step 1 uses MoveSensors[1].
        var i = this.TrainingStep;
        ccUtils.Hide( _ball.gameObject );

        ccUtils.Show( MoveSensors[i].gameObject );
        MoveSensors[i].Reset();
    }

    private void setupBasicJumping()
    {
        var i = this.TrainingStep;
        ccUtils.Hide( _ball.gameObject );

        ccUtils.Show( MoveSensors[i].gameObject );
        // The crate is faded in and dropped from height 3 only for the first jumping step.
        if( this.TrainingStep == 0 )
        {
            _crate.Show();
            _crate.Reset( 3f );
            _crate.Release();
        }

        MoveSensors[i].Reset();

        // Steps 0 and 1 use start positions 1 and 2 (-10 and 10 by default). The player is moved
        // only if it is less than 80% of the way out. At x 3 with target -10, 3 < 8, so it is
        // reset to -10; at x -9 it stays.
        i = this.TrainingStep + 1;
        var currentX = _triclops[0].transform.position.x;
        var targetX = this.PlayerStartPositions[i];

        if( Mathf.Abs( currentX ) < ( 0.8f * Mathf.Abs( targetX ) ) )
        {
            _triclops[0].ResetPosition( targetX, _triclopsY );
        }
    }

    private void setupBasicShooting()
    {
        // Shooting uses MoveSensors[2] and resets the ball at height 3 before releasing it.
        // Shooting stays locked until that sensor triggers, and the player is repositioned by the
        // same 80% rule, toward position 3.
        if( this.TrainingStep == 0 )
        {
            ccUtils.Show( _ball.gameObject );

            ccUtils.Show( MoveSensors[2].gameObject );
            MoveSensors[2].Reset();

            _ball.ResetForTraining( 3f );
            _ball.ReleaseForKickoff();

            _touchController.DisableShoot();
            _keyboardController.IsShootDisabled = true;

            var currentX = _triclops[0].transform.position.x;
            var targetX = this.PlayerStartPositions[3];

            if( Mathf.Abs( currentX ) < ( 0.8f * Mathf.Abs( targetX ) ) )
            {
                _triclops[0].ResetPosition( targetX, _triclopsY );
            }
        }
    }

    private void reset()
    {
        // Hides the crate and every sensor and returns to step 0; each setup method then shows
        // only what its step needs.
        this.TrainingStep = 0;
        _crate.Hide();

        for( int i = 0; i < this.MoveSensors.Length; i++ )
        {
            ccUtils.Hide( this.MoveSensors[i].gameObject );
        }
    }

    public void Setup()
    {
        // Both players get the profile team's country. The second is set with true and then
        // hidden, leaving only player 0 in play.
        var teamIdx = ccProfile.Current.TeamIndex;
        var country = ccCountryHelper.Instance.GetCountry( teamIdx );

        _triclops[0].SetTraining( country, false );
        _triclops[1].SetTraining( country, true );

        _triclops[0].ResetPosition( this.PlayerStartPositions[0], this._triclopsY );
        ccUtils.Hide( _triclops[1].gameObject );

        _ball.ResetForTraining( 15 );

        _goals = FindObjectsOfType<ccGoal>();
        // Only the first two goals found are wired, so at least two must exist.
        for( int i = 0; i < 2; i++ )
        {
            _goals[i].GoalScored += delegate( ccSide side )
            {
                handleGoalTrigger();
            };
        }

        // Every sensor reports through the same two handlers, whatever lesson it belongs to.
        for( int i = 0; i < this.MoveSensors.Length; i++ )
        {
            this.MoveSensors[i].Triggered += delegate( ccTrainingSensorTriggers trigger )
            {
                this.handleMoveTrigger( trigger );
            };

            this.MoveSensors[i].Completed += delegate( ccTrainingSensor sensor )
            {
                this.moveToNextLesson();
            };
        }
    }

    public void SetStage( ccTrainingStage stage )
    {
        // reset runs first, so setup sees TrainingStep 0. Stage still holds the previous value
        // during setup and is assigned only afterwards.
        reset();

        switch( stage )
        {
            case ccTrainingStage.BasicMovement:
                {
                    setupBasicMovement();
                }
                break;
            case ccTrainingStage.BasicJumping:
                {
                    setupBasicJumping();
                }
                break;
            case ccTrainingStage.BasicShooting:
                {
                    setupBasicShooting();
                }
                break;
            case ccTrainingStage.BasicComplete:
                {
                    setupBasicComplete();
                }
                break;
        }

        this.Stage = stage;
        // When this animation completes, finishSetStage shows the title for the Stage just
        // assigned.
        this.LessonExitAnimation.Play( true );
    }
}
