/*
 * Draws a bar whose fill width tracks a value from 0 to 100, with an optional second fill for base
 * plus extra and a label showing their whole-number sum; each property set redraws at once.
 */
using UnityEngine;

public class ccProgressBar : MonoBehaviour
{
	public UISprite Fill;
	public UISprite AuxFill;
	public UILabel ValueLabel;
	public float Padding = 39f;
	public float MaxSpriteWidth = 223f;

	public float _baseValue;
	public float _extraValue;
	
	#region properties

	public float BaseValue
	{
		set
		{
			_baseValue = value;
			refresh();
		}
	}

	public float ExtraValue
	{
		set
		{
			_extraValue = value;
			refresh();
		}
	}

	#endregion properties

	#region startup

	// Use this for initialization
	public void Start ()
	{
		// Turns MaxSpriteWidth into the stretchable part beyond the fixed Padding: with the
		// defaults 223 - 39 = 184, so a value of 50 draws 50/100 * 184 + 39 = 131 and a value of
		// 100 draws the full 223.
		MaxSpriteWidth -= Padding;
		refresh();
	}

	#endregion startup

	#region methods

	void refresh()
	{
		Fill.width = (int)((_baseValue/100f)*MaxSpriteWidth + Padding);

		if(AuxFill != null)
			AuxFill.width = (int)(((_baseValue+_extraValue)/100f)*MaxSpriteWidth + Padding);

		if(ValueLabel != null)
			ValueLabel.text = ((int)(_baseValue+_extraValue)).ToString();
	}

	#endregion methods
}
