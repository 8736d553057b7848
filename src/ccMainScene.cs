using UnityEngine;
using System.Collections.Generic;

public class ccMainScene : ccScene
{
    // Properties ==============================================================
    public bool         IsAlternate;
    
    public UILabel      NicknameLabel;
    public UILabel      CoinsLabel;
    public UILabel      SeasonButtonLabel;
    public ccTriclopsViewWidget TriclopsWidget;
    public ccFlag       Flag;
    public ccTransformBase TriclopsWheelAnimation;
    public ccTriclopsDumb[] Triclops;
    public UILabel      VersionLabel;
    public GameObject   EveryplayButton;
    private Vector3     _everyplayButtonScale;
    

    // Methods =================================================================
    public override void Awake()
    {
        base.Awake();
        if (ccProfile.IsExisting)
        {
            if (ccProfile.Current == null)
            {
                ccProfile.Load();
            }
            // Check for update
            if (ccTools.IsUpdateInformationAvailable)
            {
                if (ccTools.UpdateInformation.IsMoreRecentThanCurrent)
                {
                    if (!ccUpdateScene.HasBeenDisplayed)
                    {
                        ccUpdateCacheData.Save(ccTools.UpdateInformation);
                        ccSceneManager.Instance.Push(this, "UpdateScene");
                    }
                }
                else
                {
                    Debug.Log("MainScene: update found, but not more recent than current");
                }
            }
        }
        else
        {
            // Player is new, set nickname
            // After that, go to team select
            ccSetNicknameScene.NextScene = "TeamSelectScene";
            ccSceneManager.Instance.Push(this, "SetNicknameScene");
        }
        // Hide Everyplay button on other platforms
        ccEveryplayManager.Instance.EveryplayReady += ()=>
        {
            EveryplayButton.transform.localScale = _everyplayButtonScale;
        };
        _everyplayButtonScale = EveryplayButton.transform.localScale;
        checkEveryplaySupport();
        // IAP manager
        ccIapManager.Initialize();
        ccLanguage.Init();
    }
    
    
    public override void Start()
    {
        if (ccProfile.IsExisting)
        {
            ccParseManager.Instance.SyncPlayerStats();
        }
        string version = string.Empty;
        version += Garvitro.Instance.VersionNumber_Major + ".";
        version += Garvitro.Instance.VersionNumber_Minor + ".";
        version += Garvitro.Instance.VersionNumber_Build;
        VersionLabel.text = version;
        if (IsAlternate)
        {
            NicknameLabel.text = "HI, " + ccProfile.Nickname.ToUpper();
            CoinsLabel.text = ccUtils.Pluralize(ccProfile.Current.Coins, "coin", "#,###");
            Flag.Country = ccProfile.Current.Country;
            TriclopsWidget.Set(ccProfile.Current.SelectedTriclops, ccProfile.Current.Country);
            // Triclops kits
            int numTriclops = Triclops.Length;
            ccCountries country;
            int teamIndex = ccProfile.Current.TeamIndex;
            List<int> availableCountries = ccCountryHelper.Instance.GetCountries(teamIndex); 
            for (int i = 0; i < numTriclops; i++)
            {
                if (i == 0)
                {
                    country = ccProfile.Current.Country;
                    Triclops[i].SetKit(country, false);
                }
                else
                {
                    teamIndex = Random.Range(0, availableCountries.Count);
                    country = (ccCountries)availableCountries[teamIndex];
                    Triclops[i].SetKit(country, true);
                }
            }
            TriclopsWheelAnimation.Completed += (transform)=>
            {
                for (int i = 0; i < numTriclops; i++)
                {
                    Triclops[i].Release();
                }
            };
            // Season button
            if (ccSeason.Instance != null && ccSeason.Instance.HasStarted)
                SeasonButtonLabel.text = ccStrings.CONTINUE_GAME;
            else
                SeasonButtonLabel.text = ccStrings.START_GAME;
        }
        ccTools.Init();
    }
    
    
    public void HandleSeasonPressed()
    {
        ccSeason current = ccSeason.Instance;
        
        string nextScene = string.Empty;
        if (current.IsComplete)
        {
            if (current.HasWonTrophy)
            {
                nextScene = "TrophyScene";
            }
            else
            {
                nextScene = "NoTrophyScene";
            }
        }
        else
        {
            if (current.HasStarted)
            {
                nextScene = "SeasonScene";
            }
            else
            {
                nextScene = "SeasonStartScene";
            }
        }

        // Tutorial first time player
        // Ask for rating periodically
        if (!ccProfile.IsBasicTrainingComplete)
        {
            ccTrainingScene.NextScene = nextScene;
            ccSceneManager.Instance.Push(this, "TrainingScene_1");
        }
        else
        {
            if (ccRatingScene.IsRatingDue)
            {
                ccRatingScene.NextScene = nextScene;
                ccSceneManager.Instance.Push(this, "RatingScene");
            }
            else
            {
                ccSceneManager.Instance.Push(this, nextScene);
            }
        }
    }
    
    
    public void HandleProfilePressed()
    {
        ccSetNicknameScene.NextScene = "MainScene";
        ccSceneManager.Instance.Push(this, "SetNicknameScene");
    }
    
    
    public void HandleShopPressed()
    {
        ccSceneManager.Instance.Push(this, "ShopScene");
    }
    
    
    public void HandleHighscoresPressed()
    {
        ccSceneManager.Instance.Push(this, "HighscoreScene");
    }
    
    
    public void HandlePracticePressed()
    {
        ccTrainingScene.NextScene = "MainScene";
        ccSceneManager.Instance.Push(this, "TrainingScene_1");
    }
    
    
    public void HandleLevelUpPressed()
    {
        ccSceneManager.Instance.Push(this, "LevelUpScene");
    }
    
    
    public void HandleSettingsPressed()
    {
        ccSceneManager.Instance.Push(this, "SettingsScene");
    }
    
    
    public void HandleCustomizePressed()
    {
        ccSceneManager.Instance.Push(this, "CustomizeScene");
    }
    
    
    public void HandlePowerupsPressed()
    {
        ccSceneManager.Instance.Push(this, "PowerupsScene");
    }
    
    
    public void HandleAchievements()
    {
        ccSceneManager.Instance.Push(this, "AchievementScene");
    }
    
    
    // Social buttons
    public void HandleTv()
    {
        string url = "https://www.youtube.com/watch?v=EXAMPLE_VIDEO_ID&list=EXAMPLE_LIST_ID";
        Application.OpenURL(url);
    }
    
    
    public void HandleFacebook()
    {
        string url = "https://www.facebook.com/ExampleStudio";
        Application.OpenURL(url);
    }
    
    
    public void HandleTwitter()
    {
        string url = "https://www.twitter.com/examplestudio";
        Application.OpenURL(url);
    }
    
    
    public void HandleGoogle()
    {
        string url = "https://plus.google.com/u/0/b/000000000000000000000/000000000000000000000/videos?hl=en";
        Application.OpenURL(url);
    }
    
    
    public void HandleEveryplay()
    {
        ccEveryplayManager.Instance.ShowFeed();
    }
    

    // Private ---------------------------------------------------------------
    private int _everyplayCheckCount;
    private int _everyplayCheckLimit = 3;
    private float _everyplayCheckPeriod = 1.0f;
    
    private void checkEveryplaySupport()
    {
#if UNITY_WP8
        setEveryplaySupport(false);
#else
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            setEveryplaySupport(false);
            return;
        }
        if (!ccEveryplayManager.Instance.IsSupported)
        {
            if (_everyplayCheckCount < _everyplayCheckLimit)
            {
                _everyplayCheckCount++;
                Invoke("checkEveryplaySupport", _everyplayCheckPeriod);
                Debug.Log("MainScene: Everyplay check count: " + _everyplayCheckCount);
                return;
            }
            else
            {
                setEveryplaySupport(false);
                return;
            }
        }
#endif
    }
    
    
    private void setEveryplaySupport(bool isSupported)
    {
        if (isSupported)
        {
            ccUtils.Show(EveryplayButton);
        }
        else
        {
            ccUtils.Hide(EveryplayButton);
            Debug.Log("MainScene: Everyplay is not supported.");
        }
    }
}
