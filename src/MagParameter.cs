using UnityEngine;

/// <summary>
/// A magazine attachment (like SightsParameter); ClipSize is what it changes most.
/// Its stats are added to the gun's own by WeaponRifle.CaculateParameter.
/// </summary>
public class MagParameter : MonoBehaviour
{

	public int UnlockLevel = 0;
	public Sprite Image = null;
	public int Damage;
	public float FarAccuracy;
	public float CloseAccuracy;
	public float Range;
	public float FireRate;
	public int ClipSize = 0;
}
