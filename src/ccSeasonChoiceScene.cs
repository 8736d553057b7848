/*
 * Lets the player pick the division for the next season: promote, remain or drop down. Start hides
 * all three buttons and then shows two of them. Which two depends on whether the season's wins
 * reach the third-place threshold and whether the division is 3 or 1. Start also sets the labels,
 * star counts and which button starts keyboard-selected. Each handler moves the profile's division
 * as chosen, creates a new season and pushes the season start scene.
 */
using UnityEngine;


public class ccSeasonChoiceScene : ccScene
{
    public UILabel      TitleLabel;
    public UILabel      PromoteButtonLabel;
    public UILabel      RemainButtonLabel;
    public UILabel      RelegateButtonLabel;
    public ccStars      PromoteDivStars;
    public ccStars      RemainDivStars;
    public ccStars      RelegateDivStars;
    public UIButton     PromoteButton;
    public UIButton     RemainButton;
    public UIButton     RelegateButton;
    
    /// <summary>
    /// These are set once when the class is first initialised, so a later change to the ccStrings
    /// values does not reach them.
    /// </summary>
    private static string TEXT_PROMOTE = ccStrings.SEASON_CHOICE_GREAT;
    private static string TEXT_RELEGATE = ccStrings.SEASON_CHOICE_TOUGH;
    private static string TEXT_REMAIN_CHAMP = ccStrings.SEASON_CHOICE_FANTASTIC;
    private static string TEXT_REMAIN_RUNNER_UP = ccStrings.SEASON_CHOICE_GOOD;
    
    public override void Awake()
    {
        base.Awake();
    }
    
    public override void Start()
    {
        // Everything is hidden first so each branch shows only the buttons it needs.
        ccUtils.Hide(PromoteButton.gameObject);
        ccUtils.Hide(RemainButton.gameObject);
        ccUtils.Hide(RelegateButton.gameObject);
        ccSeason season = ccSeason.Instance;
        // For example, with a threshold of 8, a season of 8 wins leads to the promote or remain
        // choice (remain or drop in division 3), while 7 wins leads to the relegation branch.
        if (season.Wins >= ccSeason.GetWinsFor3rd(season.Division))
        {
            // Division 3 offers no promotion, only remaining or dropping one division.
            if (season.Division == 3)
            {
                showRemainChoice(season.Division, season.Wins);
            }
            else
            {
                showPromotionChoice(season.Division);
            }
        }
        else
        {
            showRelegateChoice(season.Division);
        }
    }
    
    public override void Update(){}
    
    
    private void showPromotionChoice(int currDivision)
    {
        TitleLabel.text = TEXT_PROMOTE;
        string divCurrent = ccSeason.GetDivisionName(currDivision);
        string divNext = ccSeason.GetDivisionName(currDivision+1);
        PromoteButtonLabel.text = divNext.ToUpper();
        RemainButtonLabel.text = divCurrent.ToUpper();
        // Star counts equal the division number: from division 2, promote shows 3 stars and remain
        // shows 2.
        PromoteDivStars.NumStars = currDivision + 1;
        RemainDivStars.NumStars = currDivision;
        ccUtils.Show(PromoteButton.gameObject);
        ccUtils.Show(RemainButton.gameObject);
        // Remain and its stars move into the relegate slot, so the two visible buttons sit in the
        // promote and relegate positions.
        RemainButton.transform.localPosition = RelegateButton.transform.localPosition;
        RemainDivStars.transform.localPosition = RelegateDivStars.transform.localPosition;
        // Keyboard navigation
        PromoteButton.GetComponent<UIKeyNavigation>().startsSelected = true;
        RemainButton.GetComponent<UIKeyNavigation>().startsSelected = false;
        RelegateButton.GetComponent<UIKeyNavigation>().startsSelected = false;
    }
    
    
    private void showRemainChoice(int currDivision, int wins)
    {
        bool isChampion = ccSeason.Instance.IsChampion;
        // The title depends on whether the player was champion; the wins argument is not read.
        TitleLabel.text = isChampion ? TEXT_REMAIN_CHAMP : TEXT_REMAIN_RUNNER_UP;
        string divDown = ccSeason.GetDivisionName(currDivision-1);
        string divCurrent = ccSeason.GetDivisionName(currDivision);
        RemainButtonLabel.text = divCurrent.ToUpper();
        RelegateButtonLabel.text = divDown.ToUpper();
        RemainDivStars.NumStars = currDivision;
        RelegateDivStars.NumStars = currDivision - 1;
        ccUtils.Show(RemainButton.gameObject);
        ccUtils.Show(RelegateButton.gameObject);
        // Keyboard navigation
        PromoteButton.GetComponent<UIKeyNavigation>().startsSelected = false;
        RemainButton.GetComponent<UIKeyNavigation>().startsSelected = true;
        RelegateButton.GetComponent<UIKeyNavigation>().startsSelected = false;
    }
    
