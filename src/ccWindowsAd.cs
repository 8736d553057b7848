/*
 * Static wrapper around a Windows Phone banner ad. The first ShowAd builds a single instance that
 * holds a bottom-centred 480 by 80 ad configuration and subscribes to the plugin's ad events,
 * which log to Parse analytics and update the showing flag. Later ShowAd calls create the ad
 * control unless an ad is already showing, and HideAd removes it. AdShown, AdHidden and AdError
 * are raised on those transitions.
 */
using UnityEngine;
using System;
using Prime31.WinPhoneAds;
using Parse;
using System.Collections.Generic;

public class ccWindowsAd
{

	private ccWindowsAd()
	{
	}

	private static ccWindowsAd instance { get; set; }

	public static Action AdShown;
	public static Action AdHidden;
	public static Action AdError;

	public static bool IsAdShowing
	{
		get
		{
			// False before the first ShowAd; after that, true from the ad's loaded event until the
			// ad is hidden or an error occurs.
			return instance != null && instance.isAdShowing;
		}
	}

	private bool isAdShowing { get; set; }

	private WinPhoneAdConfig adConfig { get; set; }

	private static void init()
	{
		if (instance == null)
		{
			instance = new ccWindowsAd();
		}

		string appId = "YOUR_WINPHONE_AD_APP_ID";
		string unitId = "YOUR_WINPHONE_AD_UNIT_ID";

		instance = new ccWindowsAd();
		instance.adConfig = new WinPhoneAdConfig();
		instance.adConfig.applicationId = appId;
		instance.adConfig.adUnitId = unitId;
		instance.adConfig.horizontalAlignment = WinPhoneAdHorizontalAlignment.Center;
		instance.adConfig.verticalAlignment = WinPhoneAdVerticalAlignment.Bottom;
		instance.adConfig.width = 480d;
		instance.adConfig.height = 80d;

		// Handlers are attached only here, and init runs only from ShowAd while instance is null,
		// so they are subscribed once.
		WinPhoneAd.adRefreshedEvent += adUnitId =>
		{
			Dictionary<string, string> eventAttributes = new Dictionary<string, string>{{"adUnitId", adUnitId}};
			// The returned task is not awaited, so tracking does not hold up the event handler.
			ParseAnalytics.TrackEventAsync("Ad Refreshed (WP8)", eventAttributes);
		};
	
		WinPhoneAd.adLoadedEvent += adUnitId =>
		{
			instance.onAdShown();
			Dictionary<string, string> eventAttributes = new Dictionary<string, string>{{"adUnitId", adUnitId}};
			ParseAnalytics.TrackEventAsync("Ad Loaded (WP8)", eventAttributes);
		};

		WinPhoneAd.adIsEngagedChangedEvent += (adUnitId, isEngaged) =>
		{
			Dictionary<string, string> eventAttributes = new Dictionary<string, string>{{"adUnitId", adUnitId}, {"isEngaged", isEngaged.ToString()}};
			ParseAnalytics.TrackEventAsync("Ad Engaged (WP8)", eventAttributes);
		};

		WinPhoneAd.adErrorOccurredEvent += (adUnitId, exc, code) =>
		{
			instance.onAdError();
			Dictionary<string, string> eventAttributes = new Dictionary<string, string>{{"adUnitId", adUnitId}, {"exception", exc.ToString()}, {"code", code.ToString()}};
			ParseAnalytics.TrackEventAsync("Ad Error (WP8)", eventAttributes);
		};
	}

	private void onAdShown()
	{
		instance.isAdShowing = true;
		AdShown.Raise();
	}

	private void onAdHidden()
	{
		instance.isAdShowing = false;
		AdHidden.Raise();
	}

	private void onAdError()
	{
		instance.isAdShowing = false;
		AdError.Raise();
	}
	
	public static void ShowAd()
	{
		if (instance == null)
		{
			init();
		}

		// Only the loaded event sets this flag; creating the control does not.
		if (instance.isAdShowing)
		{
			return;
		}

		WinPhoneAd.createAdControl(instance.adConfig);
	}

	public static void HideAd()
	{
		// The control is removed even while its ad is still loading.
		if (instance == null)
		{
			return;
		}
		WinPhoneAd.removeAd();
		instance.onAdHidden();
	}
}
