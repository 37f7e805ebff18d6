// The host: the objects of the map scenes (one builder for every map; the mode's components follow the scene name)
// and of the training lab. Touch controls are GUITextures at fixed pixels of the 1280 x 720 screen (origin bottom left):
// move area 20,20 360x300 (touch 200 170, drag from there), run 150,360 100x80, fire 1000,40 140x140 (1070 110),
// jump 1150,190 (1205 245), aim 1150,330 (1205 385), crouch 1150,470 (1205 525), grenade 1010,330 (1065 385),
// reload 860,40 (915 95), weapon image 540,600 200x100 (tap 640 650: reload; press there, lift elsewhere: switch),
// middle fire 580,300 120x120 (640 360, while aiming); any other pixel is a look finger.
using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	/// The pieces of the player's rig that the scenes wire to.
	public class Rig { public GameObject Player, Gear, Touch, Fire, Aim, Crouch; public Transform Pivot; public TouchScreenInput Input; public Health Health; public GUITexture[] Pads; }

	static void Match(string scene)
	{
		bool practice = scene.StartsWith("Practice"), team = scene.StartsWith("TeamDeathMatch");
		Transform[] spawns = Level();
		GameObject[] hits = HitEffects();
		var grenade = GrenadePrefab();

		var net = Obj("NetWorkManager", null, "NetWorkManager");
		var game = net.AddComponent<InGameController>();
		var pause = Obj("PauseMenu", null, "InGamePauseMenu", true, typeof(AudioSource));
		var particles = Add<OfflineCreateParticle>("OfflineParticleGenerater", null, "OfflineParticleGenerater", false);
		particles.Pre = hits;
		Rig rig = PlayerRig(spawns[0].position, net, grenade);
		game.LocalPLayer = rig.Player;
		rig.Health.PlayerTotalHealth = rig.Health.PlayerHealth = game.PlayerTotalHealth;
		game.CameraPivot = rig.Pivot;
		game.PlayersPrefab = new[] { Prefab(Body("PlayerBodyA")), Prefab(Body("PlayerBodyB")) };
		game.SpawnPlaces = spawns;
		game.HowManySpawnPoint = spawns.Length;
		game.Pre = hits;
		game.ObjForCreate = new[] { grenade };
		game.AddScoreMessage = new[] { "Kill", "Headshot" };
		if (team)
		{
			var mode = net.AddComponent<ModeTeamDeathMatch>();
			mode.ControllerInGame = game;
			mode.LocalPlayer = rig.Player;
			mode.AddScoreMessage = game.AddScoreMessage;
			mode.AddScoreGUIShowTime = 2;
			mode.InputController = rig.Input;
			mode.TouchScreenButtons = rig.Touch;
			mode.PickedTeamUI = Obj("TeamPickPanel", null, null, false);
			Button("TeamAButton", mode.PickedTeamUI, () => mode.PickupCharacter(0));
			Button("TeamBButton", mode.PickedTeamUI, () => mode.PickupCharacter(1));
			mode.TeamARespawnPoints = SpawnGroup("TeamASpawns", -14f);
			mode.TeamBRespawnPoints = SpawnGroup("TeamBSpawns", 14f);
			mode.ResultWindow = Obj("ResultWindow", net, null, false);
			mode.TeamAPlayersName = Texts("TeamAName", mode.ResultWindow); mode.TeamAPlayersScore = Texts("TeamAScore", mode.ResultWindow);
			mode.TeamBPlayerName = Texts("TeamBName", mode.ResultWindow); mode.TeamBPlayersSocre = Texts("TeamBScore", mode.ResultWindow);
		}
		else if (!practice)
		{
			var mode = net.AddComponent<ModeDeathMatch>();
			mode.ControllerInGame = game;
			mode.LocalPlayer = rig.Player;
			mode.AddScoreMessage = game.AddScoreMessage;
			mode.AddScoreGUIShowTime = 2;
		}

		var menu = pause.AddComponent<InGamePausedMenu>();
		menu.TouchScreenButtom = rig.Touch;
		menu.ControllerScript = rig.Player;
		menu.MouseSensity = 50;
		menu.ExitComfirmPanel = Obj("ExitConfirmPanel", pause, null, false);
		Button("ExitButton", menu.ExitComfirmPanel, () => menu.ExitGame(1));
		Button("ExitCancelButton", menu.ExitComfirmPanel, () => menu.ExitGame(0));
		Text("ExitWarningText", menu.ExitComfirmPanel, "Leaving now loses this match's score").gameObject.AddComponent<ExitWarnningText_Detect>();
		var custom = Add<MobileInputCustomize>("ControlCustomize", null, null, false);
		custom.Buttoms = rig.Pads;
		custom.MenuObj = pause;
		custom.TouchButtom = rig.Touch;
		custom.ScaleRate = 1;	// the button grows by the fingers' spread, pixel for pixel
		menu.ControlCustomize = custom.gameObject;

		var offline = Add<OfflineManager>("OfflineManager");
		offline.OfflinePartGenera = particles.gameObject;
		offline.AddScoreText = Text("AddScoreText", offline.gameObject);
		offline.AddScoreText.gameObject.AddComponent<Animation>();
		offline.BOTPrefab = Prefab(Bot("BOT", scene != "Practice_0"));	// the newer bot brain (New_SAIcode) on the other maps
		var kill = Box("DeadZone", null, new Vector3(0, -30, 0), new Vector3(400, 4, 400), null, true).gameObject.AddComponent<DeadTrigger>();
		kill.Multiplayer_IngameController = game;
		kill.Offline_OfflineManager = offline;
		if (!practice)
			return;
		var manager = Add<PracticeMode>("PracticeManager", null, "PracticeManager");
		manager.Player = rig.Health;
		manager.RebornPoint = spawns;
		manager.ScoreAnimation = Obj("AddScoreAnim", manager.gameObject, null, false, typeof(Animation));
		Add<RandomPlaceAtStart>("RandomPlace").LocalPLayerObject = rig.Player;
	}

	static void TrainingLab()
	{
		Level();
		Add<OfflineCreateParticle>("OfflineParticleGenerater", null, "OfflineParticleGenerater").Pre = HitEffects();
		var net = Obj("NetWorkManager", null, "NetWorkManager", false);	// offline, as practice switches it off
		net.AddComponent<InGameController>();
		Rig rig = PlayerRig(new Vector3(0, 1, 0), net, GrenadePrefab());
		rig.Input.Fire = rig.Input.Scoping = rig.Input.AutoAiming = false;
		rig.Fire.SetActive(false);
		rig.Aim.SetActive(false);
		var hide = Add<IsHideCrouchButtom>("CrouchHider");
		hide.InputController = rig.Input;
		hide.CrouchButton = rig.Crouch;
		// The stages unlock look, auto-rotate, run and jump in turn; the run and jump buttons show when their stage does.
		rig.Input.AutoRotate = rig.Input.Run = rig.Input.Jump = rig.Input.DoubleJump = false;
		GameObject run = rig.Input.RunButton.gameObject, jump = rig.Input.jumpButton.gameObject;
		run.SetActive(false);
		jump.SetActive(false);
		var ui = Obj("TrainingUI");
		var fader = Fader("BlackScreen", ui, true);
		var rotating = Add<Rotating>("RotatingTutorial");
		var sprinting = Add<Sprinting>("SprintTutorial", null, null, false);
		var jumping = Add<Jumping>("JumpTutorial", null, null, false);
		var tutor = Obj("WeaponTutorial", null, null, false);
		var lesson = tutor.AddComponent<WeaponSystem>();

		// 1. Look around, set and keep the sensitivity, auto-rotate; then the sprint stage.
		rotating.InputController = rig.Input;
		rotating.BlackScreen = fader;
		rotating.PopUpWindow = Text("LookAroundHint", ui, "Swipe the right of the screen to look around").gameObject;
		rotating.SwapAroundWindow = Window("LookAroundWindow", ui, "LookAroundOKButton", rotating.LookAroundConfirmed);
		rotating.SetSensitive = Window("SensitivityWindow", ui, "SensitivityOKButton", rotating.SensitiveOK);
		var slider = rotating.SensetiveSlider = Add<Slider>("SensitivitySlider", rotating.SetSensitive);
		slider.maxValue = 100;
		slider.value = 50;
		slider.onValueChanged.AddListener(v => rotating.OnSliderChange());
		rotating.ComfirmSensitive = Window("ConfirmSensitivityWindow", ui, "KeepSensitivityButton", () => rotating.ConfirmWindow(1));
		Button("ChangeSensitivityButton", rotating.ComfirmSensitive, () => rotating.ConfirmWindow(0));
		rotating.AutoLookAtWindow = Window("AutoRotateWindow", ui, "AutoRotateOKButton", rotating.AutoRotatingWindowPressed);
		rotating.Sprinting = sprinting.gameObject;

		// 2. Sprint to the marker ahead, which moves the player back to the start and swaps in the jump stage.
		sprinting.InputController = rig.Input;
		sprinting.BlackScreen = fader;
		sprinting.OldTutorial = rotating.gameObject;
		sprinting.RunButtom = run;
		sprinting.PopSprintWindow = Window("SprintWindow", ui, "SprintOKButton", sprinting.OnSprintComfirm);
		sprinting.Hint = Text("SprintHint", ui, "Hold the run button and sprint to the marker", false).gameObject;
		sprinting.Target = Gate("SprintTarget", sprinting.gameObject, new Vector3(0, 1, 8), fader, new Vector3(0, 1, 0), sprinting.Hint, jumping.gameObject);

		// 3. Jump the hurdle and walk through the portal, which moves the player to the range and swaps in the weapon stage.
		jumping.InPutController = rig.Input;
		jumping.BlackScreen = fader;
		jumping.JumpButton = jump;
		jumping.JumpPopupWindow = Window("JumpWindow", ui, "JumpOKButton", jumping.OnJumpComfirm);
		jumping.Hint = Text("JumpHint", ui, "Jump the hurdle and walk through the portal", false).gameObject;
		Box("Hurdle", jumping.gameObject, new Vector3(0, 0.4f, 2.5f), new Vector3(4, 0.8f, 0.3f));
		jumping.TargetLoc = Gate("Portal", jumping.gameObject, new Vector3(0, 1, 5), fader, new Vector3(0, 1, -20), jumping.Hint, tutor);

		// 4. The weapon stage at the range, then back to the menu.
		lesson.Controller = rig.Input;
		lesson.WeaponManager = rig.Gear;
		lesson.AimButton = rig.Aim;
		lesson.FirButton = rig.Fire;
		lesson.AutoMaticFireWindow = Window("AutoFireWindow", ui, "AutoFireOKButton", lesson.OnAutomaticComfirm);
		lesson.AimFIreWindow = Window("AimFireWindow", ui, "AimFireOKButton", lesson.OnAimTargetPressed);
		lesson.ChangeWeaponWindow = Window("ChangeWeaponWindow", ui, "ChangeWeaponOKButton", lesson.OnChangeWeaponPressed);
		lesson.AutoAimHint = Text("AutoAimHint", ui, "Touch the target to fire at it", false).gameObject;
		lesson.AimHint = Text("AimHint", ui, "Aim and shoot the far targets", false).gameObject;
		lesson.EndingHint = Text("EndingHint", ui, "Training complete", false).gameObject;
		lesson.EndingFader = Fader("EndingFader", ui, false);
		lesson.CloseTarget = Target("CloseTarget", new Vector3(0, 1, -12), 0, tutor);
		lesson.FarTarget0 = Target("FarTarget0", new Vector3(-5, 1, 0), 1, tutor);
		lesson.FarTarget1 = Target("FarTarget1", new Vector3(5, 1, 0), 1, tutor);
		var drill = Add<PracticeTarget>("PracticeTarget");
		drill.transform.position = new Vector3(10, 1, -20);
		drill.Anim = drill.gameObject;
		drill.WaitTIme = 2;
		drill.gameObject.AddComponent<Animation>();
		Box("Board", drill.gameObject, new Vector3(0, 0.5f, 0), new Vector3(2, 2, 0.2f), "Enemy").gameObject.AddComponent<TartgetDamageReciever>().Root = drill.gameObject;
	}

	/// The player: tagged "Player", moved by LWCharacterController (keyboard) or TouchScreenInput (touch), its camera in a pivot
	/// that pitches, its guns under the camera, its touch buttons in "TouchControls" and its loadout panel shown while dead.
	public static Rig PlayerRig(Vector3 at, GameObject net, GameObject grenade, GameObject parent = null)
	{
		var r = new Rig();
		r.Player = Obj("Player", parent, "Player", true, typeof(CharacterController), typeof(AudioSource));
		r.Player.transform.position = at;
		var body = r.Player.AddComponent<Rigidbody>();
		body.mass = 80;
		body.freezeRotation = true;
		var head = Obj("PlayerHead", r.Player);
		head.transform.localPosition = new Vector3(0, 0.5f, 0);
		r.Pivot = Obj("CameraPivot", head).transform;
		r.Pivot.gameObject.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
		r.Player.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
		var cam = Add<Camera>("MainCamera", r.Pivot.gameObject, "MainCamera");
		cam.gameObject.AddComponent<f>();
		var moving = Obj("WeaponAnim", cam.gameObject, null, true, typeof(Animation), typeof(WeaponMoveMent));

		r.Gear = Obj("GearManager", moving, "GearManager", true, typeof(AudioSource));
		var gears = r.Gear.AddComponent<WeaponManager>();
		gears.RayStart = r.Gear.transform;
		gears.RayCastlayerMask = Physics.DefaultRaycastLayers;
		gears.DisAdj = 0.5f;	// within the crosshair's 8-120 px: the rifle at 20 m, 30 from the hip, 10 aimed
		gears.gear = new GameObject[WeaponNames.Length];
		for (int i = 0; i < WeaponNames.Length; i++) gears.gear[i] = Gun(i, r.Gear, cam);
		gears.SecondWeaponIndex = 1;
		gears.crosshairController = Add<CrosshairController>("Crosshair", r.Gear);
		gears.AimCross = gears.crosshairController.gameObject;
		var shell = Obj("Shell", null, null, true, typeof(Rigidbody), typeof(RotateBullet), typeof(bulletdestroyd));
		Box("Case", shell, Vector3.zero, Vector3.one * 0.05f);
		gears.BulletShellAssigned = Prefab(shell);
		var thrower = Obj("GrenadeLauncher", moving, null, true, typeof(AudioSource));
		thrower.transform.localPosition = new Vector3(0, 0, 0.8f);
		var toss = thrower.AddComponent<GrenadeOut>();
		toss.AnimObj = moving;
		toss.GrenadePrefab = grenade;
		toss.power = 8;
		thrower.AddComponent<throws>().AnimObj = moving;
		gears.GrenadeLauncher = thrower;
		var special = Obj("SpecialWeaponManager", r.Gear, "SpecialWeaponManager");
		special.AddComponent<SpecialWeaponManager>().Weapons = new[] { r.Gear, r.Gear };
		special.AddComponent<ScecialWeapon>().Weapons = new[] { r.Gear, r.Gear };

		r.Touch = Obj("TouchControls", parent);
		var t = r.Input = r.Player.AddComponent<TouchScreenInput>();
		t.cameraPivot = r.Pivot;
		t.MainCamera = cam;
		t.SpecialWeaponManage = special;
		t.Masking = Physics.DefaultRaycastLayers;
		t.CancelAutofireMask = 1 << Wall;
		t.moveOutline = Pad("MoveArea", r.Touch, 20, 20, 360, 300);
		t.movePad = Add<GUITexture>("MovePad", r.Touch);
		t.RunButton = Pad("RunButton", r.Touch, 150, 360, 100, 80);
		t.FireButtom = Pad("FireButton", r.Touch, 1000, 40, 140, 140);
		t.jumpButton = Pad("JumpButton", r.Touch, 1150, 190, 110, 110);
		t.AimingButtom = Pad("AimButton", r.Touch, 1150, 330, 110, 110);
		t.CrouchButtom = Pad("CrouchButton", r.Touch, 1150, 470, 110, 110);
		t.CrouchTexture = Assets<Texture>("CrouchTexture", 2);
		t.SpecialWeaponButtom = Pad("GrenadeButton", r.Touch, 1010, 330, 110, 110);
		t.Reload = Pad("ReloadButton", r.Touch, 860, 40, 110, 110);
		t.WeaponImage = Pad("WeaponImage", r.Touch, 540, 600, 200, 100);
		t.MiddleFireButton = Pad("MiddleFireButton", r.Touch, 580, 300, 120, 120);
		t.WeaponImage.gameObject.AddComponent<WeaponImageChangeColor>();
		t.SpecialWeaponButtom.gameObject.AddComponent<AutoChangeIcon>().Icon = Assets<Texture2D>("GrenadeIcon", 2);
		r.Pads = new[] { t.moveOutline, t.RunButton, t.FireButtom, t.jumpButton, t.AimingButtom, t.CrouchButtom, t.SpecialWeaponButtom, t.Reload, t.WeaponImage, t.MiddleFireButton };
		r.Fire = t.FireButtom.gameObject; r.Aim = t.AimingButtom.gameObject; r.Crouch = t.CrouchButtom.gameObject;

		var move = r.Player.AddComponent<LWCharacterController>();
		move.MouseX = r.Player;
		move.MouseY = r.Pivot.gameObject;
		move.PlayerHead = head;
		move.playerWeapons = move.RuningAnim = move.WeaponFallAnim = moving;
		move.NetWorkManager = net;
		move.controller = r.Player.GetComponent<CharacterController>();
		move.walkspeed = 4; move.runspeed = 7;
		move.MouseSensity = 50;
		move.drop = move.concrete = move.wood = move.dirt = move.metal = move.snow = Assets<AudioClip>("Step", 2);
		r.Player.AddComponent<IsGroundedDetect>().Lay = Physics.DefaultRaycastLayers;
		r.Player.AddComponent<GroundedDetecter>().Lay = Physics.DefaultRaycastLayers;
		var platform = r.Player.AddComponent<PlatformSetted>();
		platform.DetectPlatform = true;
		platform.MouseScript1 = r.Player;
		platform.MouseScript2 = r.Pivot.gameObject;
		platform.MobileControl = r.Player;
		platform.TouchScreenButton = r.Touch;

		var arrow = r.Player.AddComponent<DamageIndicator>();
		arrow.PlayerTransform = r.Player.transform;
		arrow.Indicator = Obj("HitArrow", cam.gameObject).transform;
		arrow.IndicatorRendererF = Add<MeshRenderer>("ArrowFront", arrow.Indicator.gameObject);
		arrow.IndicatorRendererS = Add<MeshRenderer>("ArrowSide", arrow.Indicator.gameObject);
		r.Health = r.Player.AddComponent<Health>();
		r.Health.damageIndicator = arrow;
		r.Health.GearManagerObj = r.Gear;
		r.Health.AnimObjFall = r.Health.AnimObjRun = moving;
		r.Health.CameraObj = cam;
		r.Health.TouchScreenButtom = r.Touch;
		r.Health.DeadBody = Obj("PlayerDeadBody", parent, null, false, typeof(Rigidbody));
		Box("Corpse", r.Health.DeadBody, Vector3.zero, new Vector3(0.6f, 0.4f, 1.8f));
		r.Health.EquipWhenDead = true;
		var loadout = Obj("LoadoutPanel", parent, null, false);
		r.Health.EquipmentObject = loadout;
		var pick = loadout.AddComponent<SetLoadOutInGame>();
		pick.WpManager = gears;
		pick.MainWeaponImages = Assets<Texture2D>("GunImage", WeaponNames.Length);
		for (int i = 1; i <= 3; i++) { string name = "Loadout#" + i; Button("Loadout" + i + "Button", loadout, () => pick.SelectLoadOut(name)); }
		r.Player.AddComponent<Reset>().ResetPoint = resetPoint;
		return r;
	}

	/// The menu tutorial's character: the same rig, in the tutorial's scene object.
	static GameObject TutorialPlayer(GameObject parent) { return PlayerRig(new Vector3(0, 1.5f, 0), null, GrenadePrefab(), parent).Player; }

	/// A gun of the menu's table as a gear object of WeaponManager: its camera, aim, flash and shell port.
	static GameObject Gun(int i, GameObject parent, Camera cam)
	{
		WeaponRifle r = Weapon(i, parent);
		var go = r.gameObject;
		go.tag = "Rifile";
		go.AddComponent<AudioSource>();
		r.Cam = cam;
		r.Anim = go.AddComponent<Animation>();
		go.AddComponent<WeaponRifleAim>().AimPosition = new Vector3(0, -0.05f, 0.1f);
		r.GunFlash = Flash(go, i == WeaponNames.Length - 1).gameObject;
		r.Shell = Add<LaunchShell>("ShellPort", go);
		go.AddComponent<Event>().ShellLauncher = r.Shell.gameObject;
		return go;
	}

	static Component Flash(GameObject parent, bool silenced = false)
	{
		var go = Obj("GunFlash", parent, null, true, typeof(MeshRenderer), typeof(Light));
		if (silenced) return go.AddComponent<Gun_Flash_Silence>();
		var flash = go.AddComponent<Gun_Flash>();
		flash.Flasher = Assets<Texture2D>("Flare", 2);
		return flash;
	}

	/// The body of another player or of a bot: tagged "BotDetected" with its hit box on the root (the guns read the root's tag)
	/// and a head box on a child named "Head" above it (WeaponRifle counts a hit there as a headshot).
	static GameObject Body(string name, bool active = true)
	{
		var go = Obj(name, null, "BotDetected", active);
		var box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0, -0.2f, 0);
		box.size = new Vector3(0.8f, 1.6f, 0.8f);
		var c = go.AddComponent<CharacterPrefabInterface>();
		c.LivingBody = Obj("Model", go, null, true, typeof(Animation));
		c.BodyAnim = c.LivingBody.GetComponent<Animation>();
		c.LivingBody.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material();
		c.LivingBody.AddComponent<ChangeCharacterShader>();
		Box("Head", c.LivingBody, new Vector3(0, 0.8f, 0), Vector3.one * 0.4f);
		c.UpperBody = Obj("UpperBody", c.LivingBody, null, true, typeof(Animation)).transform;
		c.UpperBody.localPosition = new Vector3(0, 0.4f, 0);
		c.ArmsAnim = c.UpperBody.GetComponent<Animation>();
		c.Weapons = new GameObject[WeaponNames.Length];
		for (int i = 0; i < WeaponNames.Length; i++) c.Weapons[i] = Obj(WeaponNames[i], c.UpperBody.gameObject, null, i == 0);
		c.GunFlash = (Gun_Flash)Flash(c.UpperBody.gameObject);
		c.DeadBody = Obj("DeadBody", go, null, false);
		c.JetPackFire = new[] { Obj("JetPackFire", go, null, true, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>() };
		return go;
	}

	/// A practice bot: a body with BOTINterface, a brain (SimpleAICodes, or New_SAIcode) and its gun (WeaponScript_AI, or New_weapon).
	static GameObject Bot(string name, bool newBrain, bool active = true)
	{
		var go = Body(name, active);
		var body = go.AddComponent<Rigidbody>();	// falls when off the map, where the brains reset it (below y -300)
		body.mass = 80;
		body.freezeRotation = true;
		var c = go.GetComponent<CharacterPrefabInterface>();
		var gun = Obj("Gun", c.UpperBody.gameObject);
		var muzzle = Obj("RayStart", gun);
		muzzle.transform.localPosition = new Vector3(0, 0, 0.6f);
		var eye = Obj("Eye", go);
		eye.transform.localPosition = new Vector3(0, 0.5f, 0);	// on the body's axis: turning at a wall doesn't put it inside, where its look ray misses the wall
		var bot = go.AddComponent<BOTINterface>();
		bot.GUN = gun;
		bot.Charac = c;
		int[] damage = { 4, 6, 8, 11, 15 };
		float[] spread = { 6, 4, 3, 2, 1 }, search = { 4, 3, 2, 1.5f, 1 }, turn = { 2, 3, 4, 6, 8 };
		if (newBrain)
		{
			var ai = go.AddComponent<New_SAIcode>();
			ai.DetectedObject = eye; ai.Gun = gun; ai.CharacterInterface = c; ai.RotateSpeed = 90;
			ai.Mask = ai.NoneDetectLayer = ai.GrounderMask = Physics.DefaultRaycastLayers; ai.SearchTime = search; ai.AttackDampTime = turn;
			var w = gun.AddComponent<New_weapon>();
			w.RayStart = muzzle; w.AIMotor = ai; w.layerMask = Physics.DefaultRaycastLayers; w.Damage = damage; w.Accurate = spread; w.fireRate = 1.5f;
		}
		else
		{
			var ai = go.AddComponent<SimpleAICodes>();
			ai.DetectedObject = eye; ai.Gun = gun; ai.CharacterInterface = c; ai.RotateSpeed = 90;
			ai.Mask = ai.NoneDetectLayer = ai.GrounderMask = Physics.DefaultRaycastLayers; ai.SearchTime = search; ai.AttackDampTime = turn;
			var w = gun.AddComponent<WeaponScript_AI>();
			w.RayStart = muzzle; w.AIMotor = ai; w.layerMask = Physics.DefaultRaycastLayers; w.Damage = damage; w.Accurate = spread; w.fireRate = 1.5f;
		}
		return go;
	}

	static Transform resetPoint;
	const int Wall = 8;	// the walls' layer, which blocks auto-fire

	/// The map every match scene shares: ground walled at its edges, cover of each surface tag, spawn points ("RebornPoint"), "ResetPoint",
	/// and the level props (jump pad, spinners, hologram, music, random poster, scene-change portal with its preload picture).
	static Transform[] Level()
	{
		Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60), "Concrete");
		Box("Crate", null, new Vector3(6, 0.75f, 14), new Vector3(1.5f, 1.5f, 1.5f), "Wood");
		Box("MetalWall", null, new Vector3(-10, 1.5f, 0), new Vector3(0.5f, 3, 8), "Metal").gameObject.layer = Wall;
		// The walls at the ground's edges. The far (+z) wall is open from x = -12 to 12: running straight ahead from a spawn
		// point (x = -8 or 8, facing +z) leads off the ground into the DeadZone.
		foreach (var (x, z, length) in new[] { (30.25f, 0f, 61f), (-30.25f, 0f, 61f), (-21.25f, 30.25f, 18.5f), (21.25f, 30.25f, 18.5f), (0f, -30.25f, 61f) })
			Box("EdgeWall", null, new Vector3(x, 2, z), new Vector3(z == 0 ? 0.5f : length, 4, z == 0 ? length : 0.5f), "Concrete").gameObject.layer = Wall;
		Box("DirtMound", null, new Vector3(10, 0.25f, -10), new Vector3(4, 0.5f, 4), "Dirt");
		var spawns = new Transform[6];
		for (int i = 0; i < spawns.Length; i++)
		{
			spawns[i] = Obj("RebornPoint" + i, null, "RebornPoint").transform;
			spawns[i].position = new Vector3(i % 2 == 0 ? -8 : 8, 1, (i / 2 - 1) * 8);
		}
		(resetPoint = Obj("ResetPoint", null, "ResetPoint").transform).position = new Vector3(0, 2, 0);
		var pad = Box("JumpPad", null, new Vector3(0, 0.1f, 10), new Vector3(2, 0.2f, 2), null, true).gameObject;
		pad.AddComponent<AudioSource>();
		pad.AddComponent<BumpRigid>().UpForce = 300;
		var fan = Obj("Fan", null, null, true, typeof(Rotater), typeof(MeshRenderer));
		fan.transform.position = new Vector3(-10, 4, 0);
		fan.GetComponent<Rotater>().RotateVector = Vector3.up;
		fan.GetComponent<MeshRenderer>().sharedMaterial = new Material();
		fan.AddComponent<ChangeShader>();
		var holo = Add<AndromedaModelSystem>("Hologram");
		holo.transform.position = new Vector3(0, 3, 20);
		holo.hologramModel = Obj("HologramModel", holo.gameObject, null, true, typeof(MeshRenderer));
		holo.rotateSpeed = 1;	// degrees a frame
		Obj("Music", null, null, true, typeof(AudioSource), typeof(random)).GetComponent<random>().Songs = Assets<AudioClip>("Song", 2);
		Obj("Poster", null, null, true, typeof(MeshRenderer), typeof(RandomMat)).GetComponent<RandomMat>().LWPTex = Assets<Texture2D>("PosterTex", 2);
		Add<ShowTexture>("MapTitle");
		var preload = Add<PreloadScript>("Preload", null, "Preload");
		preload.enabled = false;	// the exit portal's Preload message turns it on
		preload.LoadLevel = "MainMenu";
		Box("ExitPortal", null, new Vector3(25, 1, 25), new Vector3(2, 3, 2), null, true).gameObject.AddComponent<TriggedChangeScence>().Scence = "MainMenu";
		var demo = Obj("DemoCamera", null, null, true, typeof(Camera), typeof(ExplosionAtPoint));
		demo.transform.position = new Vector3(0, 20, -20);
		demo.transform.LookAt(Vector3.zero);
		demo.GetComponent<Camera>().enabled = false;
		demo.GetComponent<ExplosionAtPoint>().explosionPrefab = ExplosionPrefab().transform;
		return spawns;
	}

	static GameObject ExplosionPrefab()
	{
		var go = Obj("Explosion", null, null, true, typeof(ParticleEmitter), typeof(AudioSource), typeof(ParticleScript), typeof(DestroyRubble));
		go.GetComponent<DestroyRubble>().particleEmitters = go.GetComponent<ParticleScript>().AllPar = new[] { go.GetComponent<ParticleEmitter>() };
		go.GetComponent<DestroyRubble>().time = 0.5f;
		Add<TimedObjectDestructor>("Smoke", go).timeOut = 1;
		return Prefab(go);
	}

	static GameObject GrenadePrefab()
	{
		var go = Obj("Grenade", null, null, true, typeof(Rigidbody), typeof(MeshRenderer), typeof(AudioSource));
		Obj("Spin", go, null, true, typeof(RotateGrenade));
		go.AddComponent<SphereCollider>().radius = 0.1f;
		var boom = go.AddComponent<GrenadeExplosion>();
		boom.Mask = Physics.DefaultRaycastLayers;
		boom.DelayTime = 3;
		boom.explosionPower = 200;
		boom.Explosion = ExplosionPrefab();
		return Prefab(go);
	}

	// Hit effects by particle type: 0 untagged, 1 concrete, 2 wood, 3 metal, 4 dirt, 5 (unused), 6 blood.
	static GameObject[] HitEffects()
	{
		string[] kinds = { "Untagged", "Concrete", "Wood", "Metal", "Dirt", "Unused", "Blood" };
		var pre = new GameObject[kinds.Length];
		for (int i = 0; i < pre.Length; i++)
		{
			var go = Obj("Hit" + kinds[i], null, null, true, typeof(AudioSource), typeof(ParticleEmitter));
			go.AddComponent<GeneratePar>().AllPar = new[] { go.GetComponent<ParticleEmitter>() };
			pre[i] = Prefab(go);
		}
		return pre;
	}

	static Transform SpawnGroup(string name, float x)
	{
		var group = Obj(name).transform;
		for (int i = 0; i < 3; i++) Obj(name + i, group.gameObject, "RebornPoint").transform.position = new Vector3(x, 1, (i - 1) * 6);
		return group;
	}

	static GameObject Target(string name, Vector3 at, int index, GameObject report)
	{
		var t = Add<TrainingTarget>(name, null, null, false);
		t.transform.position = at;
		t.gameObject.AddComponent<Animation>();
		t.Anim = t.gameObject;
		t.ReportObj = report;
		t.TargetIndex = index;
		t.WaitTIme = 2;
		Box("Board", t.gameObject, new Vector3(0, 0.5f, 0), new Vector3(2, 2, 0.2f), "Enemy").gameObject.AddComponent<TartgetDamageReciever>().Root = t.gameObject;
		return t.gameObject;
	}

	/// A place to reach in the training lab (hidden until its stage shows it): PortalTrigger_ToAttack fades, moves the player to `to`,
	/// then swaps the stage it sits in for the next one.
	static GameObject Gate(string name, GameObject stage, Vector3 at, GameObject fader, Vector3 to, GameObject hint, GameObject next)
	{
		var gate = Box(name, stage, at, new Vector3(3, 3, 1), null, true).gameObject;
		gate.SetActive(false);
		var p = gate.AddComponent<PortalTrigger_ToAttack>();
		p.FadeScreen = fader;
		(p.TargetLoc = Obj(name + "Exit").transform).position = to;
		p.OldTutorial = stage;
		p.OldHint = hint;
		p.NextTutor = next;
		return gate;
	}

	static GameObject Window(string name, GameObject parent, string button, Action ok)
	{
		var w = Obj(name, parent, null, false, typeof(Animation));
		Button(button, w, ok);
		return w;
	}

	static Text[] Texts(string name, GameObject parent)
	{
		var t = new Text[4];
		for (int i = 0; i < t.Length; i++) t[i] = Text(name + i, parent);
		return t;
	}

	static BoxCollider Box(string name, GameObject parent, Vector3 at, Vector3 size, string tag = null, bool trigger = false)
	{
		var b = Add<BoxCollider>(name, parent, tag);
		b.transform.localPosition = at;
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	// A touch button: a GUITexture at these pixels, which ButtomsSetup keeps (and MobileInputCustomize moves and resizes).
	static GUITexture Pad(string name, GameObject parent, float x, float y, float w, float h)
	{
		var g = Add<GUITexture>(name, parent);
		g.pixelInset = new Rect(x, y, w, h);
		var setup = g.gameObject.AddComponent<ButtomsSetup>();
		setup.ValuaName = name;
		setup.DefaultValue = g.pixelInset;
		setup.DirectObject = NoObject();
		return g;
	}

	// An object reference the scene leaves empty: a sleeping stand-in outside the scene (so the blank fill doesn't replace
	// it), destroyed at the end of the frame, so the field reads null from then on.
	static GameObject NoObject()
	{
		var go = new GameObject("None");
		go.SetActive(false);
		UnityEngine.Object.Destroy(go);
		return go;
	}

	static T[] Assets<T>(string name, int n) where T : UnityEngine.Object
	{
		var a = new T[n];
		for (int i = 0; i < n; i++) { a[i] = (T)Activator.CreateInstance(typeof(T), true); a[i].name = name + i; }
		return a;
	}
}
