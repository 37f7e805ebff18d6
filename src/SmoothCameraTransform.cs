using UnityEngine;

/// <summary>
/// Eases the menu camera to the place of the current status: 0 default, 1 multiplayer (kept through a
/// match, so the menu reopens multiplayer after it), 2 training, 3 lobby character (customize).
/// The inventory moves the camera itself and switches this object off meanwhile.
/// </summary>
public class SmoothCameraTransform : MonoBehaviour
{
	public static int status = 0;
	public Transform CameraTransform;
	public Transform[] StatusPlaces;
	public float smoothTime = 3f;

	void Update ()
	{
		if (status >= StatusPlaces.Length || StatusPlaces[status] == null)
		{
			return;
		}
		CameraTransform.position = Vector3.Lerp (CameraTransform.position, StatusPlaces[status].position, smoothTime * Time.deltaTime);
		CameraTransform.rotation = Quaternion.Slerp (CameraTransform.rotation, StatusPlaces[status].rotation, smoothTime * Time.deltaTime);
	}
}
