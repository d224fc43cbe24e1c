using UnityEngine;

/// <summary>
/// The radar's pause flag, written by PlayerRotation.
/// </summary>
public class RadarSystem : MonoBehaviour {
	[System.NonSerialized]
	public static bool isPause = false;
}
