using UnityEngine;

/// <summary>
/// Pause screen that freezes game time and asks for confirmation before quitting a match.
/// </summary>
public class ccPauseWidget : MonoBehaviour
{
    // PROPERTIES
    public bool IsVisible { get; private set; }

    // METHODS
    public bool IsDialogVisible { get; private set; }

    public void HandlePause()
    {
        show();
    }

    public void HandleResume()
    {
        ccMatchDirector.Instance.UnPauseMatch();
        hide();
    }

    public void HandleQuit()
    {
        // display the view
        string title = ccStrings.PAUSE_QUIT_TITLE;
        string message = string.Empty;
        message += ccStrings.PAUSE_QUIT_CAPTION + " ";
        // The quit caption always ends with the fixed score 5-0.
        message += 5 + "-0";
        string confirm = ccStrings.PAUSE_QUIT_CONFIRM;
        string reject = ccStrings.PAUSE_QUIT_REJECT;
        // Any response other than accept resumes the match.
        ccDialogWidget.Instance.Show(title, message, confirm, reject, (response) =>
        {
            if (response == ccDialogResponse.Yes)
            {
                ccMatchDirector.Instance.QuitMatch();
                hide();
            }
            else
            {
                HandleResume();
            }
        });

        IsDialogVisible = true;
    }

    // shows the pause screen
    private void show()
    {
        // is alredy visible
        if (IsVisible)
        {
            return;
        }

        ccMatchDirector.Instance.PauseMatch();

        // freeze the time
        Time.timeScale = 0;

        // set the visibility state
        IsVisible = true; 

        // pause the gameplay sound and start the menu song instead
        if (ccAudioManager.Instance != null)
        {
            ccAudioManager.Instance.PlayTheme();
        }

        // disable interaction and display
        ccUtils.Show(gameObject);
    }

    // hides the pause screen
    private void hide()
    {
        // nothing to do since the screen is hidden
        if (!IsVisible)
        {
            return;
        }

        // restore the time
        Time.timeScale = 1;

        // set the visibility state
        IsVisible = false;
        IsDialogVisible = false;

        // restore the gameplay sound and stop the menu song
        if (ccAudioManager.Instance != null)
        {
            ccAudioManager.Instance.MainTheme.Pause();
        }

        // enable interaction and disable display
        ccUtils.Hide(gameObject);
    }
}
