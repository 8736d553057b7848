/*
 * Shows a country's home or away kit sprite on a triclops, and resets the sprite's tint to white
 * at Start and on every Set.
 */
using UnityEngine;


public class ccTriclopsMatchKit : MonoBehaviour
{
    public SpriteRenderer PrimaryKitSprite;


    public void Start () 
    {
    	Refresh();
    }
    
    public void Refresh()
    {
    	PrimaryKitSprite.color = Color.white;
    }

    public void Set(ccCountry country, bool isAway)
    {
        PrimaryKitSprite.sprite = (isAway) ? country.KitSpriteAway : country.KitSpriteHome;

        Refresh();
    }

}
