/*
 * Runs the player's first-person weapons and the whole on-screen HUD for one level. OnGUI draws
 * health, ammo and weapon buttons, tests each touch against the fire area and calls FirePressed,
 * which checks cooldowns and ammo before starting CameraJerk. CameraJerk plays the shot, spends
 * ammo, calls ReloadWeapon when a load is empty and starts checkHit, which raycasts from the
 * screen centre and applies damage, effects and score. Update caps health, copies health and the
 * static pause and sniper flags into FPSController and RadarSystem, handles Escape, and on death
 * pauses once and hides the weapons through changeWeapon.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class PlayerRotation : MonoBehaviour {

	public GameObject prefebFireEffect, prefebMetal, prefebWood, prefebTerrain;
	public GameObject rlRocket;
	private Vector2 touchDeltaPosition;
	/// <summary>
	/// Radius of the OverlapSphere that checkHit uses after a WEAPON_RL hit; every tagged target
	/// inside it is handled at once.
	/// </summary>
	public float RLExplosionRadius = 7;
	[System.NonSerialized]
	public static float rotationSpeed = 130;
	public object y;
	public object x;
	public float speed = 0.8f;
	public GameObject prefebRLPartical;
	public GameObject gunFireFlamePos, gunFireFlame;
	private GameObject prefebRL;
	public GameObject prefabExplosion;
	/// <summary>
	/// One damage pool for this component, not one per enemy: each WEAPON_GUN hit on an Enemy1
	/// takes 3 and each WEAPON_TT hit takes 2, so from 6 it takes two gun hits or three WEAPON_TT
	/// hits, and hits on different enemies add up. It is reset to 6 after a kill.
	/// </summary>
	public int enemyPower = 6;
	public GameObject enemyRegdollPrefab;
	/// <summary>
	/// Rounds left in the current WEAPON_GUN load; countReload is the reserve that each
	/// ReloadWeapon takes 30 from.
	/// </summary>
	public int playerGunBurst = 30;
	public int DplayerGunBurst = 8;
	public int rlGunBurst = 1;
	/// <summary>
	/// Whole-second time, compared as Time.time &lt;= timeReload; until it passes, the WEAPON_GUN
	/// stays in reload and weapon switching and the sniper toggle are refused.
	/// </summary>
	public int timeReload;
	public int DtimeReload;
	/// <summary>
	/// Whole-second cooldown shared by WEAPON_TT, WEAPON_RL and the empty click. Time.time is
	/// truncated when it is set, so the wait can be shorter than the amount added: at 3.7 with +0.5
	/// it becomes 4, freeing the weapon 0.3 s later.
	/// </summary>
	public int DFireTime;
	public int countReload = 90;
	public int counterRL = 10;
	public RaycastHit hit;
	public bool isLog;
    /// <summary>
    /// Static, so it outlives a scene load; Awake clears it.
    /// </summary>
    [System.NonSerialized]
    public static bool isSnipper = false;
	/// <summary>
	/// Static and read by the pause menu, the HUD and Update; other scripts get a copy of it each
	/// frame.
	/// </summary>
	[System.NonSerialized]
	public static bool isPause = false;
	public bool isRL = false, isReloadSec = false, isReloadDef = false , isReloadRL = false;
	[System.NonSerialized]
	public static bool isRocketFire = false;
	public bool istexFire = true;
	public Texture snipper;
	public GUIText uiText;
	public GameObject enemyFirePos;
	public PlayerProperties SPlayerProperties;
	public AudioClip ReloadSound;
	public AudioClip FireSound;
	public AudioClip TTFireSound;
	public AudioClip EmptyBurstSound;
	public AudioClip RLFireSound;
	public AudioClip woodSound;
	public AudioClip metalSound;
	public AnimationClip aniFire;
	public AnimationClip aniReload;
	public AnimationClip aniGetHit;
	/// <summary>
	/// Read once at Awake, so every HUD rectangle uses the resolution at that moment.
	/// </summary>
	float SW;
	float SH;
	public GUISkin guiSkin;
	Texture texPause, texFire, texReload , texSnipper , texRL, texSecGun, texDifGun , texStand , texSit ;
	Texture targetPointer , texDReload , clockBG , clockFG , texResume , texRestart , texMenu , texBG;
	public float clockFGMaxWidth;
	public float currentHealth = 1000;
	private object startTime;
	int btnHealthX;
	int btnHealthY;
	int btnHealthWidth;
	int btnHealthHeight;
	float newBarWidth;
	public GameObject cameraPos;
	public Vector3 cameraVec;
	/// <summary>
	/// Weapon ids compared with SelWeapon. Any other value, such as the 0 set on death, matches
	/// none of them, so changeWeapon hides all three models.
	/// </summary>
	public int WEAPON_TT = 1;
	public int WEAPON_GUN = 2;
	public int WEAPON_RL = 3;
	public int SelWeapon = 1;
	Rect rectFire ;
	public CharacterController character;
	bool isPlaySound;
	public int scores = 0;
	public int bestScore = 0;
	float adShowTime;
	bool healthWasFinished = false;
	public float left = 0.2f;
	public float left2 = 0.02f;
	public float top = 0.2f;
	public float width = 0.2f;
	public float height = 0.2f;

	public void Awake()
	{
		// These statics survive a scene reload, so without this reset a restart from the pause or
		// defeat screen would begin paused or zoomed.
		isSnipper = false;
		isPause = false;
		scores = 0;
		bestScore = PlayerPrefs.GetInt("bestScore",0);
		SW = Screen.width;
		SH = Screen.height;
	}

	public void Start()
	{
		isPlaySound = PlayerPrefs.GetString("MusicOn","True") == "True";
		AdController.initAdWithSectionId("YOUR_AD_SECTION_ID",AdController.TYPE_DISPLAY);
		AdController.loadAdToCache();
		SelWeapon = WEAPON_TT;
		// Kept in touch coordinates (origin bottom-left) because it is tested against
		// Touch.position. At SH 720 it spans y 144 to 302 from the bottom, roughly the drawn fire
		// texture at 432 to 588 from the top.
		rectFire = new Rect( SW - ( SH * 0.237f) ,SH - ( SH * 0.8f) , ( SH * 0.22f) , ( SH * 0.22f) );
		cameraVec = cameraPos.transform.position;
		SPlayerProperties.loadPlayerProperties();
		// Must run before clockFG.width is read below, because the texture fields are only filled
		// there.
		loadResources();
		startTime = 10f;
		clockFGMaxWidth = clockFG.width;
		currentHealth = 1000;
		// Health bar metrics scale with screen height; at SH 720 the bar is (int)239.04 = 239 px
		// wide and 36 px tall.
		btnHealthWidth = (int)(SH* 0.332f);
		btnHealthHeight = (int)(SH* 0.05f);
		btnHealthX = (int)(SH* 0.12f);
		btnHealthY = (int)(SH * 0.02f);

		// Style 0 is used for the HUD counts, style 1 for the ∞ label and style 2 for the Paused
		// and Mission Failed titles, so their sizes follow the screen.
		guiSkin.customStyles[0].fontSize = (int)( SH * 0.035f);
		guiSkin.customStyles[1].fontSize = (int)( SH * 0.055f);
		guiSkin.customStyles[2].fontSize = (int)( SW * 0.05f);
	}

	/// <summary>
	/// Loads each HUD texture by name through Resources.Load; a missing asset leaves its field
	/// null.
	/// </summary>
	public virtual void loadResources()
	{
		texPause = (Texture)(Resources.Load("texPause" , typeof(Texture))) ;
		texFire = (Texture)(Resources.Load("texFire" , typeof(Texture))) ;
		texReload = (Texture)(Resources.Load("texReload" , typeof(Texture))) ;
		texSnipper = (Texture)(Resources.Load("texSnipper" , typeof(Texture))) ;
		texRL = (Texture)(Resources.Load("texRL" , typeof(Texture))) ;
		texSecGun = (Texture)(Resources.Load("texSecGun" , typeof(Texture))) ;
		texDifGun = (Texture)(Resources.Load("texDifGun" , typeof(Texture))) ;
		texStand = (Texture)(Resources.Load("texStand" , typeof(Texture))) ;
		texSit = (Texture)(Resources.Load("texSit" , typeof(Texture))) ;
		targetPointer = (Texture)(Resources.Load("targetPointer" , typeof(Texture))) ;
		texDReload = (Texture)(Resources.Load("texDReload" , typeof(Texture))) ;
		clockBG = (Texture)(Resources.Load("clockBG" , typeof(Texture))) ;
		clockFG = (Texture)(Resources.Load("clockFG" , typeof(Texture))) ;
		texResume = (Texture)(Resources.Load("texResume" , typeof(Texture))) ;
		texRestart = (Texture)(Resources.Load("texRestart" , typeof(Texture))) ;
		texMenu = (Texture)(Resources.Load("texMenu" , typeof(Texture))) ;
		texBG = (Texture)(Resources.Load("texBG" , typeof(Texture))) ;

	}

	public void Update()
	{
			// Caps health at 999. The empty statement does nothing below 1000, and any value of
			// 1000 or more, such as the 1000 set by a Health pickup in checkHit, becomes 999 on
			// the next frame.
			if (SPlayerProperties.playerHealth < 1000 );
			else SPlayerProperties.playerHealth = 999 ;

			currentHealth = SPlayerProperties.playerHealth;
            // Other scripts read these static copies, so they are pushed every frame, not only
            // when they change.
            FPSController.isSnipper = PlayerRotation.isSnipper;
            FPSController.currentHealth = SPlayerProperties.playerHealth;

			// While dead, the pause flags are not mirrored here; OnGUI forces them to true
			// instead.
			if(SPlayerProperties.playerHealth <= 0);
			else{
				FPSController.isPause = isPause;
				RadarSystem.isPause = isPause;
			}

			// Ignored within half a second of the last pause toggle stamped in adShowTime, and
			// never while dead.
			if ( Input.GetKeyDown(KeyCode.Escape) && !(adShowTime + 0.5f >= Time.time) && SPlayerProperties.playerHealth > 0) {
				if(!isPause)
					AdController.loadAd();
				isPause = !isPause;
				adShowTime = Time.time;
				 
			}

			// Paused and alive means nothing below needs to run. A dead player always passes, so
			// the death step is reached.
			if ( isPause && SPlayerProperties.playerHealth > 0 ) {
				return;
			}

			// Runs once thanks to healthWasFinished: it pauses, sets SelWeapon to 0 so
			// changeWeapon hides every weapon, then calls AdController.loadAd.
			if(SPlayerProperties.playerHealth <= 0 && !healthWasFinished ){
				healthWasFinished = true;
				isPause = true;
				SelWeapon = 0;
				changeWeapon();
				AdController.loadAd();
			}
}
	
	/// <summary>
	/// OnGUI runs more than once per frame, so its button checks and the touch loop run on each
	/// call. It draws the defeat screen, the live HUD or the pause menu depending on health and
	/// isPause.
	/// </summary>
	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;

		 GUI.Label(new Rect(Screen.width * 0.28f , Screen.height * 0.02f, Screen.width * 0.19f, Screen.height * 0.06f) , "Scores: "+scores,guiSkin.customStyles[11]);
		 GUI.Label(new Rect(Screen.width * 0.49f , Screen.height * 0.02f, Screen.width * 0.31f, Screen.height * 0.06f) , "Total Scores: "+bestScore,guiSkin.customStyles[11]);

		if(SPlayerProperties.playerHealth > 0 && !isSnipper)
			GUI.DrawTexture(new Rect(SW / 2 - targetPointer.width/3.7f , SH / 2 - targetPointer.height/3.4f , targetPointer.width/2 , targetPointer.height/2 ) , targetPointer);
		// Set again on every GUI call while dead, so the other scripts stay paused even though
		// Update no longer mirrors isPause.
		if(SPlayerProperties.playerHealth <= 0) /* Loose	 */
		{	
			isPause = true;
			RadarSystem.isPause = isPause;
			FPSController.isPause = isPause;
			GUI.Label(new Rect( SH * 0.5f , SH* 0.25f, SH* 0.5f, SH* 0.2f) , "Mission Failed..." , guiSkin.customStyles[2]);
			
			if(GUI.Button(new Rect ( SW* 0.36f   , SH * 0.4f , SH* 0.15f, SH* 0.17f) , string.Empty , guiSkin.customStyles[4]))
			{
				// StartCoroutine runs Load up to its first yield at once, so the activity
				// indicator is started before LoadLevel begins.
				StartCoroutine(Load());
				Application.LoadLevel ("Game");
			}
			if(GUI.Button(new Rect ( SW* 0.6f, SH * 0.4f , SH* 0.15f, SH* 0.17f) , string.Empty , guiSkin.customStyles[5]))
			{
				StartCoroutine(Load());
				Application.LoadLevel ("Menu");
			}
		}
		
		if(!isPause && SPlayerProperties.playerHealth > 0) 
		{

			// During play, the Apache(Clone) object's AudioSource follows isPlaySound; the pause
			// block below turns it off.
			if(GameObject.Find("Apache(Clone)") && !GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled && isPlaySound)
				GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled = true;
			if(!isPlaySound && GameObject.Find("Apache(Clone)") )
				GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled = false;

			// The bar width is health over 1000 times btnHealthWidth/1.23; with a width of 239 and
			// health 500 this gives 0.5 * 194.3 ≈ 97 px.
			if(SPlayerProperties.playerHealth == 1000){
				newBarWidth = SPlayerProperties.playerHealth /1000 * (btnHealthWidth/1.23f) ;
			}
			else{
				currentHealth = SPlayerProperties.playerHealth;
				newBarWidth = currentHealth /1000 * (btnHealthWidth/1.23f) ;
			}


			// Drawn before clockBG, so the background texture is painted over the fill.
			GUI.DrawTexture(new Rect( SH* 0.16f  , btnHealthY , newBarWidth , btnHealthHeight ) , clockFG);

			GUI.DrawTexture(new Rect(btnHealthX , btnHealthY , btnHealthWidth, btnHealthHeight ) , clockBG) ;

			// GUI.Button is evaluated first, so the button still draws with no rockets left; only
			// the selection is refused.
			if(GUI.Button(new Rect( SH* 0.02f ,SH* 0.133f , SH* 0.23f, SH* 0.116f ) , texRL , guiSkin.customStyles[0]) && counterRL>0)
			{
				SelWeapon = WEAPON_RL;
				changeWeapon();

			}
			GUI.Label(new Rect( SH* 0.14f ,SH* 0.215f , SH* 0.25f, SH* 0.25f ) , counterRL+"/0" , guiSkin.customStyles[0]);
			if(GUI.Button(new Rect( SH* 0.02f ,SH* 0.302f , SH* 0.23f, SH* 0.116f ) , texSecGun , guiSkin.customStyles[0]))
			{
				SelWeapon = WEAPON_GUN;
				changeWeapon();
			}
			GUI.Label(new Rect( SH* 0.105f ,SH* 0.385f , SH* 0.25f, SH* 0.25f ) , playerGunBurst+"/"+countReload , guiSkin.customStyles[0]);
			if(GUI.Button(new Rect( SH* 0.02f ,SH* 0.472f , SH* 0.23f, SH* 0.116f ) , texDifGun , guiSkin.customStyles[0]))
			{
				SelWeapon = WEAPON_TT;
				changeWeapon();
			}
			GUI.Label(new Rect( SH* 0.15f ,SH* 0.555f , SH* 0.25f, SH* 0.25f ) , DplayerGunBurst+"/" , guiSkin.customStyles[0]);
			GUI.Label(new Rect( SH* 0.205f ,SH* 0.55f , SH* 0.25f, SH* 0.25f ) , "∞" , guiSkin.customStyles[1]);

			// Scope zoom: a field of view of 10 with a full-screen overlay while isSnipper is set,
			// and 40 otherwise, applied on every GUI call.
			if(isSnipper){
				camera.fieldOfView = 10.0f;
				GUI.DrawTexture(new Rect(0, 0, SW, SH), snipper , ScaleMode.StretchToFill);
			}else
				camera.fieldOfView = 40.0f;
			if(GUI.Button(new Rect( SW- ( SH * 0.146f) ,SH* 0.401f , SH* 0.128f, SH* 0.128f ) , texSnipper , guiSkin.customStyles[0]) )
			{ 
				// Refused while the WEAPON_GUN reload runs. Turning the scope on or off always
				// switches to WEAPON_GUN.
				if(!(Time.time <= timeReload))
				{
					isSnipper = !isSnipper;
					SelWeapon = WEAPON_GUN;
					changeWeapon();
				}
			}

			// Every touch inside rectFire fires, and any touch outside it sets istexFire back to
			// true, so with two touches the last one tested decides the pressed look.
			for (var i = 0; i < Input.touchCount; ++i) {
				if ( rectFire.Contains( Input.GetTouch(i).position )) {
					FirePressed();
				}else
					istexFire = true;
			
			}
			// istexFire is false only if FirePressed ran in this pass. The fire texture is then
			// drawn 5 px up and left and slightly larger as pressed feedback, and the flag is
			// reset.
			if(!istexFire){
				istexFire = true;
				GUI.DrawTexture(new Rect( SW- ( SH * 0.237f) -5,SH* 0.6f - 5f , SH * 0.236f, SH * 0.236f ) , texFire);
			}else
				GUI.DrawTexture(new Rect( SW- ( SH * 0.237f) ,SH* 0.6f , SH * 0.216f, SH * 0.216f ) , texFire);

		}

		// Pause button. It stamps adShowTime, so an Escape press within the next half second is
		// ignored.
		if (!isPause && SPlayerProperties.playerHealth > 0)
			if(GUI.Button(new Rect(SW * 0.009f ,SH * 0.02f, SH* 0.108f , SH * 0.108f) , string.Empty ,guiSkin.customStyles[6]))
            {
                isPause = true;
				adShowTime = Time.time;
				AdController.loadAd();
            }


		// Not drawn while CharacterEnemyAI.isCheckPointsClear is true.
		if (isPause && SPlayerProperties.playerHealth > 0 && !CharacterEnemyAI.isCheckPointsClear) {
			if(GameObject.Find("Apache(Clone)"))
				GameObject.Find("Apache(Clone)").GetComponent<AudioSource>().enabled = false;

			// Sizes the skin's horizontal slider from the health bar metrics, with the thumb a
			// tenth of its width.
			guiSkin.horizontalSlider.fixedWidth = btnHealthWidth;
			guiSkin.horizontalSlider.fixedHeight = btnHealthHeight;
			guiSkin.horizontalSliderThumb.fixedWidth = btnHealthWidth * 0.1f;
			guiSkin.horizontalSliderThumb.fixedHeight = btnHealthHeight;

			GUI.Label(new Rect( SH* 0.5f  , SH* 0.25f, SH* 0.4f, SH* 0.2f) , "Paused" , guiSkin.customStyles[2]);

			if(GUI.Button(new Rect ( SW* 0.27f   , SH * 0.4f , SH* 0.15f, SH* 0.17f) , string.Empty , guiSkin.customStyles[3]))
				isPause = !isPause;
			
			if(GUI.Button(new Rect ( SW* 0.45f, SH * 0.4f , SH* 0.15f, SH* 0.17f) , string.Empty , guiSkin.customStyles[4]))
			{
				StartCoroutine(Load());
				Application.LoadLevel ("Game");
			}
			if(GUI.Button(new Rect ( SW* 0.63f, SH * 0.4f , SH* 0.15f, SH* 0.17f) , string.Empty , guiSkin.customStyles[5]))
			{
				StartCoroutine(Load());
				Application.LoadLevel ("Menu");
			}

			// Opens an external store page; the game state is left as it is.
			if ( GUI.Button(new Rect( SH* 0.5f, SH* 0.6f, SH* 0.5f , SH* 0.15f), string.Empty ,guiSkin.customStyles[10]) )
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.mellavik.commandorecoverbase");
		}
	}

	/// <summary>
	/// Handles one fire press. It marks the button pressed, then starts CameraJerk only if the
	/// selected weapon's cooldown, ammo and animation checks pass. With WEAPON_GUN or WEAPON_RL
	/// empty, it plays EmptyBurstSound at most once per DFireTime window.
	/// </summary>
	public void FirePressed()
	{
		istexFire = false;
		// While TTFire or TTReload is playing, repeat calls from the same or later GUI passes are
		// refused.
		if(SelWeapon == WEAPON_TT && DtimeReload >= 0 && DplayerGunBurst > 0 && !SPlayerProperties.GunTT.animation.isPlaying)
		{
			StartCoroutine(CameraJerk());
		}
		if(SelWeapon == WEAPON_GUN)
		{
			if(!(Time.time <= timeReload) && countReload >= 0 && playerGunBurst > 0 && !SPlayerProperties.GunMachine.animation.isPlaying)
			{
				GameObject gunEffect = (GameObject)Instantiate(gunFireFlame, gunFireFlamePos.transform.position, gunFireFlamePos.transform.rotation);
				Destroy(gunEffect,0.1f);
				StartCoroutine(CameraJerk());
			}
			// Empty magazine: the click reuses DFireTime as a one-second limiter.
			if(playerGunBurst <= 0 && !(Time.time <= DFireTime)){

				DFireTime = (int)(Time.time + 1);
				if(isPlaySound)
					AudioSource.PlayClipAtPoint(EmptyBurstSound,transform.position);
			}
		}
		if(SelWeapon == WEAPON_RL)
		{
			// With rockets left, the else branch fires at most once per DFireTime window; with
			// none, only the empty sound can play.
			if(counterRL <= 0 && !(Time.time <= DFireTime)){

				DFireTime = (int)(Time.time + 1);
				if(isPlaySound)
					AudioSource.PlayClipAtPoint(EmptyBurstSound,transform.position);
			}else if(!(Time.time <= DFireTime)){
				DFireTime = (int)(Time.time + 1);
				StartCoroutine(CameraJerk());
			}


		}
	}

	
	/// <summary>
	/// Restores every ammo counter to the values the field initializers give.
	/// </summary>
	public void reloadAmonation()
	{
		playerGunBurst = 30;
		DplayerGunBurst = 8;
		rlGunBurst = 1;
		countReload = 90;
		counterRL = 10;
	}

	/// <summary>
	/// Performs one shot for SelWeapon. For WEAPON_GUN and WEAPON_TT it never yields, so
	/// StartCoroutine runs it to the end at once; WEAPON_RL waits one second during its reload.
	/// </summary>
	public virtual IEnumerator CameraJerk () {
		if(SelWeapon == WEAPON_GUN)
		{

			SPlayerProperties.GunMachine.animation.Play("Fire");

			if(isPlaySound)
				AudioSource.PlayClipAtPoint(FireSound,transform.position);

			if(playerGunBurst > 0)
			{
				playerGunBurst -= 1;
				StartCoroutine(checkHit());
			}

			// Reloads automatically only when the load is empty, no reload is running and reserve
			// is left. With countReload at 0 the gun stays empty and FirePressed plays the empty
			// sound.
			if(!(Time.time <= timeReload) && playerGunBurst <= 0 && countReload > 0 )
			{
				ReloadWeapon();

				
			}
		}
	else if(SelWeapon == WEAPON_TT)
		{
			// Both the shot and the empty reload are skipped inside the DFireTime window.
			if(!(Time.time <= DFireTime))
			{
				DFireTime = (int)(Time.time + 0.5f);
			if(DplayerGunBurst > 0)
			{
				SPlayerProperties.GunTT.animation.Play("TTFire");

				if(isPlaySound)
					AudioSource.PlayClipAtPoint(TTFireSound,transform.position);

				StartCoroutine(checkHit());
				DplayerGunBurst -= 1;
			}
			// WEAPON_TT has no reserve: it refills 8 rounds every time the load reaches 0, which
			// the ∞ label shows.
			if(DplayerGunBurst <= 0)
			{
				ReloadWeapon();
			}
 		}
		}
		else if(SelWeapon == WEAPON_RL)
		{
			// The rocket count drops first; at 0 the HUD button refuses selection.
			counterRL -= 1;
			prefebRLPartical.gameObject.SetActive(false);
			// Spawns a copy at the template's own position and pushes it along the player's
			// forward direction. It is removed after 10 s unless checkHit removes it sooner.
			prefebRL = (GameObject)Instantiate( rlRocket, rlRocket.transform.position, rlRocket.transform.rotation ) ;
			prefebRL.rigidbody.AddForce( transform.TransformDirection( new Vector3(0,0,5000) ) );
			Destroy( prefebRL,10.0f ) ;
			// rlGunBurst starts at 1, so every shot empties it and reloads; the template is then
			// hidden for one second and shown again.
			if( rlGunBurst > 0 )
                {
                  StartCoroutine( checkHit() );
                if(isPlaySound)
                     AudioSource.PlayClipAtPoint(RLFireSound, transform.position) ;
                   rlGunBurst -= 1  ;
                } 
                if(rlGunBurst <= 0)
                {
					rlRocket.gameObject.SetActive(false);
					ReloadWeapon();
					yield return new WaitForSeconds(1);
					rlRocket.gameObject.SetActive(true);
                }

			// Checked after the one-second wait, so when the last rocket is spent the template is
			// hidden again after being re-shown.
			if(counterRL == 0)
				rlRocket.gameObject.SetActive(false);
             
    	}
	}



	/// <summary>
	/// Refills the weapon in SelWeapon. WEAPON_GUN moves 30 rounds from the reserve and locks until
	/// a whole second: Time.time 12.3 gives timeReload 16, about 3.7 s. WEAPON_TT refills 8 at no
	/// cost, and WEAPON_RL only restores rlGunBurst.
	/// </summary>
	public void ReloadWeapon()
	{

		if(SelWeapon == WEAPON_GUN)
		{
			if(isPlaySound)
				AudioSource.PlayClipAtPoint(ReloadSound,transform.position);
			SPlayerProperties.GunMachine.animation.Play("Reload");
			timeReload = (int)(Time.time + 4);
			isReloadSec = true;
			countReload -= 30;
			playerGunBurst = 30;
		}
		if(SelWeapon == WEAPON_TT)
		{
			
			SPlayerProperties.GunTT.animation.Play("TTReload");
			DplayerGunBurst = 8;
		}
		if(SelWeapon == WEAPON_RL)
		{
			prefebRLPartical.gameObject.SetActive(false);
			rlGunBurst = 1;
		}

	}


	/// <summary>
	/// Resolves one shot with a raycast through the centre of the main camera, and a miss ends it.
	/// Gun shots act at once according to the hit's tag. A WEAPON_RL shot waits half a second, then
	/// explodes at the hit point and clears tagged objects inside RLExplosionRadius.
	/// </summary>
	public virtual IEnumerator checkHit()
	{
		// Each shot keeps its own hit, so a later shot cannot move a rocket's explosion.
		RaycastHit hit;
		Ray ray = Camera.main.ViewportPointToRay( new Vector3(0.5f, 0.5f, 0) );

		if(!Physics.Raycast(ray, out hit))
				yield break;

		if(SelWeapon == WEAPON_GUN || SelWeapon == WEAPON_TT)
		{
		if (hit.collider.tag == "Enemy1") {
			// Instantiate gun effect 
			GameObject fireEffect = (GameObject)Instantiate(prefebFireEffect, hit.point, transform.rotation);
			Destroy(fireEffect, 0.25f);

			// Damage comes from the shared enemyPower, so only the enemy whose hit brings it to 0
			// or below is killed, for 10 points.
			if(SelWeapon == WEAPON_GUN)
				enemyPower -= 3;
			else
					enemyPower -= 2;

				hit.collider.gameObject.animation.Play("StandingGetHit");

				if(enemyPower <= 0)
				{
					scores += 10;
				Destroy(hit.collider.gameObject);
				// The ragdoll replaces the enemy 1.8 units below the hit point and is removed
				// after 5 s.
				GameObject enemyRegdoll = (GameObject)Instantiate(enemyRegdollPrefab, hit.point - new Vector3(0,1.8f,0), transform.rotation);
				Destroy(enemyRegdoll, 5);
				enemyPower = 6;
				}
			
			
		}else if(hit.collider.tag == "Container"){
			GameObject metalEffect = (GameObject)Instantiate(prefebMetal, hit.point, transform.rotation);
			if(isPlaySound)
				AudioSource.PlayClipAtPoint(metalSound,transform.position);
			Destroy(metalEffect, 0.25f);
		}else if(hit.collider.tag == "Health"){
			// Shooting a Health pickup costs 5 points, hides it and refills health; Update then
			// caps the 1000 at 999.
			scores -= 5;
			hit.collider.gameObject.SetActive(false);
			SPlayerProperties.playerHealth = 1000;
		}else if(hit.collider.tag == "Tower" || hit.collider.tag == "HouseObject"){
			GameObject woodEffect = (GameObject)Instantiate(prefebWood, hit.point, transform.rotation);
			Destroy(woodEffect, 0.75f);
		}else if(hit.collider.tag == "Terrain"  || hit.collider.tag == "Untagged"){
			
			GameObject terrainEffect = (GameObject)Instantiate(prefebTerrain, hit.point, transform.rotation);
			Destroy(terrainEffect, 0.75f);
		}
		}else if(SelWeapon == WEAPON_RL)
		{
			// This is the delay before the explosion and the area damage; the moving rocket copy
			// plays no part in deciding what is hit.
			yield return new WaitForSeconds (0.5f);
			GameObject explosion = (GameObject)Instantiate( prefabExplosion, hit.point,transform.rotation ) ;
			Destroy( explosion ,2 ) ;
			Collider[] colliders = Physics.OverlapSphere( hit.point,RLExplosionRadius  )  ;
			foreach( Collider c in colliders)
			{
				if( c.collider.tag=="Enemy1" )
				{
					scores += 15;
					Destroy( c.collider.gameObject ) ;
				}
			else if (c.collider.tag == "MiniTank")
				{
				scores += 50;
				Destroy (c.collider.gameObject);
					
			}
			else if ( c.collider.tag=="Heli" )
			{
				// A Heli collider scores 100 and destroys the object found by the name
				// Apache(Clone), not the collider's own object.
				scores += 100;
				Destroy( GameObject.Find("Apache(Clone)") ) ;
			}else if( c.collider.tag == "Vichel")
				{
				scores += 25;
				Destroy(c.collider.gameObject);
				}
				// This sits inside the loop, so it runs once per collider. With no colliders
				// nearby, the rocket copy is left to its 10 s timeout.
				Destroy( prefebRL,1 ) ;
			}
		}
	}



	/// <summary>
	/// Hides all three models, then shows the selected one. WEAPON_GUN and WEAPON_TT appear only
	/// after timeReload has passed, so switching during a reload leaves none visible. The gun
	/// choice is saved to PlayerPrefs as SelectedGun.
	/// </summary>
	public virtual void changeWeapon()
	{
		SPlayerProperties.GunTT.SetActive(false);
		SPlayerProperties.GunMachine.SetActive(false);
		SPlayerProperties.RL.SetActive(false);
		isRL = false;
		if(SelWeapon == WEAPON_RL)
		{
			isRL = true;
			SPlayerProperties.RL.SetActive(true);
		}
		if(SelWeapon == WEAPON_GUN && !(Time.time <= timeReload))
		{
			PlayerPrefs.SetInt("SelectedGun",2);
			PlayerPrefs.Save();
			SPlayerProperties.GunMachine.SetActive(true);
		}
		if(SelWeapon == WEAPON_TT && !(Time.time <= timeReload))
		{
			PlayerPrefs.SetInt("SelectedGun",1);
			PlayerPrefs.Save();
			SPlayerProperties.GunTT.SetActive(true);

		}
	}

	/// <summary>
	/// Starts the large Android activity indicator before a level load; the zero-second wait only
	/// makes this a coroutine.
	/// </summary>
	public virtual IEnumerator Load() {
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0); 
	}
}
