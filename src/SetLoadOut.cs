/*
 * Edits three named loadouts, each with two main-weapon slots and one special slot, stored in
 * PlayerPrefs under keys prefixed by TitleStr. LoadLoadoutSetting has to run before the slot
 * buttons, because it sets TitleStr and the indexes they step. The two main slots skip the weapon
 * saved in the other slot, and they save only unlocked choices. Update pushes any change in those
 * two slots to the lobby character, and SetLoadOutsPic shows each saved loadout's first slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetLoadOut : MonoBehaviour 
{
	public PersonalLobbyCharMan PersonalLobbyChar;
	public int Slot0Index;
	/// <summary>
	/// This defaults to 1 so that a fresh loadout starts with two different main weapons, 0 and 1.
	/// </summary>
	public int Slot1Index = 1;
	public int Slot2Index;
	
	public Text Title;
	public RawImage Slot0Image;
	public Text Slot0Text;
	public RawImage Slot1Image;
	public Text Slot1Text;
	public RawImage Slot2Image;
	public Texture[] MainWeaponImages;
	public Texture[] SpecialWeaponImages;
	public InventoryViewer Inventory;
	public int[]UnlockLevel;
	
	[Header("LoadOutIcon")]
	public RawImage LoadOut_1;
	public RawImage LoadOut_2;
	public RawImage LoadOut_3;
	
	public string TitleStr = string.Empty;
	/// <summary>
	/// Starting at -1 makes the first Update always push the loadout to the lobby character.
	/// </summary>
	int HandedWeaponSetted = -1;
	int BackedWeaponSetted = -1;
	
	void Start()
	{
		LoadLoadoutSetting("Loadout#1");
		// UnlockLevel is built after the first loadout loads. Inventory.AllWeapons needs at least
		// MainWeaponImages.Length entries.
		UnlockLevel = new int[MainWeaponImages.Length];
		
		for(int i = 0; i < MainWeaponImages.Length; i ++)
		{
			UnlockLevel[i] = Inventory.AllWeapons[i].GetComponent<WeaponRifle>().UnlockLevel;
		}
		SetLoadOutsPic();
	}
	
	public void LoadLoadoutSetting(string LoadoutName)
	{
		// A name outside these three leaves the title unchanged but is still used as the key
		// prefix.
		switch (LoadoutName)
		{
			case "Loadout#1":
				Title.text = MultiLan.AllStr[160];
			break;
			case "Loadout#2":
				Title.text = MultiLan.AllStr[161];
			break;
			case "Loadout#3":
				Title.text = MultiLan.AllStr[162];
			break;
		}
		
		// The marker key tells whether the loadout was ever saved. Without it, the slots fall back
		// to 0, 1 and 0.
		if(PlayerPrefs.HasKey(LoadoutName + ":HaveLoatoutData"))
		{
			Slot0Index = PlayerPrefs.GetInt(LoadoutName + ":LoatoutDataSlot0");
			Slot1Index = PlayerPrefs.GetInt(LoadoutName + ":LoatoutDataSlot1", 1);
			Slot2Index = PlayerPrefs.GetInt(LoadoutName + ":LoatoutDataSlot2");
		}else{
			Slot0Index = 0;
			Slot1Index = 1;
			Slot2Index = 0;
		}
		
		TitleStr = LoadoutName;
		
		Slot0Image.texture = MainWeaponImages[Slot0Index];
		Slot1Image.texture = MainWeaponImages[Slot1Index];
		Slot2Image.texture = SpecialWeaponImages[Slot2Index];
		
		Slot0Text.text = string.Empty;
		Slot1Text.text = string.Empty;
	}
	
	/// <summary>
	/// Steps Slot0 while skipping the weapon saved in Slot1 (a locked weapon shown there is not
	/// saved). If that step runs past either end, the previous index is restored.
	/// </summary>
	public void OnSlotOneButtonPressed(int LeftOrRight)
	{
		int PreviousIndex = Slot0Index;
		int SavedSlot1 = PlayerPrefs.GetInt(TitleStr + ":LoatoutDataSlot1", 1);
		
		// For example, with Slot0 at 0, the saved Slot1 at 1 and three images, pressing right goes
		// to 1, matches Slot1, and moves on to 2.
		if(LeftOrRight == -1)
		{
			Slot0Index -= 1;
			if(Slot0Index == SavedSlot1)
			{
				Slot0Index -= 1;
			}
			if(Slot0Index < 0)
			{
				Slot0Index = PreviousIndex;
			}
		}else{
			Slot0Index += 1;
			if(Slot0Index == SavedSlot1)
			{
				Slot0Index += 1;
			}
			if(Slot0Index > MainWeaponImages.Length -1)
			{
				Slot0Index = PreviousIndex;
			}
		}
		
		Slot0Image.texture = MainWeaponImages[Slot0Index];
		// A locked weapon stays in Slot0Index, so Update still shows it on the lobby character,
		// but it is not written to PlayerPrefs.
		if(UnlockLevel[Slot0Index] > Xpmanager.Level)
		{
			Slot0Text.text = "LV " + UnlockLevel[Slot0Index];
		}else{
			Slot0Text.text = string.Empty;
			PlayerPrefs.SetInt(TitleStr + ":LoatoutDataSlot0",Slot0Index);
			PlayerPrefs.SetInt(TitleStr + ":HaveLoatoutData",1);
		}
		
		SetLoadOutsPic();
	}
	
	public void OnSlotTwoButtonPressed(int LeftOrRight)
	{
		int PreviousIndex = Slot1Index;
		int SavedSlot0 = PlayerPrefs.GetInt(TitleStr + ":LoatoutDataSlot0", 0);
		
		if(LeftOrRight == -1)
		{
			// For example, with Slot1 at 1 and the saved Slot0 at 0, pressing left goes to 0,
			// skips to -1, and falls back to 1.
			Slot1Index -= 1;
			if(SavedSlot0 == Slot1Index)
			{
				Slot1Index -= 1;
			}
			if(Slot1Index < 0)
			{
				Slot1Index = PreviousIndex;
			}
		}else{
			Slot1Index += 1;
			if(SavedSlot0 == Slot1Index)
			{
				Slot1Index += 1;
			}
			if(Slot1Index > MainWeaponImages.Length - 1)
			{
				Slot1Index = PreviousIndex;
			}
		}
		
		Slot1Image.texture = MainWeaponImages[Slot1Index];
		if(UnlockLevel[Slot1Index] > Xpmanager.Level)
		{
			Slot1Text.text = "LV " + UnlockLevel[Slot1Index];
		}else{
			Slot1Text.text = string.Empty;
			PlayerPrefs.SetInt(TitleStr + ":LoatoutDataSlot1",Slot1Index);
			PlayerPrefs.SetInt(TitleStr + ":HaveLoatoutData",1);
		}
		
		SetLoadOutsPic();
	}
	
	public void OnSlotThreeButtonPressed(int LeftOrRight)
	{
		// The special slot only clamps at its ends and is saved on every press, with no unlock
		// check.
		if(LeftOrRight == -1)
		{
			if(Slot2Index > 0)
			{
				Slot2Index -= 1;
			}
		}else{
			if(Slot2Index < SpecialWeaponImages.Length - 1)
			{
				Slot2Index += 1;
			}
		}
		
		Slot2Image.texture = SpecialWeaponImages[Slot2Index];
		
		PlayerPrefs.SetInt(TitleStr + ":LoatoutDataSlot2",Slot2Index);
		PlayerPrefs.SetInt(TitleStr + ":HaveLoatoutData",1);
		
		SetLoadOutsPic();
	}
	
	public void SetLoadOutsPic()
	{
		// A loadout without its marker key keeps the icon it already shows.
		if(PlayerPrefs.HasKey("Loadout#1:HaveLoatoutData"))
		{
			LoadOut_1.texture = MainWeaponImages[PlayerPrefs.GetInt("Loadout#1:LoatoutDataSlot0")];
		}
		
		if(PlayerPrefs.HasKey("Loadout#2:HaveLoatoutData"))
		{
			LoadOut_2.texture = MainWeaponImages[PlayerPrefs.GetInt("Loadout#2:LoatoutDataSlot0")];
		}
		
		if(PlayerPrefs.HasKey("Loadout#3:HaveLoatoutData"))
		{
			LoadOut_3.texture = MainWeaponImages[PlayerPrefs.GetInt("Loadout#3:LoatoutDataSlot0")];
		}
	}
	
	void Update()
	{
		// This polls each frame and calls the character only when either main-slot index has
		// changed.
		if(HandedWeaponSetted != Slot0Index || BackedWeaponSetted != Slot1Index)
		{
			HandedWeaponSetted = Slot0Index;
			BackedWeaponSetted = Slot1Index;
			UpdatePersonalLobbyCharacterLoadout(Slot0Index,Slot1Index);
		}
	}
	
	void UpdatePersonalLobbyCharacterOnce()
	{
		// This resends the last pushed pair instead of the current indexes.
		PersonalLobbyChar.UpdateStatus(HandedWeaponSetted,BackedWeaponSetted);
		Debug.Log ("UpdatePersonalLobbyCharacterOnce," + HandedWeaponSetted + "," + BackedWeaponSetted);
	}
	
	void UpdatePersonalLobbyCharacterLoadout(int HandedWeapon,int BackedWeapon)
	{
		PersonalLobbyChar.UpdateStatus(HandedWeapon,BackedWeapon);
		Debug.Log(HandedWeapon);
	}
}
