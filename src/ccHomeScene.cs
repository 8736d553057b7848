/*
 * Home menu. It makes sure a profile is loaded, shows that profile's country, season and coins,
 * and wires the triclops selector so each selection updates the info panel, stores the chosen
 * index and enables play only for a triclops that is not tired. Enter or the play button then
 * opens the season scene.
 */
using UnityEngine;

public class ccHomeScene : ccScene
{
    public ccFlag Flag;

    /// <summary>
    /// A label maps-up to the club name mostly
    /// </summary>
    public UILabel TeamLabel;

    /// <summary>
    /// A UILabel to display the current season number text
    /// </summary>
    public UILabel SeasonLabel;

    public UILabel CoinsLabel;

    public UIButton PlayButton;

    private ccTriclopsInfoWidget _triclopsInfo;
    private ccTriclopsSelectorWidget _triclopsSelector;

    public override void Awake()
    {
        base.Awake();

        // Load the user's profile
        if (ccProfile.Current == null)
        {
            // Loading happens in Awake so Start can read ccProfile.Current, and a profile already
            // in memory is not loaded again.
            ccProfile.Load();
        }
    }

    public override void Start()
    {
        base.Start();

        ccCountries country = ccProfile.Current.Country;

        //Top bar
        Flag.Country = country;
        TeamLabel.text = ccCountryInfo.GetName_Translated(country).ToUpper();
        SeasonLabel.text = "SEASON " + ccProfile.Current.SeasonNumber;

        // Display player's coins
        int coins = ccProfile.Current.Coins;
        CoinsLabel.text = ccUtils.Pluralize(coins, "coin", "#,###");

        _triclopsInfo = FindObjectOfType<ccTriclopsInfoWidget>();
        _triclopsInfo.Country = country;

        _triclopsSelector = FindObjectOfType<ccTriclopsSelectorWidget>();
        _triclopsSelector.Set(ccProfile.Current.Triclops, country);
        // The handler is attached before Select runs, so if Select raises SelectionChanged, the
        // panel and the play button reflect the restored choice.
        _triclopsSelector.SelectionChanged += (ccTriclopsData triclopsData) =>
        {
            _triclopsInfo.Set(triclopsData);
            ccProfile.SelectedTriclopsIndex = triclopsData.ID;
            PlayButton.isEnabled = !triclopsData.IsTired;
        };

        _triclopsSelector.Select(ccProfile.SelectedTriclopsIndex);
    }

    public override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            HandlePlay();
        }

        base.Update();
    }

    public void HandlePlay()
    {
        // Checking the button state keeps Enter from starting with a tired triclops.
        if (PlayButton.isEnabled)
        {
            ccSceneManager.Instance.Push(this, "SeasonScene");
        }
    }

    public void HandleReset()
    {
        // After the reset, StartScene finds no profile and asks for a new one.
        ccProfile.Reset();
        ccSceneManager.Instance.Push(this, "StartScene");
    }
}
