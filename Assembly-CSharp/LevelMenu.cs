/*
 * Draws the game's front menu with immediate-mode GUI: a title screen whose start button opens a
 * level picker, a quit dialog toggled by the Escape key, and a music settings panel. Awake reads
 * the saved music choice and unlock progress from PlayerPrefs and builds every on-screen rectangle
 * as fractions of the screen size. OnGUI then picks what to draw each frame from the ismanuLevel,
 * isQuite and soundSetting flags. The picker pages through levels with counter, allows Play only
 * up to unlockedLevels, and saves the chosen index under loadLevel before loading its scene.
 * Sign-in, leaderboard, achievements, ads and sharing go through androidPlugin, which Start
 * registers this menu with as leaderboard listener.
 */
using UnityEngine;
using System.Collections.Generic;


public class LevelMenu : MonoBehaviour, ILeaderboardListener {
	
	/// <summary>
	/// Button sizes as fractions of the screen; Awake multiplies them by the screen width or
	/// height, so 0.14 on a 1280-pixel-wide screen gives a 179.2-pixel button.
	/// </summary>
	public float playBtnWidth =0.14f;
	public float playBtnHeight=0.26f;
	public float levelBtnWidth =0.14f;
	public float levelBtnHeight=0.26f;
	public float backBtnWidth =0.26f;
	public float backBtnHeight=0.26f;
	public float left=0.2f,top=0.2f,width=0.2f,height=0.2f;
	public float localSpeed=5.0f;
	public string textmoregame;
	
	
	public Texture2D TitleImg,musicOnText,musicoffText,txtQuit;
	public Texture bg;
	public List<Levels> levels = new List<Levels>();
	/// <summary>
	/// Minimum unlocked level index applied in Awake; 0 turns it off, otherwise it raises a lower
	/// saved value.
	/// </summary>
	public int defaultUnlockedLavels=0;
	public Texture2D LevelLocked;
	/// <summary>
	/// Set to True to load unlocaked levelsumber from PlayerPrefs
	/// </summary>
	public bool showLatestLavel = false;
	public GUISkin skins;
	/// <summary>
	/// Highest playable level index, zero-based; Awake keeps it within 0 to levels.Count-1, and the
	/// picker shows Play only while counter does not exceed it.
	/// </summary>
	private int unlockedLevels=1;//for level
	/// <summary>
	/// Once the start button sets this, OnGUI draws only the level picker, and nothing here clears
	/// it again.
	/// </summary>
	private bool ismanuLevel=false;
	/// <summary>
	/// Index into levels of the entry the picker currently shows.
	/// </summary>
	public int counter=0;
	/// <summary>
	/// Shows the quit dialog; Escape toggles it, EXIT sets it and No clears it.
	/// </summary>
	private bool isQuite=false;

	
	private Rect rectPlay,rectLavelBg,PlayBg, rectLavelTexture,misObj;

	//main screen
	private bool isMusicOn;
	private Rect recFullScreen, recTitle,   recStartGame;
	public Texture2D  SettingBg;
	private bool soundSetting=false;
	//quit
	private Rect recQuitBg, recExitTitle, recExitYes, recExitNo;
	private Rect recShareApp;
	private Rect recRateUs;
	
	private Rect  recSettingBg,recSettingMusic,recCloseSetting;
	public AndroidPlugin androidPlugin;
	private Rect recExitText;
	private Rect recMoreApps,recSettings,recSignPosition,recLeaderboard,recAchivements,recMoreGames;
	public string ExitText="Do you want to exit?";
	void ILeaderboardListener.loginSuccessfully(){
	}
	void ILeaderboardListener.loginCanceled(){
	}
	void ILeaderboardListener.noNetwork(){
	}
	/// <summary>
	/// Once the plugin reports a connected player, Global.UPDATE_LEADERBOARD is called with the
	/// plugin; the other listener callbacks do nothing.
	/// </summary>
	void ILeaderboardListener.onConnected(string displayName, bool hasHiResImage, string hiResImageUrl, bool hasIconImage , string iconImageUrl){
		Global.UPDATE_LEADERBOARD(androidPlugin);
	}

	private Rect recNextLevel,recPrevLevel;
	private Levels level;
	/// <summary>
	/// Field initializers capture the screen size at construction; Awake reads it again before
	/// building the rectangles.
	/// </summary>
	float SW=Screen.width;
	float SH=Screen.height;

