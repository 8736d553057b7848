/*
 * Keeps the home and away team indices for the team select screen and stores them in Unity
 * PlayerPrefs. The constructor starts with indices 0 and 1. Load replaces them only when a home
 * key is stored, and Save writes both keys and flushes them to disk.
 */
using UnityEngine;

public class ccTeamSelectPrefs
{
    const string KEY_LAST_HOME_TEAM = "prefs:teamselect:hometeam";
    const string KEY_LAST_AWAY_TEAM = "prefs:teamselect:awayteam";

    public ccTeamSelectPrefs()
    {
        SelectedTeams = new int[2];
        SelectedTeams[0] = 0;
        SelectedTeams[1] = 1;
    }

    public bool IsExisting
    {
        get
        {
            return PlayerPrefs.HasKey(KEY_LAST_HOME_TEAM);
        }
    }

    public int[] SelectedTeams { get; private set; }

    public void Save()
    {
        PlayerPrefs.SetInt( KEY_LAST_HOME_TEAM, SelectedTeams[0] );
        PlayerPrefs.SetInt( KEY_LAST_AWAY_TEAM, SelectedTeams[1] );
        PlayerPrefs.Save();

        Debug.Log( "Saved team select preferences " +
            "Home:" + this.SelectedTeams[0] +
            ", Away:" + this.SelectedTeams[1] );
    }

    public void Load()
    {
        // Only the home key is checked; if it exists without the away key, GetInt returns its
        // default of 0 for the away team.
        if( this.IsExisting )
        {
            SelectedTeams[0] = PlayerPrefs.GetInt( KEY_LAST_HOME_TEAM );
            SelectedTeams[1] = PlayerPrefs.GetInt( KEY_LAST_AWAY_TEAM );

            Debug.Log( "Load team select preferences. " +
                "Home:" + SelectedTeams[0] +
                ", Away:" + SelectedTeams[1] );
        }
    }
}
