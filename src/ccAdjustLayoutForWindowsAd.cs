/*
 * Moves a ccLayoutHelper between two offsets depending on whether the Windows ad is showing. Awake
 * subscribes to ccWindowsAd's static shown and hidden events. Start applies the offset for the
 * current ad state. Each handler writes either relative or pixel coordinates into the helper and
 * then asks it to realign.
 */
using UnityEngine;

public class ccAdjustLayoutForWindowsAd : MonoBehaviour
{
    public ccLayoutHelper   Target;
    public Vector2          Normal;
    public Vector2          WindowsAd;
    public bool             IsRelative;

    /// <summary>
    /// The handlers are removed from the static events in OnDestroy.
    /// </summary>
    public void Awake()
    {
        // Falls back to a helper on the same object. Target can still be null, which the handlers
        // check before use.
        if (Target == null) Target = GetComponent<ccLayoutHelper>();
        ccWindowsAd.AdShown += setToWindowsAd;
        ccWindowsAd.AdHidden += setToNormal;
    }

    public void OnDestroy()
    {
        ccWindowsAd.AdShown -= setToWindowsAd;
        ccWindowsAd.AdHidden -= setToNormal;
    }

    public void Start()
    {
        // The events only report changes, so Start applies whatever ad state is already in effect.
        if (ccWindowsAd.IsAdShowing)
            setToWindowsAd();

        else
            setToNormal();
    }

    private void setToNormal()
    {
        if (Target != null)
        {
            // IsRelative picks which pair of helper fields receives the Vector2. The other pair is
            // left as it was.
            if (IsRelative)
            {
                Target.RelativeX    = Normal.x;
                Target.RelativeY    = Normal.y;
            }
            else
            {
                // Pixel values are truncated toward zero, so 12.7 becomes 12 and -3.6 becomes -3.
                Target.PixelX       = (int)Normal.x;
                Target.PixelY       = (int)Normal.y;
            }

            // Setting the fields does not move anything by itself; RefreshAlignment applies them.
            Target.RefreshAlignment();
        }
    }

    private void setToWindowsAd()
    {
        if (Target != null)
        {
            if (IsRelative)
            {
                Target.RelativeX    = WindowsAd.x;
                Target.RelativeY    = WindowsAd.y;
            }
            else
            {
                Target.PixelX       = (int)WindowsAd.x;
                Target.PixelY       = (int)WindowsAd.y;
            }

            Target.RefreshAlignment();
        }
    }
}
