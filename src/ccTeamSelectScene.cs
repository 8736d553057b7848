/*
 * Lets a new player pick a country from team buttons in a carousel, or through the carousel's
 * sensor, updating the Triclops preview and the country label. Tapping the button already selected
 * proceeds: it creates the profile with that country and moves to the main scene.
 */
using System;
using UnityEngine;

public class ccTeamSelectScene : ccScene
{
	#region Public variables
	public ccCountries SelectedCountry;
	public UILabel CountryName;
	public UILabel TriclopsName;
	#endregion
	
	#region Private variables
	private ccTeamSelectButton[] _teamButtons;
	private ccTeamCarousel _teamCarousel;
	private ccTriclopsViewWidget _triclopsView;
	private ccSensorTrigger _carouselSensor;
	#endregion
	
	public ccTeamSelectScene()
	{
		
	}
	
	#region MonoBehaviour functions
	public override void Awake()
	{
		ShouldExcludeFromSceneStack = true;
		
		base.Awake();
	}
	
	public override void Start()
	{
		// Find all team buttons
		_teamButtons = FindObjectsOfType<ccTeamSelectButton>();
		
		// Find the Triclops view
		_triclopsView = FindObjectOfType<ccTriclopsViewWidget>();
		
		// Setup all team buttons
		for (int i = 0; i < _teamButtons.Length; i++)
		{			
			// Each button's country is its position in the array FindObjectsOfType returns, so
			// that order decides which country each button stands for.
			_teamButtons[i].Country = (ccCountries)i;
			_teamButtons[i].Selected += (ccTeamSelectButton button) =>
			{
				// A second tap on the current selection confirms it; any other button only changes
				// the selection.
				if (SelectedCountry == button.Country)
				{
					HandleProceed();
				}
				else
				{
					selectCountry(button.Country);
				}
			};
		}
		
		// Find the carousel
		_teamCarousel = FindObjectOfType<ccTeamCarousel>();
		_teamCarousel.Setup(_teamButtons);
		
		// Setup sensor
		_carouselSensor = FindObjectOfType<ccSensorTrigger>();
		
		_carouselSensor.Triggered += (GameObject obj) =>
		{
			ccTeamSelectButton button = obj.GetComponent<ccTeamSelectButton>();
			
			if (button != null)
			{
				selectCountry(button.Country);
			}
		};
		
		// Set the label for the nickname
		TriclopsName.text = ccProfile.Nickname;
	}
	
	public override void Update()
	{
		
	}
	
	public void HandleProceed()
	{
		// The profile is created from the country enum's integer value.
		ccProfile.Create((int)SelectedCountry, false);
		ccSceneManager.Instance.Push(this, "MainScene");
	}
	#endregion
	
	#region Private functions
	void selectCountry(ccCountries c)
	{
		_triclopsView.Country = c;
		_triclopsView.Refresh();
		
		SelectedCountry = c;
		ccCountry country = ccCountryHelper.Instance.GetCountry(c);
		CountryName.text = country.Name.ToUpper();
	}
	#endregion
}
