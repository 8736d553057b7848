/*
 * Lets the player spend coins on stat upgrades for the selected triclops and on bomb inventory,
 * and opens the in-app purchase widget when coins fall short. Awake wires the two upgrade widgets
 * and the bomb widget to shared handlers. It also creates a timer that stops the upgrade particle
 * effect, and Update must tick that timer for it to fire. Each successful purchase spends coins,
 * saves the profile and calls refresh, so the labels and widgets show the new state.
 */
using UnityEngine;
using System;


public class ccLevelUpScene : ccScene
{
    public GameObject   GetCoinsContainer;
    public UILabel      OverallLevelLabel;
    public ccInvItemPurchaseWidget  Inventory_Bomb;
    public ccTriclopsStatsUpgradeWidget Upgrade_Speed;
    public ccTriclopsStatsUpgradeWidget Upgrade_Power;
    public AudioSource  UpgradeSfx;
    public ParticleSystem   UpgradeParticleEmitter;
    public float            UpgradeParticleDuration = 1f;
    /// <summary>
    /// Started for UpgradeParticleDuration seconds on each upgrade; when it completes, it stops the
    /// emitter and its children if they are still playing.
    /// </summary>
    private ccTimer         _upgradeParticleTimer;
    
    private ccIapWidget             _iapWidget;
    private ccTriclopsViewWidget    _triclopsWidget;
    private ccTriclopsData          _triclopsData;

    
    public override void Awake()
    {
        base.Awake();
        _triclopsWidget = FindObjectOfType<ccTriclopsViewWidget>();
        _triclopsWidget.Country = ccProfile.Current.Country;
        Upgrade_Speed.Pressed += ()=>
        {
            handleUpgradePressed(Upgrade_Speed);
        };
        Upgrade_Power.Pressed += ()=>
        {
            handleUpgradePressed(Upgrade_Power);
        };
        Inventory_Bomb.PlayerData = ccProfile.Current.SelectedTriclops;
        Inventory_Bomb.Pressed += (item)=>
        {
            handleInventoryPressed(item);
        };
        Inventory_Bomb.Data = ccInventory.Get(ccInventoryItemType.Bomb);
        _upgradeParticleTimer = new ccTimer();
        // Fires only because Update ticks the timer, so the particles stop after the duration only
        // while this scene keeps updating.
        _upgradeParticleTimer.Completed += (timer) =>
        {
            if (UpgradeParticleEmitter.isPlaying)
            {
                UpgradeParticleEmitter.Stop(true);
            }
        };
        // IAP manager
        ccIapManager.Initialize();
        // Taken from the scene without a null check, yet HandleBack, HandleGetCoins and both
        // purchase handlers use it directly.
        _iapWidget = FindObjectOfType<ccIapWidget>();
    }
    
    
    public override void Start()
    {
        refresh();
    }
    
    
    public override void Update()
    {
        _upgradeParticleTimer.Update();
        base.Update();
    }
    
    
    public override void HandleBack()
    {
        // A back press first closes an open purchase widget and goes no further; only the next
        // back press leaves the scene.
        if (_iapWidget.IsVisible)
        {
            if (ccAudioManager.Instance != null)
            {
                ccAudioManager.Instance.PlayButton();
            }
            _iapWidget.Hide();
        }
        else
        {
            base.HandleBack();
        }
    }
    
    
    // Buttons
    public void HandleGetCoins()
    {
        _iapWidget.Show();
    }
    
    
    private void handleInventoryPressed(ccInvItemPurchaseWidget widget)
    {
        // Verify player has enough coins
        int playerCoins = ccProfile.Current.Coins;
        int price = widget.Data.Price;
        // Equal coins are enough: 50 coins buys a 50-coin bomb pack and leaves 0.
        if (playerCoins < price)
        {
            _iapWidget.Show();
            return;
        }
        ccProfile.Current.SpendCoins(price);
        ccProfile.Current.AddItem(widget.Data.Type, widget.Data.Units);
        ccProfile.Save();
        refresh();
        ccParseManager.Instance.LogBombPurchase();
        Debug.Log("LevelUpScene: item purchased - " + widget.Data.Name);
    }
    
    
    private void handleUpgradePressed(ccTriclopsStatsUpgradeWidget widget)
    {
        // At max level the press is ignored: no coins are spent and no purchase prompt appears.
        if (widget.IsMaxLevel)
        {
            return;
        }
        // Verify Player has the coins
        int playerCoins = ccProfile.Current.Coins;
        int upgradeCost = widget.UpgradeCost;
        if (playerCoins < upgradeCost)
        {
            _iapWidget.Show();
            return;
        }
        ccProfile.Current.SpendCoins(upgradeCost);
        // Apply upgrade
        ccProfile.Current.SelectedTriclops.UpgradeStat(widget.Type, widget.UpgradeLevel);
        ccProfile.Save();
        if (ccAudioManager.Instance.IsSfxEnabled)
        {
            // The sound plays only when sfx is on, delayed by 0.15 seconds, while the particles
            // play either way.
            UpgradeSfx.PlayDelayed(0.15f);
        }
        UpgradeParticleEmitter.Play(true);
        _upgradeParticleTimer.Start(UpgradeParticleDuration);
        string stat = widget.Type.ToString();
        ccParseManager.Instance.LogTriclopsUpgrade(stat, widget.UpgradeLevel);
        Debug.Log("LevelUpScene: upgraded " + widget.Type + " to Level " + widget.UpgradeLevel);
        refresh();
    }
    
    
    private void refresh()
    {
        // Cached on the first call, so later refreshes keep showing the triclops that was selected
        // then.
        if (_triclopsData == null)
        {
            _triclopsData = ccProfile.Current.SelectedTriclops;
        }
        OverallLevelLabel.text = ccStrings.LEVEL + " " + _triclopsData.LevelAverage; 
        Inventory_Bomb.PlayerData = _triclopsData;
        Inventory_Bomb.Refresh();
        Upgrade_Power.Refresh();
        Upgrade_Speed.Refresh();
    }
}
