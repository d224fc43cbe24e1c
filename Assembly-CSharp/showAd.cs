/*
 * Draws a fixed test button whose label appears only in the frame the click registers.
 */
using System;
using UnityEngine;

[Serializable]
public class showAd : MonoBehaviour
{

	public void  Start ()
	{
	}

	public void  Update ()
	{
	}

	public void  OnGUI ()
	{
		if (GUI.Button(new Rect (50, 50, 200, 200), "Show Ads"))
		{
				GUI.Label(new Rect(0, 0, 100, 100), "click");
		}
	}
}
