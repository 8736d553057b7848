/*
 * Shows the flag sprite for a country, chosen from Sprites by the country's index; setting Country
 * redraws at once, and Start draws the initial value.
 */
using UnityEngine;
/// <summary>
/// Flag.
/// </summary>
public class ccFlag : MonoBehaviour {
	public Sprite[] Sprites;
	public SpriteRenderer FlagSprite;

	public UI2DSprite FlagSpriteUnity;

	private ccCountries _country;

	public ccCountries Country {
		get {
			return _country;
		}
		set {
			_country = value;
			refresh();
		}
	}
	
	public void Start () {
		refresh();
	}

	private void refresh() {
		int index = ccCountryInfo.GetIndex(_country);

		// A UI2DSprite, when assigned, takes precedence over the SpriteRenderer.
		if (FlagSpriteUnity != null) {
			FlagSpriteUnity.sprite2D = Sprites[index];
		} else {
			FlagSprite.sprite = Sprites[index];
		}
	}
}
