using UnityEngine;

/// <summary>
/// Proxy for the Java ad listener interface; the Java interstitial calls these private methods by
/// name, and each passes the event on to the IAdListener it was given.
/// </summary>
internal class AdListener : AndroidJavaProxy
{
	private IAdListener listener;

	public AdListener(IAdListener listener) : base(AndroidPlugin.ANDROID_AD_LISTENER)
	{
		this.listener = listener;
	}

	private void onAdLoaded()
	{
		listener.FireAdLoaded();
	}

	private void onAdFailedToLoad(string message)
	{
		listener.FireAdFailedToLoad(message);
	}

	private void onAdOpened()
	{
		listener.FireAdOpened();
	}

	private void onAdClosing()
	{
		listener.FireAdClosing();
	}

	private void onAdClosed()
	{
		listener.FireAdClosed();
	}

	private void onAdLeftApplication()
	{
		listener.FireAdLeftApplication();
	}
}
