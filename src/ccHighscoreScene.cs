/*
 * Pages through leaderboard widgets one at a time. Next and Previous hide the active widget and
 * record the target. The Exited handler shows that target, and its Entered handler makes it
 * active, clears _isAnimating and refreshes the titles. Presses are ignored until Entered fires.
 */
using UnityEngine;

public class ccHighscoreScene : ccScene
{
    public ccLeaderboardsWidget[] Widgets;

    public UILabel DivisionLabel;

    public UILabel HighscoreLabel;

    public UIButton NextButton, PrevButton;

    private int _numWidgets;

    private ccLeaderboardsWidget _activeWidget;
    private ccLeaderboardsWidget _nextWidget;

    private bool _isAnimating;

    public override void Start()
    {
        _numWidgets = Widgets.Length;
        for (int i = 0; i < _numWidgets; i++)
        {
            // Index comes from array order, so navigation can find neighbours from the active
            // widget alone.
            Widgets[i].Index = i;
            Widgets[i].Entered += (ccLeaderboardsWidget widget) =>
            {
                _isAnimating = false;
                _activeWidget = widget;
                refreshTitle(widget);
            };

            Widgets[i].Exited += (ccLeaderboardsWidget widget) =>
            {
                if (_nextWidget != null)
                {
                    _nextWidget.Show();
                }
            };
        }

        _activeWidget = Widgets[0];
        refreshTitle(Widgets[0]);

        // Widget 0 starts active, so there is nothing before it.
        PrevButton.isEnabled = false;
    }

    public void HandleNext()
    {
        if (_isAnimating)
        {
            return;
        }

        //Current index could be anything
        int nextIndex = _activeWidget.Index + 1;

        //Determine the next limit should this even be a widget?
        nextIndex = Mathf.Clamp(nextIndex, 0, _numWidgets - 1);

        // The clamp keeps the index in range. With three widgets and index 2 active, 3 clamps back
        // to 2, so the same widget hides and shows again.
        _nextWidget = Widgets[nextIndex];
        _activeWidget.Hide();
        _isAnimating = true;

        // if there is nothing to show, let's clear this divison
        clearDivisionLabel();

        // move on?
        NextButton.isEnabled = _nextWidget.Index < _numWidgets - 1;
        // Buttons follow the target's position. With three widgets and a target at index 2, Next
        // is disabled and Prev enabled.
        PrevButton.isEnabled = _nextWidget.Index > 0;

        if (!NextButton.isEnabled)
        {
            ccAudioManager.Instance.PlayButton();
        }
    }
    
    public void HandlePrevious()
    {
        if (_isAnimating)
        {
            return;
        }

        //Current index could be anything
        int nextIndex = _activeWidget.Index - 1;

        //Determine the next limit should this even be a widget?
        nextIndex = Mathf.Clamp(nextIndex, 0, _numWidgets - 1);

        _nextWidget = Widgets[nextIndex];
        _activeWidget.Hide();
        _isAnimating = true;

        // if there is nothing to show, let's clear this divison
        clearDivisionLabel();

        // move on?
        NextButton.isEnabled = _nextWidget.Index < _numWidgets - 1;
        PrevButton.isEnabled = _nextWidget.Index > 0;

        if (!PrevButton.isEnabled)
        {
            ccAudioManager.Instance.PlayButton();
        }
    }

    private void refreshTitle(ccLeaderboardsWidget widget)
    {
        // Only divisions 1 to 3 get a name. Any other value leaves the division label empty.
        if (widget.Division > 0 && widget.Division < 4)
        {
            DivisionLabel.text = ccSeason.GetDivisionName(widget.Division).ToUpper();
        }
        else
        {
            clearDivisionLabel();
        }

        HighscoreLabel.text = widget.LocalizedTitle.ToUpper();
    }

    private void clearDivisionLabel()
    {
        // The label stays empty through a transition until the incoming widget's Entered handler
        // refreshes it.
        DivisionLabel.text = string.Empty;
    }
}
