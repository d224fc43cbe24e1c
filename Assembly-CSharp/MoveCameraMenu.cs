/*
 * Shows the level-select screen, where counter is the level on display and starts at the highest
 * unlocked level. OnGUI draws that level's title, a play button if it is unlocked or a lock image
 * if not, and arrows that step counter. Playing stores the index under loadLevel, saves the
 * preferences and loads the Game scene. Escape and the top-left button call MenuHandler.FirstMenu
 * on this same object.
 */
using UnityEngine;

public class MoveCameraMenu : MonoBehaviour {
	
	public GameObject menuAudio;
	
	/// <summary>
	/// The textures GameLevel1 to Gamelevel10 are the titles shown at counter 0 to 9. LevelLocked
	/// replaces a locked level's play button.
	/// </summary>
	public Texture GameLevel1,Gamelevel2,Gamelevel3,GameLevel4,Gamelevel5,Gamelevel6,Gamelevel7,
	Gamelevel8,Gamelevel9,Gamelevel10,LevelLocked;
	float SW, SH;
	public GUISkin skins;
	
	public int counter;
	public float localSpeed= 5.0f;
	/// <summary>
	/// Read once in Start. Level n's play button needs this to be at least n.
	/// </summary>
	private int unlockedLevels;

	/// <summary>
	/// Screen size is read once here, at Awake, and every rect below scales from these two values.
	/// </summary>
	public void Awake()
	{
		SW = Screen.width;
		SH = Screen.height;
	}
	
	public void Start () 
	{
		// The default of 0 leaves only level 0 playable at first launch. counter starts here, so
		// the screen opens on the newest unlocked level.
		unlockedLevels = PlayerPrefs.GetInt("unlockedLevels",0);
		counter=unlockedLevels;
		
		
		// If MusicOn is missing or holds any other text, neither check matches, and the audio
		// object keeps its state from the scene.
		if(PlayerPrefs.GetString("MusicOn") == "True")
		menuAudio.gameObject.SetActive(true);
		
		if(PlayerPrefs.GetString("MusicOn") == "False")
		menuAudio.gameObject.SetActive(false);
	}
	
