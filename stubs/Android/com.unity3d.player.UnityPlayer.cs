// Stand-in for the Java class com.unity3d.player.UnityPlayer: its static currentActivity is the one
// activity that the Android plugins are made with.
namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static UnityPlayer currentActivity = new UnityPlayer();
	}
}
