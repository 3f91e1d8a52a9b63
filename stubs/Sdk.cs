// Stand-in for the ad SDK, which can't be had here: there is no ad network, so banners and exit ads
// are only recorded, and the promo list stays empty unless a test or the example fills it as the ad
// server would.
using System.Collections.Generic;

namespace SDK.Api {

	public class BannerAdControl {
		public static bool shown;
		public static int position;

		public void showBanner (int position) {
			shown = true;
			BannerAdControl.position = position;
		}

		public void hideBanner () {
			shown = false;
		}
	}

	public class SDKControl {
		// No exit ad loads here; only a test's own call may set this.
		public bool exitAdsLoaded;
		public bool exitAdsShown;
		public string toast;

		public bool isExitAdsLoad () {
			return exitAdsLoaded;
		}

		public void showExitAds () {
			exitAdsShown = true;
		}

		public void showTest (string text) {
			toast = text;
			System.Console.WriteLine (text);
		}
	}

	public class MoreApp {
		public string icon, url, package_name;
	}
}

public static class ConstantSdk {
	public static SDK.Api.SDKControl sdkControl = new SDK.Api.SDKControl ();
	public static List<SDK.Api.MoreApp> listMoreApp;
}
