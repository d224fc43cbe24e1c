/*
 * Runs the enemy waves at eleven checkpoints. Update watches the shared waypoint.isNextPointActive
 * flag and starts the first wave whose isEnemyActive entry is still false. Each wave method spawns
 * eight enemies into enemyWaypoints, saves the checkpoint as loadLevel and starts four repeating
 * Invoke timers. Those timers reveal hidden enemies, switch fire bursts on and off, and poll for
 * the moment every enemy and tank is gone, when ResetAll cancels them. Each frame OnFireEnemy lets
 * every active enemy that can see the camera drain player health by the saved checkpoint's tier.
 * Start reads the saved progress, so a resumed game continues from the saved checkpoint.
 */
using UnityEngine;
using System;

[Serializable]
public class CharacterEnemyAI : MonoBehaviour
{
	[NonSerialized]
	private static int NUMBER_OF_CHECKPOINTS = 11;

	public AndroidPlugin androidPlugin;

	public PlayerRotation SPlayerRotation;

	/// <summary>
	/// Spawn markers for tanks, paired by index with miniTankPrefab; OnMiniTankActive reads the
	/// entry at tankActiveIndex from both arrays.
	/// </summary>
	public GameObject[] miniTankArray;

	public GameObject[] miniTankPrefab;

	/// <summary>
	/// Each wave has a marker array and a prefab array paired by slot, and slot i of a wave spawns
	/// prefab i at marker i's position and rotation. Both arrays need at least eight entries
	/// because the wave methods index 0 to 7.
	/// </summary>
	public GameObject[] firstWaypointEnemyArray;

	public GameObject[] secondWaypointEnemyArray;

	public GameObject[] thirdWaypointEnemyArray;

	public GameObject[] forthWaypointEnemyArray;

	public GameObject[] fifthWaypointEnemyArray;

	public GameObject[] sixthWaypointEnemyArray;

	public GameObject[] seventhWaypointEnemyArray;

	public GameObject[] eighthWaypointEnemyArray;

	public GameObject[] ninthWaypointEnemyArray;

	public GameObject[] tenthWaypointEnemyArray;

	public GameObject[] eleventhWaypointEnemyArray;

	public GameObject[] firstWaypointEnemyPrefab;

	public GameObject[] secondWaypointEnemyPrefab;

	public GameObject[] thirdWaypointEnemyPrefab;

	public GameObject[] forthWaypointEnemyPrefab;

	public GameObject[] fifthWaypointEnemyPrefab;

	public GameObject[] sixthWaypointEnemyPrefab;

	public GameObject[] seventhWaypointEnemyPrefab;

	public GameObject[] eighthWaypointEnemyPrefab;

	public GameObject[] ninthWaypointEnemyPrefab;

	public GameObject[] tenthWaypointEnemyPrefab;

	public GameObject[] eleventhWaypointEnemyPrefab;

	public GameObject playerHitSound;

	/// <summary>
	/// Holds the eight live enemy clones of the current wave. A slot reads as null once Unity
	/// destroys its object, which is how the loops skip dead enemies and how AllEnemyDestroy
	/// detects a cleared wave.
	/// </summary>
	private GameObject[] enemyWaypoints;

	public GameObject SparkPrefab;

	public PlayerProperties playerObject;

	private bool isPlaySound;

	/// <summary>
	/// Damage taken per frame from each enemy that sees the player, indexed by the saved loadLevel;
	/// for example, checkpoint 4 costs 0.5 per enemy per frame.
	/// </summary>
	private float[] healthRatio;

	private int animationPlayTimeCount;

	private int animationStopTime;

	private bool isAnimationStop;

	private int loadLevel;

	/// <summary>
	/// Public so the last raycast result from OnFireEnemy stays visible between frames.
	/// </summary>
	public RaycastHit hit;

	private float showAdsAfterTime;

	/// <summary>
	/// Latch that makes the pause clean-up in Update run once per pause rather than every paused
	/// frame.
	/// </summary>
	private bool isWasPause;

	private bool isPlayerHitSoundActive;

	/// <summary>
	/// Set by OnMiniTankActiveIndex and read three seconds later by OnMiniTankActive, so a second
	/// request inside that window changes which tank spawns.
	/// </summary>
	private int tankActiveIndex;

	/// <summary>
	/// Exclusive upper slot bound for EnemyActive; it starts at 4, rises by one per call and
	/// returns to 4 in ResetAll.
	/// </summary>
	private int nextEnemyActive;

	private int NUMBER_OF_CHARACTER_ENEMY;

