/*
 * Moves a transform between a normal and an ad local position as the Windows ad is shown or
 * hidden. Awake can capture the current position as the normal one, subscribes, and applies it.
 * Start then switches to the ad position if the ad is already showing.
 */
using UnityEngine;

public class ccAdjustTransformForWindowsAd : MonoBehaviour
{
    public Transform    Target;
    public Vector3      NormalPosition;
    public Vector3      WindowsAdPosition;
    public bool         InheritNormalPosition;

    public void Awake()
    {
        if (Target == null) Target = transform;
        // Capturing happens before setToNormal runs. Otherwise the inspector value of
        // NormalPosition, zero if unset, would overwrite the placed position.
        if (InheritNormalPosition)
            NormalPosition = Target.localPosition;

        ccWindowsAd.AdShown     += setToWindowsAd;
        ccWindowsAd.AdHidden    += setToNormal;
        setToNormal();
    }

    public void OnDestroy()
    {
        ccWindowsAd.AdShown     -= setToWindowsAd;
        ccWindowsAd.AdHidden    -= setToNormal;
    }

    public void Start()
    {
        if (ccWindowsAd.IsAdShowing)
            setToWindowsAd();

        else setToNormal();
    }

    private void setToNormal()
    {
        if (Target != null)
        {
            Target.localPosition = NormalPosition;
        }
    }

    private void setToWindowsAd()
    {
        if (Target != null)
        {
            Target.localPosition = WindowsAdPosition;
        }
    }
}
