// Part of the stand-in of Unity's Standard Assets: MouseLook, which turns its transform by the mouse axes.
// Turning about the up axis (yaw) follows "Mouse X", pitch follows "Mouse Y" and stays within minimumY..maximumY.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }

	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;
	public float minimumX = -360f;
	public float maximumX = 360f;
	public float minimumY = -60f;
	public float maximumY = 60f;

	float pitch;

	void Start()
	{
		float x = transform.localEulerAngles.x;
		pitch = -(x > 180f ? x - 360f : x);
	}

	void Update()
	{
		float yaw = transform.localEulerAngles.y;
		if (axes != RotationAxes.MouseY) {
			yaw += Input.GetAxis("Mouse X") * sensitivityX;
			if (minimumX > -360f || maximumX < 360f) yaw = Mathf.Clamp(yaw > 180f ? yaw - 360f : yaw, minimumX, maximumX);
		}
		if (axes != RotationAxes.MouseX) {
			pitch = Mathf.Clamp(pitch + Input.GetAxis("Mouse Y") * sensitivityY, minimumY, maximumY);
			transform.localEulerAngles = new Vector3(-pitch, yaw, 0f);
		} else {
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, yaw, transform.localEulerAngles.z);
		}
	}
}
