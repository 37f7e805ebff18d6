using UnityEngine;

/// <summary>
/// Aim down the sight for the gun in hand: while aimbool is set the gun eases to AimPosition and
/// WeaponRifle.Cam zooms to AimFOV (the chosen sight's AimMagnificationValue, set by
/// WeaponRifle.CaculateParameter); otherwise back to where the gun started and NormalFOV.
/// </summary>
public class WeaponRifleAim : MonoBehaviour {

	public bool aimbool;
	public Vector3 AimPosition;
	public float AimFOV = 50;
	public float NormalFOV = 60;
	public float AimSpeed = 12;
	Vector3 HipPosition;

	void Awake () {
		HipPosition = transform.localPosition;
	}

	void Update () {
		if (WeaponManager.CurrentGear != gameObject) {
			return;
		}
		Camera Cam = GetComponent<WeaponRifle>().Cam;
		transform.localPosition = Vector3.Lerp(transform.localPosition, aimbool ? AimPosition : HipPosition, AimSpeed * Time.deltaTime);
		Cam.fieldOfView = Mathf.Lerp(Cam.fieldOfView, aimbool ? AimFOV : NormalFOV, AimSpeed * Time.deltaTime);
	}
}
