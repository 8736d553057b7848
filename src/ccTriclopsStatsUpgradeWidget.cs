/*
 * Manages one row of the stat-upgrade screen for a single stat Type. Refresh reads the selected
 * triclops's level for Type from the current profile and shows the upgrade cost, coloured red when
 * the profile's coins fall short. At the maximum level it switches the row into a disabled MAX
 * LEVEL state. HandlePress only raises Pressed; this class changes no level or coin values itself.
 */
using UnityEngine;
using System;

public class ccTriclopsStatsUpgradeWidget : MonoBehaviour 
{
    public ccTriclopsStatType Type;
    public UILabel CurrentLevelLabel;
    public UILabel UpgradeLevelLabel;
    public UILabel UpgradeCostLabel;
    public GameObject UpgradePriceContainer;
    public UI2DSprite ArrowSprite;
    public UIButton UpgradeButton;

    public Action Pressed;

    private int _currentLevel = 0;
    private int _upgradeCost = 0;

    /// <summary>
    /// The cost is recomputed from Type and CurrentLevel on every read, so it reflects the level
    /// only after CurrentLevel has been set. The field keeps just the last result.
    /// </summary>
    public int UpgradeCost { get 
    { 
        _upgradeCost = ccTriclopsData.GetUpgradeCost(Type, CurrentLevel); 
        return _upgradeCost; 
    
    } }

    public int CurrentLevel
    {
        get { return _currentLevel; }
        set {    _currentLevel = value;
                 CurrentLevelLabel.text = "LVL " + _currentLevel.ToString();
             }
    }

    public int UpgradeLevel
    {
        get { return _currentLevel + 1; }
    }
    
    public bool IsMaxLevel  // each stat maxes at 10
    {
        get { return CurrentLevel >= ccTriclopsData.MAX_LEVEL; }
    }

    public void Start()
    {
        Refresh();
    }

    public void HandlePress()
    {
        Pressed.Raise();
    }

    public void Refresh()
    {
        var t = ccProfile.Current.SelectedTriclops;

        // A Type outside these four cases leaves CurrentLevel at its previous value.
        switch(Type)
        {
            case ccTriclopsStatType.Speed:
                CurrentLevel = t.LevelSpeed;
                break;
            case ccTriclopsStatType.Power:
                CurrentLevel = t.LevelPower;
                break;
            case ccTriclopsStatType.Strenght:
                CurrentLevel = t.LevelStrenght;
                break;
            case ccTriclopsStatType.Reaction:
                CurrentLevel = t.LevelReaction;
                break;
        }

        var cash = ccProfile.Current.Coins;
        var canAfford = cash >= UpgradeCost;

        UpgradeCostLabel.color = (canAfford) ? Color.white : Color.red;

        // setToMaxedOut hides the arrow, the price container and the button. The cost text below
        // is still written, but its colour is now clear.
        if(IsMaxLevel)
        {
            setToMaxedOut();
        }

        UpgradeCostLabel.text = UpgradeCost.ToString("#,###");
    }

    /// <summary>
    /// Nothing in this class restores the label position, the colours or the button afterwards, so
    /// a maxed row stays in the maxed look.
    /// </summary>
    private void setToMaxedOut()
    {
        UpgradeLevelLabel.transform.localPosition = Vector2.zero;
        UpgradeLevelLabel.text = "MAX LEVEL";
        UpgradeCostLabel.color = Color.clear;
        ArrowSprite.color = Color.clear;
        UpgradeButton.isEnabled = false;
        ccUtils.Hide(UpgradePriceContainer);
    }
}