	/// <summary>
	/// One flag per checkpoint, true once that checkpoint's wave has started (or was passed in a
	/// saved game); Update starts the first index still false.
	/// </summary>
	private bool[] isEnemyActive;

	[NonSerialized]
	public static bool isCheckPointsClear;

	/// <summary>
	/// Unity creates MonoBehaviours itself, so these values are set before serialized fields are
	/// applied and before Start runs.
	/// </summary>
	public CharacterEnemyAI()
	{
		this.nextEnemyActive = 4;
		this.NUMBER_OF_CHARACTER_ENEMY = 8;
		this.isEnemyActive = new bool[NUMBER_OF_CHECKPOINTS];
		this.enemyWaypoints = new GameObject[NUMBER_OF_CHARACTER_ENEMY];
		this.healthRatio = new float[] { 0.35f, 0.38f, 0.45f, 0.47f, 0.5f, 0.53f, 0.54f, 0.55f, 0.6f, 0.62f, 0.7f };
		this.animationStopTime = 4;
	}

	public void Start()
	{
		// A missing key counts as sound on; any stored value other than "True" counts as off.
		this.isPlaySound = PlayerPrefs.GetString("MusicOn", "True") == "True";
		AdController.initAdWithSectionId("YOUR_AD_SECTION_ID", AdController.TYPE_DISPLAY);
		AdController.loadAdToCache();
		// GameObject.Find returns at most one active object, so a single leftover spark clone from
		// an earlier run is removed here.
		if (GameObject.Find("Sparks(Clone)"))
		{
			UnityEngine.Object.Destroy(GameObject.Find("Sparks(Clone)"));
		}
		int savedLevel = PlayerPrefs.GetInt("loadLevel", 0);
		this.loadLevel = savedLevel;
		// Trace: a saved loadLevel of 3 becomes 2, so flags 0, 1 and 2 are set and 3 to 10
		// cleared, and the next waypoint signal starts the wave at index 3. With loadLevel 0,
		// every flag stays false and Update starts the first wave itself.
		if (savedLevel > 0)
		{
			savedLevel -= 1;
			isCheckPointsClear = true;
			this.isEnemyActive[0] = true;
		}
		else
		{
			this.isEnemyActive[0] = false;
		}
		for (int i = 0; i < NUMBER_OF_CHECKPOINTS; i++)
		{
			if (i != 0 && i <= savedLevel)
			{
				this.isEnemyActive[i] = true;
				continue;
			}
			if (i != 0)
			{
				this.isEnemyActive[i] = false;
			}
		}
	}

	private void ShowAdmobInterstitial()
	{
		AdController.loadAd();
	}

