/*
 * Keeps the selected special-weapon index, restored from the "SpecialGear" key at start. On
 * activation it sends WeaponActive to that weapon at most once per second, and never while
 * WeaponRifle.Loading is set.
 */
using UnityEngine;

public class SpecialWeaponManager : MonoBehaviour 
{
	public GameObject[]Weapons;
	public int WeapnID;
	
	float LastTime;
	
	public bool SpecialGearEnabled = true;
	
	void Start()
	{
		if(PlayerPrefs.HasKey("SpecialGear"))
		{
			SetSpecialWeapon(PlayerPrefs.GetInt("SpecialGear"));
		}
	}
	
	public void SetSpecialWeapon(int ID)
	{
		WeapnID = ID;
	}
	
	public void SpecialWeaponActivated()
	{
		if(!WeaponRifle.Loading)
		{
			if(Time.time > LastTime + 1)
			{
			LastTime = Time.time;
			Weapons[WeapnID].SendMessage("WeaponActive");
			}
		}
	}
}
