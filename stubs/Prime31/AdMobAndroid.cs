// Stands in for Prime31's AdMob Android plug-in: keeps the banner's state in statics and reports it as "ad: ..." lines.
using UnityEngine;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
	public static bool bannerCreated, bannerShown;

	static AdMobAndroid()
	{
		Engine.resetting += () => { bannerCreated = bannerShown = false; };
	}

	public static void init(string publisherId)
	{
		Engine.Output("ad: init " + publisherId);
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		bannerCreated = bannerShown = true;
		Engine.Output("ad: banner " + type + " at " + placement + " shown");
	}

	public static void hideBanner(bool shouldHide)
	{
		// Only logs, unlike the plug-in, which initializes AdMob.
		bannerShown = bannerCreated && !shouldHide;
		Engine.Output("ad: banner " + (bannerCreated ? (shouldHide ? "hidden" : "shown") : "none to " + (shouldHide ? "hide" : "show")));
	}
}
