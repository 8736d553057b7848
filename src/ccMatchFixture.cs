/*
 * Holds the home and away team indices for one match, as ccCountries values.
 */
using Newtonsoft.Json;
using UnityEngine;

public class ccMatchFixture
{
    public int HomeTeam;
    public int AwayTeam;
}
