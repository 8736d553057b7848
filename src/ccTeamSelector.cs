/*
 * Lets the player step through countries for one side of a match, showing the pick as a flag and
 * an upper-cased translated name. Each selector is linked to the other through OtherTeam, and
 * stepping skips the index the other side holds. Setting SelectedCountryIndex directly does no
 * such check.
 */
using UnityEngine;

public class ccTeamSelector : MonoBehaviour
{
    public UILabel TeamLabel;
    public ccTeamSelector OtherTeam;
    public ccSide Side;

    private ccFlag _flag;

    private int _countryIndex;
    private int _numCountries;

    public int SelectedCountryIndex
    {
        get
        {
            return this._countryIndex;
        }
        set
        {
            this._countryIndex = value;
            this.refresh();
        }
    }

    public ccCountries SelectedCountry
    {
        get
        {
            return (ccCountries) this._countryIndex;
        }
    }

    public void Awake()
    {
        this._flag = base.GetComponentInChildren<ccFlag>();
        this._numCountries = ccCountryInfo.NumCountries;
    }

	public void Start ()
    {
        this.refresh();
	}

    public void HandleUpPressed()
    {
        this.nextCountry( 1 );
        this.refresh();
    }

    public void HandleDownPressed()
    {
        this.nextCountry( -1 );
        this.refresh();
    }

    private void nextCountry( int dir )
    {
        // Mathf.Sign turns dir into +1 or -1. The modulo wraps upward: with 8 countries, index 7 +
        // 1 becomes 0. Going down from 0 gives -1, which C# % keeps negative, so the check below
        // wraps it to the last index.
        this._countryIndex = (int) ( this._countryIndex + Mathf.Sign( dir ) ) % this._numCountries;
        if( this._countryIndex < 0 )
        {
            this._countryIndex = this._numCountries - 1;
        }

        // Landing on the other side's country repeats the step in the same direction, so at least
        // two countries are needed for the recursion to end.
        if( this._countryIndex == OtherTeam.SelectedCountryIndex )
        {
            this.nextCountry( dir );
        }
    }

    private void refresh()
    {
        var country = (ccCountries) this._countryIndex;
        // _flag is found in Awake, so refresh relies on Awake having run first.
        this._flag.Country = country;
        this.TeamLabel.text = ccCountryInfo.GetName_Translated( country ).ToUpper();
    }
}
