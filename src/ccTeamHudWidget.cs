/*
 * Holds a HUD side and reads or writes the team country through its flag.
 */
using UnityEngine;


public class ccTeamHudWidget : MonoBehaviour
{
	public ccSide Side;
	public ccFlag Flag;

	private ccCountries _country;

	public ccCountries Country
	{
		get { return Flag.Country; }
		set { Flag.Country = value; }
	}

	public void Start()
	{
	}
}
