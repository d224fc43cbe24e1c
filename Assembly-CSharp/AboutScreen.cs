/*
 * Draws a background with three buttons: one loads the Menu scene and two open store pages by URL.
 * The button rects are sized once in Start from the screen size. Each click plays the attached
 * audio only when the MusicOn preference equals "True", and a missing key counts as "True".
 */
using UnityEngine;

public class AboutScreen : MonoBehaviour {
	
	public Texture texBg;
	public GUISkin mySkin;
	public bool isMusicOn=true;
	
	private Rect recFullScreen,recMainMenu,recGame1,recGame2;
	
	public void Start () 
	{
		isMusicOn = (PlayerPrefs.GetString("MusicOn","True") == "True") ? true:false;
		
		
		
		recFullScreen = new Rect(0,0,Screen.width,Screen.height);
		
		recMainMenu = new Rect(10,10,200,50);
		
		// Screen.width/3 uses integer division: with a 1000-pixel width, x is 333-250 = 83 and the
		// rect ends at 483, short of recGame2, which starts at 500.
		recGame1 = new Rect (Screen.width/3-Screen.width*0.5f/2, Screen.height/2-Screen.height*0.3f, Screen.width*0.4f, Screen.height*0.6f);
		
		recGame2 = new Rect (Screen.width/2, Screen.height/2-Screen.height*0.3f, Screen.width*0.4f, Screen.height*0.6f);
	}
	
	public void OnGUI()
	{
		GUI.DrawTexture(recFullScreen,texBg);
		
		if(GUI.Button(recMainMenu,"Main Menu",mySkin.customStyles[9]))
		{
			if(isMusicOn)audio.Play();
			
			Application.LoadLevel("Menu");
		}
		
		if(GUI.Button(recGame1,"",mySkin.customStyles[8]))
		{
			if(isMusicOn) audio.Play();
			
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.armygame");
		}
		
		if(GUI.Button(recGame2,"",mySkin.customStyles[7]))
		{
			if(isMusicOn) audio.Play();
			
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.deerhunt");
		}
	}
	
	public void Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		
		Handheld.StartActivityIndicator();
		
	}
}
