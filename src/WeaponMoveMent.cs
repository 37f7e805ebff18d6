/*
 * Sways the weapon's local position with mouse movement, or with right-finger input on touch
 * screens, and snaps it to the center while WeaponManager.IsAiming is set.
 */
using UnityEngine;

public class WeaponMoveMent : MonoBehaviour {
	
	public float MouseXScale=0.04f;
	public float MouseYScale=0.02f;
	float speedX=0;
	float speedY=0;
	public float smoofTimeX=0.12f;
	public float smoofTimeY=0.15f;
	public float MaxMoveX=0.8f;
	public float MaxMoveY=0.8f;
	public float StartMoveX=0.1f;
	public float StartMoveY=0.1f;
	
	float MoveSideX;
	float MoveSideY;
	Vector3 Temp;
	
	void Start () {
	
	}
	void Update() {
		if (!WeaponManager.IsAiming) {
			if (TouchScreenInput.IsUsingMobileInput) {
				MoveSideX = TouchScreenInput.rightFingerInput.x*TouchScreenInput.RotateSpeedStatic*0.2f;
				MoveSideY = TouchScreenInput.rightFingerInput.y*TouchScreenInput.RotateSpeedStatic*0.2f;
			} else {
				MoveSideX = Input.GetAxis("Mouse X")*0.2f;
				MoveSideY = Input.GetAxis("Mouse Y")*0.2f;
			}
			
			// Input is clamped before scaling: a Mouse X reading of 5 becomes 1.0, is clamped to
			// 0.8, and targets x = 0.8 * 0.04 = 0.032.
			if (MoveSideX> MaxMoveX) {MoveSideX=MaxMoveX;}
			if (MoveSideX<-MaxMoveX) {MoveSideX=-MaxMoveX;}
			
			if (MoveSideY> MaxMoveY) {MoveSideY=MaxMoveY;}
			if (MoveSideY<-MaxMoveY) {MoveSideY=-MaxMoveY;}
			
			// SmoothDamp eases toward the target over about smoofTimeX seconds, keeping its
			// velocity in speedX between frames.
			float Positionx = Mathf.SmoothDamp(transform.localPosition.x,MoveSideX*MouseXScale,ref speedX,smoofTimeX);
			
			float Positiony = Mathf.SmoothDamp(transform.localPosition.y,MoveSideY*MouseYScale,ref speedY,smoofTimeY);
			
			Temp = transform.localPosition;
			Temp.x = Positionx;
			Temp.y = Positiony;
			transform.localPosition = Temp;
		} else {
			// Aiming sets x and y to zero at once, without smoothing; z is kept.
			Temp = transform.localPosition;
			Temp.x = 0;
			Temp.y = 0;
			transform.localPosition = Temp;
		}
	}
}
