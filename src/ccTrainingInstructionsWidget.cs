/*
 * Shows the training lesson title and instruction text, looked up by key through I2 Localization
 * and upper-cased. SetTitle does not change the title at once: it starts a timer of SwitchDelay
 * seconds. When Update runs that timer to completion, the stored lesson's title is shown with its
 * matching instruction. SetSubtitle changes the instruction immediately.
 */
using UnityEngine;
using System;

public class ccTrainingInstructionsWidget : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel InstructionLabel;

    public Single SwitchDelay = 1f;

    public String[] LessonTitles = new[] { "Lesson 1 : Moving", "Lesson 2 : Jumping", "Lesson 3 : Shooting", "Lesson Complete!" };
    /// <summary>
    /// The displayed text comes from the key arrays below, not from these two arrays. There are
    /// five instructions but four titles, because shooting has two: index 2 for moving to the ball
    /// and index 3 for shooting.
    /// </summary>
    public String[] LessonInstructions = new[] { "press the arrows to move", "jump over the crate and go to the arrow", "move to the ball",  "tap the shoot button to shoot", "you've completed basic training!" };

    public static String[] LessonTitleKeys = new[] { "LESSON 1", "LESSON 2", "LESSON 3", "LESSON COMPLETE" };
    public static String[] LessonInstructionKeys = new[] { "LESSON INSTRUCTION 1", "LESSON INSTRUCTION 2", "LESSON INSTRUCTION 3", "LESSON INSTRUCTION 4", "LESSON INSTRUCTION 5" };

    private ccTimer _switchTimer;
    private int _lessonToSwitchTo;

    public void Start()
    {
        _switchTimer = new ccTimer();
        _switchTimer.Completed += delegate( ccTimer timer )
        {
            // Uses the lesson stored at completion, so a later SetTitle call before the timer
            // fires decides which title appears.
            this.setTitle( _lessonToSwitchTo );
        };
    }

    public void Update()
    {
        // The timer only advances here, so the title never switches while this object's Update is
        // not running.
        _switchTimer.Update();
    }

    public void SetTitle( int lesson )
    {
        _lessonToSwitchTo = lesson;
        _switchTimer.Start( this.SwitchDelay );
    }

    public void SetSubtitle( int index )
    {
        var key = LessonInstructionKeys[index];
        var localizedInstruction = I2.Loc.LocalizationManager.GetTermTranslation( key );

        this.InstructionLabel.text = localizedInstruction.ToUpperInvariant();
    }

    public void Show()
    {
        ccUtils.Show( base.gameObject );
    }

    public void Hide()
    {
        ccUtils.Hide( base.gameObject );
    }

    private void setTitle( int lesson )
    {
        var key = LessonTitleKeys[lesson];
        var localizedTitle = I2.Loc.LocalizationManager.GetTermTranslation( key );
        this.TitleLabel.text = localizedTitle.ToUpperInvariant();

        // Lessons 0 to 2 share their index with their first instruction, so lesson 2 shows
        // instruction 2 (move to the ball).
        if( lesson < 3 ) // last one ("complete") has no instruction
        {
            this.SetSubtitle( lesson );
        }

    }
}
