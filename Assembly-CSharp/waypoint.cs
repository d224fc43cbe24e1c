/*
 * Turns this object toward stored waypoints once CharacterEnemyAI reports its checkpoints cleared.
 * OnGUI catches that flag, saves the round's scores into bestScore, starts rotation and two
 * timers; after three seconds the waypoint animation plays and i advances.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class waypoint : MonoBehaviour{
	private int i= 1;
	public PlayerRotation SPlayerRotation;
	public Vector3 [] wayPointRotation;
	private Texture texNextLevel;
	public GUISkin guiSkin;
	[System.NonSerialized]
	public static bool isNextPointActive;
	[System.NonSerialized]
	public static bool isClear;
	public bool isRotate;
	
	
	
	
	public void  Start (){
		// i is one-based: loadLevel 0 gives 1, loadLevel 3 gives 4, then 3.
		i = PlayerPrefs.GetInt("loadLevel")+1;	
		if(i!=1)
			i--; 
				
		texNextLevel = (Texture)Resources.Load("texNextLevel", typeof(Texture));
	}
	
	
	
	public void  LateUpdate (){
		if(isRotate){		
		// Because i is one-based, i-1 indexes the array.
		Vector3 wayPointPosition = this.wayPointRotation[i-1];			
		Quaternion wayPointRotation = Quaternion.LookRotation(wayPointPosition - transform.position, Vector3.up);			
		transform.rotation = Quaternion.Slerp(transform.rotation, wayPointRotation, Time.deltaTime * 2);
		}
	}
	
	public void  OnGUI (){

		GUI.skin = guiSkin;

		if(CharacterEnemyAI.isCheckPointsClear)
		{
			isClear = true;
			PlayerRotation.isSnipper = false;
			// Resetting the flag at once makes this block run once per clear, not on every OnGUI
			// pass.
			CharacterEnemyAI.isCheckPointsClear = false;
			int bestScore = PlayerPrefs.GetInt("bestScore", 0) + SPlayerRotation.scores;
			PlayerPrefs.SetInt("bestScore", bestScore);
			PlayerPrefs.Save();
			SPlayerRotation.bestScore = bestScore;
			isNextPointActive = true;
		
			if(Camera.main.transform.forward != (wayPointRotation[i-1] - Camera.main.transform.position).normalized)		
				isRotate = true;

			StartCoroutine(wait());
			
			if(PlayerRotation.isPause)
				animation.Stop();						
		}
		
		if ( isClear ) {
			GUI.DrawTexture(new Rect(Screen.width * .37f, Screen.height * .1f, Screen.height * .583f, Screen.height * .096f), texNextLevel, ScaleMode.StretchToFill, true, 0);
						
			// This starts on each OnGUI pass while isClear holds, so several timers can run; the
			// first to finish hides the banner.
			StartCoroutine(clearWait());
		}
		
	}
	
	public  IEnumerator  wait (){
		 
		yield return  new WaitForSeconds(3);

		animation.Play(("Waypoint"+(i)) );
		
		isRotate = false;
		
		i+=1 ;		
	}
	
	public  IEnumerator  clearWait (){
		
		yield return  new WaitForSeconds(5);		
		isClear = false;
		
	}

	public void Main() {
		// 3.5% of a 1080-pixel height gives 37.8, cast down to 37.
		guiSkin.customStyles[0].fontSize = (int)(Screen.height*0.035f);
	}
}
