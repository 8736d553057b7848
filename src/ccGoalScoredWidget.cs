using System;
using UnityEngine;
using I2.Loc;

/// <summary>
/// Plays a GOAL flash, then a pause, a short blank, an optional caption and the exit transforms.
/// GoalAnimationCompleted is raised when the first exit transform finishes.
/// </summary>
public class ccGoalScoredWidget : MonoBehaviour
{
	const string TAG_COUNTRY = "_COUNTRY_";
	const string COMMENT_GOOD_GOAL = "good goal!";
	const string COMMENT_GREAT_GOAL = "amazing goal!";
	const string COMMENT_FAR_GOAL = "scored from a distance!";
	const string COMMENT_PULLING_AWAY = "_COUNTRY_ are pulling away!";
	const string COMMENT_ON_A_ROLL = "_COUNTRY_ are on a roll!";
	const string COMMENT_ITS_ALL_OVER = "surely, it's all over now!";
	const string COMMENT_STRIKE_AGAIN = "_COUNTRY_ strike again!";
	const string COMMENT_UNSTOPPABLE = "_COUNTRY_ are unstoppable!!";
	const string COMMENT_UNBELIEVABLE = "this is unbelievable!!!";
	const string COMMENT_LEAD_CHANGE = "_COUNTRY_ have taken the lead!";
	const string COMMENT_FIRST_LEAD = "_COUNTRY_ takes the lead!";
	const string COMMENT_TIED = "_COUNTRY_ have tied it!";
	const string COMMENT_CLINCH = "that could be the winning goal!!";
	const string COMMENT_SCORES_AGAIN = "_COUNTRY_ scores again!";
	const string COMMENT_DEFAULT = "_COUNTRY_ scores!";
	
	const string COMMENT_SUDDEN_DEATH = "_COUNTRY_ wins the game!";

	
	//
	// SCRIPT EVENT HANDLERS
	//
	
	public event EventHandler GoalAnimationCompleted;	


	//
	// INSPECTOR SETTINGS
	//
	
	public float GoalDuration = 2f; // GOAL flash duration
	public float CaptionDuration = 1f; // Caption duration
	public float PauseDuration = 0.5f; // Pause duration
	
	
	//
	// INSPECTOR WIRING
	//
	
    public UILabel GoalLabel;
    public UILabel CaptionLabel;
    public GameObject EnterTransform;
    public GameObject ExitTransform;
    public ccColorTransformNGUIWidget ColorTransform;
    public float FlashInterval = 0.2f;
    public Color[] FlashColors = new[] { Color.red, Color.white };
	

	//
	// MEMBER VARIABLES
	//
    
	ccTransformBase[] _enterTransforms;
	ccTransformBase[] _exitTransforms;
    ccTimer _goalTimer;
    int _mode;
    int _flashSwitch;
    

	//
	// PROPERTIES
	//

    public bool IsVisible { get { return transform.localScale.x > 0; } }


	//
	// MONOBEHAVIOUR METHODS
	//

    public void Awake() {
    	// Start subscribes to _exitTransforms[0], so ExitTransform must carry at least one
    	// ccTransformBase.
    	_enterTransforms = EnterTransform.GetComponents<ccTransformBase>();
    	_exitTransforms = ExitTransform.GetComponents<ccTransformBase>();
    }
    
    public void Start() {
		if (GoalLabel == null) GoalLabel = GetComponent<UILabel>();
		_goalTimer = new ccTimer();
		_goalTimer.TickInterval = FlashInterval;
		
		// Alternates between FlashColors[0] and [1], so FlashColors needs at least two entries.
		_goalTimer.Tick += (timer) => {
			_flashSwitch = (_flashSwitch + 1) % 2;
			GoalLabel.color = FlashColors[_flashSwitch];
		};
		
		// Each completion moves to the next stage. Stage 0 is the flash, which is followed by a
		// pause. Stage 1 blanks the label for 0.3 × PauseDuration (0.15 s by default). Stage 2
		// shows the caption. Stage 3 starts the exit.
		_goalTimer.Completed += (timer) => {
			if (_mode == 3) { // for score displays
				playExitTransforms();
			}
			else {
				if (_mode == 1) { // setup the score captions
					GoalLabel.text = string.Empty;
					_goalTimer.Start(PauseDuration * 0.3f);
				}
				else if (_mode == 2) { // setup the score
					setCaption();
					var duration = CaptionDuration;
					if (string.IsNullOrEmpty(CaptionLabel.text)) {
						// With no caption, the caption stage ends almost at once and the exit
						// follows.
						duration = 0.01f;
					}
					_goalTimer.Start(duration);
				}
				else { // for the pause between displays
					_goalTimer.TickInterval = 0f;
					_goalTimer.Start(PauseDuration);
				}
				_mode++;
			}
		};

		// Only the first exit transform signals completion. Stop also reaches this through
		// playExitTransforms.
		_exitTransforms[0].Completed += (transform) => {
			// signal that we completed!
			GoalAnimationCompleted.Raise(this, null);
		};
    }
    