    private void showRelegateChoice(int currDivision)
    {
        TitleLabel.text = TEXT_RELEGATE;
        // Division 1 cannot drop further, so it shows remain and a promote button that is visible
        // but disabled; remain is the only choice.
        if (currDivision == 1)
        {
            string divCurrent = ccSeason.GetDivisionName(currDivision);
            string divNext = ccSeason.GetDivisionName(currDivision+1);
            PromoteButtonLabel.text = divNext.ToUpper();
            RemainButtonLabel.text = divCurrent.ToUpper();
            PromoteDivStars.NumStars = currDivision + 1;
            RemainDivStars.NumStars = currDivision;
            ccUtils.Show(PromoteButton.gameObject);
            ccUtils.Show(RemainButton.gameObject);
            PromoteButton.isEnabled = false;
            RemainButton.transform.localPosition = RelegateButton.transform.localPosition;
            RemainDivStars.transform.localPosition = RelegateDivStars.transform.localPosition;
            // Keyboard navigation
            PromoteButton.GetComponent<UIKeyNavigation>().startsSelected = false;
            RemainButton.GetComponent<UIKeyNavigation>().startsSelected = true;
            RelegateButton.GetComponent<UIKeyNavigation>().startsSelected = false;
        }
        else
        {
            // Above division 1, a season below the threshold offers remaining or dropping one
            // division.
            string divDown = ccSeason.GetDivisionName(currDivision-1);
            string divCurrent = ccSeason.GetDivisionName(currDivision);
            RemainButtonLabel.text = divCurrent.ToUpper();
            RelegateButtonLabel.text = divDown.ToUpper();
            RemainDivStars.NumStars = currDivision;
            RelegateDivStars.NumStars = currDivision - 1;
            ccUtils.Show(RemainButton.gameObject);
            ccUtils.Show(RelegateButton.gameObject);
            // Keyboard navigation
            PromoteButton.GetComponent<UIKeyNavigation>().startsSelected = false;
            RemainButton.GetComponent<UIKeyNavigation>().startsSelected = true;
            RelegateButton.GetComponent<UIKeyNavigation>().startsSelected = false;
        }
    }
    
    
    public void HandlePromote()
    {
        // The division is changed before the new season is created.
        ccProfile.Current.MoveToUpperDivision();
        ccProfile.Current.CreateNewSeason();
        ccSceneManager.Instance.Push(this, "SeasonStartScene");
    }
    
    
    public void HandleRemain()
    {
        // Remaining keeps the current division and only starts a fresh season.
        ccProfile.Current.CreateNewSeason();
        ccSceneManager.Instance.Push(this, "SeasonStartScene");
    }
    
    
    public void HandleRelegate()
    {
        ccProfile.Current.MoveToLowerDivision();
        ccProfile.Current.CreateNewSeason();
        ccSceneManager.Instance.Push(this, "SeasonStartScene");
    }
}