	public void Update()
	{
		if (menu.isPlay && !PlayerRotation.isPause)
		{
			// The first wave starts on its own once Time.time passes two seconds;
			// OnFirstPointsEnemyActive sets flag 0, so it runs only once.
			if (!this.isEnemyActive[0] && !(Time.time <= 2))
			{
				this.OnFirstPointsEnemyActive();
				this.SPlayerRotation.scores = 20;
			}
			// The else-if chain starts only the first unstarted wave, and each wave method both
			// sets its flag and clears waypoint.isNextPointActive, so one signal advances exactly
			// one checkpoint.
			if (waypoint.isNextPointActive)
			{
				if (!this.isEnemyActive[1])
				{
					this.SPlayerRotation.scores = 30;
					this.OnSecondPointsEnemyActive();
					PlayerPrefs.SetString("Main_Gate_Cleared", "True");
					PlayerPrefs.Save();
					Global.UPDATE_LEADERBOARD(androidPlugin);
				}
				else if (!this.isEnemyActive[2])
				{
					this.SPlayerRotation.scores = 40;
					// Waves from the third on also schedule one tank; the argument is the tank
					// marker index for that checkpoint.
					this.OnMiniTankActiveIndex(0);
					this.OnThirdPointsEnemyActive();
					Global.UPDATE_LEADERBOARD(androidPlugin);
				}
				else if (!this.isEnemyActive[3])
				{
					this.SPlayerRotation.scores = 50;
					this.OnMiniTankActiveIndex(1);
					this.OnForthPointsEnemyActive();
					PlayerPrefs.SetString("Main_Compound_Cleared", "True");
					PlayerPrefs.Save();
					Global.UPDATE_LEADERBOARD(androidPlugin);
				}
				else if (!this.isEnemyActive[4])
				{
					this.SPlayerRotation.scores = 60;
					this.OnMiniTankActiveIndex(2);
					this.OnFifthPointsEnemyActive();
					Global.UPDATE_LEADERBOARD(androidPlugin);
				}
				else if (!this.isEnemyActive[5])
				{
					this.SPlayerRotation.scores = 70;
					this.OnMiniTankActiveIndex(3);
					this.OnSixthPointsEnemyActive();
					Global.UPDATE_LEADERBOARD(androidPlugin);
				}
				else if (!this.isEnemyActive[6])
				{
					this.SPlayerRotation.scores = 80;
					this.OnMiniTankActiveIndex(4);
					this.OnSeventhPointsEnemyActive();
					Global.UPDATE_LEADERBOARD(androidPlugin);
				}
				else if (!this.isEnemyActive[7])
				{
					this.SPlayerRotation.scores = 90;
					this.OnMiniTankActiveIndex(5);
					this.OnEighthPointsEnemyActive();
					PlayerPrefs.SetString("Side_Tower_Disabled", "True");
					PlayerPrefs.Save();
					Global.UPDATE_LEADERBOARD(androidPlugin);
				}
				else if (!this.isEnemyActive[8])
				{
					this.SPlayerRotation.scores = 100;
					this.OnMiniTankActiveIndex(7);
					this.OnNinthPointsEnemyActive();
					Global.UPDATE_LEADERBOARD(androidPlugin);
				}
				else if (!this.isEnemyActive[9])
				{
					this.SPlayerRotation.scores = 120;
					this.OnMiniTankActiveIndex(8);
					this.OnTenthPointsEnemyActive();
					PlayerPrefs.SetString("Surrounding_Area_Secured", "True");
					PlayerPrefs.Save();
					Global.UPDATE_LEADERBOARD(androidPlugin);
				}
				else if (!this.isEnemyActive[10])
				{
					// With flags 0 to 9 set, the next signal ends the run by loading the final
					// scene instead of starting a wave.
					this.SPlayerRotation.scores = 200;
					PlayerPrefs.SetString("Undefeatable_Courage", "True");
					PlayerPrefs.Save();
					Global.UPDATE_LEADERBOARD(androidPlugin);
					Application.LoadLevel("Final Scene");
				}
			}
			// Runs on every unpaused playing frame, which is what makes enemy damage continuous.
			this.OnFireEnemy();
		}
		// Fires only on the frame a pause begins, hiding effects and audio that would otherwise
		// keep showing while timers are held back.
		if (PlayerRotation.isPause && !this.isWasPause)
		{
			this.isWasPause = true;
			for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
			{
				if (this.enemyWaypoints[i] == null)
				{
					continue;
				}
				Transform sparks = this.enemyWaypoints[i].transform.Find("Sparks");
				Transform flame = this.enemyWaypoints[i].transform.Find("Flame");
				sparks.gameObject.SetActive(false);
				flame.gameObject.SetActive(false);
				// When sound is off, the audio objects are already disabled, so they are left
				// alone.
				if (this.isPlaySound)
				{
					Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
					enemyAudio.gameObject.SetActive(false);
				}
			}
		}
		else if (!PlayerRotation.isPause)
		{
			this.isWasPause = false;
		}
	}

	public void EnemyActive()
	{
		if (!PlayerRotation.isPause)
		{
			// Trace: calls start at 4, 5, 6 and 7, each revealing one more slot after the three
			// shown at spawn; the call that starts at 8 reveals slot 7 and cancels the repeat.
			// Paused calls do nothing and do not advance the count.
			if (this.nextEnemyActive >= NUMBER_OF_CHARACTER_ENEMY)
			{
				CancelInvoke("EnemyActive");
			}
			for (int i = 0; i < this.nextEnemyActive; i++)
			{
				if (this.enemyWaypoints[i] == null)
				{
					continue;
				}
				if (this.enemyWaypoints[i].gameObject.activeSelf)
				{
					continue;
				}
				// Playing "Fire" as the enemy appears gives it an attack pose from its first
				// frame.
				this.enemyWaypoints[i].SetActive(true);
				this.enemyWaypoints[i].GetComponent<Animation>().Play("Fire");
			}
			this.nextEnemyActive++;
		}
	}

