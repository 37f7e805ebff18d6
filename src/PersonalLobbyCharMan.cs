/*
 * Switches a lobby character's held and back weapons, playing a switch animation when the held
 * weapon changes and applying both loadouts 0.4 seconds later.
 */
using UnityEngine;
using System.Collections;

public class PersonalLobbyCharMan : MonoBehaviour {

	public WeaponsGroupManager HanedWeaponsGroup;
	public WeaponsGroupManager BackedWeaponsGroup;
	public Animator AnimatorCon;
	private int LastHandedWeapon;
	// Use this for initialization
	void Start () 
	{
	}

	public void UpdateStatus(int HandedWeapon,int BackedWeapon)
	{
		// LastHandedWeapon starts at 0, so an initial held weapon of 0 skips the animation.
		if(HandedWeapon != LastHandedWeapon)
		{
			AnimatorCon.CrossFade("SwitchWeapon" , 0.1f,2,0f);
			LastHandedWeapon = HandedWeapon;
		}
		StartCoroutine(WaitTillAnimationDone(HandedWeapon,BackedWeapon));
	
	}

	IEnumerator WaitTillAnimationDone(int HandedWeapon,int BackedWeapon)
	{
		yield return new WaitForSeconds(0.4f);
		HanedWeaponsGroup.UpdateWeaponLoadout(HandedWeapon);
		BackedWeaponsGroup.UpdateWeaponLoadout(BackedWeapon);
	}
}
