using UnityEngine;

/// <summary>
/// An extra attachment such as a grip or a laser (like SightsParameter).
/// Its stats are added to the gun's own by WeaponRifle.CaculateParameter.
/// </summary>
public class ExtraAttachmentsParameter : MonoBehaviour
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
