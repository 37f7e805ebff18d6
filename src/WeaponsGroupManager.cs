/*
 * Shows only the weapon at the given index in this group, then has its sight, muzzle, magazine and
 * extra attachment managers, where present, reload their settings.
 */
using UnityEngine;

public class WeaponsGroupManager : MonoBehaviour {

	public WeaponRifle[] Weapons;

	public void UpdateWeaponLoadout(int ActavatedWeapon)
	{
		for(int i =0;i < Weapons.Length;i++)
		{
			if(i == ActavatedWeapon)
			{
				Weapons[i].gameObject.SetActive(true);
			}
			else
			{
				Weapons[i].gameObject.SetActive(false);
			}
		}
		
		// An index outside Weapons hides every weapon in the loop, then throws here.
		if(Weapons[ActavatedWeapon].SigMan != null)
		{
			Weapons[ActavatedWeapon].SigMan.GetSightSetting ();
		}
		if(Weapons[ActavatedWeapon].MuzMan != null)
		{
			Weapons[ActavatedWeapon].MuzMan.GetMuzzleSetting ();
		}
		if(Weapons[ActavatedWeapon].MagMan != null)
		{
		Weapons[ActavatedWeapon].MagMan.GetMagsetting ();
		}
		if(Weapons[ActavatedWeapon].ExtraAttachment != null)
		{
			Weapons[ActavatedWeapon].ExtraAttachment.GetExtraAttachmentSetting ();
		}

	}
}
