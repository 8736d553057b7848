/*
 * Fills the season-end trophy panel from a win count. SetTrophy compares the wins with the
 * division's thresholds and shows a champion trophy, a runner-up trophy for 2nd or 3rd place, or
 * the no-trophy panel with the wins out of the season's matches. The congratulation text is picked
 * at random and upper-cased.
 */
using UnityEngine;

public class ccTrophyWidget : MonoBehaviour
{
    public Sprite ChampionTrophy;
    public Sprite[] RunnerUpTrophies;
    public SpriteRenderer TrophySprite;

    public UILabel TitleLabel;
    public UILabel CongratsLabel;

    public UILabel RankLabel;
    public UILabel MaxRankLabel;

    public GameObject TrophyContainer;
    public GameObject NoTrophyContainer;

    private int _wins = 0;

    private string[] _championCongrats = new string[] 
    {   "congrats!", "fantastic!"    
    };

    private string[] _runnerUpCongrats = new string[] 
    {   "well done!","good work!"    
    };

    public bool HasWonTrophy
    { 
        // This check compares the win count with a fixed 4 and does not use the division
        // thresholds that SetTrophy uses.
        get { return _wins >= 4; }
    }

    public void Start()
    {

    }

    public void SetChampionTrophy()
    {
        TitleLabel.text = "CHAMPION!";
        
        var idx = UnityEngine.Random.Range(0, _championCongrats.Length);
        CongratsLabel.text = _championCongrats[idx].ToUpper();

        TrophySprite.sprite = ChampionTrophy;
    }

    public void SetRunnerUpTrophy(int wins)
    {
        // When called from SetTrophy, wins holds the placing, 2 or 3. It selects
        // RunnerUpTrophies[wins-2], so 2 gives index 0 and 3 gives index 1.
        TitleLabel.text = wins + ccUtils.Pluralize(wins, "win");

        var idx = UnityEngine.Random.Range(0, _runnerUpCongrats.Length);
        CongratsLabel.text = _runnerUpCongrats[idx].ToUpper();

        _wins = wins;

        TrophySprite.sprite = RunnerUpTrophies[wins-2];
    }

    public void SetNoTrophy(int wins)
    {
        _wins = wins;

        ccUtils.Show(NoTrophyContainer);
        ccUtils.Hide(TrophyContainer);

        RankLabel.text = ccUtils.Pluralize(wins, "win");
        MaxRankLabel.text = ccSeason.NUM_MATCHES + " matches";
    }

    public void SetTrophy(int wins, int div)
    {   
        ccUtils.Show(TrophyContainer);
        ccUtils.Hide(NoTrophyContainer);

        // Thresholds are tested from the highest down, so the first one met decides the trophy.
        if(wins >= ccSeason.GetWinsForChamp(div))
        {
            SetChampionTrophy();
        }
        else if(wins >= ccSeason.GetWinsFor2nd(div))
        {
            SetRunnerUpTrophy(2);
        }
        else if(wins >= ccSeason.GetWinsFor3rd(div))
        {
            SetRunnerUpTrophy(3);
        }
        else
        {
            // YOU HAD YOUR CHANCE
            SetNoTrophy(wins);
        }

        // This overwrites the placing that SetRunnerUpTrophy stored, so _wins ends as the real win
        // count.
        _wins = wins;
    }
}
