/*
 * Applies a saved loadout during a match and shows each loadout's icon. Start fills the icons
 * first and then, if no WeaponManager was assigned, finds one on the object tagged "GearManager".
 * SelectLoadOut reads the three slot keys, hands the two main weapon indices to that manager and
 * sets a status line.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-match loadout picker that reads the keys written by SetLoadOut.
/// </summary>
public class SetLoadOutInGame : MonoBehaviour 
{
	public WeaponManager WpManager;
	public Text Status;
	
	public Texture[] MainWeaponImages;
	
	[Header("LoadOutIcon")]
	public RawImage LoadOut_1;
	public RawImage LoadOut_2;
	public RawImage LoadOut_3;
	
	void Start()
	{
		SetLoadOutsPic();
		if(WpManager == null)
		{
			WpManager = GameObject.FindGameObjectWithTag("GearManager").GetComponent<WeaponManager>();
		}
	}
	
	public void SelectLoadOut(string LoadOutName)
	{
		int Slot0Index = 0;
		int Slot1Index = 1;
		int Slot2Index = 0;
		
		// Each slot key is checked on its own, with the same defaults the lobby uses: 0, 1 and 0.
		if(PlayerPrefs.HasKey(LoadOutName + ":LoatoutDataSlot0"))
		{
			Slot0Index = PlayerPrefs.GetInt(LoadOutName + ":LoatoutDataSlot0");
		}
		if(PlayerPrefs.HasKey(LoadOutName + ":LoatoutDataSlot1"))
		{
			Slot1Index = PlayerPrefs.GetInt(LoadOutName + ":LoatoutDataSlot1");
		}
		if(PlayerPrefs.HasKey(LoadOutName + ":LoatoutDataSlot2"))
		{
			Slot2Index = PlayerPrefs.GetInt(LoadOutName + ":LoatoutDataSlot2");
		}
		
		// Only the two main weapons go to the WeaponManager here.
		WpManager.ChangeWeaponLoadout(Slot0Index,Slot1Index);
		
		// An unknown loadout name leaves Status unchanged, but the weapons have already been
		// changed above.
		switch (LoadOutName)
		{
			case "Loadout#1":
				Status.text = MultiLan.AllStr[209];
			break;
			case "Loadout#2":
				Status.text = MultiLan.AllStr[210];
			break;
			case "Loadout#3":
				Status.text = MultiLan.AllStr[211];
			break;
		}
	}
	
	public void SetLoadOutsPic()
	{
		int WeaponIndex = 0;
		
		// Icons depend on the HaveLoatoutData flag, unlike SelectLoadOut, so a loadout without it
		// keeps its scene texture.
		if(PlayerPrefs.HasKey("Loadout#1:HaveLoatoutData"))
		{
			// WeaponIndex is overwritten before each use, so no loadout's value reaches another
			// icon.
			WeaponIndex = PlayerPrefs.GetInt("Loadout#1:LoatoutDataSlot0");
			LoadOut_1.texture = MainWeaponImages[WeaponIndex];
		}
		
		if(PlayerPrefs.HasKey("Loadout#2:HaveLoatoutData"))
		{
			WeaponIndex = PlayerPrefs.GetInt("Loadout#2:LoatoutDataSlot0");
			LoadOut_2.texture = MainWeaponImages[WeaponIndex];
		}
		
		if(PlayerPrefs.HasKey("Loadout#3:HaveLoatoutData"))
		{
			LoadOut_3.texture = MainWeaponImages[PlayerPrefs.GetInt("Loadout#3:LoatoutDataSlot0")];
		}
	}
}
