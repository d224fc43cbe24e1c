/*
 * An AndroidJavaProxy standing in for a Java listener interface. Unity routes each Java interface
 * call to the C# method of the same name, private ones included, and these methods forward to the
 * stored ILeaderboardListener.
 */
using UnityEngine;


public class LeaderboardListener : AndroidJavaProxy
{
	private ILeaderboardListener listener;
	
	public LeaderboardListener(ILeaderboardListener listener) : base(AndroidPlugin.ANDROID_LEADERBOARD_LISTENER)
	{
		this.listener = listener;	
	}

	private void loginSuccessfully()
	{
		listener.loginSuccessfully();
	}
	
	private void loginCanceled()
	{
		listener.loginCanceled();
	}
	
	private void noNetwork()
	{
		listener.noNetwork();
	}
	
	private void onConnected(string displayName, bool hasHiResImage, string hiResImageUrl, bool hasIconImage, string iconImageUrl)
	{
		listener.onConnected(displayName, hasHiResImage, hiResImageUrl, hasIconImage, iconImageUrl);
	}
}
