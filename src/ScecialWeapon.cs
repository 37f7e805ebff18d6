/*
 * On the Grenade button, sends WeaponActive to the Weapons entry picked by the saved SpecialGear
 * value, with LastTime limiting how often it fires.
 */
using UnityEngine;

[System.Serializable]
public class ScecialWeapon : MonoBehaviour {
	public GameObject[] Weapons;
	public int WeapnID;
	private float LastTime;

    public virtual void Start()
    {
		if(PlayerPrefs.HasKey("SpecialGear")==true)
		WeapnID=PlayerPrefs.GetInt("SpecialGear");
    }

    public virtual void SpecialGO()
    {
		// More than one second must pass since LastTime; since LastTime starts at 0, presses in
		// the first second of play are ignored.
		if(Time.time<=LastTime+1)
		return;
		LastTime=Time.time;
		Weapons[WeapnID].SendMessage("WeaponActive");
		
    }

    public virtual void Update()
    {
		if(Input.GetButtonDown("Grenade")==true)
		{
			SpecialGO();
		}
    }

    public virtual void Main()
    {
    }
}
