using UnityEngine;
using System;

/// <summary>
/// Positions and scales UI targets by camera aspect ratio and physical screen size.
/// </summary>
public class ccTransformAspectHelper : MonoBehaviour
{
    private const float TABLET_SIZE_THRESHOLD = 6.9f;
    private const float BIGSCREEN_SIZE_THRESHOLD = 14f;

    private static bool? _isTablet;
    private static bool? _isBigScreen;

    public static bool IsTablet
    {
        get
        {
            if( _isTablet == null )
            {
                // Size is worked out once and cached for the app's lifetime. A dpi of 0 gives
                // infinity here and counts as a tablet.
                var screenSize = calculatePhysicalScreenSize();
                _isTablet = screenSize > TABLET_SIZE_THRESHOLD;
            }

            return (Boolean) _isTablet;
        }
    }

    public static bool IsBigScreen
    {
        get
        {
            if( _isBigScreen == null )
            {
                var screenSize = calculatePhysicalScreenSize();
                _isBigScreen = screenSize > BIGSCREEN_SIZE_THRESHOLD;
            }

            return (Boolean) _isBigScreen;
        }
    }

    public Camera Camera;
    public GameObject Target;

    /// <summary>
    /// If set, automatically set the position for 1.3/1.333 aspect by taking Position_AS_15.x and subtracting 0.6 from it
    /// Do not use the Position_AS_13 field.
    /// </summary>
    public Boolean AutoCalculate_AS_13 = true;

    public Boolean Enable_Position = true;

    /// <summary>
    /// Use the x value of this vector to have the *target* (i.e. the controls group) transform, if it's <= 1.4 aspect
    /// </summary>
    public Vector3 Position_AS_13;

    /// <summary>
    /// Use the x value of this vector to have the *target* (i.e. the controls group) transform, if it's 1.5 aspect
    /// </summary>
    public Vector3 Position_AS_15;

    /// <summary>
    /// Same as above, Aspect 16:9
    /// </summary>
    public Vector3 Position_16_9;

    /// <summary>
    /// Same as above, Aspect 16:10
    /// </summary>
    public Vector3 Position_16_10;

    /// <summary>
    /// If set, apply Scale_Tablet to *target*
    /// </summary>
    public Boolean EnableScaleFor_Tablet;

    /// <summary>
    /// Scale for *target* if IsTabled
    /// </summary>
    public Vector3 Scale_Tablet = Vector3.one;

    public Boolean EnableScaleFor_BigScreen;
    public Vector3 Scale_BigScreen = Vector3.one;



    public void Awake()
    {
        var aspect = (float) Camera.pixelWidth / (float) Camera.pixelHeight;

        if( Target == null )
        {
            Target = base.gameObject;
        }

        if( AutoCalculate_AS_13 )
        {
            var signX = Mathf.Sign( Position_AS_15.x );
            // Moves x 0.6 toward zero, e.g. 2.5 gives 1.9 and -2.5 gives -1.9; x of 0 stays 0.
            Position_AS_13.x = Position_AS_15.x - ( signX * 0.6f );
            Position_AS_13.y = Position_AS_15.y;
            Position_AS_13.z = Position_AS_15.z;
        }

        if( Enable_Position )
        {
            // Bands: 4:3 and narrower ≤1.4, 3:2 ≤1.55, 16:10 (1.6) ≤1.7, and anything wider such
            // as 16:9 (1.78).
            if( aspect <= 1.4f )
            {
                Target.transform.localPosition = Position_AS_13;
            }
            else if( aspect <= 1.55f )
            {
                Target.transform.localPosition = Position_AS_15;
            }
            else if( aspect <= 1.7f )
            {
                Target.transform.localPosition = Position_16_10;
            }
            else
            {
                Target.transform.localPosition = Position_16_9;
            }
        }

        // Big screen is checked first, since anything over 14" is also over the tablet's 6.9".
        if( IsBigScreen )
        {
            if( EnableScaleFor_BigScreen )
            {
                Target.transform.localScale = Scale_BigScreen;
            }
        }
        else if( IsTablet )
        {
            if( EnableScaleFor_Tablet )
            {
                Target.transform.localScale = Scale_Tablet;
            }
        }
    }

    static private float calculatePhysicalScreenSize()
    {
        var inchesWide = Screen.width / Screen.dpi;
        var inchesTall = Screen.height / Screen.dpi;
        // Diagonal in inches, e.g. 1280×720 at 320 dpi is 4×2.25 in, about 4.6".
        var inchesDiag = Mathf.Sqrt( Mathf.Pow( inchesWide, 2 ) + Mathf.Pow( inchesTall, 2 ) );

        return inchesDiag;
    }

}
