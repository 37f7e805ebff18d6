/*
 * Manages a player's two-weapon loadout held in the gear array. Start reads physics and loadout
 * settings from PlayerPrefs, pools bullet-shell objects, and calls SetUpGear so only the selected
 * weapon is active. Switching, grenade throws and resets all hide or show gear entries and send
 * "Drawing" to the one shown, with GearUsingID as the shared index. Each LateUpdate raycasts
 * forward to size the crosshair spread, and OnGUI reuses that hit to label a targeted player.
 * Static fields such as IsAiming and CurrentGear expose current state to other scripts.
 */
using UnityEngine;
using System.Collections;

public class WeaponManager : MonoBehaviour {
	
	public bool IsUsingNetwork;
	private Vector2 scale;
	private float baseW = 1280f;
	private float baseH = 720f;
	
	public GameObject[] gear;
	public int FirstWeaponIndex = 0;
	public int SecondWeaponIndex;
	public int GearUsingID;
	public bool IsAutoLoadFirstLoadOut=true;
	
	public Transform RayStart;
	public float range;
	public GUISkin Skin;
	
	public GameObject GrenadeLauncher;
	public bool Isfire;
	public static bool IsShooting;
	public static bool IsAiming;
	
	public GameObject NetManager;
	
	public LayerMask RayCastlayerMask;
	
	public GameObject BulletShellAssigned;
	/// <summary>
	/// Pool shared by all instances; Start fills the first TotalBulletShell slots, so
	/// TotalBulletShellAssigned has to stay within the array's 20 slots.
	/// </summary>
	public static GameObject[] BulletShell = new GameObject[20];
	public static int BulletShellID;
	public int TotalBulletShellAssigned=8;
	public static int TotalBulletShell=8;
	
	public static bool UseRealPhysic=false;
	public int UseRealPhysicDefault;
	
	public int DefaultExplosionPhysices=1;
	
	public static bool ExplosionPhysices=false;
	
	
	public static GameObject CurrentGear;
	
	public static bool DoDraw = true;
	
	public Vector2 RayAdjust;
	public Rect CrossPos;
	RaycastHit hit;
	private Vector3 direction;
	
	/// <summary>
	/// Set by LateUpdate when the forward ray hits something; OnGUI reads it together with hit.
	/// </summary>
	private bool Ishitted;
	
	public int TestA;
	public int TestB;
	
	/// <summary>
	/// Time.time before which no further grenade can be thrown.
	/// </summary>
	private float GrenadeTimer=0;
	public float GearGrenadeTime= 0.5f;
	public float GrenadeCalm= 0.5f;
	public bool Changebool;
	
	void Start () {
		NetManager = GameObject.FindGameObjectWithTag("NetWorkManager");
		if (NetManager == null) {
			IsUsingNetwork = false;
		} else {
			IsUsingNetwork = true;
		}
		
		TotalBulletShell = TotalBulletShellAssigned;
		// Ratio of the actual screen to the 1280x720 layout, applied to all GUI drawing in OnGUI;
		// for example, 1920x1080 gives (1.5, 1.5).
		scale = new Vector2(Screen.width / baseW, Screen.height / baseH);
		
		for (int h=0; h<TotalBulletShell; h++) {
			BulletShell[h] = (GameObject) Instantiate(BulletShellAssigned,transform.position,transform.rotation);
			BulletShell[h].SetActive(false);
		}
		
		// Only a stored value of 1 turns the option on; any other value, or the default when the
		// key is absent, turns it off.
		int realphy = PlayerPrefs.GetInt("RealPhysics",UseRealPhysicDefault);
		if (realphy==1) {
			UseRealPhysic=true;
		} else {
			UseRealPhysic=false;
		}
		
		
		int explo = PlayerPrefs.GetInt("ExplosionPhysics",DefaultExplosionPhysices);
		if (explo==1) {
			ExplosionPhysices=true;
		} else {
			ExplosionPhysices=false;
		}
		
		if (IsAutoLoadFirstLoadOut) {
			
			// Saved slot indices replace the inspector values only when their keys exist.
			if (PlayerPrefs.HasKey("Loadout#1:LoatoutDataSlot0")) {
				FirstWeaponIndex = PlayerPrefs.GetInt("Loadout#1:LoatoutDataSlot0");
			}
			if (PlayerPrefs.HasKey("Loadout#1:LoatoutDataSlot1")) {
				SecondWeaponIndex = PlayerPrefs.GetInt("Loadout#1:LoatoutDataSlot1");
			}
		}
		
		HitAnimations["HitCrossed"].speed=1;
		// Runs last so the loadout indices read above decide which weapon starts active.
		SetUpGear();
	}

