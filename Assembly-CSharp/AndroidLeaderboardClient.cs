/*
 * Bridges a Java leaderboard singleton to C#. The singleton is fetched with a LeaderboardListener
 * wrapping this client, so Java callbacks land in the explicit interface methods. Those methods
 * forward to the optional external listener, then update isLogin and isLoginInProcess. When
 * isLogin is false, the show methods start a sign-in instead of showing anything. Score and
 * achievement calls go straight to Java.
 */
using UnityEngine;

public interface ILeaderboardListener {
	
	void loginSuccessfully();
	void loginCanceled();
	void noNetwork();
	void onConnected(string displayName, bool hasHiResImage, string hiResImageUrl, bool hasIconImage, string iconImageUrl);

}

public class AndroidLeaderboardClient : ILeaderboardListener
{
	private AndroidJavaObject javaObject;
	private ILeaderboardListener listener;
	
	/// <summary>
	/// Both flags are public and are also written from outside; AndroidPlugin clears
	/// isLoginInProcess on a timer.
	/// </summary>
	public bool isLogin = false;
	public bool isLoginInProcess = false;
	
	public AndroidLeaderboardClient() {
		Instance();
	}

	/// <summary>
	/// The listener may be null, and every callback checks it before forwarding.
	/// </summary>
	public AndroidLeaderboardClient(ILeaderboardListener cListener)
	{
      	listener = cListener;
		Instance();
    }
	
	void ILeaderboardListener.loginSuccessfully()
	{
		// Forwarding happens before the flags change, so the external listener still sees the
		// previous isLogin value.
		if(listener != null)
			listener.loginSuccessfully();
			
		isLoginInProcess = false;
		isLogin = true;
	}
	
	void ILeaderboardListener.loginCanceled()
	{
		if(listener != null)
			listener.loginCanceled();
		
		isLoginInProcess = false;
		isLogin = false;
	}
	  
	void ILeaderboardListener.noNetwork()
	{
		if(listener != null)
			listener.noNetwork();
		
		isLoginInProcess = false;
		isLogin = false;
	}
	 
	void ILeaderboardListener.onConnected(string displayName, bool hasHiResImage, string hiResImageUrl, bool hasIconImage, string iconImageUrl)
	{
		if(listener != null)
			listener.onConnected(displayName, hasHiResImage, hiResImageUrl, hasIconImage, iconImageUrl);
		isLoginInProcess = false;
		isLogin = true;
	}
	
	
	/// <summary>
	/// Both constructors call this. getInstance receives a proxy around this client, not the
	/// external listener, so the flags update even when no listener is set.
	/// </summary>
	private void Instance()
	{
		AndroidJavaClass jClass = new AndroidJavaClass(AndroidPlugin.ANDROID_LEADERBOARD_CLASS);
		javaObject = jClass.CallStatic<AndroidJavaObject>("getInstance", new LeaderboardListener(this));
	}
	  
	public void setListener(ILeaderboardListener cListener)
	{
      	// This only affects later callbacks; the Java side keeps the proxy built in Instance.
      	listener = cListener;
    }
	
	/// <summary>
	/// If Java already reports signed in right after the signIn call, isLogin becomes true and
	/// isLoginInProcess false. Otherwise isLoginInProcess stays true until a callback arrives or
	/// AndroidPlugin's timer clears it.
	/// </summary>
	public void signIn()
	{
		isLoginInProcess = true;
		javaObject.Call("signIn");
		isLogin = isSignedIn();
		isLoginInProcess = !isLogin;
	}
	
	public void signOut()
	{
		isLoginInProcess = false;
		isLogin = false;
		javaObject.Call("signOut");
	}
	
	public bool isSignedIn()
	{
		// This has a side effect: isLogin is overwritten with the Java answer on every query.
		isLogin = javaObject.Call<bool>("isSignedIn");
		return isLogin;
	}
	
	public void showAchievements()
	{
		// When not logged in, this starts a sign-in and shows nothing, so the caller has to call
		// again after login succeeds.
		if(isLogin)
			javaObject.Call("showAchievements");
		else
			signIn();
	}
	
	public bool unlockAchivement(string achivementId)
	{
		// This is sent whatever isLogin says, and the Java bool result is returned unchanged.
		return javaObject.Call<bool>("unlockAchivement", achivementId);
	}

	public void showLeaderboards()
	{
		if(isLogin)
			javaObject.Call("showLeaderboards");
		else
			signIn();
	}
	
	public void showLeaderboard(string leaderboardId)
	{
		if(isLogin)
			javaObject.Call("showLeaderboard", leaderboardId);
		else
			signIn();
	}

	public bool updateScores(int score, string leaderboardId)
	{
		return javaObject.Call<bool>("updateScores", score, leaderboardId);
	}
}
