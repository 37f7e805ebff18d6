/*
 * Plain data component holding one sight's unlock level, image and weapon stat values.
 */
using UnityEngine;

public class SightsParameter : MonoBehaviour
{

	public int UnlockLevel = 0;
	public Sprite Image = null;
	public int Damage;
	public float FarAccuracy;
	public float CloseAccuracy;
	public float Range;
	public int AimMagnificationValue = 50;

	public float FireRate;
	public int ClipSize  =0;
}
