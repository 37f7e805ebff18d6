using UnityEngine;
using System.Collections;

/// <summary>
/// The player's gun, on each gear object of WeaponManager (and on each weapon of the inventory and
/// the lobby, where it only holds the stats). Only the gun in hand (WeaponManager.CurrentGear)
/// fires, aims and reloads. Online when an object tagged NetWorkManager is active, as in
/// WeaponManager (OfflineManager switches it off for practice).
/// </summary>
public class WeaponRifle : MonoBehaviour {

	public static bool Loading;
	public bool Aim;
	public bool IsCustomizeAble = true;
	public int UnlockLevel = 0;
	[Header("Stats (CaculateParameter adds the chosen attachments)")]
	public int GunDamage = 20;
	public float accuracy = 2f;//spread from the hip
	public float AimAcc = 1f;//spread while aiming
	public float range = 300;
	public float fireRate = 0.1f;//seconds between shots
	public int fullAmmo = 30;
	public int AmmoLeft = 30;
	public int TotalAmmo = 120;//spare bullets
	public int SpareClips = 4;
	public float ReloadTime = 2f;
	public float DrawTime = 0.4f;
	public float HeadShotMultiple = 2f;
	public float gunforce = 300;
	[Header("Attachments")]
	public SightsManager SigMan;
	public MuzzleManager MuzMan;
	public MagManager MagMan;
	public ExtraAttachmentManager ExtraAttachment;
	[Header("Scene")]
	public Camera Cam;//the ray starts here; Camera.main when empty
	public LayerMask layerMask = Physics.DefaultRaycastLayers;
	public GameObject GunFlash;//has Gun_Flash or Gun_Flash_Silence
	public LaunchShell Shell;
	public Animation Anim;
	public AudioClip FireSound, ReloadSound, DrawSound, EmptySound;
	//The index of the hit object's tag is the particle type of OfflineCreateParticle / InGameController.
	public string[] ParticleTags = {"Untagged", "Concrete", "Wood", "Metal", "Dirt", "-", "BotDetected"};

	float NextFireTime;
	float ReadyTime;
	InGameController NetController;
	OfflineCreateParticle ParNet;
	OfflineManager Offline;
	WeaponManager Manager;
	bool BaseSaved;
	int BaseDamage, BaseAmmo;
	float BaseAcc, BaseAimAcc, BaseRange, BaseFireRate;

	void Awake () {
		CaculateParameter();
		RefillBullet(0);
	}

	void Start () {
		GameObject NetManager = GameObject.FindGameObjectWithTag("NetWorkManager");
		if (NetManager != null) {
			NetController = NetManager.GetComponent<InGameController>();
		}
		GameObject Par = GameObject.FindGameObjectWithTag("OfflineParticleGenerater");
		if (Par != null) {
			ParNet = Par.GetComponent<OfflineCreateParticle>();
		}
		Offline = FindObjectOfType<OfflineManager>();
		Manager = GetComponentInParent<WeaponManager>();
		if (Cam == null) {
			Cam = Camera.main;
		}
	}

	void Update () {
		if (WeaponManager.CurrentGear != gameObject) {
			return;
		}
		bool PC = !TouchScreenInput.IsUsingMobileInput;
		if (PC && Input.GetButtonDown("Fire2")) MobileAim(0);
		if (PC && Input.GetButtonUp("Fire2")) MobileAim(1);
		if (PC && Input.GetKeyDown(KeyCode.R)) MobileReload();
		bool Fire = (TouchScreenInput.IsFire || (PC && Input.GetButton("Fire1"))) && !Loading && Time.time > ReadyTime;
		WeaponManager.IsShooting = Fire && AmmoLeft > 0;
		// Aiming narrows the spread, shooting widens it; WeaponManager turns it into the crosshair.
		WeaponManager.CurrentWeaponAccuracy = (Aim ? AimAcc : accuracy) * (WeaponManager.IsShooting ? 1.5f : 1f);
		if (Fire && Time.time > NextFireTime) {
			NextFireTime = Time.time + fireRate;
			if (AmmoLeft > 0) {
				FireOne();
			} else if (TotalAmmo > 0) {
				MobileReload();
			} else {
				Play(EmptySound, "Empty");
			}
		}
	}

	void FireOne () {
		AmmoLeft--;
		Play(FireSound, "Fire");
		if (GunFlash != null) GunFlash.SendMessage("Flash", SendMessageOptions.DontRequireReceiver);
		if (Shell != null) Shell.Launchashell();
		if (NetController != null) NetController.SendGunFlash();

		float Spread = WeaponManager.CurrentWeaponAccuracy * 0.01f;
		Vector3 Direction = Cam.transform.TransformDirection(new Vector3(Random.Range(-Spread, Spread), Random.Range(-Spread, Spread), 1));
		RaycastHit hit;
		if (!Physics.Raycast(Cam.transform.position, Direction, out hit, range, layerMask.value)) {
			return;
		}
		// A collider named "Head" is a head hit: its body is the top object (the tagged bot or
		// remote player), the damage is HeadShotMultiple times and the reason is 8 (headshot).
		bool Head = hit.transform.name == "Head";
		Transform Body = Head ? hit.transform.root : hit.transform;
		int Damage = Head ? (int)(GunDamage * HeadShotMultiple) : GunDamage;
		int Reason = Head ? 8 : 0;
		int ParticleType = Mathf.Max(0, System.Array.IndexOf(ParticleTags, Body.tag));
		Quaternion HitRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);