	void OnGUI () {
		GUIUtility.ScaleAroundPivot(scale, Vector2.zero);
		GUI.skin = Skin;
		if (Ishitted) {
			// hit holds the last LateUpdate raycast; the target's
			// CharacterPrefabInterface.PlayerID indexes InGameController.PlayerNames.
			if (hit.transform.tag=="BotDetected") {
				if (NetManager!=null) {
					int id = hit.transform.GetComponent<CharacterPrefabInterface>().PlayerID;
					string PlayerName = NetManager.GetComponent<InGameController>().PlayerNames[id];
					// Rect is in 1280x720 units because of the scaling above.
					GUI.Label(new Rect(439,370,400,45),"#"+PlayerName);
				}
			}
		}
	}
	public float FrontDistance;
	
	void Update() {
		
		direction = gameObject.transform.TransformDirection(new Vector3(0,0,1));
		Debug.DrawRay(RayStart.position,direction*300,Color.red);

		if (Input.GetKeyDown(KeyCode.V)) {
			ChangeWeaponLoadout(TestA,TestB);
		}
		
		if (Input.GetKeyDown(KeyCode.E)) {
			MobileChangeWeapon();
		}
		
		// IsAiming is refreshed only while the active gear is tagged "Rifile"; otherwise it keeps
		// its last value, which WeaponMoveMent reads to stop sway.
		if (gear[GearUsingID].tag=="Rifile") {
			IsAiming = gear[GearUsingID].GetComponent<WeaponRifle>().Aim;
		} 
	}
	
	void Grenader() {
		// GrenadeTimer acts as a cooldown: with GrenadeCalm 0.5, calls within half a second of a
		// throw are ignored.
		if (Time.time > GrenadeTimer) {
			StartCoroutine(GrenaderDelay());
		}
	}
	
	IEnumerator GrenaderDelay() {
		GrenadeTimer = Time.time + GrenadeCalm;
		GrenadeLauncher.SendMessage("ThrowGrenade");
		// The weapon stays hidden for GearGrenadeTime, then is shown again and redrawn.
		gear[GearUsingID].SetActive(false);
		yield return new WaitForSeconds(GearGrenadeTime);
		gear[GearUsingID].SetActive(true);
		gear[GearUsingID].SendMessage("Drawing");
	}
	
	void WeaponActive() {
		if (Time.time > GrenadeTimer) {
			GrenadeTimer = Time.time + GrenadeCalm;
			GrenadeLauncher.SendMessage("ThrowGrenade");
			gear[GearUsingID].SetActive(false);
			// Same flow as GrenaderDelay, with the wait moved into AfterThrowGrenade.
			StartCoroutine(AfterThrowGrenade(GearGrenadeTime));
		}
	}
	IEnumerator AfterThrowGrenade(float WaitTime) {
		yield return new WaitForSeconds(WaitTime);
		gear[GearUsingID].SetActive(true);
		gear[GearUsingID].SendMessage("Drawing");
	}
	
	public void DrawTheGear() {
		gear[GearUsingID].SendMessage("Drawing");
	}
	public float MaxDistance = 1200;
	
	public float CrossHairCurrentSpread;
	
		
	void LateUpdate() {
		// SetActive is called only when DoDraw differs from the crosshair's current state.
		if (AimCross.activeSelf!=DoDraw) {
			AimCross.SetActive(DoDraw);
		}
		// FrontDistance is measured from this transform, not RayStart; a miss treats the target as
		// MaxDistance away.
		if (Physics.Raycast(RayStart.position,direction,out hit,MaxDistance,RayCastlayerMask.value)) {
			FrontDistance = Vector3.Distance(transform.position,hit.point);
			Ishitted = true;
		} else {
			Ishitted = false;
			FrontDistance = MaxDistance;
		}
		// Spread grows linearly with distance: accuracy 2, all adjusters 1 and a hit 50 units away
		// give 100; a miss with MaxDistance 1200 gives 2400.
		CrossHairCurrentSpread = CurrentWeaponAccuracy*WeaponAdj*(FrontDistance*DisAdj)*TotalAdj;
		crosshairController.targetSpread = CrossHairCurrentSpread;
	}
	
