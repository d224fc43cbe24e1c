/*
 * Switches the camera object between two menu states by toggling three components. FirstMenu
 * enables menu and SmoothLookAt and disables MoveCameraMenu, and SecondMenu does the reverse.
 * Start opens in the first state.
 */
using UnityEngine;

public class MenuHandler : MonoBehaviour {
	
	public GameObject cameraObj;
	
	public void Start () 
	{
		FirstMenu();	
	}
	public void FirstMenu ()
	{
		(cameraObj.GetComponent(typeof(menu)) as menu).enabled = true;
		(cameraObj.GetComponent(typeof(SmoothLookAt)) as SmoothLookAt).enabled = true;
		(cameraObj.GetComponent(typeof(MoveCameraMenu)) as MoveCameraMenu).enabled = false;
	}
	
	public void SecondMenu()
	{
		(cameraObj.GetComponent(typeof(menu)) as menu).enabled = false;
		(cameraObj.GetComponent(typeof(SmoothLookAt)) as SmoothLookAt).enabled = false;
		(cameraObj.GetComponent(typeof(MoveCameraMenu)) as MoveCameraMenu).enabled = true;
	}
	
}