    public void Update() {
        _goalTimer.Update();
    }
    
    
	//
	// PUBLIC METHODS
	//

    public void Trigger(Color teamColor1, Color teamColor2) {
        // The shared FlashColors array is overwritten in place with the team colors. The flash and
        // the enter ColorTransform target both use it.
        FlashColors[0] = teamColor1;
        FlashColors[1] = teamColor2;

		// Setting _mode back to 0 restarts the stage chain from the flash.
		_mode = 0;
		_goalTimer.TickInterval = FlashInterval;
		_goalTimer.Start(GoalDuration);

		resetCaption();
		playEnterTransforms();
    }

	/// <summary>
	/// Skips any remaining stages and goes straight to the exit, which still raises
	/// GoalAnimationCompleted.
	/// </summary>
	public void Stop() {
		_goalTimer.Stop();
    	playExitTransforms();
	}
    
	
    //
    // UTILITIES
    //

    void playEnterTransforms() {
    	for (var i = 0; i < _enterTransforms.Length; i++) { 
			_enterTransforms[i].Play(false);
    	}
    	
    	ColorTransform.To = FlashColors[0];
    }

    void playExitTransforms() {
    	for (var i = 0; i < _exitTransforms.Length; i++) { 
    		_exitTransforms[i].Play(false);
    	}
    }

    void resetCaption() {
    	GoalLabel.text = "GOAL!";
    	CaptionLabel.text = string.Empty;
    }

    void setCaption()
    {	
    	GoalLabel.text = string.Empty;
    	var goal = ccGoalObserver.Instance.LastGoal;
    	var comment = string.Empty;
        var team = goal.ScoringSideName;
        
		// Commentary exists only for this exact language name. Other languages get an empty
		// caption, so the caption stage collapses.
		if (LocalizationManager.CurrentLanguage == "English (United States)") {
			if (ccMatchDirector.Instance.IsSuddenDeath) {
				comment = COMMENT_SUDDEN_DEATH;
			}
			//
			// THERE ARE THINGS YOU CAN ONLY SAY ABOUT THE MATCH
			//
			else if (goal.IsClinch) { // the lead just changed to the scoring team and match is almost over
				// The first matching branch wins, so the order sets priority. A clinch needs a
				// lead of exactly one, so it cannot overlap the margin comments.
				comment = COMMENT_CLINCH;
			}
			else if (goal.IsUnbelievable) { // score diff == 7
				comment = COMMENT_UNBELIEVABLE;
			}
			else if (goal.IsUnstoppable) { // score diff == 5
				comment = COMMENT_UNSTOPPABLE;
			}
			else if (goal.IsPullingAway) { // score diff == 3
				comment = COMMENT_ON_A_ROLL;
			}
			//
			// THERE ARE THINGS YOU CAN SAY ABOUT THE GOAL ANYTIME IN THE MATCH
			//
			else if (goal.IsGreatGoal) { // this goal is a long direct shot
				comment = COMMENT_GREAT_GOAL;
			}
			else if (goal.IsFirstLead) { // this is the first score of the match
				comment = COMMENT_FIRST_LEAD;
			}
			else if (goal.IsTied) {
				comment = COMMENT_TIED;
			}
			//
			// THERE ARE THINGS YOU CAN ONLY SAY NEAR THE END OF THE MATCH
			//
			else if (goal.IsMatchAlmostOver) {
				if (goal.IsTakenLead) {
					comment = COMMENT_LEAD_CHANGE;
				}
				else if (goal.IsGoodGoal) { // the goal is favorable (e.g. distance)
					comment = COMMENT_GOOD_GOAL;
				}
				else if (goal.IsScoredAgain) {
					comment = COMMENT_SCORES_AGAIN;
				}
				else {
					comment = COMMENT_DEFAULT;
				}
				comment += "!";
			}
		}
        
        // _COUNTRY_ is replaced with the scoring side's name before upper-casing, so the whole
        // caption is in capitals.
        CaptionLabel.text = comment.Replace(TAG_COUNTRY, team).ToUpper();
    }
}
