/*
 * Turns the object each frame toward the object named EnemyFirePos, by at most speed radians per
 * second, and stops turning 24 seconds after Start.
 */
using UnityEngine;

public class EnemyBulletRotate : MonoBehaviour {
	
	public GameObject target;
	public float speed;
	private float rotateAfterTime;
	
	public void Start () 
	{
		target = GameObject.Find("EnemyFirePos");
		rotateAfterTime = Time.time+24;
	}
	
	public void Update () 
	{
		if(rotateAfterTime <= Time.time) return;
		
		Vector3 targetDir = target.transform.position - transform.position;
		
		Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, speed * Time.deltaTime,0);
		
		transform.rotation = Quaternion.LookRotation(newDir);
	}
}
