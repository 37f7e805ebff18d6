/*
 * Runs a weapon inventory screen with two modes, a viewer and an attachment editor. The static
 * CurrentWeaponIndex selects one entry from each of the parallel arrays: Transforms, AllWeapons,
 * WeaponNameTexts and WeaponIntroTexts. Update glides the camera toward that weapon's transform.
 * LoadWeaponData copies stats from the weapon's WeaponRifle into the fields that the viewer
 * sliders and editor sliders read. UIStatus records which mode is open, and OnBackButtonPressed
 * reads it. Each attachment edit method stores a category in SelectedPart and fills up to nine
 * selection buttons. OnSelectPart then saves the pick to PlayerPrefs and refreshes the editor
 * bars.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryViewer : MonoBehaviour 
{
	/// <summary>
	/// Camera targets, indexed by CurrentWeaponIndex. SwitchViewWeapon bounds the index by this
	/// array's length, so AllWeapons, WeaponNameTexts and WeaponIntroTexts need at least as many
	/// entries.
	/// </summary>
	public Transform[] Transforms;
	public GameObject[]AllWeapons;
	public string[] WeaponNameTexts;
	public string[] WeaponIntroTexts;
	public Text WeaponIntroText;
	public Text WeaponNameText;
	public GameObject Inventory3D;
	/// <summary>
	/// Set to 0 in the viewer and 1 in the editor, only by EditModeSwitcher.
	/// </summary>
	public int UIStatus;
	public GameObject DefaultCameraLocController;
	public GameObject WeaponCustomizeObj;
	public GameObject PersonalLobbyChar;
	public GameObject setLoadout;
	public Transform CameraTransform;
	/// <summary>
	/// Because this is static, the selection is shared by every instance and survives the object
	/// being disabled; Start and ActivatedInventory reload data for it.
	/// </summary>
	public static int CurrentWeaponIndex = 0;
	public float smoothTime;
	/// <summary>
	/// Once the camera is closer than this to its target, Update stops moving and rotating it.
	/// </summary>
	public float MovingDietance_Stop = 0.005f;
	public Text CustomizeButton;
	[Header("Weapon Capability")]
	public int Damage;
	public float Accuracy;
	public float Range;
	public float FireRate;
	public int ClipSize;
	[Header("ViewerBar")]
	public Slider DamageBar;
	public Slider AccuracyBar; 
	public Slider RangeBar;
	public Slider FireRateBar; 
	public Slider ClipSizeBar; 
	[Header("WeaponLockUI")]
	public GameObject LockWeaponUI;
	public Text LockWeaponText;
	[Header("-------------Editor Part--------------")]
	public GameObject Viewer;
	public GameObject Editor;
	[Header("EditorBars")]
	public Slider EditorDamageBar;
	public Slider EditorAccuracyBar; 
	public Slider EditorRangeBar;
	public Slider EditorFireRateBar; 
	public Slider EditorClipSizeBar; 
	[Header("EditorData")]
	public GameObject SelectAttachment;
	/// <summary>
	/// Both arrays have nine fixed slots. An attachment category with more than nine entries would
	/// index past their end in the edit methods.
	/// </summary>
	public GameObject[] SelectAttahmentImages = new GameObject[9];
	public int[] AttachmentUnlockedLevel = new int[9];
	
	//Attachment Part
	SightsManager SightsMan;
	MuzzleManager MuzzMan;
	MagManager MagMan;
	ExtraAttachmentManager ExtMan;
	
	/// <summary>
	/// Holds the open category: 0 sight, 1 muzzle, 2 mag, 3 extra. It is -1 after the window
	/// closes; OnSelectPart's switch then matches no case and only the bars are recalculated.
	/// </summary>
	int SelectedPart;
	
	void Start()
	{
		LoadWeaponData(CurrentWeaponIndex);
	}
	
	void Awake()
	{
		// Awake runs before Start, so these texts are in place when Start's LoadWeaponData reads
		// them. WeaponIntroTexts needs at least seven entries.
		WeaponIntroTexts[0] = MultiLan.AllStr[163];
		WeaponIntroTexts[1] = MultiLan.AllStr[164];
		WeaponIntroTexts[2] = MultiLan.AllStr[165];
		WeaponIntroTexts[3] = MultiLan.AllStr[166];
		WeaponIntroTexts[4] = MultiLan.AllStr[167];
		WeaponIntroTexts[5] = MultiLan.AllStr[168];
		WeaponIntroTexts[6] = MultiLan.AllStr[169];
	}
	
	public void ActivatedInventory(bool SetTo)
	{
		LoadWeaponData(CurrentWeaponIndex);
		Inventory3D.SetActive(SetTo);
	}
	
	public void OnBackButtonPressed()
	{
		if(UIStatus == 0)
		{
			// Leaving the viewer hands control back to the customize screen and the lobby
			// character, then deactivates this object.
			SmoothCameraTransform.status = 3;
			WeaponCustomizeObj.SetActive(true);
			PersonalLobbyChar.SetActive(true);
			DefaultCameraLocController.SetActive(true);
			ActivatedInventory (false);
			this.gameObject.SetActive(false);
			// The method is called by name, so SendMessage can reach
			// UpdatePersonalLobbyCharacterOnce even though SetLoadOut declares it private.
			setLoadout.SendMessage("UpdatePersonalLobbyCharacterOnce");
			ToolBar_Back.ObjWithBackFun = WeaponCustomizeObj;
		} else if (UIStatus == 1) {
			EditModeSwitcher (0);
		}
	}
	
	void Update()
	{
		// Each frame the camera moves a fraction of the remaining gap, smoothTime * deltaTime.
		// With smoothTime 5 and a deltaTime of 0.02, that fraction is 0.1. Since the camera only
		// approaches the target, the threshold is what ends the motion.
		if(Vector3.Distance(CameraTransform.position,Transforms[CurrentWeaponIndex].position) > MovingDietance_Stop)
		{
			CameraTransform.position = Vector3.Slerp(CameraTransform.position,Transforms[CurrentWeaponIndex].position,smoothTime * Time.deltaTime);
			// Rotation is only adjusted while the position is still out of range, so it stops at
			// the same moment the position does.
			CameraTransform.rotation = Quaternion.Slerp(CameraTransform.rotation,Transforms[CurrentWeaponIndex].rotation,smoothTime * Time.deltaTime);
		}
	}
	
	public void LoadWeaponData(int WeaponIndex)
	{
		if(AllWeapons[WeaponIndex].GetComponent<WeaponRifle>().IsCustomizeAble ==false)
		{
			CustomizeButton.text = MultiLan.AllStr[176];
		}else{
			CustomizeButton.text = MultiLan.AllStr[170];
		}
		// CaculateParameter is called before the stat fields are read, so the values copied below
		// are the ones it leaves on the component.
		AllWeapons[WeaponIndex].GetComponent<WeaponRifle>().CaculateParameter();
		Damage = AllWeapons[WeaponIndex].GetComponent<WeaponRifle>().GunDamage; 
		Accuracy = AllWeapons[WeaponIndex].GetComponent<WeaponRifle>().AimAcc;
		Range = AllWeapons[WeaponIndex].GetComponent<WeaponRifle>().range; 
		FireRate = AllWeapons[WeaponIndex].GetComponent<WeaponRifle>().fireRate;
		ClipSize = AllWeapons[WeaponIndex].GetComponent<WeaponRifle>().fullAmmo;
		int AvaiableLevel = AllWeapons[WeaponIndex].GetComponent<WeaponRifle>().UnlockLevel;
		
		SetViewerGUI(WeaponIndex,AvaiableLevel);
	}
	
	public void SetViewerGUI(int WeaponIndex,int AvaiableLevel)
	{
		// A weapon counts as unlocked when its level equals the player's level; only a strictly
		// higher requirement shows the lock panel.
		if(AvaiableLevel > Xpmanager.Level)
		{
			LockWeaponUI.SetActive(true);
			LockWeaponText.text = MultiLan.AllStr[199] + AvaiableLevel;
		}else{
			LockWeaponUI.SetActive(false);
		}
		
		DamageBar.value = Damage; 
		// Accuracy and fire rate are inverted so that smaller values fill more of the bar.
		// Accuracy 1.5 gives 30 - 15 = 15, and FireRate 0.1 gives 20 - 1 = 19.
		AccuracyBar.value = 30 - Accuracy * 10;
		RangeBar.value = Range; 
		FireRateBar.value = 20 - FireRate * 10; 
		ClipSizeBar.value = ClipSize;
		
		WeaponIntroText.text = WeaponIntroTexts[WeaponIndex];
		WeaponNameText.text = WeaponNameTexts[WeaponIndex]; 
	}
	
	public void SwitchViewWeapon(int Dir)
	{
		// Any Dir other than 1 steps backward. The index stops at either end rather than wrapping,
		// and the data is reloaded even when it did not move.
		if(Dir == 1)
		{
			if(CurrentWeaponIndex < (Transforms.Length - 1))
			{
				CurrentWeaponIndex++;
			}
		}else{
			if(CurrentWeaponIndex > 0)
			{
				CurrentWeaponIndex--;
			}
		}
		LoadWeaponData (CurrentWeaponIndex);
	}
	
	public void EditModeSwitcher(int IsEditMode)
	{
		// For a weapon that is not customizable, both entering and leaving are ignored and
		// UIStatus keeps its value.
		if(AllWeapons[CurrentWeaponIndex].GetComponent<WeaponRifle>().IsCustomizeAble)
		{
			if(IsEditMode == 1)
			{
				Viewer.SetActive(false);
				Editor.SetActive(true);
				AllWeapons[CurrentWeaponIndex].GetComponent<SwitchWeaponToEditMode>().EditModeSwitch(1);
				// The weapon is switched into edit mode before the stats are recalculated.
				CaculateEditorSetted();
				UIStatus  = 1;
			}else{
				Editor.SetActive(false);
				Viewer.SetActive(true);
				AllWeapons[CurrentWeaponIndex].GetComponent<SwitchWeaponToEditMode>().EditModeSwitch(0);
				UIStatus  = 0;
			}
		}
	}
	
	void CaculateEditorSetted()
	{
		// The data is reloaded first so the editor bars use the same mapping and fresh values as
		// the viewer bars.
		LoadWeaponData(CurrentWeaponIndex);
		EditorDamageBar.value = Damage; 
		EditorAccuracyBar.value = 30 - Accuracy * 10;
		print ("FFF:" + Accuracy);
		EditorRangeBar.value = Range; 
		EditorFireRateBar.value = 20 - FireRate * 10; 
		EditorClipSizeBar.value = ClipSize;
	}
	
	public void CloseSelectAttachmentWindow()
	{
		SelectedPart = -1;
		SelectAttachment.SetActive(false);
	}
	
	public void OnSelectPart(int SelectId)
	{
		// SelectId indexes the slots filled by the last edit method. A pick whose unlock level is
		// above the player's level is ignored.
		if(AttachmentUnlockedLevel[SelectId] <= Xpmanager.Level)
		{
			
			switch (SelectedPart)
			{
				case 0: string SightWeaponName = SightsMan.WeaponName;
						// The choice is stored under the weapon name plus a category suffix, and
						// the manager's setting method is called only after the key has been
						// written.
						PlayerPrefs.SetInt(SightWeaponName + "SightData", SelectId);
						SightsMan.GetSightSetting();
						break;
				case 1: string MuzzleWeaponName = MuzzMan.WeaponName;
						PlayerPrefs.SetInt(MuzzleWeaponName + "MuzzleData", SelectId);
						MuzzMan.GetMuzzleSetting();
						break;
				case 2: string MagWeaponName = MagMan.WeaponName;
						PlayerPrefs.SetInt(MagWeaponName + "MagData", SelectId);
						MagMan.GetMagsetting();
						break;
				case 3: string ExtWeaponName = ExtMan.WeaponName;
						PlayerPrefs.SetInt(ExtWeaponName + "ExtraAttachmentData", SelectId);
						ExtMan.GetExtraAttachmentSetting();
						break;
			}
			// The bars are refreshed after the new attachment is stored, so they show the weapon
			// as the player just set it.
			CaculateEditorSetted();
		}
	}
	
	public void OnSightEdit ()
	{
		SelectedPart = 0;
		SelectAttachment.SetActive(true);
		// The manager is cached here because OnSelectPart later uses it to read the weapon name.
		SightsMan = AllWeapons[CurrentWeaponIndex].GetComponent<WeaponRifle>().SigMan;
		int SightCount = SightsMan.Sights.Length;
		for(int b = 0; b < SightCount; b++)
		{
			Sprite ThisImg = SightsMan.Sights[b].GetComponent<SightsParameter>().Image;
			int ThisAvaiableLevel = SightsMan.Sights[b].GetComponent<SightsParameter>().UnlockLevel;
			
			AttachmentUnlockedLevel[b] = ThisAvaiableLevel;
			SelectAttahmentImages[b].SetActive(true);
			SelectAttahmentImages[b].GetComponent<AttachmentSelectButtonLoad>().LoadAttachmentPart(ThisImg);
			
			// A locked slot shows a localized prefix followed by the required level; an unlocked
			// slot has its label cleared.
			if(ThisAvaiableLevel > Xpmanager.Level)
			{
				SelectAttahmentImages[b].GetComponent<AttachmentSelectButtonLoad>().TextToChange.text = MultiLan.AllStr[201] + ThisAvaiableLevel;
			}else{
				SelectAttahmentImages[b].GetComponent<AttachmentSelectButtonLoad>().TextToChange.text = string.Empty;
			}
		}
		// Slots beyond the attachment count are hidden so that buttons from a previously opened
		// category do not remain.
		for ( int c = SightCount; c < 9; c ++)
		{
			SelectAttahmentImages[c].SetActive(false);
		}
	}
	
	public void OnMuzzleEdit ()
	{
		SelectedPart = 1;
		SelectAttachment.SetActive(true);
		// This follows the same fill pattern as OnSightEdit, using the muzzle list; SelectedPart 1
		// routes the pick to MuzzMan.
		MuzzMan = AllWeapons[CurrentWeaponIndex].GetComponent<WeaponRifle>().MuzMan;
		int MuzzleCount = MuzzMan.Muzzles.Length;
		for(int d = 0; d < MuzzleCount; d++)
		{
			Sprite ThisImg = MuzzMan.Muzzles[d].GetComponent<MuzzleParameter>().Image;
			int ThisAvaiableLevel = MuzzMan.Muzzles[d].GetComponent<MuzzleParameter>().UnlockLevel;
			
			AttachmentUnlockedLevel[d] = ThisAvaiableLevel;
			SelectAttahmentImages[d].SetActive(true);
			SelectAttahmentImages[d].GetComponent<AttachmentSelectButtonLoad>().LoadAttachmentPart(ThisImg);
			
			if(ThisAvaiableLevel > Xpmanager.Level)
			{
				SelectAttahmentImages[d].GetComponent<AttachmentSelectButtonLoad>().TextToChange.text = MultiLan.AllStr[201] + ThisAvaiableLevel;
			}else{
				SelectAttahmentImages[d].GetComponent<AttachmentSelectButtonLoad>().TextToChange.text = string.Empty;
			}
		}
		for(int e = MuzzleCount; e < 9; e++)
		{
			SelectAttahmentImages[e].SetActive(false);
		}
	}
	
	public void OnMagEdit()
	{
		SelectedPart = 2;
		SelectAttachment.SetActive(true);
		// This is the same pattern for magazines; SelectedPart 2 routes the pick to MagMan.
		MagMan = AllWeapons[CurrentWeaponIndex].GetComponent<WeaponRifle>().MagMan;
		int MagCount = MagMan.Mags.Length;
		for(int f = 0; f < MagCount; f++)
		{
			Sprite ThisImg = MagMan.Mags[f].GetComponent<MagParameter>().Image;
			int ThisAvaiableLevel = MagMan.Mags[f].GetComponent<MagParameter>().UnlockLevel;
			
			AttachmentUnlockedLevel[f] = ThisAvaiableLevel;
			SelectAttahmentImages[f].SetActive(true);
			SelectAttahmentImages[f].GetComponent<AttachmentSelectButtonLoad>().LoadAttachmentPart(ThisImg);
			
			if(ThisAvaiableLevel > Xpmanager.Level)
			{
				SelectAttahmentImages[f].GetComponent<AttachmentSelectButtonLoad>().TextToChange.text = MultiLan.AllStr[201] + ThisAvaiableLevel;
			}else{
				SelectAttahmentImages[f].GetComponent<AttachmentSelectButtonLoad>().TextToChange.text = string.Empty;
			}
		}
		for(int g = MagCount; g < 9; g++)
		{
			SelectAttahmentImages[g].SetActive(false);
		}
	}
	
	public void OnExtraAttEdit()
	{
		SelectedPart = 3;
		SelectAttachment.SetActive(true);
		// This is the same pattern for extra attachments; SelectedPart 3 routes the pick to
		// ExtMan.
		ExtMan = AllWeapons[CurrentWeaponIndex].GetComponent<WeaponRifle>().ExtraAttachment;
		int ExtraAttachmentCount = ExtMan.ExtraAttachments.Length;
		for(int h = 0; h < ExtraAttachmentCount; h++)
		{
			Sprite ThisImg = ExtMan.ExtraAttachments[h].GetComponent<ExtraAttachmentsParameter>().Image;
			int ThisAvaiableLevel = ExtMan.ExtraAttachments[h].GetComponent<ExtraAttachmentsParameter>().UnlockLevel;
			
			AttachmentUnlockedLevel[h] = ThisAvaiableLevel;
			SelectAttahmentImages[h].SetActive(true);
			SelectAttahmentImages[h].GetComponent<AttachmentSelectButtonLoad>().LoadAttachmentPart(ThisImg);
			
			if(ThisAvaiableLevel > Xpmanager.Level)
			{
				SelectAttahmentImages[h].GetComponent<AttachmentSelectButtonLoad>().TextToChange.text = MultiLan.AllStr[201] + ThisAvaiableLevel;
			}else{
				SelectAttahmentImages[h].GetComponent<AttachmentSelectButtonLoad>().TextToChange.text = string.Empty;
			}
		}
		for(int i = ExtraAttachmentCount; i < 9; i++)
		{
			SelectAttahmentImages[i].SetActive(false);
		}
	}
}
