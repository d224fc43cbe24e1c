// Stand-in for the Java class com.wits.Plugins of the Android plugin (AdMob banner and interstitial,
// share, screen light), which AndroidPlugin reaches by name. Ads and sharing are services: this keeps
// their state and logs what a user would see; no ad network or share sheet is reached.
using StandIn;

namespace com.wits
{
	public class Plugins
	{
		static Plugins plugins;
		public string interstitialId, bannerId;
		public bool interstitialLoaded, bannerShown, screenKeptOn;

		public static Plugins instance() => plugins ??= new Plugins();

		public void InisializeAdmobIntertial(string id) => interstitialId = id;

		public void LoadAdmobIntertial()
		{
			interstitialLoaded = true;
			Log.Add("interstitial loaded");
		}

		/// <summary>Shows the loaded interstitial; once it closes the next one is loaded.</summary>
		public void ShowAdmobIntertial()
		{
			if (!interstitialLoaded)
			{
				Log.Add("interstitial not loaded");
				return;
			}
			Log.Add("interstitial shown");
			LoadAdmobIntertial();
		}

		public void InisializeAdmobBanner(string id) => bannerId = id;

		public void ShowAdmobBanner()
		{
			bannerShown = true;
			Log.Add("banner shown");
		}

		public void HideAdmobBanner()
		{
			bannerShown = false;
			Log.Add("banner hidden");
		}

		public void Share(string subject, string text) => Log.Add("shared \"" + subject + "\": " + text);

		public void KeepScreenLightOn(bool status)
		{
			screenKeptOn = status;
			Log.Add("screen kept on: " + status);
		}
	}
}
