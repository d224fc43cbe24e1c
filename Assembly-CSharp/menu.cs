/*
 * Draws the main menu with Unity's immediate-mode GUI: music and sound toggles, a mission button,
 * store and share buttons, and an exit confirmation screen. Settings live in PlayerPrefs as the
 * strings "True" and "False". Start normalizes both keys, OnGUI flips them on click, and Update
 * reads MusicOn each frame to switch MenuAudio. The static isQuit flag, toggled by Escape in
 * Update, chooses which screen OnGUI draws.
 */
using UnityEngine;
using System;

[Serializable]
public class menu : MonoBehaviour
{

	bool isPause;
	#pragma warning disable 0169

	Texture2D mainMenuBtnBG;
	Texture missionBtn, helpBtn, helpText, startBtn, instructionBG, backText, musicOnText, musicOffText, texShare, texRateUs, texApp, texSoundOn, texSoundOff, texTitle, texBG, texQuit, texTryMe;

	#pragma warning restore 0169
	[NonSerialized]
	public static bool isQuit;
	[NonSerialized]
	public static bool isPlay = true;
	public GUISkin mySkin;
	public int playerHealth;
	public AndroidPlugin androidPlugin;

	#region Vars

	float SW, SH;
	Rect rectTryMe;
	bool istexTryMe;

