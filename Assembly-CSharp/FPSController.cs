using UnityEngine;

/// <summary>
/// The first-person controller's shared state: PlayerRotation writes it every frame, and
/// ObjectGenerator reads isPause so that nothing spawns while the game is paused.
/// </summary>
public class FPSController : MonoBehaviour {
	[System.NonSerialized]
	public static bool isPause = false;
	[System.NonSerialized]
	public static bool isSnipper = false;
	[System.NonSerialized]
	public static float currentHealth;
}