	public void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))		
		(GetComponent(typeof(MenuHandler)) as MenuHandler).FirstMenu();
	}
	
	public void OnGUI () 
	{
		GUI.skin = skins;
		
		// The x and y offsets both scale from SW: at a width of 1280 each is about 9 pixels.
		if(GUI.Button(new Rect (SW*0.007f,SW*0.007f,SW*0.08f,SH*0.13f),"",skins.customStyles[7]))
		(GetComponent(typeof(MenuHandler)) as MenuHandler).FirstMenu();
		
		// Level 0 has no unlock check, so its play button is always shown.
		if(counter==0)
		{  
			if(GUI.Button(new Rect (SW*0.400f,SH*0.33f,SW*0.25f,SH*0.13f),"",skins.customStyles[9]))
			{ 
				// Load starts the spinner. The level index is saved before LoadLevel switches
				// scenes.
				Load();
				PlayerPrefs.SetInt("loadLevel",0);
				PlayerPrefs.Save();
		  		Application.LoadLevel("Game");
			}
		}
		else if(counter==1)
		{
			// Levels 1 to 9 repeat this pattern. When a level is locked, a narrower lock image
			// from SW*0.46 to SW*0.56 is drawn inside the span of the play button instead.
			if(unlockedLevels>=1)
			{
			if(GUI.Button(new Rect (SW*0.400f,SH*0.33f,SW*0.25f,SH*0.13f),"",skins.customStyles[9]))
				{
					Load();
					PlayerPrefs.SetInt("loadLevel",1);
					PlayerPrefs.Save();
		  			Application.LoadLevel("Game");
				}
			}
			else
			{
			GUI.DrawTexture(new Rect(SW*0.46f,SH*0.33f,SW*0.1f,SH*0.13f),LevelLocked);
			}
		}
		
		else if(counter==2)
		{
			if(unlockedLevels>=2)
			{
				if(GUI.Button(new Rect (SW*0.400f,SH*0.33f,SW*0.25f,SH*0.13f),"",skins.customStyles[9]))
				{
					Load();
					PlayerPrefs.SetInt("loadLevel",2);
					PlayerPrefs.Save();
		  			Application.LoadLevel("Game");
				}
			}
			else 
			{
			GUI.DrawTexture(new Rect(SW*0.46f,SH*0.33f,SW*0.1f,SH*0.13f),LevelLocked);
			}
		}
		
		else if(counter==3)
		{
			if(unlockedLevels>=3)
			{
				if(GUI.Button(new Rect (SW*0.400f,SH*0.33f,SW*0.25f,SH*0.13f),"",skins.customStyles[9]))
				{
					Load();
					PlayerPrefs.SetInt("loadLevel",3);
					PlayerPrefs.Save();
		  			Application.LoadLevel("Game");
				}
			}
			else 
			{
			GUI.DrawTexture(new Rect(SW*0.46f,SH*0.33f,SW*0.1f,SH*0.13f),LevelLocked);
			}
		}
		
		else if(counter==4)
		{
			if(unlockedLevels>=4)
			{
				if(GUI.Button(new Rect (SW*0.400f,SH*0.33f,SW*0.25f,SH*0.13f),"",skins.customStyles[9]))
				{ 
					Load();
					PlayerPrefs.SetInt("loadLevel",4);
					PlayerPrefs.Save();
		  			Application.LoadLevel("Game");
				}
			}
			else 
			{
			GUI.DrawTexture(new Rect(SW*0.46f,SH*0.33f,SW*0.1f,SH*0.13f),LevelLocked);
			}
		}
		
		else if(counter==5)
		{
			if(unlockedLevels>=5)
			{
				if(GUI.Button(new Rect (SW*0.400f,SH*0.33f,SW*0.25f,SH*0.13f),"",skins.customStyles[9]))
				{
					Load();
					PlayerPrefs.SetInt("loadLevel",5);
					PlayerPrefs.Save();
		  			Application.LoadLevel("Game");
				}
			}
			else 
			{
			GUI.DrawTexture(new Rect(SW*0.46f,SH*0.33f,SW*0.1f,SH*0.13f),LevelLocked);
			}
		}
		
		else if(counter==6)
		{
			if(unlockedLevels>=6)
			{
				if(GUI.Button(new Rect (SW*0.400f,SH*0.33f,SW*0.25f,SH*0.13f),"",skins.customStyles[9]))
				{ 
					Load();
					PlayerPrefs.SetInt("loadLevel",6);
					PlayerPrefs.Save();
		  			Application.LoadLevel("Game");
				}
			}
			else 
			{
			GUI.DrawTexture(new Rect(SW*0.46f,SH*0.33f,SW*0.1f,SH*0.13f),LevelLocked);
			}
		}
		
		else if(counter==7)
		{
			if(unlockedLevels>=7)
			{
				if(GUI.Button(new Rect (SW*0.400f,SH*0.33f,SW*0.25f,SH*0.13f),"",skins.customStyles[9]))
				{
					Load();
					PlayerPrefs.SetInt("loadLevel",7);
					PlayerPrefs.Save();
		  			Application.LoadLevel("Game");
				}
			}
			else 
			{
			GUI.DrawTexture(new Rect(SW*0.46f,SH*0.33f,SW*0.1f,SH*0.13f),LevelLocked);
			}
		}
		
		else if(counter==8)
		{
			if(unlockedLevels>=8)
			{
				if(GUI.Button(new Rect (SW*0.400f,SH*0.33f,SW*0.25f,SH*0.13f),"",skins.customStyles[9]))
				{ 
					Load();
					PlayerPrefs.SetInt("loadLevel",8);
					PlayerPrefs.Save();
		  			Application.LoadLevel("Game");
				}
			}
			else
			{
			GUI.DrawTexture(new Rect(SW*0.46f,SH*0.33f,SW*0.1f,SH*0.13f),LevelLocked);
			}
		}
		
		else if(counter==9)
		{
			if(unlockedLevels>=9)
			{
				if(GUI.Button(new Rect (SW*0.400f,SH*0.33f,SW*0.25f,SH*0.13f),"",skins.customStyles[9]))
				{
					Load();
					PlayerPrefs.SetInt("loadLevel",9);
					PlayerPrefs.Save();
		  			Application.LoadLevel("Game");
				}
			}
			else 
			{
			GUI.DrawTexture(new Rect(SW*0.46f,SH*0.33f,SW*0.1f,SH*0.13f),LevelLocked);
			}
		}
		
		// The title image sits above the play or lock rect, at SH*0.18.
		if(counter==0) 
		 {
			GUI.DrawTexture(new Rect(SW*0.4f,SH*0.18f,SW*0.25f,SH*0.08f),GameLevel1);
		 }
		else if(counter==1) 
		 {
			GUI.DrawTexture(new Rect(SW*0.4f,SH*0.18f,SW*0.25f,SH*0.08f),Gamelevel2);
		 }
		else if(counter==2) 
		 {
			GUI.DrawTexture(new Rect(SW*0.4f,SH*0.18f,SW*0.25f,SH*0.08f),Gamelevel3);
			
		 }
		else if(counter==3) 
		 {
			GUI.DrawTexture(new Rect(SW*0.4f,SH*0.18f,SW*0.25f,SH*0.08f),GameLevel4);
		 }
		else if(counter==4) 
		 {
			GUI.DrawTexture(new Rect(SW*0.4f,SH*0.18f,SW*0.25f,SH*0.08f),Gamelevel5);
		 }
		else if(counter==5) 
		 {
			GUI.DrawTexture(new Rect(SW*0.4f,SH*0.18f,SW*0.25f,SH*0.08f),Gamelevel6);
		 }
		else if(counter==6) 
		 {
			GUI.DrawTexture(new Rect(SW*0.4f,SH*0.18f,SW*0.25f,SH*0.08f),Gamelevel7);
		 }
		else if(counter==7) 
		 {
			GUI.DrawTexture(new Rect(SW*0.4f,SH*0.18f,SW*0.25f,SH*0.08f),Gamelevel8);
		 }
		else if(counter==8) 
		 {
			GUI.DrawTexture(new Rect(SW*0.4f,SH*0.18f,SW*0.25f,SH*0.08f),Gamelevel9);
		 }
		else if(counter==9) 
		 {
			GUI.DrawTexture(new Rect(SW*0.4f,SH*0.18f,SW*0.25f,SH*0.08f),Gamelevel10);
		 }
		  
		  
		// The next arrow is hidden at 9, so stepping up from 0 to 8 stops at the last level.
		if(counter==9)
		{}
		else if(GUI.Button(new Rect (SW*0.878f,SH*0.55f,SW*0.12f,SH*0.17f),"",skins.customStyles[8])) counter++;  
		
		// Level 0 gets no previous arrow. Returning here ends OnGUI after the next arrow has been
		// drawn.
		if(counter==0) return;
		
		// This is the previous arrow, mirroring the next arrow on the left edge at the same
		// height.
		if(GUI.Button(new Rect (SW*0.007f,SH*0.55f,SW*0.12f,SH*0.17f),"",skins.customStyles[10]))
		{counter--;
		if(counter<0) (GetComponent(typeof(MenuHandler)) as MenuHandler).FirstMenu();
		}
	}
	
	/// <summary>
	/// Shows Android's large activity indicator. Each play button calls it right before LoadLevel,
	/// so a spinner shows while the scene changes.
	/// </summary>
	public void Load()
	{
	
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		
		Handheld.StartActivityIndicator();

	}
}
