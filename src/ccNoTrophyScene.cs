/*
 * Tells the player the season ended without a trophy and shows the wins needed for third place in
 * the current division. On continue it offers the season choice or, in division 1, starts a new
 * season directly.
 */
using UnityEngine;


public class ccNoTrophyScene : ccScene
{
    // Properties ==============================================================
    public GameObject   Caption;
    public UILabel      MinMatchesLabel;

    
    // Methods =================================================================
    public override void Start()
    {
        int division = ccSeason.Instance.Division;
        int minMatches = ccSeason.GetWinsFor3rd(division);
        // The caption stays visible only when the language is "English (United States)"; every
        // other language hides it.
        if (I2.Loc.LocalizationManager.CurrentLanguage != "English (United States)")
        {
            ccUtils.Hide(Caption);
        }
        MinMatchesLabel.text = minMatches.ToString();
    }
    
    
    public override void Update()
    {
    }
    
    
    public void HandleContinue()
    {
        ccSeason season = ccSeason.Instance;
        // relegated players get choice.
        if (season.Division > 1)
        {
            ccSceneManager.Instance.Push(this, "SeasonChoiceScene");
        }
        else
        {
            ccProfile.Current.CreateNewSeason();
            ccSceneManager.Instance.Push(this, "SeasonStartScene");
        }
    }
        
}
