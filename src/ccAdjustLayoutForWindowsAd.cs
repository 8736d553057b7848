using UnityEngine;

public class ccAdjustLayoutForWindowsAd : MonoBehaviour
{
    public ccLayoutHelper   Target;
    public Vector2          Normal;
    public Vector2          WindowsAd;
    public bool             IsRelative;

    /// <summary>
    /// The handlers are anonymous delegates and are never removed, so the static events keep a
    /// reference to this component after it is destroyed.
    /// </summary>
    public void Awake()
    {
        if (Target == null) Target = GetComponent<ccLayoutHelper>();
        ccWindowsAd.AdShown += delegate { setToWindowsAd(); };
        ccWindowsAd.AdHidden += delegate { setToNormal(); };
    }

    /// <summary>
    /// Applies the current ad state once at start, because the events only report later changes.
    /// </summary>
    public void Start()
    {
        if (ccWindowsAd.IsAdShowing)
            setToWindowsAd();

        else
            setToNormal();
    }

    private void setToNormal()
    {
        if (Target != null)
        {
            // Relative mode copies the floats as they are. Pixel mode truncates them to int.
            if (IsRelative)
            {
                Target.RelativeX    = Normal.x;
                Target.RelativeY    = Normal.y;
            }
            else
            {
                Target.PixelX       = (int)Normal.x;
                Target.PixelY       = (int)Normal.y;
            }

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
