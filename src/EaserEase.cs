/// <summary>
/// Easer functions. All of these functions return a parametric value on the range of t, where the start is 0 and the end is 1. To optimize these functions, the start value, end value, and duration are not used here. Instead, it is the duration (defined on the scale of 0 to 1) that these functions are using only.
/// </summary>
public enum EaserEase
{
    //Sine

    /// <summary>
    /// The standard sine function. Returns 0 while at the beginning and returns 1 when finished.
    /// </summary>
    InSine,

    /// <summary>
    /// Sine function used in removing acceleration at the end of the easing, giving a smoother transition into the end of the easing. Returns 0 while at the beginning, and  returns 1 when finished.
    /// </summary>
    OutSine,					  

    /// <summary>
    /// Sine function used in removing acceleration at the beginning and the end of the easing, giving a smoother transition into and out of the easing. 
    /// </summary>
    InOutSine,

    //Back

    /// <summary>
    /// Returns 0 while at the beginning, and returns 1 when finished. 
    /// </summary>
    InBack,                       

    /// <summary>
    /// Returns 0 while at the point when the transition has just began, but less than the middle of the function's duration. Returns 1 when finished. 
    /// </summary>
    OutBack,

    /// <summary>
    /// Similar to the Out Back function, except that the transition is much sharper. 
    /// </summary>
    InOutBack,

    //Cubic 

    /// <summary>
    /// Returns 0 while at the beginning, and returns 1 when finished. 
    /// </summary>
    InCubic,

    /// <summary>
    /// Returns 0 while at the point when the transition has just began, but less than the middle of the function's duration. Returns 1 when finished. 
    /// </summary>
    OutCubic,

    /// <summary>
    ///Similar to the Out Cubic function, except that the transition is much sharper. 
    /// </summary>
    InOutCubic,

    //Elastic

    /// <summary>
    /// Returns 0 while at the beginning, and returns 1 when finished. 
    /// </summary>
    InElastic,

    /// <summary>
    /// Returns 0 while at the point when the transition has just began, but less than the middle of the function's duration. Returns 1 when finished. 
    /// </summary>
    OutElastic,

    /// <summary>
    /// Similar to the Out Elastic function, except that the elasticity occurs at the beginning of the the function and at the end. 
    /// </summary>
    InOutElastic,

    //Bounce

    /// <summary>
    /// Returns 0 while at the beginning, and returns 1 when finished. 
    /// </summary>
    InBounce,

    /// <summary>
    /// Returns 0 while at the point when the transition has just began, but less than the middle of the function's duration. Returns 1 when finished. 
    /// </summary>
    OutBounce,

    /// <summary>
    /// Similar to the Out Bounce function, except that the bounce occurs at the beginning of the the function and at the end. 
    /// </summary>
    InOutBounce,

    /// <summary>
    /// Similar to the Out Back function, except that the transition is softened. 
    /// </summary>
    OutBackSoft,

    /// <summary>
    /// Similar to the In Back function, except that the transition is softened. 
    /// </summary>
    InBackSoft
};
