/*
 * Spawns the heli prefab at a random start point, 0 to 6, after five seconds. Once no
 * Apache(Clone) object is left, the next spawn waits 180 more seconds, and isHeliInstantiate
 * allows only one at a time.
 */
using UnityEngine;

public class HeliInstantiate : MonoBehaviour {
	
	//Transform
	public Transform heli;
	
	//Integer
	private int instantiateTime = 5;
	
	//Array
	public Transform[] heliStartPosition;
	
	//Constant
	private int NUMBER_OF_HELI_POSITION = 7;
	
	//Boolean
	private bool isHeliInstantiate;
	
	public void Start () 
	{
		
	}
	
	public void Update () 
	{
		if((Time.time > instantiateTime)&&(isHeliInstantiate == false))
		{
			int heliPos  = Random.Range(0,NUMBER_OF_HELI_POSITION);
			
			isHeliInstantiate = true;
			
			Instantiate(heli,heliStartPosition[heliPos].position, Quaternion.identity);
		}
		
		if((GameObject.Find("Apache(Clone)")==null)&&(isHeliInstantiate))
		{
			isHeliInstantiate = false;
			
			instantiateTime = (int)(Time.time+180);
		}
	}
}
