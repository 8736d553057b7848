/*
 * Shows the current version and the result of an update check, polling each frame until update
 * information arrives. On first arrival the information is cached through ccUpdateCacheData and
 * the labels are rebuilt. When the update applies to this platform and is newer, the new version
 * is shown and the bottom panel enters. Get Update then opens the cached platform URL.
 */
using UnityEngine;

public class ccUpdateScene : ccScene
{
	#region Public variables
	public static bool HasBeenDisplayed;
	
	public UILabel TitleLabel;
	public UILabel[] CurrentVersionLabels;
	public UILabel[] NewVersionLabels;
	public UIButton UpdateButton;
	public UIButton CreateButton;
	
	public ccTransformBase BottomEnterTransform;
	public ccTransformBase BottomExitTransform;

	public bool IsUpdateResponseAcknowledged;
	#endregion

	#region Public functions
	public override void Awake()
	{
		base.Awake();
		
		// The static flag records that this scene has been shown at least once.
		HasBeenDisplayed = true;
	}
	
	public override void Start()
	{
		refresh();
	}
	#endregion
	
	#region MonoBehaviour methods
	public override void Update()
	{
		// The acknowledged flag makes the caching and refresh run only once, even though the
		// information stays available.
		if (!IsUpdateResponseAcknowledged && ccTools.IsUpdateInformationAvailable)
		{
			// The info is cached first, so that Get Update finds it in ccUpdateCacheData.Latest.
			ccUpdateCacheData.Save(ccTools.UpdateInformation);
			IsUpdateResponseAcknowledged = true;
			refresh();
		}

		base.Update();
	}
	#endregion
	
	#region Event handlers
	public void HandleGetUpdate()
	{
		ccUpdateInformation updateInfo = ccUpdateCacheData.Latest.Information;
		Application.OpenURL(updateInfo.PlatformURL);
	}

	public void HandleCreateUpdate()
	{
	}
	#endregion
	
	#region Private functions
	private void refresh()
	{
		string currentVersion = Garvitro.Instance.Version.ToString();

		// Both current-version labels get the same text, so this array needs at least two entries,
		// as does NewVersionLabels.
		CurrentVersionLabels[0].text = "VER. " + currentVersion;
		CurrentVersionLabels[1].text = "VER. " + currentVersion;

		if (ccTools.IsUpdateInformationAvailable)
		{
			if (!ccTools.UpdateInformation.IsApplicableToPlatform)
			{
				setNoUpdate();
				Debug.Log("UpdateScene: update not applicable to this platform: " + Application.platform);
			}
			else if (!ccTools.UpdateInformation.IsMoreRecentThanCurrent)
			{
				setNoUpdate();
                Debug.Log("UpdateScene: update is not more recent that the current version");
			}
			else
			{
				ccUpdateInformation updateInfo = ccTools.UpdateInformation;
				// For example, major 1, minor 2 and build 3 give "VER. 1.2.3".
				string newVersion = "VER. ";
				newVersion += updateInfo.Version_Major + ".";
				newVersion += updateInfo.Version_Minor + ".";
				newVersion += updateInfo.Version_Build;
				
				TitleLabel.text = ccStrings.UPDATE_NEW_VERSION;
				NewVersionLabels[0].text = ccStrings.UPDATE_NEW_VERSION;
				NewVersionLabels[1].text = newVersion;
				
				BottomEnterTransform.PlayImmediate();
				
				Debug.Log("UpdateScene: showing new updates.");
			}
		}
		else
		{
			// While a check is still running the title says so; with no check running and no
			// information, it reads as no update.
			if (ccTools.IsCheckingForUpdate)
			{
				TitleLabel.text = ccStrings.UPDATE_CHECKING;
			}
			else
			{
				setNoUpdate();
			}

			NewVersionLabels[0].text = string.Empty;
			NewVersionLabels[1].text = string.Empty;
		}
	}

	private void setNoUpdate()
	{
		TitleLabel.text = ccStrings.NO_UPDATE;
		NewVersionLabels[0].text = string.Empty;
		NewVersionLabels[1].text = string.Empty;

		Debug.Log("UpdateScene: no new updates.");
	}
	#endregion
}