	void Awake(){
		SW=Screen.width;
		SH=Screen.height;
		// The music choice is stored as the string True or False and counts as on when nothing is
		// saved.
		isMusicOn=PlayerPrefs.GetString("MusicOn","True")=="True"?true:false;
		unlockedLevels=PlayerPrefs.GetInt("unlockedLevels",0);
		// Only a larger default wins: saved 2 with default 5 gives 5, saved 7 with default 5 stays
		// 7.
		if(defaultUnlockedLavels>0&& defaultUnlockedLavels > unlockedLevels) {
			unlockedLevels=defaultUnlockedLavels;
		}
		if(unlockedLevels<0){
			PlayerPrefs.SetInt("unlockedLevels",0);
			PlayerPrefs.Save();
			unlockedLevels=0;
		}
		// Keeps the index inside the list: with 4 levels a saved 9 becomes 3, while an empty list
		// yields -1, which the picker's guard later catches.
		if(unlockedLevels>levels.Count-1){
			unlockedLevels=levels.Count-1;
		}
		if(showLatestLavel){
			counter=unlockedLevels;
		}
		// Centres the Play button vertically inside PlayBg: on a 720-pixel-high screen PlayBg
		// starts at 85, and the button at 85 + (108 - 93.6) = 99.4.
		rectPlay = new Rect((SW/2-SW*0.02f/2)+SW*0.15f-playBtnWidth/2
			                              ,SH*0.25f/2-5+(SH*0.3f/2-SH*playBtnHeight/2),SW*playBtnWidth,SH*playBtnHeight);
		rectLavelTexture = new Rect(SW*0.5f,SH*0.3f/2,SW*levelBtnWidth,SH*levelBtnHeight);
		PlayBg = new Rect(SW/2-SW*0.02f/2,SH*0.25f/2-5,SW*0.3f,SH*0.3f);
		misObj = new Rect(SW/2-SW*0.02f/2,SH*0.3f+SH*0.3f/2,SW*0.3f,SH*0.3f);
		rectLavelBg= new Rect(SW/2-SW*0.3f/2,10,SW*0.6f,SH*0.65f);

		recFullScreen = new Rect(0,0,Screen.width,Screen.height);
		recTitle = new Rect(SW*0.34f,SH*0.3f,SW*0.6f,SH*0.53f);

		// Subtracting negative fractions moves the start button right of and below centre: on
		// 1280x720 it lands at x 1049.6, y 468.
		recStartGame = new Rect((SW/2-SW*-0.64f/2), (SH/2-SH*-0.30f/2), SW*0.11f,SH*0.2f);

		
		recQuitBg = new Rect(SW/2-SW*0.3f/2,10,SW*0.6f,SH*0.65f);
		recExitTitle = new Rect((SW/2-SW*0.3f/2)+SW*0.4f/2,70,SW*0.2f,SW*0.3f);
		recExitYes = new Rect(SW*0.44f,SH*0.30f,SW*0.15f,SH*0.17f);
		recExitNo = new Rect(SW*0.76f,SH*0.3f,SW*0.15f,SH*0.17f);
		recShareApp = new Rect((SW/2-SW*0.3f/2)+SW*0.17f/2,10+SH*0.7f-SH*0.23f,SW*0.2f,SH*0.15f);
		recRateUs = new Rect((SW/2-SW*0.3f/2)+SW*0.6f-SW*0.25f,10+SH*0.7f-SH*0.23f,SW*0.2f,SH*0.15f);
		
		recSettingBg=new Rect(SW/2-SW*0.3f/2,10,SW*0.6f,SH*0.65f);
		recSettingMusic=new Rect((SW/2-SW*0.3f/2)+SW*0.6f/2-SW*0.15f/2,10+SH*0.6f/2-SH*0.2f/2,SW*0.15f,SH*0.3f);
		recCloseSetting=new Rect((SW/2-SW*0.3f/2)+SW*0.6f-SW*0.1f,30,SW*0.07f,SH*0.11f);

		
		recExitText = new Rect((SW/2-SW*0.3f/2)+SW*0.6f-SW*backBtnWidth,10+SH*0.6f+55,SW*backBtnWidth,SH*backBtnHeight);
		recMoreApps = new Rect((SW/2-SW*0.3f/2)+SW*0.6f-SW*backBtnWidth-SW*backBtnWidth-40,10+SH*0.6f+55,SW*backBtnWidth,SH*backBtnHeight);
		recSettings = new Rect(SW*0.06f,20+SH*0.28f,SW*0.2f,SH*0.14f);
		recSignPosition = new Rect(SW*0.06f,20+SH*0.42f,SW*0.2f,SH*0.14f);
		recLeaderboard  = new Rect(SW*0.06f,20,SW*0.25f,SH*0.14f);
		recAchivements  = new Rect(SW*0.06f,20+SH*0.14f,SW*0.23f,SH*0.14f);
		recMoreGames = new Rect((SW/2-SW*0.02f/2)+SW*0.15f-SW*0.20f/2
			                              ,SH*0.25f/2-5+(SH*0.3f/2-SH*0.20f/2),SW*0.2f,SH*0.2f);
		recNextLevel = new Rect(SW*0.855f,SH*0.13f/2,SW*0.07f,SH*0.4f);
		
		recPrevLevel = new Rect(SW*0.38f,SH*0.13f/2,SW*0.07f,SH*0.42f);
	}
	// Use this for initialization
	void Start () {
		// Shows a banner, preloads the interstitial that ShowAdmobInstertitial later shows, and
		// registers for sign-in callbacks.
		androidPlugin.ShowAdmobBanner();
		androidPlugin.LoadAdmobIntertial();
		androidPlugin.setLeaderboardListener(this);
	}
	
