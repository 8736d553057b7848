/*
 * Shows an energy value from 0 to 100 as a label and as a power bar whose width eases toward the
 * value by BarSpeed pixels per frame.
 */
using UnityEngine;

/// <summary>
/// Energy bar widget.
/// </summary>
public class ccEnergyBarWidget : MonoBehaviour {

    public ccSide Side;

    public UILabel EnergyLabel;

    public UISprite PowerSprite;
    public UI2DSprite ShineSprite;

    public float MaxWidth = 344;
    public float BarSpeed = 2;

    public const int MAX_ENERGY = 100;

    private float _energyAmount;
    private ccSide _side;

    private float _baseSpriteWidth;
    private float _targetSpriteWidth;

    public float Energy {
        get {
            return _energyAmount;
        }
        set {
            _energyAmount = Mathf.Clamp(value, 0, MAX_ENERGY);

            // Width scales linearly with energy: 50 of 100 with a MaxWidth of 344 gives 172.
            _targetSpriteWidth = _energyAmount / MAX_ENERGY * _baseSpriteWidth;
            _targetSpriteWidth = Mathf.Clamp(_targetSpriteWidth, 0, MaxWidth);

            EnergyLabel.text = ((int)_energyAmount).ToString();
        }
    }

    public ccEnergyBarWidget() { }

    public void Start() {
        // The base width is captured before the first Energy set; any set made earlier computes a
        // width of 0.
        _baseSpriteWidth = MaxWidth;
        EnergyLabel = GetComponentInChildren<UILabel>();

        Energy = MAX_ENERGY;
    }

    public void Update() {
        if (_targetSpriteWidth != PowerSprite.width) {
            float delta = _targetSpriteWidth - PowerSprite.width;

            // Within one step the width snaps to the target; otherwise it moves BarSpeed toward
            // it, so it never overshoots.
            if (Mathf.Abs(delta) < BarSpeed) {
                PowerSprite.width = (int)_targetSpriteWidth;
            } else {
                PowerSprite.width += (int)(Mathf.Sign(delta) * BarSpeed);
            }
        }
    }

    public void Reset() {
        Energy = MAX_ENERGY;
    }

}
