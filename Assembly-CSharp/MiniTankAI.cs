/*
 * Runs an enemy that turns toward PlayerSpawn for its first 24 seconds and fires while the game
 * isn't paused. Update calls BulletFire each frame once the rest time has passed. BulletFire
 * allows one shot per 0.2 seconds, launches each along local up and, after 15 shots, rests.
 * isMachineFire makes Update replay the enemy clip when sound is on.
 */
using UnityEngine;

public class MiniTankAI : MonoBehaviour {
	
	//Variables that can be changed
	public Transform bullet;
	public Transform bulletPosition;
	public AudioClip enemyAudio;
	
	//Variables
	private float nextFire = 0.0f;
	private float fireRate = 0.2f;
	private float bulletSpeed = 70.0f;
	
	//Integer
	private int stopMiniTankFireing;
	private int countBullets;
	
	//Boolean
	private bool isMachineFire;
	private float rotateAfterTime;
	private bool isSoundOn;
	
	public PlayerRotation SPlayerRotation;
	
	
	public void Start () 
	{
		//Refference
		SPlayerRotation = GameObject.Find("Main Camera").GetComponent(typeof(PlayerRotation)) as PlayerRotation;
		isSoundOn = PlayerPrefs.GetString("SoundOn") == "True"? true:false;
		
		rotateAfterTime = Time.time+24;
	}
	
	public void Update () 
	{
		if(!PlayerRotation.isPause)
		{
			//MiniTank enemy sound
			if((isMachineFire == true)&&(audio.isPlaying==false)&&isSoundOn)
			{
				audio.clip = enemyAudio;
				audio.Play();
			}
			//Rotating the minitank to play place
			if(rotateAfterTime > Time.time)
			{
				// This returns from Update, so while no PlayerSpawn exists the tank also skips
				// firing during its first 24 seconds.
				if(GameObject.Find("PlayerSpawn") == null) return;
				
				Vector3 playerPosition = (GameObject.Find("PlayerSpawn").transform).position;
				
				Vector3 euler = Quaternion.Slerp (transform.rotation,
												  Quaternion.LookRotation ((transform.position - playerPosition)),
												  2 * Time.deltaTime).eulerAngles;
				
				// LookRotation points from the player toward the tank. Pitch is then forced to 270
				// and roll to 0, so only yaw follows the player.
				euler.x = 270;
				euler.z = 0;
				
				transform.rotation = Quaternion.Euler(euler);
			}
			if(Time.time > stopMiniTankFireing)
				Invoke("BulletFire",0);
		}
	}
	
	public void BulletFire()
	{
		if(Time.time > nextFire)
		{
			isMachineFire = true;
			
			Transform cloneBullet = Instantiate(bullet,bulletPosition.position,bulletPosition.rotation) 
				as Transform;
			
			cloneBullet.rigidbody.velocity = transform.TransformDirection
				(new Vector3(0, bulletSpeed, 0));
			
			Physics.IgnoreCollision(cloneBullet.collider,transform.collider,true);
			
			Destroy (cloneBullet.gameObject, 0.5f); 
			
			nextFire = Time.time + fireRate;
			
			countBullets += 1;
			
			//If count is more than 14 minitank will stop firing to give chance for the player to fire 
			if(countBullets > 14)
			{
				countBullets = 0;
				// The int truncates: at Time.time 10.8 this gives 13, so the rest lasts between 2
				// and 3 seconds.
				stopMiniTankFireing = (int)(3 + Time.time);
				isMachineFire = false;
			}
		}
	}
}
