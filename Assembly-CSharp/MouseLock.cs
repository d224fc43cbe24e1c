/*
 * Turns this object by accumulating yaw and pitch angles from touch drags, mouse drags or raw
 * mouse axes and applying them on top of the local rotation captured in Start. Start must run
 * before Update because it sets the starting rotation, the input mode and the screen area that
 * accepts drags. Each frame, Update exits early while PlayerRotation.isPause is set, adds the
 * scaled input to rotationX and rotationY, limits them with ClampAngle and rebuilds the local
 * rotation from them.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseLock : MonoBehaviour
{
	public MouseLock()
	{
		this.axes = MouseLock.RotationAxes.MouseXAndY;
		this.sensitivityX = 0.5f;
		this.sensitivityY = 0.5f;
		this.minimumX = -360f;
		this.maximumX = 360f;
		this.minimumY = -20f;
		this.maximumY = 20f;
	}

	public void Start()
	{
		this.isMobile = true;
		// Freezing physics rotation keeps the rigidbody from turning the object against the
		// rotation written here each frame.
		if (this.rigidbody)
		{
			this.rigidbody.freezeRotation = true;
		}
		this.originalRotation = this.transform.localRotation;
		// Screen coordinates start at the bottom-left, so this covers the left 80% of the screen;
		// on a 1920-pixel-wide screen it is 1536 wide, and drags in the right 384 pixels are
		// ignored.
		this.rectRotate = new Rect(0f, 0f, Screen.width - Screen.width * 0.2f, Screen.height);
	}

	public void Update()
	{
		if (PlayerRotation.isPause)
		{
			return;
		}
		if (PlayerRotation.isSnipper)
		{
			this.sensitivityX = 0.3f;
			this.sensitivityY = 0.3f;
		}
		if (this.axes == MouseLock.RotationAxes.MouseXAndY)
		{
			if (this.isMobile)
			{
				int touchCount = Input.touchCount;
				// Every touch that moves inside the area adds its own delta, so two such fingers
				// in one frame both turn the object.
				for (int i = 0; i < touchCount; i++)
				{
					Touch touch = Input.GetTouch(i);
					if (touch.phase == TouchPhase.Moved && this.rectRotate.Contains(touch.position))
					{
						this.mousXValue = touch.deltaPosition.x;
						this.mousYValue = touch.deltaPosition.y;
						this.rotationX += this.mousXValue * this.sensitivityX;
						this.rotationY += this.mousYValue * this.sensitivityY;
						this.rotationX = this.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
						this.rotationY = this.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
						this.xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
						// The negated axis makes a positive rotationY tilt the opposite way to a
						// positive angle about Vector3.right.
						this.yQuaternion = Quaternion.AngleAxis(this.rotationY, -Vector3.right);
						// The yaw is applied before the pitch on top of the starting rotation, so
						// pitch is taken about the already-yawed right axis.
						this.transform.localRotation = this.originalRotation * this.xQuaternion * this.yQuaternion;
					}
				}
			}
			else if (this.rectRotate.Contains(Input.mousePosition) && Input.GetMouseButton(0))
			{
				this.mousXValue = Input.GetAxis("Mouse X");
				this.mousYValue = Input.GetAxis("Mouse Y");
				this.rotationX += this.mousXValue * this.sensitivityX;
				this.rotationY += this.mousYValue * this.sensitivityY;
				this.rotationX = this.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
				this.rotationY = this.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
				this.xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
				this.yQuaternion = Quaternion.AngleAxis(this.rotationY, -Vector3.right);
				this.transform.localRotation = this.originalRotation * this.xQuaternion * this.yQuaternion;
			}
		}
		else if (this.axes == MouseLock.RotationAxes.MouseX)
		{
			// This mode reads the axis every frame with no button or screen-area check.
			this.rotationX += Input.GetAxis("Mouse X") * this.sensitivityX;
			this.rotationX = this.ClampAngle(this.rotationX, this.minimumX, this.maximumX);
			this.xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
			this.transform.localRotation = this.originalRotation * this.xQuaternion;
		}
		else
		{
			this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
			this.rotationY = this.ClampAngle(this.rotationY, this.minimumY, this.maximumY);
			// AngleAxis(-a, right) gives the same rotation as AngleAxis(a, -right), so pitch here
			// matches the pitch in the two-axis mode.
			this.yQuaternion = Quaternion.AngleAxis(-this.rotationY, Vector3.right);
			this.transform.localRotation = this.originalRotation * this.yQuaternion;
		}
	}

	/// <summary>
	/// Shifts the angle by 360 at most once, then clamps it to min and max; for example, 370
	/// becomes 10 and -800 becomes -440, which the limits of ±360 then raise to -360.
	/// </summary>
	public float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}

	public MouseLock.RotationAxes axes;

	public float sensitivityX;

	public float sensitivityY;

	public float minimumX;

	public float maximumX;

	public float minimumY;

	public float maximumY;

	public float rotationX;

	public float rotationY;

	public Quaternion originalRotation;

	public PlayerRotation SPlayerRotation;

	private float mousXValue;

	private float mousYValue;

	private Quaternion xQuaternion;

	private Quaternion yQuaternion;

	private bool isMobile;

	private Rect rectRotate;

	public enum RotationAxes
	{
		MouseXAndY,
		MouseX,
		MouseY
	}
}
