// Stand-in for the Leadbolt ad SDK's AdController (an ad service): it keeps the section id and ad
// type that it is given and logs the ad that it caches and shows; no ad network is reached.
using StandIn;

public static class AdController
{
	public const int TYPE_DISPLAY = 1;
	public static string sectionId;
	public static int adType;
	public static bool cached;

	public static void initAdWithSectionId(string id, int type)
	{
		sectionId = id;
		adType = type;
	}

	public static void loadAdToCache()
	{
		cached = true;
		Log.Add("ad cached for section " + sectionId);
	}

	public static void loadAd()
	{
		Log.Add("ad shown for section " + sectionId + (cached ? " from the cache" : ""));
		cached = false;
	}
}
