using UnityEngine;

public class ccCustomizeScene : ccScene
{
    /// <summary>
    /// Active widget to display
    /// </summary>
    private ccCustomizeItemWidget _activeCustomizeWidget;

    /// <summary>
    /// All customize widgets to apply the same event handling. These should
    /// be a child of CustomizeItems.
    /// </summary>
    public ccCustomizeItemWidget[] CustomizeWidgets;

    /// <summary>
    /// Widget to be animated-in later
    /// </summary>
    private ccCustomizeItemWidget _widgetToShow;

    private ccIapWidget _iapWidget;

    public ccCustomizeScene()
    {
    }

    public override void Start()
    {
        // Get IAP
        _iapWidget = FindObjectOfType<ccIapWidget>();

        //Configure Animations because they only exist on the animated widgets
        int numWidgets = CustomizeWidgets.Length;
        for (int i = 0; i < numWidgets; i++)
        {
            // Empty handler; only exit completion drives the switch to the next widget.
            CustomizeWidgets[i].EnterAnimation.Completed += (anim) =>
            {
            };

            // Hiding and showing are chained: the pending widget appears only after the old one
            // finishes exiting.
            CustomizeWidgets[i].ExitAnimation.Completed += (anim) =>
            {
                if (_widgetToShow == null)
                {
                    Debug.LogError("CustomizeScene: how is there no widget to show??");
                    return;
                }

                _activeCustomizeWidget = _widgetToShow;
                _activeCustomizeWidget.Show();
                // Cleared so a stray exit event with nothing pending is logged as an error instead
                // of reshowing.
                _widgetToShow = null;
            };
        }

        show(CustomizeWidgets[0]);
    }

    /// <summary>
    /// Saves on quit because changes are otherwise only written when leaving through back.
    /// </summary>
    public void OnApplicationQuit()
    {
        save();
    }

    public void HandleWidgetSelected(GameObject obj)
    {
        show(obj.GetComponent<ccCustomizeItemWidget>());
    }

    public override void HandleBack()
    {
        // Back first closes the purchase dialog; only a second back saves and leaves.
        if(_iapWidget.IsVisible)
        {
            if (ccAudioManager.Instance != null)
            {
                ccAudioManager.Instance.PlayButton();
            }
            _iapWidget.Hide();
        }
        else
        {
            save();
            base.HandleBack();
        }
    }

    /// <summary>
    /// Save the customization
    /// </summary>
    private void save()
    {
        //save changes before leaving
        int numWidgets = CustomizeWidgets.Length;
        for (int i = 0; i < numWidgets; i++)
        {
            CustomizeWidgets[i].Save();
        }

        Debug.Log("CustomizeScene: saved your customizations!");
    }

    /// <summary>
    /// Opens a new customization widget
    /// </summary>
    /// <param name="widget">Widget.</param>
    private void show(ccCustomizeItemWidget widget)
    {
        // same widget do not exit and enter again!
        if (_activeCustomizeWidget == widget)
        {
            return;
        }

        // if we haven't opened anything yet
        if (_activeCustomizeWidget == null)
        {
            _activeCustomizeWidget = widget;
            _activeCustomizeWidget.Show();
            return;
        }


        // else close my active widget, wait for completion
        _widgetToShow = widget;
        _activeCustomizeWidget.Hide();

        // The camera is moved out only when leaving a camera-animated widget for one without.
        if (_activeCustomizeWidget.HasCameraAnimations && 
            !_widgetToShow.HasCameraAnimations)
        {
            _activeCustomizeWidget.PlayCameraOut();
        }     
    }
}