	#endregion Vars
	public void  Start ()
	{

		#region SaveData


		// Any stored value other than "False", including a missing key, is rewritten as "True", so
		// later checks only meet these two values.
		if (PlayerPrefs.GetString("MusicOn") == "False") 
		{
			PlayerPrefs.SetString("MusicOn", "False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("MusicOn", "True");
			PlayerPrefs.Save();
		}

		if (PlayerPrefs.GetString("SoundOn") == "False") 
		{
			PlayerPrefs.SetString("SoundOn", "False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("SoundOn", "True");
			PlayerPrefs.Save();
		}

		#endregion SaveData

		LoadMyResources();
	}

	public void  Update ()
	{
		// Escape opens the exit screen from the menu and closes it again on a second press.
		if (Input.GetKeyDown(KeyCode.Escape))
			isQuit = !isQuit;


		// Read every frame, so a toggle clicked in OnGUI switches the audio object on the next
		// Update.
		if (PlayerPrefs.GetString("MusicOn") == "True")
			MenuAudio.gameObject.SetActive(true);
		if (PlayerPrefs.GetString("MusicOn") == "False")
			MenuAudio.gameObject.SetActive(false);


	}
	public GameObject MenuAudio;
	bool isAdBefExitIsShowing;
	public void Awake()
	{
		// Cached once, so most layout in OnGUI does not follow a later resolution change.
		SW = Screen.width;
		SH = Screen.height;

		// This is a bottom-left square with a side of 25.6% of the height. At 1080 pixels high,
		// the side is about 276.5 and the top is at about 803.5.
		rectTryMe = new Rect(0, Screen.height - Screen.height * 0.256f, Screen.height * 0.256f, Screen.height * 0.256f);
		istexTryMe = true;

	}
	public void  OnGUI ()
	{
		#region Skin
		GUI.skin = mySkin;
		#endregion Skin

		GUI.DrawTexture( new Rect(SH * 0.30f, SH*0.02f, SW* 0.7f, SH*0.316f), texTitle);
		if (!isQuit)
		{

			#region MUSIC
			if (PlayerPrefs.GetString("MusicOn") == "True") 
			{
				// Right-column buttons are sized from the height so they keep their shape across
				// aspect ratios. The texture shows the current state, and a click saves the
				// opposite value at once.
				if( GUI.Button( new Rect(SW-SH*0.18f, SH*0.30f, SH*0.15f, SH*0.196f), musicOnText, mySkin.customStyles[0]))
				{
					PlayerPrefs.SetString("MusicOn", "False");
					PlayerPrefs.Save();
				}
			}
			else 
			{
				if( GUI.Button( new Rect(SW-SH*0.18f, SH*0.30f, SH*0.15f, SH*0.196f), musicOffText, mySkin.customStyles[0])) 
				{
					PlayerPrefs.SetString("MusicOn", "True");
					PlayerPrefs.Save();

				}
			}
			#endregion
			#region SOUND
			if (PlayerPrefs.GetString("SoundOn") == "True") 
			{
				if( GUI.Button( new Rect(SW-SH*0.18f, SH*0.53f, SH*0.15f, SH*0.196f), texSoundOn, mySkin.customStyles[0]))
				{
					PlayerPrefs.SetString("SoundOn", "False");
					PlayerPrefs.Save();
				}
			}
			else 
			{
				if( GUI.Button( new Rect(SW-SH*0.18f, SH*0.53f, SH*0.15f, SH*0.196f), texSoundOff, mySkin.customStyles[0])) 
				{
					PlayerPrefs.SetString("SoundOn", "True");
					PlayerPrefs.Save();

				}
			}
			#endregion

			#region Mision
			// The cast yields null if no MenuHandler sits on this GameObject, and the call then
			// throws.
			if (GUI.Button( new Rect(SW * 0.42f, SH * 0.40f, SH * 0.296f, SH * 0.182f), missionBtn, mySkin.customStyles[0]))
			{
					(GetComponent (typeof(MenuHandler)) as MenuHandler).SecondMenu ();
					isPlay = true;
			}
			#endregion
			#region APP
			if (GUI.Button(new Rect(Screen.height*0.03f, Screen.height * 0.30f, Screen.height * 0.15f, Screen.height*0.196f), texApp, mySkin.customStyles[0]))
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
			#endregion
			#region SHare
			if (GUI.Button(new Rect(Screen.height*0.03f, Screen.height * 0.53f, Screen.height * 0.15f, Screen.height*0.196f), texShare, mySkin.customStyles[0]))
			{
				LevelMenu.ShareApp(androidPlugin);
			}
			#endregion
			// The flag is cleared while the menu shows, so it is set again whenever the exit
			// screen next opens.
			isAdBefExitIsShowing = false;
		}
		else
		{
			if(!isAdBefExitIsShowing)
				isAdBefExitIsShowing = true;
			GUI.DrawTexture( new Rect(0, 0, SW, SH), texBG);
			GUI.DrawTexture( new Rect(SW * 0.25f, SH * 0.30f, SW * 0.5f, SH * 0.421f), texQuit);

			#region YEs
			// The Yes and No buttons are blank and drawn over the lower part of the texQuit image,
			// so the image supplies their labels.
			if (GUI.Button(new Rect(SW * 0.26f, SH * 0.30f + SH * 0.28f, SH * 0.25f, SH * 0.13f), string.Empty, mySkin.customStyles[0]))
				Application.Quit();
			#endregion

			#region No
			if (GUI.Button(new Rect(SW * 0.26f + SW * 0.335f, SH * 0.30f + SH * 0.28f, SH * 0.25f, SH * 0.13f), string.Empty, mySkin.customStyles[0]))
				isQuit = false;
			#endregion

		}


	}

	/// <summary>
	/// Assets are looked up by name under a Resources folder, and a name that is not found leaves
	/// its field null.
	/// </summary>
	public void  LoadMyResources ()
	{
		mainMenuBtnBG = (Texture2D)Resources.Load("buttonsBg", typeof(Texture2D));

		missionBtn = (Texture)Resources.Load("missionBtn", typeof(Texture));
		helpBtn = (Texture)Resources.Load("helpBtn", typeof(Texture));
		helpText = (Texture)Resources.Load("HelpScreen", typeof(Texture));
		instructionBG = (Texture)Resources.Load("instructionBG", typeof(Texture));
		musicOnText = (Texture)Resources.Load("musicOn", typeof(Texture));
		musicOffText = (Texture)Resources.Load("musicOff", typeof(Texture));
		texShare = (Texture)Resources.Load("texShare", typeof(Texture));
		texRateUs = (Texture)Resources.Load("texRate", typeof(Texture));
		texApp = (Texture)Resources.Load("texApp", typeof(Texture));
		texSoundOn = (Texture)Resources.Load("texSoundOn", typeof(Texture));
		texSoundOff = (Texture)Resources.Load("texSoundOff", typeof(Texture));
		texTitle = (Texture)Resources.Load("texTitle", typeof(Texture));
		texBG = (Texture)Resources.Load("texBG", typeof(Texture));
		texQuit = (Texture)Resources.Load("texQuit", typeof(Texture));
		texTryMe = (Texture)Resources.Load("texTryMe", typeof(Texture));
	}

	public void  Load ()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
	}
}
