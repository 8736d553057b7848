/*
 * Binds the music, sound-effect and replay checkboxes to their managers, cycles the localization
 * language stored in the profile, and shows the nickname and player ID. Other handlers open a
 * support e-mail, push the nickname or update scenes, rebuild player stats, and reset the profile
 * after a confirmation dialog.
 */
using System;
using UnityEngine;

public class ccSettingsScene : ccScene
{
	#region Public variables
	public ccCheckbox MusicCheckbox;
	public ccCheckbox SfxCheckbox;
	public UILabel NicknameLabel;
	public UILabel PlayerIdLabel;
	public UILabel LanguageLabel;
	public GameObject ReplaysObject;
	public ccCheckbox ReplaysCheckbox;
	#endregion

	#region MonoBehaviour methods

	public override void Awake()
	{
		base.Awake();
	}
	
	public override void Start()
	{
		MusicCheckbox.IsChecked = ccAudioManager.Instance.IsMusicEnabled;
		MusicCheckbox.StateChanged += (bool state) =>
		{
			ccAudioManager.Instance.IsMusicEnabled = state;
		};

		SfxCheckbox.IsChecked = ccAudioManager.Instance.IsSfxEnabled;
		SfxCheckbox.StateChanged += (bool state) =>
		{
			ccAudioManager.Instance.IsSfxEnabled = state;
		};
		
		// The replays row is shown and bound only when the replay manager reports support;
		// otherwise it stays hidden with no checkbox handler.
		if (ccEveryplayManager.Instance.IsSupported)
		{
			ccUtils.Show(ReplaysObject);
			
			// Setup checkbox for replays
			ReplaysCheckbox.IsChecked = ccEveryplayManager.IsEnabled;
			ReplaysCheckbox.StateChanged += (bool state) =>
			{
				ccEveryplayManager.IsEnabled = state;
			};
		}
		else
		{
			Debug.Log("SettingsScene: Everyplay is not supported.");
			ccUtils.Hide(ReplaysObject);
		}
		
		// The language list must be initialised before refreshLanguage indexes it with the
		// profile's language.
		ccLanguage.Init();
		refreshLanguage();
		refreshNickname();
	}

	public void HandleRestorePurchases()
	{

	}

	public void HandleReportBug()
	{
		string to = "support@game-support.example";
		string subject = "STS 2014 - Support [ID: " + ccProfile.Current.PlayerId + "]";
		// The subject, which carries the player ID, is percent-escaped for the mailto link, so
		// each space becomes %20.
		string url = "mailto:" + to + "?subject=" + System.Uri.EscapeDataString(subject);
		
		Application.OpenURL(url);
		Debug.Log("url: " + url);
	}
	
	public void HandleChangeNickname()
	{
		// Tells the nickname scene to return here when done.
		ccSetNicknameScene.NextScene = "SettingsScene";
		ccSceneManager.Instance.Push(this, "SetNicknameScene");
	}
	
	public void HandleCheckForUpdate()
	{
		ccTools.CheckForUpdates();
		ccSceneManager.Instance.Push(this, "UpdateScene");
	}
	
	public void HandleRefreshStats()
	{
		ccPlayerStats.Instance.RefreshFromRecords();
		ccPlayerStats.Save(true);
	}
	
	public void HandleLanguageNext()
	{
		int numLanguages = ccLanguage.Languages.Count;
		int index = ccProfile.Language;
		// Wraps forward: with three languages, index 2 becomes (2 + 1) % 3 = 0.
		index = (index + 1) % numLanguages;
		ccProfile.Language = index;
		
		refreshLanguage();
	}
	
	public void HandleLanguagePrev()
	{
		int numLanguages = ccLanguage.Languages.Count;
		int index = ccProfile.Language;
		index--;
		
		// Wraps backward: with three languages, index 0 becomes 2.
		if (index < 0)
		{
			index = numLanguages - 1;
		}
		
		ccProfile.Language = index;
		refreshLanguage();
	}

	public void HandleLocalized()
	{
		refreshNickname();
	}

	void refreshNickname()
	{
		string display = ccStrings.NICKNAME + ": ";
		display += ccProfile.Nickname;
		NicknameLabel.text = display.ToUpper();
		PlayerIdLabel.text = "ID: " + ccProfile.Current.PlayerId;
	}

	void refreshLanguage()
	{
		// The profile's language index picks the name handed to the localization manager; the
		// label then shows ccLanguage.CurrentLanguage.
		I2.Loc.LocalizationManager.CurrentLanguage = ccLanguage.Languages[ccProfile.Language];
		LanguageLabel.text = ccLanguage.CurrentLanguage.ToUpperInvariant();
	}

	public void HandleReset()
	{
		string title = ccStrings.RESET_DIALOG_TITLE;
		string caption = ccStrings.RESET_DIALOG_CAPTION;
		
		title = title.ToUpper();
		caption = caption.ToUpper();
		
		ccDialogWidget.Instance.Show(
			title,
			caption,
			(ccDialogResponse response) =>
			{
				if (response == ccDialogResponse.Yes)
				{
					// The profile is reset only when the dialog is confirmed with Yes, and the
					// scene then goes back.
					ccProfile.Reset();
					HandleBack();
				}
			}
		);
	}
	#endregion
}