	public void OnFireEnemy()
	{
		if (!PlayerRotation.isPause)
		{
			Vector3 toCamera = default(Vector3);
			for (int i = 0; i < this.NUMBER_OF_CHARACTER_ENEMY; i++)
			{
				if (this.enemyWaypoints[i] == null)
				{
					continue;
				}
				if (!this.enemyWaypoints[i].activeSelf)
				{
					continue;
				}
				// The ray aims from each enemy toward the main camera, not toward playerObject, so
				// the camera's position decides line of sight.
				toCamera = Camera.main.transform.position - this.enemyWaypoints[i].transform.position;
				// The ray starts one unit above the enemy's origin and reports the first collider
				// it meets, so any object between enemy and camera blocks the damage.
				if (Physics.Raycast(this.enemyWaypoints[i].transform.position + new Vector3(0, 1, 0), toCamera, out this.hit))
				{
					if (hit.collider.tag == "Player")
					{
						if (this.isPlaySound && !this.isPlayerHitSoundActive)
						{
							// The flag is raised as the sound is scheduled, so only one Invoke
							// is queued until disablePlayerHitSound lowers it again.
							this.isPlayerHitSoundActive = true;
							// Both arguments are ints, so Unity's integer Range excludes the
							// maximum and the delay is always 3 seconds.
							Invoke("activePlayerHitSound", UnityEngine.Random.Range(3, 4));
						}
						// The saved loadLevel, which each wave updates, gives the damage tier of
						// the current checkpoint.
						this.playerObject.playerHealth = this.playerObject.playerHealth - this.healthRatio[PlayerPrefs.GetInt("loadLevel", 0)];
						if (this.playerObject.playerHealth <= 0)
						{
							// The object whose collider the ray hit is deactivated once health
							// reaches zero or below.
							hit.collider.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	private void activePlayerHitSound()
	{
		if (!PlayerRotation.isPause)
		{
			playerHitSound.SetActive(true);
			this.isPlayerHitSoundActive = true;
		}
		// The disable call is scheduled even when paused, so the flag is always lowered and a
		// later hit can queue the sound again.
		Invoke("disablePlayerHitSound", UnityEngine.Random.Range(5, 6.5f));
	}

	private void disablePlayerHitSound()
	{
		playerHitSound.SetActive(false);
		this.isPlayerHitSoundActive = false;
	}

	public void StartEffects()
	{
		int randomEnemy = UnityEngine.Random.Range(0, NUMBER_OF_CHARACTER_ENEMY);
		// Any running spark repeat is cancelled first so that each StartEffects begins exactly one
		// fresh burst.
		CancelInvoke("spark");
		if (!PlayerRotation.isPause)
		{
			for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
			{
				// The Range here, and in spark, yields 0..7, one of the eight enemy slots.
				if (this.enemyWaypoints[i] != null && randomEnemy == i && i % 2 == 0)
				{
					this.enemyWaypoints[i].GetComponent<Animation>().Play("FireSitting");
				}
			}
			// The burst fires every 0.3 s until StopEffects cancels it. Trace with timers 1/2 and
			// 2/2: sparks start at 1.1 s, 1.4 s and 1.7 s and stop at 2 s, giving about one second
			// of fire in every two.
			InvokeRepeating("spark", 0.1f, 0.3f);
		}
	}

	public void spark()
	{
		// One random slot is chosen per call, and every spark in this call comes from that enemy.
		int randomEnemy = UnityEngine.Random.Range(0, NUMBER_OF_CHARACTER_ENEMY);
		if (!PlayerRotation.isPause)
		{
			for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
			{
				if (this.enemyWaypoints[i] == null)
				{
					continue;
				}
				if (!this.enemyWaypoints[i].activeSelf)
				{
					continue;
				}
				// Skips this pass when the chosen enemy is dead or still hidden.
				if (this.enemyWaypoints[randomEnemy] == null)
				{
					continue;
				}
				if (!this.enemyWaypoints[randomEnemy].activeSelf)
				{
					continue;
				}
				this.enemyWaypoints[randomEnemy].GetComponent<Animation>().Play("Fire");
				Transform sparks = this.enemyWaypoints[randomEnemy].transform.Find("Sparks");
				Transform flame = this.enemyWaypoints[randomEnemy].gameObject.transform.Find("Flame");
				// This vector points from the player's fire position toward the enemy's Sparks
				// child; negating it below sends the spark toward the player.
				Vector3 direction = (sparks.gameObject.transform.position - SPlayerRotation.enemyFirePos.gameObject.transform.position).normalized;
				GameObject sparkClone = (GameObject)UnityEngine.Object.Instantiate(SparkPrefab, flame.gameObject.transform.position, flame.gameObject.transform.rotation);
				if (this.isPlaySound)
				{
					Transform enemyAudio = this.enemyWaypoints[randomEnemy].transform.Find("EnemyAudio");
					enemyAudio.gameObject.SetActive(true);
				}
				flame.gameObject.SetActive(true);
				// At 60 units per second with the 0.7 s lifetime below, a spark travels about 42
				// units before it is destroyed.
				sparkClone.GetComponent<Rigidbody>().velocity = -direction * 60;
				UnityEngine.Object.Destroy(sparkClone, 0.7f);
			}
		}
	}

	public void StopEffects()
	{
		if (!PlayerRotation.isPause)
		{
			for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
			{
				if (this.enemyWaypoints[i] == null)
				{
					continue;
				}
				Transform sparks = this.enemyWaypoints[i].transform.Find("Sparks");
				Transform flame = this.enemyWaypoints[i].transform.Find("Flame");
				flame.gameObject.SetActive(false);
				sparks.gameObject.SetActive(false);
				Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
				enemyAudio.gameObject.SetActive(false);
				// Cancelling spark here ends the burst that StartEffects began; the flame, sparks
				// and audio turned on by spark are hidden first.
				CancelInvoke("spark");
			}
		}
	}

	/// <summary>
	/// A checkpoint counts as clear only when all eight enemy slots are null and no active tank
	/// clone, named "MiniTank(Clone)", exists.
	/// </summary>
	public void AllEnemyDestroy()
	{
		if (this.enemyWaypoints[0] == null && this.enemyWaypoints[1] == null && this.enemyWaypoints[2] == null && this.enemyWaypoints[3] == null && this.enemyWaypoints[4] == null && this.enemyWaypoints[5] == null && this.enemyWaypoints[6] == null && this.enemyWaypoints[7] == null && GameObject.Find("MiniTank(Clone)") == null)
		{
			// ResetAll stops this wave's timers, including this poll; the next wave waits for
			// waypoint.isNextPointActive.
			isCheckPointsClear = true;
			ResetAll();
		}
	}

	public void OnFirstPointsEnemyActive()
	{
		// Every slot is filled, overwriting the previous wave's references; the clones stay hidden
		// until activated.
		for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
		{
			enemyWaypoints[i] = (GameObject)UnityEngine.Object.Instantiate(firstWaypointEnemyPrefab[i], firstWaypointEnemyArray[i].transform.position, firstWaypointEnemyArray[i].transform.rotation);
		}
		// Slots 0 to 2 show at once; EnemyActive reveals slots 3 to 7 later.
		for (int i = 0; i < 3; i++)
		{
			enemyWaypoints[i].SetActive(true);
			if (!this.isPlaySound)
			{
				Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
				enemyAudio.gameObject.SetActive(false);
			}
		}
		this.isEnemyActive[0] = true;
		// Saving the checkpoint index both sets the damage tier OnFireEnemy reads and lets Start
		// resume here.
		PlayerPrefs.SetInt("loadLevel", 0);
		// unlockedLevels only rises, so replaying an early checkpoint never lowers it.
		if (PlayerPrefs.GetInt("unlockedLevels", 0) < 0)
		{
			PlayerPrefs.SetInt("unlockedLevels", 0);
		}
		PlayerPrefs.Save();
		// EnemyActive first fires at 7 s and then every 6 s; the clear check polls every second
		// from the start.
		InvokeRepeating("EnemyActive", 7, 6);
		InvokeRepeating("StartEffects", 0, 2);
		InvokeRepeating("StopEffects", 2.3f, 2.5f);
		InvokeRepeating("AllEnemyDestroy", 0, 1);
	}

	public void resetWepons()
	{
		this.playerObject.resetPlayerProperties();
		SPlayerRotation.reloadAmonation();
	}

	public void OnSecondPointsEnemyActive()
	{
		// Waves from the second on first call the player's resetPlayerProperties and
		// SPlayerRotation's reloadAmonation.
		this.resetWepons();
		for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
		{
			enemyWaypoints[i] = (GameObject)UnityEngine.Object.Instantiate(secondWaypointEnemyPrefab[i], secondWaypointEnemyArray[i].transform.position, secondWaypointEnemyArray[i].transform.rotation);
		}
		for (int i = 0; i < 3; i++)
		{
			this.enemyWaypoints[i].SetActive(true);
			Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
			if (!this.isPlaySound)
			{
				enemyAudio.gameObject.SetActive(false);
			}
		}
		this.isEnemyActive[1] = true;
		PlayerPrefs.SetInt("loadLevel", 1);
		if (PlayerPrefs.GetInt("unlockedLevels", 0) < 1)
		{
			PlayerPrefs.SetInt("unlockedLevels", 1);
		}
		PlayerPrefs.Save();
		// Clearing the flag stops Update from starting the next wave on the following frame.
		waypoint.isNextPointActive = false;
		InvokeRepeating("EnemyActive", 7, 6);
		// This wave uses slower effect timers, 3 s and 4 s, than the 2 s pair used from the third
		// wave on.
		InvokeRepeating("StartEffects", 1, 3);
		InvokeRepeating("StopEffects", 2, 4);
		InvokeRepeating("AllEnemyDestroy", 0, 1);
	}

	/// <summary>
	/// Third checkpoint: same sequence as the second, with index 2 for the flag, the saved
	/// loadLevel and the unlock.
	/// </summary>
	public void OnThirdPointsEnemyActive()
	{
		this.resetWepons();
		for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
		{
			enemyWaypoints[i] = (GameObject)UnityEngine.Object.Instantiate(thirdWaypointEnemyPrefab[i], thirdWaypointEnemyArray[i].transform.position, thirdWaypointEnemyArray[i].transform.rotation);
		}
		for (int i = 0; i < 3; i++)
		{
			this.enemyWaypoints[i].SetActive(true);
			if (!this.isPlaySound)
			{
				Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
				enemyAudio.gameObject.SetActive(false);
			}
		}
		this.isEnemyActive[2] = true;
		PlayerPrefs.SetInt("loadLevel", 2);
		if (PlayerPrefs.GetInt("unlockedLevels", 0) < 2)
		{
			PlayerPrefs.SetInt("unlockedLevels", 2);
		}
		PlayerPrefs.Save();
		waypoint.isNextPointActive = false;
		InvokeRepeating("EnemyActive", 7, 6);
		InvokeRepeating("StartEffects", 1, 2);
		InvokeRepeating("StopEffects", 2, 2);
		InvokeRepeating("AllEnemyDestroy", 0, 1);
	}

	/// <summary>
	/// Fourth checkpoint, index 3; Update saves its own flag beside the tank at marker 1.
	/// </summary>
	public void OnForthPointsEnemyActive()
	{
		this.resetWepons();
		for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
		{
			enemyWaypoints[i] = (GameObject)UnityEngine.Object.Instantiate(forthWaypointEnemyPrefab[i], forthWaypointEnemyArray[i].transform.position, forthWaypointEnemyArray[i].transform.rotation);
		}
		for (int i = 0; i < 3; i++)
		{
			this.enemyWaypoints[i].SetActive(true);
			if (!this.isPlaySound)
			{
				Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
				enemyAudio.gameObject.SetActive(false);
			}
		}
		this.isEnemyActive[3] = true;
		PlayerPrefs.SetInt("loadLevel", 3);
		if (PlayerPrefs.GetInt("unlockedLevels", 0) < 3)
		{
			PlayerPrefs.SetInt("unlockedLevels", 3);
		}
		PlayerPrefs.Save();
		waypoint.isNextPointActive = false;
		InvokeRepeating("EnemyActive", 7, 6);
		InvokeRepeating("StartEffects", 1, 2);
		InvokeRepeating("StopEffects", 2, 2);
		InvokeRepeating("AllEnemyDestroy", 0, 1);
	}

	/// <summary>
	/// Fifth checkpoint, index 4.
	/// </summary>
	public void OnFifthPointsEnemyActive()
	{
		this.resetWepons();
		for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
		{
			enemyWaypoints[i] = (GameObject)UnityEngine.Object.Instantiate(fifthWaypointEnemyPrefab[i], fifthWaypointEnemyArray[i].transform.position, fifthWaypointEnemyArray[i].transform.rotation);
		}
		for (int i = 0; i < 3; i++)
		{
			this.enemyWaypoints[i].SetActive(true);
			if (!this.isPlaySound)
			{
				Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
				enemyAudio.gameObject.SetActive(false);
			}
		}
		this.isEnemyActive[4] = true;
		PlayerPrefs.SetInt("loadLevel", 4);
		if (PlayerPrefs.GetInt("unlockedLevels", 0) < 4)
		{
			PlayerPrefs.SetInt("unlockedLevels", 4);
		}
		PlayerPrefs.Save();
		waypoint.isNextPointActive = false;
		InvokeRepeating("EnemyActive", 7, 6);
		InvokeRepeating("StartEffects", 1, 2);
		InvokeRepeating("StopEffects", 2, 2);
		InvokeRepeating("AllEnemyDestroy", 0, 1);
	}

	/// <summary>
	/// Sixth checkpoint, index 5; hidden enemies start appearing after 8 s instead of 7 s.
	/// </summary>
	public void OnSixthPointsEnemyActive()
	{
		this.resetWepons();
		for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
		{
			enemyWaypoints[i] = (GameObject)UnityEngine.Object.Instantiate(sixthWaypointEnemyPrefab[i], sixthWaypointEnemyArray[i].transform.position, sixthWaypointEnemyArray[i].transform.rotation);
		}
		for (int i = 0; i < 3; i++)
		{
			this.enemyWaypoints[i].SetActive(true);
			if (!this.isPlaySound)
			{
				Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
				enemyAudio.gameObject.SetActive(false);
			}
		}
		this.isEnemyActive[5] = true;
		PlayerPrefs.SetInt("loadLevel", 5);
		if (PlayerPrefs.GetInt("unlockedLevels", 0) < 5)
		{
			PlayerPrefs.SetInt("unlockedLevels", 5);
		}
		PlayerPrefs.Save();
		waypoint.isNextPointActive = false;
		InvokeRepeating("EnemyActive", 8, 6);
		InvokeRepeating("StartEffects", 1, 2);
		InvokeRepeating("StopEffects", 2, 2);
		InvokeRepeating("AllEnemyDestroy", 0, 1);
	}

	/// <summary>
	/// Seventh checkpoint, index 6, also with an 8 s first reveal.
	/// </summary>
	public void OnSeventhPointsEnemyActive()
	{
		this.resetWepons();
		for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
		{
			enemyWaypoints[i] = (GameObject)UnityEngine.Object.Instantiate(seventhWaypointEnemyPrefab[i], seventhWaypointEnemyArray[i].transform.position, seventhWaypointEnemyArray[i].transform.rotation);
		}
		for (int i = 0; i < 3; i++)
		{
			this.enemyWaypoints[i].SetActive(true);
			if (!this.isPlaySound)
			{
				Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
				enemyAudio.gameObject.SetActive(false);
			}
		}
		this.isEnemyActive[6] = true;
		PlayerPrefs.SetInt("loadLevel", 6);
		if (PlayerPrefs.GetInt("unlockedLevels", 0) < 6)
		{
			PlayerPrefs.SetInt("unlockedLevels", 6);
		}
		PlayerPrefs.Save();
		waypoint.isNextPointActive = false;
		InvokeRepeating("EnemyActive", 8, 6);
		InvokeRepeating("StartEffects", 1, 2);
		InvokeRepeating("StopEffects", 2, 2);
		InvokeRepeating("AllEnemyDestroy", 0, 1);
	}

	/// <summary>
	/// Eighth checkpoint, index 7, with the longest first reveal delay, 12 s.
	/// </summary>
	public void OnEighthPointsEnemyActive()
	{
		this.resetWepons();
		for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
		{
			enemyWaypoints[i] = (GameObject)UnityEngine.Object.Instantiate(eighthWaypointEnemyPrefab[i], eighthWaypointEnemyArray[i].transform.position, eighthWaypointEnemyArray[i].transform.rotation);
		}
		for (int i = 0; i < 3; i++)
		{
			this.enemyWaypoints[i].SetActive(true);
			if (!this.isPlaySound)
			{
				Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
				enemyAudio.gameObject.SetActive(false);
			}
		}
		this.isEnemyActive[7] = true;
		PlayerPrefs.SetInt("loadLevel", 7);
		if (PlayerPrefs.GetInt("unlockedLevels", 0) < 7)
		{
			PlayerPrefs.SetInt("unlockedLevels", 7);
		}
		PlayerPrefs.Save();
		waypoint.isNextPointActive = false;
		InvokeRepeating("EnemyActive", 12, 6);
		InvokeRepeating("StartEffects", 1, 2);
		InvokeRepeating("StopEffects", 2, 2);
		InvokeRepeating("AllEnemyDestroy", 0, 1);
	}

	/// <summary>
	/// Ninth checkpoint, index 8, with a 9 s first reveal.
	/// </summary>
	public void OnNinthPointsEnemyActive()
	{
		this.resetWepons();
		for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
		{
			enemyWaypoints[i] = (GameObject)UnityEngine.Object.Instantiate(ninthWaypointEnemyPrefab[i], ninthWaypointEnemyArray[i].transform.position, ninthWaypointEnemyArray[i].transform.rotation);
		}
		for (int i = 0; i < 3; i++)
		{
			this.enemyWaypoints[i].SetActive(true);
			if (!this.isPlaySound)
			{
				Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
				enemyAudio.gameObject.SetActive(false);
			}
		}
		this.isEnemyActive[8] = true;
		PlayerPrefs.SetInt("loadLevel", 8);
		if (PlayerPrefs.GetInt("unlockedLevels", 0) < 8)
		{
			PlayerPrefs.SetInt("unlockedLevels", 8);
		}
		PlayerPrefs.Save();
		waypoint.isNextPointActive = false;
		InvokeRepeating("EnemyActive", 9, 6);
		InvokeRepeating("StartEffects", 1, 2);
		InvokeRepeating("StopEffects", 2, 2);
		InvokeRepeating("AllEnemyDestroy", 0, 1);
	}

	/// <summary>
	/// Tenth checkpoint, index 9, with an 8 s first reveal.
	/// </summary>
	public void OnTenthPointsEnemyActive()
	{
		this.resetWepons();
		for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
		{
			enemyWaypoints[i] = (GameObject)UnityEngine.Object.Instantiate(tenthWaypointEnemyPrefab[i], tenthWaypointEnemyArray[i].transform.position, tenthWaypointEnemyArray[i].transform.rotation);
		}
		for (int i = 0; i < 3; i++)
		{
			this.enemyWaypoints[i].SetActive(true);
			if (!this.isPlaySound)
			{
				Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
				enemyAudio.gameObject.SetActive(false);
			}
		}
		this.isEnemyActive[9] = true;
		PlayerPrefs.SetInt("loadLevel", 9);
		if (PlayerPrefs.GetInt("unlockedLevels", 0) < 9)
		{
			PlayerPrefs.SetInt("unlockedLevels", 9);
		}
		PlayerPrefs.Save();
		waypoint.isNextPointActive = false;
		InvokeRepeating("EnemyActive", 8, 6);
		InvokeRepeating("StartEffects", 1, 2);
		InvokeRepeating("StopEffects", 2, 2);
		InvokeRepeating("AllEnemyDestroy", 0, 1);
	}

	/// <summary>
	/// Sets checkpoint index 10 and saves loadLevel 10, the last valid healthRatio index.
	/// </summary>
	public void OnEleventhPointsEnemyActive()
	{
		this.resetWepons();
		for (int i = 0; i < NUMBER_OF_CHARACTER_ENEMY; i++)
		{
			enemyWaypoints[i] = (GameObject)UnityEngine.Object.Instantiate(eleventhWaypointEnemyPrefab[i], eleventhWaypointEnemyArray[i].transform.position, eleventhWaypointEnemyArray[i].transform.rotation);
		}
		for (int i = 0; i < 3; i++)
		{
			this.enemyWaypoints[i].SetActive(true);
			if (!this.isPlaySound)
			{
				Transform enemyAudio = this.enemyWaypoints[i].transform.Find("EnemyAudio");
				enemyAudio.gameObject.SetActive(false);
			}
		}
		this.isEnemyActive[10] = true;
		PlayerPrefs.SetInt("loadLevel", 10);
		if (PlayerPrefs.GetInt("unlockedLevels", 0) < 10)
		{
			PlayerPrefs.SetInt("unlockedLevels", 10);
		}
		PlayerPrefs.Save();
		waypoint.isNextPointActive = false;
		InvokeRepeating("EnemyActive", 9, 6);
		InvokeRepeating("StartEffects", 1, 2);
		InvokeRepeating("StopEffects", 2, 2);
		InvokeRepeating("AllEnemyDestroy", 0, 1);
	}

	public void OnMiniTankActiveIndex(int miniTankActiveIndex)
	{
		// The loop only checks that the index is within miniTankArray; an index outside it
		// schedules nothing.
		for (int i = 0; i < miniTankArray.Length; i++)
		{
			if (miniTankActiveIndex == i)
			{
				this.tankActiveIndex = i;
				// The tank appears three seconds after the wave starts, reading tankActiveIndex
				// when the delay ends.
				Invoke("OnMiniTankActive", 3);
				break;
			}
		}
	}

	public void OnMiniTankActive()
	{
		// Tank clones are found by name in AllEnemyDestroy, so this clone keeps the default
		// "(Clone)" suffix that the check depends on.
		GameObject miniTank = (GameObject)UnityEngine.Object.Instantiate(miniTankPrefab[tankActiveIndex], miniTankArray[tankActiveIndex].transform.position, miniTankArray[tankActiveIndex].transform.rotation);
		miniTank.SetActive(true);
	}

	public void ResetAll()
	{
		// Returning the count to 4 lets the next wave's EnemyActive reveal from slot 3 again;
		// one-shot Invokes for tanks and hit sounds are not cancelled here.
		this.nextEnemyActive = 4;
		CancelInvoke("EnemyActive");
		CancelInvoke("StartEffects");
		CancelInvoke("StopEffects");
		CancelInvoke("AllEnemyDestroy");
		CancelInvoke("spark");
	}
}