	// Update is called once per frame
	void Update () {

		// GetKeyDown fires once per press, so each Escape press flips the quit dialog on or off.
		if(Input.GetKeyDown(KeyCode.Escape) ) {
			isQuite=!isQuite;
		}
	}
	private bool isAdmobIntersialIsShowingOnEnd=false;
	void OnGUI () {
		// Once chosen, the picker takes over the whole frame and draws its own quit dialog.
		if(ismanuLevel) {
			ManueLevel();

			return;
		}

		if(isQuite) {
			GUI.DrawTexture(recFullScreen , bg);
			QuitDialog();
		}
		else{
			// Re-arms the quit dialog's interstitial, so it is scheduled once each time the dialog
			// opens.
			isAdmobIntersialIsShowingOnEnd=false;
			GUI.DrawTexture(recFullScreen , bg);
			GUI.DrawTexture(recTitle , TitleImg);
			if(GUI.Button (recStartGame, "",skins.customStyles[9])){
				if(isMusicOn) {
					audio.Play();
				}
				// Invoke calls the method by name after a random 0.1 to 2 second delay, so the
				// string must match the method name.
				Invoke("ShowAdmobInstertitial",Random.Range(0.1f,2));
				ismanuLevel=true;

			}
		}
	}
	void ShowAdmobInstertitial(){		
		androidPlugin.ShowAdmobIntertial();
		
	}
	void QuitDialog(){
		// OnGUI runs several times per frame, so this flag limits the delayed interstitial to one
		// schedule per opening of the dialog.
		if(!isAdmobIntersialIsShowingOnEnd){
			isAdmobIntersialIsShowingOnEnd=true;
			Invoke("ShowAdmobInstertitial",Random.Range(0.5f,1.5f));
			
		}
		GUI.DrawTexture(recQuitBg , txtQuit);
		GUI.Label(recExitTitle , ExitText, skins.customStyles[23]);
		if(GUI.Button (recExitYes, "Yes",skins.customStyles[27])){
			if(isMusicOn) {
				audio.Play();
			}
			// Starts the loading indicator before the application quits.
			Load();
			Application.Quit();
		}
		if(GUI.Button (recExitNo, "No",skins.customStyles[27])){
			if(isMusicOn) {
				audio.Play();
			} 
			isQuite=false;
		}
		if(GUI.Button(recShareApp, "SHARE APP", skins.customStyles[25])){
			ShareApp(androidPlugin);
		}
		if(GUI.Button(recRateUs, "RATE APP", skins.customStyles[25])){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.commandorecoverbase");
		}
		// Closes the settings panel while the dialog is up, so dismissing the dialog returns to
		// the picker's main buttons.
		soundSetting=false;


	}
	void ManueLevel(){
		// Assigning the skin makes controls drawn without an explicit style use it.
		GUI.skin =  skins;
		GUI.DrawTexture(recFullScreen , bg);

		if(isQuite) {
			QuitDialog();
		}
		else{
			isAdmobIntersialIsShowingOnEnd=false;
			if(soundSetting) {
				GUI.DrawTexture(recSettingBg , SettingBg);
				// The toggle pauses or resumes all audio through AudioListener.pause and saves the
				// choice at once; the button shows the texture for the current state.
				if(isMusicOn) {
					if(GUI.Button(recSettingMusic, musicOnText ,skins.customStyles[0])){
						AudioListener.pause = true;
						PlayerPrefs.SetString("MusicOn","False");
						PlayerPrefs.Save();
						isMusicOn=false;
					}
				} else{
					if(GUI.Button(recSettingMusic, musicoffText ,skins.customStyles[0])){			
						AudioListener.pause = false;
						audio.Play();
						PlayerPrefs.SetString("MusicOn","True");
						PlayerPrefs.Save();
						isMusicOn=true;
					}
				}
				if(GUI.Button(recCloseSetting , "✕" , skins.customStyles[22])){
					if(isMusicOn) {
						audio.Play();
					}
					soundSetting=false;
				}


			} else{
				if(GUI.Button(recExitText , "EXIT",skins.customStyles[24])){
					if(isMusicOn) {
						audio.Play();
					}
					isQuite=true;
				}
				
				
				if(GUI.Button(recMoreApps , "MOREAPPS",skins.customStyles[24])){
					if(isMusicOn) {
						audio.Play();
					}
					Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
				}
				if(GUI.Button(recSettings , "SETTING",skins.customStyles[26])){
					if(isMusicOn) {
						audio.Play();
					}
					soundSetting=true;
				}
				// The sign button has three states: while a login is in progress, pressing it
				// calls signIn again; when signed in it signs out; otherwise it signs in.
				if(androidPlugin.isLoginInProcess()){
					if(GUI.Button(recSignPosition, "PROCESSING...",skins.customStyles[26])){
						if(isMusicOn) {
							audio.Play();
						}
						androidPlugin.signIn();
					}
				}else{
					if(androidPlugin.isSignedIn()) {
						if(GUI.Button(recSignPosition, "SIGN OUT",skins.customStyles[26])){
							if(isMusicOn) {
								audio.Play();
							}
							androidPlugin.signOut();
						}
					} else{
						if(GUI.Button(recSignPosition, "SIGN IN",skins.customStyles[26])){
							if(isMusicOn) {
								audio.Play();
							}
							androidPlugin.signIn();
						}
					}
				}
				if(GUI.Button(recLeaderboard, "LEADER BOARD",skins.customStyles[26])){
					if(isMusicOn) {
						audio.Play();
					}
					androidPlugin.showLeaderboard("LEADERBOARD_ID_PLACEHOLDER");
				}
				if(GUI.Button(recAchivements, "ACHIVEMENT",skins.customStyles[26])){
					if(isMusicOn) {
						audio.Play();
					}
					androidPlugin.showAchievements();
				}
				// With no levels, or with counter made negative by the clamp on an empty list,
				// only the side buttons are drawn and the message is logged every frame.
				if(levels == null || levels.Count == 0 || counter < 0) {
					print("Please set levels.");
					return;
				}
				level = levels[counter];		
				GUI.DrawTexture(rectLavelBg , level.levelBackground );
				GUI.DrawTexture(PlayBg , level.PlayBackground );
				GUI.DrawTexture(rectLavelTexture , level.levelTexture );
				GUI.Label(misObj , level.missionObjective,skins.customStyles[20]);

				// Indices count from zero, so unlockedLevels 2 allows Play on entries 0, 1 and 2;
				// higher entries show the locked texture, or a more-games link at index 10.
				if(unlockedLevels>=counter){
					if(GUI.Button (rectPlay, "",skins.customStyles[9])){
						if(isMusicOn) {
							audio.Play();
						}
						if(level.showLoadProgress){
							Load();
						}
						// The index is saved before the scene named by this entry is loaded.
						SetSelectedLevel(counter);
						Application.LoadLevel(level.sceneNameToLoad);
					}
				}else{
					if(counter==10){
						if(GUI.Button(recMoreGames, "MORE GAMES",skins.customStyles[26])){
							if(isMusicOn) {
								audio.Play();
							}
							Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
						}
					}else{
						GUI.DrawTexture (rectPlay,LevelLocked);
					}
				}
				
				// The arrows keep counter within 0 to levels.Count-1: Next is hidden on the last
				// entry and Prev on the first.
				if(counter<levels.Count-1){
					if(GUI.Button(recNextLevel,"",skins.customStyles[8])){
						if(isMusicOn) {
							audio.Play();
						}
						counter++;
					}
				}
				if(counter>0){
					if(GUI.Button(recPrevLevel,"" ,skins.customStyles[10])){
						if(isMusicOn) {
							audio.Play();
						}
						counter--;
						if(counter<0){
							Load();
							Application.LoadLevel("Menu");
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Shares the app's store link; the main menu's Share button uses it too.
	/// </summary>
	public static void ShareApp(AndroidPlugin androidPlugin){
		// The share text ends with the saved bestScore, which is 0 when none is saved.
		androidPlugin.Share("Sniper Commando War 3D","Hi, check this Sniper Commando War 3D Game. https://play.google.com/store/apps/details?id=com.example.commandorecoverbase  My Total Scores: "+PlayerPrefs.GetInt("bestScore",0));
	}

	void SetSelectedLevel(int level){
		// PlayerPrefs.Save writes the value straight away rather than waiting for the application
		// to exit.
		PlayerPrefs.SetInt("loadLevel", level);
		PlayerPrefs.Save();
	}
	
	void Load(){		
		// Starts the large handheld activity indicator; callers use it before loading a scene or
		// quitting.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
	}
	
	[System.Serializable]
	public class Levels {
		public string sceneNameToLoad;
		public Texture2D levelTexture;
		public Texture2D levelBackground;
		public Texture2D PlayBackground;
		public string missionObjective;
		public bool showLoadProgress=true;
	}
}
