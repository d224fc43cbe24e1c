using UnityEngine;

[AddComponentMenu("Camera-Control/Key Mouse Orbit")]
public class SmoothLookAt : MonoBehaviour  {

	public Transform target;
	public float distanceMin	= 10f;
	public float distanceMax	= 15f;
	public float distanceInitial= 12.5f;
	public float scrollSpeed 	= 1.0f;
	public float xSpeed 		= 250.0f;
	public float ySpeed 		= 120.0f;
	public int yMinLimit 		= -40;
	public int yMaxLimit 		= 80;
	
	private float x 				= 0.0f;
	private float y 				= 0.0f;
	
	private float distanceCurrent;
	
	// Touch
	public float startTime;
	public Vector2 startPos;
	public bool left,right,upperLeft,upperRight;
	
	Touch touch;
	Touch touch2;
	Vector2 curDist;
    Vector2 prevDist;
	Quaternion rotation;
	
	private Vector3 position;
	public  Matrix4x4 calibrationMatrix;

	/// <summary>
	/// Starting yaw and pitch come from the current rotation, so the first LateUpdate doesn't jump.
	/// The pitch is read as -180 to 180, so a camera pitched up (x near 350) stays within the limits.
	/// </summary>
	public void Start () 
	{
		calibrateAccelerometer();
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		if (y > 180) y -= 360;
		
		distanceCurrent = distanceInitial; 
	
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}

	// Update is called once per frame
	public void Update () 
	{
		// Allowing touch only if game is currently running
		if(!menu.isQuit)
		{
			// Only the first touch steers. Each Moved frame adds the offset from where the finger
			// went down divided by 90, so 180 px right adds 2 degrees per frame.
			if (Input.touchCount > 0)
			 {
			 	touch = Input.touches[0];
		     	switch (touch.phase)
		     	{
		  			case TouchPhase.Began:
			    		startPos = touch.position;
			  		break;
			
					  case TouchPhase.Moved:
						// The direction flags persist after the touch ends and keep the drift in
						// LateUpdate going.
						if(Mathf.Sign(touch.position.x-startPos.x) > 0)
						{
							x += (touch.position.x - startPos.x)/90;
							right = true;
							left = false;
						}
						else if(Mathf.Sign(touch.position.x-startPos.x) < 0)
						{
							x += (touch.position.x - startPos.x)/90;
							left = true;
							right = false;
						}
			
						if(Mathf.Sign(touch.position.y-startPos.y) > 0)
						{
							y -= (touch.position.y-startPos.y)/90;
							upperRight = true;
							upperLeft = false;
						}
						else if(Mathf.Sign(touch.position.y-startPos.y) < 0)
						{
							y -= (touch.position.y-startPos.y)/90;
							upperLeft = true;
							upperRight = false;
						}
					  break;
			
					  case TouchPhase.Ended:			
					  break;
					  
					  default:
					  break;
		    		}
			}
		}
	}
	
	public void LateUpdate () 
	{
		// Allowing touch only if game is currently running
		if((!menu.isQuit)&&(target))
		{
			// Automatic orbit steps per frame, not per second. At 60 fps, 0.7 is 42 degrees a
			// second, and before any swipe it drifts 0.3 the other way.
			if(right)x +=0.7f;
			else if(left)x -=0.7f;
			else x -=0.3f;
			
			distanceCurrent -= Input.GetAxis("Mouse ScrollWheel") * scrollSpeed;
			
			// Handling after altering the distance
			if (Input.touchCount > 1)
			 {
			 	touch = Input.GetTouch(0);
    			touch2 = Input.GetTouch(1);
				 
    			// Pinch zoom: spreading the fingers 20 px farther apart brings the camera 10 units
    			// closer before the 10 to 15 clamp.
    			curDist = touch.position - touch2.position;       // current distance between finger touches
    			prevDist = ((touch.position - touch.deltaPosition) - (touch2.position - touch2.deltaPosition));         // difference in previous locations using delta positions
    			distanceCurrent -= ((curDist.magnitude - prevDist.magnitude))/2;
			} 
    				
			distanceCurrent = Mathf.Clamp (distanceCurrent, distanceMin, distanceMax);
			
			// Pitch stays within -40 to 80. Yaw is never clamped.
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			rotation = Quaternion.Euler(y, x, 0);
			// The camera sits distanceCurrent behind the target along its rotated back axis, so it
			// always faces the target.
			position = rotation * new Vector3(0.0f, 0.0f, -distanceCurrent) + target.position;
			 
			transform.rotation = rotation;
			transform.position = position;
		}
	}

	public static float ClampAngle (float angle, float min, float max) 
	{
		// Wraps by a single turn only, then clamps.
		if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
	
	/// <summary>
	/// Stores the inverse of the rotation from -Z to the current acceleration, taking the pose held
	/// at Start as neutral.
	/// </summary>
	public void calibrateAccelerometer () 
	{
		Vector3 accel = Input.acceleration;
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0, 0, -1), accel);
		Matrix4x4 transpositionMatrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1,1,1));
		calibrationMatrix = transpositionMatrix.inverse;
	}
}