	void NetworkWeaponSycronize() {
		if (IsUsingNetwork) {
			// Sends only when a NetWorkManager-tagged object was found in Start.
			NetManager.GetComponent<InGameController>().SendWeaponSyncronize(InGameController.MyIndexStatic,GearUsingID);
		}
	}
	
	public void MobileChangeWeapon() {
		StartCoroutine(MobileChangeWeaponDelay());
	}
	
	IEnumerator MobileChangeWeaponDelay() {
		// Changebool blocks overlapping switches until 0.2 s after the new weapon is drawn.
		if (!Changebool) {
			Changebool=true;
			// A loading rifle is reset first and given 0.2 s before the swap.
			if (WeaponRifle.Loading) {
				gear[GearUsingID].SendMessage("ResetStatus");
				yield return new WaitForSeconds(0.2f);
			}
			// If GearUsingID matches neither slot, nothing is hidden and the current weapon is
			// simply redrawn.
			if (GearUsingID==FirstWeaponIndex) {
				GearUsingID = SecondWeaponIndex;
				gear[FirstWeaponIndex].SetActive(false);
			} else if (GearUsingID==SecondWeaponIndex){
				GearUsingID = FirstWeaponIndex;
				gear[SecondWeaponIndex].SetActive(false);
			}
			
			CurrentGear = gear[GearUsingID];
			
			gear[GearUsingID].SetActive(true);
			gear[GearUsingID].SendMessage("Drawing");
			
			NetworkWeaponSycronize();
			
			yield return new WaitForSeconds(0.2f);
			Changebool=false;
		}
	}
	
	public void SetUpGear() {
		GearUsingID = FirstWeaponIndex;
		// Every other entry is hidden and reset, so each gear entry needs a WeaponRifle component.
		for (int h=0; h<gear.Length; h++) {
			if (h!=GearUsingID) {
				gear[h].SetActive(false);
				gear[h].GetComponent<WeaponRifle>().ResetStatus();
			}
		}
		CurrentGear = gear[GearUsingID];
		gear[GearUsingID].SetActive(true);
		gear[GearUsingID].SendMessage("Drawing");
	}
	
	/// <summary>
	/// Both indices must be valid positions in gear.
	/// </summary>
	public void ChangeWeaponLoadout(int Fid,int Sid) {
		FirstWeaponIndex = Fid;
		SecondWeaponIndex = Sid;
		SetUpGear();
	}
	
	void ResetGear() {
		StartCoroutine(ResetGearDelay(0.2f));
	}
	
	IEnumerator ResetGearDelay(float DelayTime) {
		for (int i=0; i<gear.Length; i++) {
			// Every weapon is refilled with mode 0 before the loadout is rebuilt; the selected one
			// has its status and aim cleared after DelayTime.
			gear[i].GetComponent<WeaponRifle>().RefillBullet(0);
		}
		SetUpGear();
		yield return new WaitForSeconds(DelayTime);
		gear[GearUsingID].GetComponent<WeaponRifle>().ResetStatus();
		gear[GearUsingID].GetComponent<WeaponRifleAim>().aimbool=false;
	}
	
	public void FullAllGear(int FillMode) {
		for (int h=0; h<gear.Length; h++) {
			gear[h].GetComponent<WeaponRifle>().RefillBullet(FillMode);
		}
	}
	
	//crosshair
	[Header("CrosshairParameters")]
	public GameObject AimCross;
	public CrosshairController crosshairController;
	
	[Header("CrosshairSizeAdjustion")]
	public float TotalAdj = 1;
	public float DisAdj=1;
	public float WeaponAdj=1;
	
	public static float CurrentWeaponAccuracy;
	
	public AudioClip HittedSound;
	public Animation HitAnimations;
	public void PlayHitCross() {
		GetComponent<AudioSource>().PlayOneShot(HittedSound);
		// Stopping first makes the clip restart from the beginning even if it is still playing.
		HitAnimations.Stop("HitCrossed");
		HitAnimations.Play("HitCrossed");
	}
}
