/*
 * Wraps a Java interstitial-ad object built over the current Unity activity, and records its
 * callbacks as status strings. A caller creates the ad with a unit id, loads it, checks IsLoaded,
 * then shows it and finally destroys it. Each wrapper forwards one Java method by name. The Fire
 * methods only rewrite the public status fields.
 */
using UnityEngine;

// Define interface for callback events.
internal interface IAdListener
{
	void FireAdLoaded();
	
	void FireAdFailedToLoad(string message);
	
	void FireAdOpened();
	
	void FireAdClosing();
	
	void FireAdClosed();
	
	void FireAdLeftApplication();
}

internal class AndroidInterstitialClient : IAdListener
{
	private AndroidJavaObject interstitial;
	
	/// <summary>
	/// Each status string keeps its placeholder until the matching event arrives, and then holds a
	/// fixed message. Nothing here resets a status string back to its placeholder.
	/// </summary>
	public string sHandleInterstitialLoaded = "<empty>";
	public string sHandleInterstitialFailedToLoad = "<empty>";
	public string sHandleInterstitialOpened = "<empty>";
	public string sHandleInterstitialClosed = "<empty>";
	
	public AndroidInterstitialClient()
	{
		AndroidJavaClass jclass = new AndroidJavaClass(AndroidPlugin.UNITY_PLAYER_ACTIVITY);
		AndroidJavaObject currentActivity = jclass.GetStatic<AndroidJavaObject>("currentActivity");
		// The activity comes from the static UnityPlayer.currentActivity field. It is passed with
		// an AdListener built around this client, which is the IAdListener whose explicit methods
		// below record the events.
		interstitial = new AndroidJavaObject(AndroidPlugin.ANDROID_INSTERTITIAL_CLASS,currentActivity,new AdListener(this));
	}
	void IAdListener.FireAdLoaded()
	{
		sHandleInterstitialLoaded = "HandleInterstitialLoaded event received.";
	}
	void IAdListener.FireAdFailedToLoad(string message)
	{
		sHandleInterstitialFailedToLoad = "HandleInterstitialFailedToLoad event received with message: " + message;
	}
	void IAdListener.FireAdOpened()
	{
		sHandleInterstitialOpened = "HandleInterstitialOpened event received";
	}
	/// <summary>
	/// The closing event sets the closed status here; FireAdClosed itself changes nothing.
	/// </summary>
	void IAdListener.FireAdClosing()
	{
		sHandleInterstitialClosed = "HandleInterstitialClosed event received";
	}
	
	void IAdListener.FireAdClosed()
	{
	}
	
	void IAdListener.FireAdLeftApplication()
	{
	}
	/**
	 * Wrapper functions
	 */
	public void CreateInterstitialAd(string adUnitId)
	{
		// Sends the unit id to the Java create method; none of the other wrappers passes one.
		interstitial.Call("create",adUnitId);	
	}
	
	public void LoadAd()
	{
		interstitial.Call("loadAd");
	}
	/// <summary>
	/// Queries the Java object synchronously and returns its bool unchanged.
	/// </summary>
	public bool IsLoaded()
	{
		return interstitial.Call<bool>("isLoaded");
	}
	
	public void ShowInterstitial()
	{
		interstitial.Call("show");
	}
	
	public void DestroyInterstitial()
	{
		interstitial.Call("destroy");
	}
	
}
