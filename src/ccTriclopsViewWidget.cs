/*
 * Draws a triclops portrait: a kit sprite for a country, a selection ring that is shown or hidden,
 * and eye and pupil sprites chosen by emotion. Set scales the body by the triclops's base
 * strength, stores the country, and marks the portrait tired when energy is below the tired
 * threshold. Being tired switches the emotion and therefore the eye art. Kit art comes from the
 * country helper and is the home kit unless Refresh(true) is called.
 */
using UnityEngine;

public class ccTriclopsViewWidget : MonoBehaviour
{
    public UILabel TriclopsNameLabel;

    public SpriteRenderer KitSprite;
    public SpriteRenderer SelectorSprite;
    public SpriteRenderer EyeSprite;
    public SpriteRenderer PupilSprite;

    public ccCountries Country;
    public Sprite[] EyeSprites;
    public Vector2[] EyeOffsets;
    public Vector2[] PupilOffsets;

    /// <summary>
    /// This is the scale before strength is added; Set adds the strength increase to this value
    /// rather than to the current scale, so repeated calls do not compound.
    /// </summary>
    public Vector3 BaseScale = new Vector3(0.5f, 0.5f, 1.0f);

    private bool _isTired;
    private bool _isSelected;
    
    private static Vector3 _selectScale = new Vector3(1.44f, 1.44f, 1.0f);
    private ccTriclopsEmotion _emotion;
    
    public bool IsTired 
    { 
        get { return _isTired; }
        set { _isTired = value; 
              Emotion = (value) ? ccTriclopsEmotion.Tired : ccTriclopsEmotion.Normal;
            }
    }

    public bool IsSelected
    { 
        get { return _isSelected; }
        set { _isSelected = value;
              // Deselecting hides the ring by scaling it to zero rather than by disabling its
              // object.
              SelectorSprite.transform.localScale = (value) ? _selectScale : Vector3.zero;
        }
    }

    public ccTriclopsEmotion Emotion
    {
        get { return _emotion; }
        set 
        {   _emotion = value;
            
            EyeSprite.sprite = getEyeSprite(value);
            EyeSprite.transform.localPosition = getEyeOffset(value);

            PupilSprite.transform.localPosition  = getPupilOffsets(value);
        }
    }
    
    public void Start()
    {
        if(TriclopsNameLabel != null)
        {
            // Shows the profile nickname in upper case, only when a label is assigned.
            TriclopsNameLabel.text = ccProfile.Nickname.ToUpper();
        }
        Refresh();
    }

    public void Set(ccTriclopsData data, ccCountries country)
    {
        var s = ccTriclops.GetScaleIncrease(data.BaseStrenght);
        gameObject.transform.localScale = BaseScale + s;

        Country = country;
        IsTired = data.Energy < ccTriclopsData.TIRED_THRESHOLD;

        Refresh();
    }

    public void Refresh()
    {
        Refresh(false);
    }

    public void Refresh(bool isAwayKit)
    {
        KitSprite.sprite = ccCountryHelper.Instance.GetKit(Country, isAwayKit);
        KitSprite.color = Color.white;
    }

    /// <summary>
    /// Normal and Happy share EyeSprites[0]. Every other emotion, Tired included, uses
    /// EyeSprites[1], so the array needs at least two entries.
    /// </summary>
    private Sprite getEyeSprite(ccTriclopsEmotion emotion)
    {
        switch(emotion)
        {
            case ccTriclopsEmotion.Normal:
                return EyeSprites[0];
            case ccTriclopsEmotion.Happy:
                return EyeSprites[0];
            default:
                return EyeSprites[1];
        }
    }

    /// <summary>
    /// Only Normal uses EyeOffsets[0]; Happy and every other emotion use EyeOffsets[1].
    /// </summary>
    private Vector3 getEyeOffset(ccTriclopsEmotion emotion)
    {
        switch(emotion)
        {
            case ccTriclopsEmotion.Normal:
                return EyeOffsets[0];
            case ccTriclopsEmotion.Happy:
                return EyeOffsets[1];
            default:
                return EyeOffsets[1];
        }
    }

    private Quaternion getEyeRotation(ccTriclopsEmotion emotion)
    {
        switch(emotion)
        {
            default:
                return Quaternion.Euler(0,0, 0);
        }
    }

    /// <summary>
    /// Pupil offsets follow the same split as the eye sprite: Normal and Happy use index 0, and all
    /// other emotions use index 1.
    /// </summary>
    private Vector3 getPupilOffsets(ccTriclopsEmotion emotion)
    {
        switch(emotion)
        {
            case ccTriclopsEmotion.Normal:
                return PupilOffsets[0];
            case ccTriclopsEmotion.Happy:
                return PupilOffsets[0];
            default:
                return PupilOffsets[1];
        }
    }
}