		if (hit.rigidbody) {
			hit.rigidbody.AddForceAtPosition(gunforce * Direction.normalized, hit.point);
		}
		if (Body.tag == "BotDetected") {
			if (NetController != null) {
				NetController.HaveNewDamageSend(InGameController.MyIndexStatic, Body.GetComponentInParent<CharacterPrefabInterface>().PlayerID, Damage, Reason);
			} else {
				BOTINterface Bot = Body.GetComponentInParent<BOTINterface>();
				if (Bot != null) {
					bool WasAlive = Bot.blood > 0;
					Bot.Damaged(Damage);
					if (WasAlive && Bot.blood <= 0 && Offline != null) Offline.AddScore(Reason);
				}
			}
			if (Manager != null) Manager.PlayHitCross();
		}
		TartgetDamageReciever Target = hit.transform.GetComponent<TartgetDamageReciever>();
		if (Target != null) {
			Target.Damages(Damage);
		}
		if (NetController != null) {
			NetController.SendBulletParticle(hit.point, HitRotation, ParticleType);
		} else if (ParNet != null) {
			ParNet.InstatiatePar(hit.point, HitRotation, ParticleType);
		}
	}

	void Play (AudioClip Clip, string AnimName) {
		AudioSource Source = GetComponent<AudioSource>();
		if (Clip != null && Source != null) Source.PlayOneShot(Clip);
		if (Anim != null) {
			Anim.Stop();
			Anim.Play(AnimName);
		}
	}

	void SetAim (bool NewAim) {
		Aim = NewAim && !Loading;
		WeaponRifleAim AimScript = GetComponent<WeaponRifleAim>();
		if (AimScript != null) AimScript.aimbool = Aim;
	}

	/// <summary>
	/// 0 press, 1 release (hold to aim), -1 toggle.
	/// </summary>
	public void MobileAim (int Mode) {
		SetAim(Mode == -1 ? !Aim : Mode == 0);
	}

	public void MobileReload () {
		if (!Loading && AmmoLeft < fullAmmo && TotalAmmo > 0 && gameObject.activeInHierarchy) {
			StartCoroutine(Reload());
		}
	}

	IEnumerator Reload () {
		Loading = true;
		SetAim(false);
		Play(ReloadSound, "Reload");
		yield return new WaitForSeconds(ReloadTime);
		int Bullets = Mathf.Min(fullAmmo - AmmoLeft, TotalAmmo);
		AmmoLeft += Bullets;
		TotalAmmo -= Bullets;
		Loading = false;
	}

	public void Drawing () {
		SetAim(false);
		ReadyTime = Time.time + DrawTime;
		Play(DrawSound, "Draw");
	}

	public void ResetStatus () {
		StopAllCoroutines();
		Loading = false;
		SetAim(false);
		WeaponManager.IsShooting = false;
	}

	/// <summary>
	/// 0 fills the clip and the spare bullets; any other number adds that many spare bullets.
	/// </summary>
	public void RefillBullet (int FillMode) {
		if (FillMode == 0) {
			AmmoLeft = fullAmmo;
			TotalAmmo = fullAmmo * SpareClips;
		} else {
			TotalAmmo += FillMode;
		}
	}

	/// <summary>
	/// Switches on the attachments saved for this weapon and adds their stats to the gun's own
	/// (the inspector values, kept from the first call).
	/// </summary>
	public void CaculateParameter () {
		if (!BaseSaved) {
			BaseSaved = true;
			BaseDamage = GunDamage; BaseAcc = accuracy; BaseAimAcc = AimAcc;
			BaseRange = range; BaseFireRate = fireRate; BaseAmmo = fullAmmo;
		}
		GunDamage = BaseDamage; accuracy = BaseAcc; AimAcc = BaseAimAcc;
		range = BaseRange; fireRate = BaseFireRate; fullAmmo = BaseAmmo;

		SightsParameter s = SigMan != null ? SigMan.GetSightSetting() : null;
		if (s != null) {
			Add(s.Damage, s.CloseAccuracy, s.FarAccuracy, s.Range, s.FireRate, s.ClipSize);
			WeaponRifleAim AimScript = GetComponent<WeaponRifleAim>();
			if (AimScript != null) AimScript.AimFOV = s.AimMagnificationValue;
		}
		MuzzleParameter m = MuzMan != null ? MuzMan.GetMuzzleSetting() : null;
		if (m != null) Add(m.Damage, m.CloseAccuracy, m.FarAccuracy, m.Range, m.FireRate, m.ClipSize);
		MagParameter g = MagMan != null ? MagMan.GetMagsetting() : null;
		if (g != null) Add(g.Damage, g.CloseAccuracy, g.FarAccuracy, g.Range, g.FireRate, g.ClipSize);
		ExtraAttachmentsParameter e = ExtraAttachment != null ? ExtraAttachment.GetExtraAttachmentSetting() : null;
		if (e != null) Add(e.Damage, e.CloseAccuracy, e.FarAccuracy, e.Range, e.FireRate, e.ClipSize);
	}

	void Add (int Damage, float CloseAcc, float FarAcc, float Range, float FireRate, int ClipSize) {
		GunDamage += Damage; accuracy += CloseAcc; AimAcc += FarAcc;
		range += Range; fireRate += FireRate; fullAmmo += ClipSize;
	}

	void OnGUI () {
		if (WeaponManager.CurrentGear != gameObject) {
			return;
		}
		GUIUtility.ScaleAroundPivot(new Vector2(Screen.width / 1280f, Screen.height / 720f), Vector2.zero);
		GUI.Label(new Rect(1080, 650, 180, 50), AmmoLeft + " / " + TotalAmmo);
	}
}
