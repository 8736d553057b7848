/*
 * Eases a two-sprite energy bar: TargetEnergySprite jumps to the target fill, while
 * ActualEnergySprite follows it each time DoUpdate is called.
 */
using UnityEngine;

public class ccPowerbarWidget : MonoBehaviour
{
    // FIELDS
    public float AnimationSpeed = 0.3f;
    public ccFlag Flag;
    public ccSide Side;
    public UI2DSprite ActualEnergySprite;
    public UI2DSprite TargetEnergySprite;
    private float _actualEnergy;
    private float _targetEnergy;

    // PROPERTIES
    public bool IsUpdateRequired
    { 
        get { return _actualEnergy != _targetEnergy; }
    }

    public float TargetEnergy
    {
        get { return _targetEnergy; }
        // Takes a percent but stores and returns a fraction: setting 75 reads back 0.75.
        set { _targetEnergy = value / 100F; }
    }

    // METHODS
    public void Start()
    {
        _targetEnergy = 1;
        _actualEnergy = 1;
        ActualEnergySprite.fillAmount = _actualEnergy;
        TargetEnergySprite.fillAmount = _targetEnergy;
    }

    public void DoUpdate()
    {
        // easing
        float diff = _targetEnergy - _actualEnergy;
        if (Mathf.Abs(diff) < 0.003f)
        {
            _actualEnergy = _targetEnergy;
        }
        else
        {
            // With diff -0.5, speed 0.3 and 0.016 s per frame, the fill moves 0.0024 toward the
            // target. The snap above makes IsUpdateRequired false once the gap is under 0.003.
            _actualEnergy += diff * AnimationSpeed * Time.deltaTime;
        }

        ActualEnergySprite.fillAmount = _actualEnergy;
        TargetEnergySprite.fillAmount = _targetEnergy;
    }
}
