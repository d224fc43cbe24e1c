// Stand-in for the Java class com.wits.admob.Interstitial (an AdMob interstitial, an ad service),
// which AndroidInterstitialClient makes by name with the activity and an AdListener proxy. It keeps
// the ad's state, calls the listener back as the Java side does and logs the ad shown.
using StandIn;
using UnityEngine;

namespace com.wits.admob
{
	public class Interstitial
	{
		readonly AndroidJavaProxy listener;
		public string adUnitId;
		public bool loaded, destroyed;

		public Interstitial(object activity, AndroidJavaProxy listener) { this.listener = listener; }

		public void create(string id) => adUnitId = id;

		public void loadAd()
		{
			if (adUnitId == null)
			{
				listener.Invoke("onAdFailedToLoad", new object[] { "no ad unit id: create was not called" });
				return;
			}
			loaded = true;
			listener.Invoke("onAdLoaded", new object[0]);
		}

		public bool isLoaded() => loaded;

		public void show()
		{
			if (!loaded) return;
			loaded = false;
			Log.Add("interstitial shown: " + adUnitId);
			listener.Invoke("onAdOpened", new object[0]);
			listener.Invoke("onAdClosing", new object[0]);
			listener.Invoke("onAdClosed", new object[0]);
		}

		public void destroy()
		{
			loaded = false;
			destroyed = true;
		}
	}
}
