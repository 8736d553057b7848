// Stand-in for Prime31's Windows Phone ads plug-in: an ad "loads" at once, is kept as shown until removed, and is printed.
using System;

namespace Prime31.WinPhoneAds
{
	public enum WinPhoneAdHorizontalAlignment { Center }

	public enum WinPhoneAdVerticalAlignment { Bottom }

	public class WinPhoneAdConfig
	{
		public string applicationId;
		public string adUnitId;
		public WinPhoneAdHorizontalAlignment horizontalAlignment;
		public WinPhoneAdVerticalAlignment verticalAlignment;
		public double width;
		public double height;
	}

	public static class WinPhoneAd
	{
		public static event Action<string> adLoadedEvent;
		public static event Action<string> adRefreshedEvent;
		public static event Action<string, bool> adIsEngagedChangedEvent;
		public static event Action<string, string, int> adErrorOccurredEvent;

		public static bool IsShowing { get; private set; }

		public static void createAdControl(WinPhoneAdConfig config)
		{
			IsShowing = true;
			Console.WriteLine("WinPhoneAd: showing ad " + config.adUnitId + " (" + config.width + "x" + config.height + ", " + config.verticalAlignment + " " + config.horizontalAlignment + ")");
			if (adLoadedEvent != null) adLoadedEvent(config.adUnitId);
		}

		public static void removeAd()
		{
			if (IsShowing) Console.WriteLine("WinPhoneAd: ad removed");
			IsShowing = false;
		}
	}
}
