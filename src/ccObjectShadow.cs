using UnityEngine;

/// <summary>
/// Places a shadow under its target and shrinks it as the target rises above TargetBaseY.
/// </summary>
public class ccObjectShadow : MonoBehaviour
{
    // FIELDS
    public Transform Target;
    public float TargetBaseY;
    public float HeightRange;
    public float ShadowFixedZ;
    public float BaseScale;
    public bool InheritTargetY = true;
    public float ShadowFixedY = -0.85F;
    public float MinScale = 0.4F;
    public bool InheritTargetScale = true;
    public bool UseLocalPosition = true;

    // Private Fields
    private Vector3 _position;
    private Vector3 _scale;

    // METHODS
    public void Start()
    {
        // inherit the target if none present
        if (Target == null)
        {
            Target = transform.parent;
        }

        // hack: prevents fist frame inheritance issues
        Invoke("init", 0.1F);
    }

    public void Update()
    {
        // set scale
        _position = Target.position;
        float targetOffsetY = _position.y - TargetBaseY;
        // With HeightRange 2 and BaseScale 1, a target 1 above base gives 0.5; HeightRange must
        // not be zero.
        float actualScale = (1 - targetOffsetY / HeightRange) * BaseScale;
        // Clamping keeps the shadow from growing past BaseScale when the target dips below base,
        // and from shrinking below MinScale.
        actualScale = Mathf.Clamp(actualScale, MinScale, BaseScale);
        _scale.x = actualScale;
        _scale.y = actualScale;
        // Only x and y are set, and z keeps the default zero of the field.
        transform.localScale = _scale;

        // set position
        if (UseLocalPosition)
        {
            _position = Target.localPosition;
            _position.y = ShadowFixedY;
            _position.z = ShadowFixedZ;
            transform.localPosition = _position;
        }
        else
        {
            _position = Target.position;
            _position.y = ShadowFixedY;
            _position.z = ShadowFixedZ;
            transform.position = _position;
        }
    }

    private void init()
    {
        // get the target y position (inherit the current position)
        if (InheritTargetY)
        {
            // The 0.1 drop makes the resting target count as slightly raised, so the shadow rests
            // just under full size.
            TargetBaseY = Target.position.y - 0.1f;
        }

        // inherit the target scale
        if (InheritTargetScale)
        {
            BaseScale = Target.localScale.x;
        }

        // dirty: setting the scale should not be required
        transform.localScale = new Vector3(BaseScale, BaseScale, BaseScale);
    }
}
