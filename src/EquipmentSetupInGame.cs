/*
 * Lets the player choose a main weapon, a second weapon and a special gear in three scaled
 * windows, then hands the weapon pair to WeaponManager. Start loads saved choices from
 * PlayerPrefs. OnGUI draws the windows on every GUI event. Each window's arrow buttons step its
 * own index, and the two weapon slots never land on the same index. Pressing J calls SendSetting.
 */
using UnityEngine;

public class EquipmentSetupInGame : MonoBehaviour
{
	public GUISkin CustomGUI ;
	float  baseW = 1280f, baseH = 800f;
	Vector2 scale ;
	public Texture[] WeaponTex ;
	public int FirstWeaponID=0;
	public int SecondWeaponID=1 ;
	public Texture[] SG;
	public int SGID =0;
	public GameObject WeaponManagerObj ;
	public int SpecialGearID =0 ;
	public GUISkin Skin2;

	void Start ()
	{
		// Scale is taken against a 1280x800 design size. A 1920x1200 screen gives (1.5, 1.5), and
		// OnGUI applies it so the fixed rects keep the same share of the screen.
		scale = new Vector2 (Screen.width / baseW, Screen.height / baseH);

		if(PlayerPrefs.HasKey("FirstWeapon")){
			// Saved weapon values are one-based, so 1 is subtracted to get the array index, and
			// SendSetting adds it back. Special gear is stored and read unchanged.
			FirstWeaponID=PlayerPrefs.GetInt("FirstWeapon")-1;
		}

		if(PlayerPrefs.HasKey("SecondWeapon")){
			SecondWeaponID=PlayerPrefs.GetInt("SecondWeapon")-1;
		}

		if(PlayerPrefs.HasKey("SpecialGear")){
			SpecialGearID=PlayerPrefs.GetInt("SpecialGear");
		}
	}

	

	void OnGUI(){
		GUIUtility.ScaleAroundPivot(scale, Vector2.zero);
		GUI.skin = CustomGUI;
		GUI.Window (0, new Rect (350f, 150f, 550f, 190f), EauipingWindow, "Main Weapon");
		GUI.Window (1, new Rect (350f, 345f, 550f, 190f), EauipingWindow2, "Second Weapon");
		GUI.Window (2, new Rect (350f, 550f, 550f, 190f), EauipingWindow3, "Special Gear");
		GUI.skin=Skin2;
		if(Input.GetKeyDown(KeyCode.J)){
			SendSetting();
		}
	}
	void EauipingWindow(int ID){

		if(GUI.Button(new Rect(10f,25f , 60f,145f),"<")){
			// Stepping left skips the second weapon's index. With First 2 and Second 1 the index
			// jumps to 0. With First 1 and Second 0 neither branch applies, so the index stays
			// put.
			if(FirstWeaponID-1!=SecondWeaponID && FirstWeaponID-1>=0){
				FirstWeaponID--;
			}
			else if(FirstWeaponID-1==SecondWeaponID && FirstWeaponID-2>=0){
				FirstWeaponID=FirstWeaponID-2;
			}
		}
		if(GUI.Button(new Rect(480f,25f , 60f,145f),">")){
			if(FirstWeaponID+1 !=SecondWeaponID && FirstWeaponID+1<WeaponTex.Length){
				FirstWeaponID++;
			}
			else if(FirstWeaponID+1 ==SecondWeaponID && FirstWeaponID+2 <WeaponTex.Length){
				FirstWeaponID=FirstWeaponID+2;
			}
		}
		GUI.DrawTexture(new Rect(105f,10f , 340f,170f),WeaponTex[FirstWeaponID]);
	}

	void EauipingWindow2(int ID){
		if(GUI.Button(new Rect(10f,25f , 60f,145f),"<")){
			if(SecondWeaponID-1!=FirstWeaponID && SecondWeaponID-1>=0){
				SecondWeaponID--;
			}
			else if(SecondWeaponID-1==FirstWeaponID && SecondWeaponID-2>=0){
				SecondWeaponID=SecondWeaponID-2;
			}
		}
		GUI.DrawTexture(new Rect(105f,10f , 340f,170f),WeaponTex[SecondWeaponID]);
		if(GUI.Button(new Rect(480f,25f , 60f,145f),">")){
			if(SecondWeaponID+1 !=FirstWeaponID && SecondWeaponID+1<WeaponTex.Length){
				SecondWeaponID++;
			}
			else if(SecondWeaponID+1 ==FirstWeaponID && SecondWeaponID+2 <WeaponTex.Length){
				SecondWeaponID=SecondWeaponID+2;
			}
		}
	}
	void EauipingWindow3(int ID){
		if(GUI.Button(new Rect(10f,25f , 60f,145f),"<") &&SpecialGearID >0){
			SpecialGearID--;
		}
		// The gear index is held to 0..SG.Length-1 and does not need to avoid the weapon indices.
		if(GUI.Button(new Rect(480f,25f , 60f,145f),">")&&SpecialGearID<SG.Length-1){
			SpecialGearID++;
		}
		GUI.DrawTexture(new Rect(105f,10f , 340f,170f),SG[SpecialGearID]);

	}

	public void SendSetting(){
		WeaponManagerObj.GetComponent<WeaponManager>().ChangeWeaponLoadout(FirstWeaponID+1,SecondWeaponID+1);
	}
}
