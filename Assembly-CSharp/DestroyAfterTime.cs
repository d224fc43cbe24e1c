/// <summary>
/// Destroys the whole game object, not only this script, time seconds after Start.
/// </summary>
public class DestroyAfterTime : UnityEngine.MonoBehaviour {
	public float time = 2.0f;

	void Start () {
		UnityEngine.Object.Destroy(this.gameObject, time);
	}
}
