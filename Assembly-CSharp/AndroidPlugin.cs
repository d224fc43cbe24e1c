/*
 * A MonoBehaviour front end for a Java plugin singleton and a leaderboard client. Awake fetches
 * the singleton, sets up and preloads the interstitial, sets up the banner and creates the
 * leaderboard client. Before Awake both fields are null, so every other method depends on it
 * having run. Ad, share and screen methods forward by name to the singleton. Leaderboard methods
 * delegate to AndroidLeaderboardClient, and signIn adds a five-second timeout on the in-progress
 * flag.
 */
using UnityEngine;

/// <summary>
/// Required: file -> build settings -> player settings-> android platform
/// AndroidProject -> src -> package.name/foldername/... -> .java file
/// use jar file at project-> assest -> plugin -> android refer from
/// http://docs.unity3d.com/ScriptReference/AndroidJavaClass-ctor.html
/// http://docs.unity3d.com/Documentation/Manual/PluginsForAndroid.html
/// http://docs.unity3d.com/Documentation/ScriptReference/16_2_Plugins.html
/// http://stackoverflow.com/questions/12312308/how-can-i-call-android-activites-from-unity-and-vice-versa
/// http://answers.unity3d.com/questions/20817/android-toast-from-unity.html
/// http://stackoverflow.com/questions/12622794/how-can-i-call-unitys-method-from-my-java-code-on-android
/// http://answers.unity3d.com/questions/605655/android-plugin-returning-a-string-value.html
/// </summary>
public class AndroidPlugin : MonoBehaviour
{
	/// <summary>
	/// AndroidJavaClass, AndroidJavaObject and AndroidJavaProxy look up these class names as
	/// strings at run time, so each must match its Java class exactly.
	/// </summary>
	public const string ANDROID_PLUGIN = "com.wits.Plugins";
	
	////////////
	public const string UNITY_PLAYER_ACTIVITY = "com.unity3d.player.UnityPlayer";

	/// insterstial
	public const string ANDROID_INSTERTITIAL_CLASS = "com.wits.admob.Interstitial";
	public const string ANDROID_AD_LISTENER = "com.wits.admob.UnityAdListener";

	/// leader board
	public const string ANDROID_LEADERBOARD_LISTENER = "com.wits.leaderboard.UnityLeaderboardListener";
	public const string ANDROID_LEADERBOARD_CLASS = "com.wits.leaderboard.Leaderboard";
	/////////////
	
	/// ids	
	public const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	public const string ACHIVEMENT_Main_Gate_Cleared 	= "YOUR_ACHIEVEMENT_ID_1";
	public const string ACHIVEMENT_Main_Compound_Cleared= "YOUR_ACHIEVEMENT_ID_2";
	public const string ACHIVEMENT_Side_Tower_Disabled 	= "YOUR_ACHIEVEMENT_ID_3";
	public const string ACHIVEMENT_Surrounding_Area_Secured	= "YOUR_ACHIEVEMENT_ID_4";
	public const string ACHIVEMENT_Undefeatable_Courage= "YOUR_ACHIEVEMENT_ID_5";
	private AndroidJavaObject jObject;
	
	/////////////
	private AndroidLeaderboardClient leaderboard;

	/// <summary>
	/// These ids are read only in Awake, so changing them after Awake does not reach the Java side.
	/// </summary>
	private string admobBannerId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	private string admobIntertialId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	
	
	/////
	private void Awake()
	{
		// The interstitial is initialised with its id and loaded at once. The banner is only
		// initialised and stays hidden until ShowAdmobBanner. The leaderboard client is created
		// without a listener; setLeaderboardListener attaches one later.
		AndroidJavaClass jClass = new AndroidJavaClass(ANDROID_PLUGIN);
		jObject = jClass.CallStatic<AndroidJavaObject>("instance");
		jObject.Call("InisializeAdmobIntertial", admobIntertialId);
		jObject.Call("LoadAdmobIntertial");
		jObject.Call("InisializeAdmobBanner", admobBannerId);

		// leaderboard
		leaderboard = new AndroidLeaderboardClient();
			
	}
	
	/// bannerm insterstitial ////////
	public void LoadAdmobIntertial()
	{
		// Awake preloads the interstitial once; this requests another load.
		jObject.Call("LoadAdmobIntertial");
	}
	
	public void ShowAdmobIntertial()
	{
		jObject.Call("ShowAdmobIntertial");
	}

	public void ShowAdmobBanner()
	{
		jObject.Call("ShowAdmobBanner");
	}
	
	public void HideAdmobBanner()
	{
		jObject.Call("HideAdmobBanner");
	}
	////////////
	
	/// leaderboard && achivement
	public void setLeaderboardListener(ILeaderboardListener cListener)
	{
		leaderboard.setListener(cListener);
	}
	
	public void signIn()
	{
		leaderboard.signIn();	
		// Invoke finds updateIsLoginInProcess by name after five seconds, so renaming that method
		// silently drops the timeout. When it fires, isLoginInProcess becomes false whether or not
		// a callback has arrived.
		Invoke("updateIsLoginInProcess", 5.0f); 
	}

	void updateIsLoginInProcess()
	{
		// Only the in-progress flag is cleared here; isLogin is left as it is.
		leaderboard.isLoginInProcess = false;
	}
	
	public void signOut()
	{
		leaderboard.signOut();
	} 
	
	public bool isSignedIn()
	{
		// Queries Java and also refreshes the client's cached isLogin.
		return leaderboard.isSignedIn();
	}
	
	public bool isLoginInProcess()
	{
		// Reads the cached flag without asking Java.
		return leaderboard.isLoginInProcess;
	}
	
	public void showAchievements()
	{
		leaderboard.showAchievements();
	}
	
	public void unlockAchivement(string achivementId)
	{
		// The bool returned by the client is discarded here, as it is in updateScores.
		leaderboard.unlockAchivement(achivementId);
	}

	public void showLeaderboards()
	{
		leaderboard.showLeaderboards();
	}
	
	public void showLeaderboard(string leaderboardId)
	{
		leaderboard.showLeaderboard(leaderboardId);
	}
	
	public void updateScores(int score, string leaderboardId)
	{
		leaderboard.updateScores(score, leaderboardId);
	}
	
	//////// other	////////
	public void Share(string subject, string msg)
	{
		jObject.Call("Share", subject, msg);
	} 
	
	public void KeepScreenLightOn(bool status)
	{
		jObject.Call("KeepScreenLightOn", status);
	}
	
}
