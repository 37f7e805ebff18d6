// The host's "MainMenu" scene: the account and login window, the main menu and its panels (multiplayer with the
// match panel and the LAN lobby, customize with the loadouts, the lobby character and the inventory, training with
// practice and the tutorial), the menu camera and the managers, wired as the scene file would wire them.
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>
	/// Each weapon's stats sit at its index here and in the six tables below, so every table must
	/// keep this array's length or Weapon(i) throws IndexOutOfRangeException; the length also sizes
	/// every weapon array in the menu.
	/// </summary>
	public static readonly string[] WeaponNames = { "Assault Rifle", "SMG", "Shotgun", "Sniper Rifle", "LMG", "Battle Rifle", "Carbine" };
	/// <summary>
	/// Read by index in Weapon: the Shotgun (index 2) needs level 2, deals 60 damage and holds 8
	/// rounds.
	/// </summary>
	static readonly int[] Unlocks = { 0, 0, 2, 4, 6, 8, 10 }, Damages = { 25, 18, 60, 90, 22, 35, 20 }, Clips = { 30, 35, 8, 5, 100, 20, 30 };
	/// <summary>
	/// Hip spread, aimed spread, range and fire rate by the same index: the Sniper Rifle (index 3)
	/// has 10 from the hip, 0.2 aimed, range 800 and rate 1.2.
	/// </summary>
	static readonly float[] Spread = { 3, 4, 8, 10, 5, 2.5f, 3 }, AimSpread = { 1, 2, 6, 0.2f, 2, 0.8f, 1.2f }, Ranges = { 300, 150, 40, 800, 300, 400, 250 }, Rates = { 0.1f, 0.06f, 0.8f, 1.2f, 0.09f, 0.25f, 0.08f };

	/// <summary>
	/// Builds every menu object in one pass, and the order matters: managers and cameras first,
	/// then the UI, with MainMenuGUIControl added last.
	/// </summary>
	static void MainMenu()
	{
		// Managers. PlayFabManager sits with CoinsManager on the object PopupAd finds by its tag.
		GameObject account = Obj("PlayFabManager", null, "PlayfabManager");
		var pfm = account.AddComponent<PlayFabManager>();
		var coins = account.AddComponent<CoinsManager>();
		var xp = Add<Xpmanager>("XpManager");
		var google = Add<GoogleLoginManager>("GoogleLoginManager");
		Obj("GameVersion", null, null, true, typeof(GameVersion), typeof(CheckAppVersion), typeof(PreventSCreenOff), typeof(RegularGarbageCollect)).GetComponent<GameVersion>().currentVersion = "1.0";
		// Only made when no object named MenuMusic exists yet, so loading the menu again does not
		// add a second music source.
		if (GameObject.Find("MenuMusic") == null) Obj("MenuMusic", null, null, true, typeof(AudioSource), typeof(DontDestroy));
		// Both network managers keep themselves across scene loads (DontDestroyOnLoad): the scene's copy is made once.
		var photon = MultiplayerController_PhotonEngine.multiplayerController_Photon;
		// The static instance is reused when set; only without it is a new PhotonManager made with
		// its PhotonView.
		if (photon == null) photon = Obj("PhotonManager", null, null, true, typeof(PhotonView)).AddComponent<MultiplayerController_PhotonEngine>();
		// The as cast gives null both when there is no singleton and when it is another
		// NetworkManager type, and either case builds a new LAN manager.
		var lan = NetworkManager.singleton as LAN_MultiplayerInGameController_uNET;
		if (lan == null)
		{
			lan = Add<LAN_MultiplayerInGameController_uNET>("LANManager", null, "uNET_LANManager");
			// Only a newly made manager gets a transporter; a reused one keeps its own.
			lan.DataTransferer = lan.gameObject.AddComponent<NetworkTransporting_uNET>();
		}

		// The menu camera, its places by SmoothCameraTransform.status (0 menu, 1 multiplayer, 2 training, 3 lobby character).
		var cam = Add<Camera>("MenuCamera", null, "MainCamera");
		var smooth = Add<SmoothCameraTransform>("CameraController");
		smooth.CameraTransform = cam.transform;
		smooth.StatusPlaces = new Transform[4];
		// The places by status index: 0 (0,1,-10), 1 (5,1,-10), 2 (-5,1,-10), 3 (0,1,-3).
		float[] placeX = { 0, 5, -5, 0 }, placeZ = { -10, -10, -10, -3 };
		for (int i = 0; i < 4; i++) (smooth.StatusPlaces[i] = Obj("CameraPlace" + i).transform).position = new Vector3(placeX[i], 1, placeZ[i]);
		// The camera starts at the menu place, status 0.
		cam.transform.position = smooth.StatusPlaces[0].position;
		// Empty objects, handed to the tutorial and MainMenuGUIControl further down.
		GameObject marble = Obj("Marble"), holoEarth = Obj("HoloEarth"), earthCamera = Obj("EarthCamera"), startAnim = Obj("StartAnim");

		// The lobby character (customize view): it holds the hand and back weapons of the loadout, a touch turns it.
		GameObject lobbyChar = Obj("LobbyCharacter", null, "InventoryObj", false, typeof(BoxCollider), typeof(Animator), typeof(PersonalLobbyCharacterRotate));
		// The character is built inactive, and its two groups below each hold all seven weapons.
		lobbyChar.transform.position = new Vector3(0, 1, 0);
		var charMan = lobbyChar.AddComponent<PersonalLobbyCharMan>();
		charMan.AnimatorCon = lobbyChar.GetComponent<Animator>();
		charMan.HanedWeaponsGroup = Group("HandWeapons", lobbyChar);
		charMan.BackedWeaponsGroup = Group("BackWeapons", lobbyChar);
		var turn = lobbyChar.GetComponent<PersonalLobbyCharacterRotate>();
		turn.CameraObj = cam.gameObject;
		turn.TargetObj = lobbyChar;

		// UI. The tool bar awakes first (the panels use ToolBar_Back.ToolBarObj), MainMenuGUIControl last.
		GameObject ui = Obj("Canvas");
		var bar = Add<ToolBar_Back>("ToolBarRoot", ui);
		// The bar's ToolBar child starts inactive.
		bar.ToolBar = Obj("ToolBar", bar.gameObject, null, false);
		Button("BackButton", bar.ToolBar, bar.Back);
		var ctl = Add<MainmenuController>("MenuController", ui);
		// Shares the controller's object and is handed to the match panel as its utility
		// functions.
		var util = ctl.gameObject.AddComponent<Menu_UtilityFunctions>();
		// The tutorial fades the menu's fader out at once and its portal fades it in, so it is on and clear from the start.
		GameObject blackFader = Fader("BlackFader", ui, false);
		// The fader was built inactive with alpha 0, so it is switched on only after automatic
		// fade-in is off.
		blackFader.GetComponent<ScreenFade>().AutoFadeIn = false;
		blackFader.SetActive(true);

		// Login window
		GameObject login = Obj("LoginWindow", ui), win = Obj("Window", login, null, true, typeof(Animation)), loginFader = Fader("LoginFader", login, false);
		pfm.Email_Reg = Add<InputField>("EmailInput", win);
		pfm.Username_Reg = Add<InputField>("UserNameInput", win);
		pfm.Password_Reg = Add<InputField>("PasswordInput", win);
		pfm.UsernameOrEmail_Login = Add<InputField>("LoginNameInput", win);
		pfm.Password_Login = Add<InputField>("LoginPasswordInput", win);
		pfm.ErrorMessageBox = Text("ErrorMessage", win);
		pfm.AutoLoginToggle = Add<Toggle>("AutoLoginToggle", win);
		// The toggle's new bool is dropped, and the handler runs with no argument on every change.
		pfm.AutoLoginToggle.onValueChanged.AddListener(on => pfm.OnAutoLoginToggleClicked());
		Button("RegisterButton", win, pfm.OnRegisterButtonClicked);
		// The login button's handler captures this variable, not its current null value, so it
		// reaches the MainMenuGUIControl assigned at the end of MainMenu.
		MainMenuGUIControl gui = null;
		// The GUI control's handler runs before PlayFabManager's login handler.
		Button loginButton = Button("LoginButton", win, () => { gui.OnLoginButtomPressed(); pfm.OnLoginButtonClicked(); });
		loginButton.gameObject.AddComponent<Image>();
		// Automatic fade-in is off on the button's own fader.
		loginButton.gameObject.AddComponent<ScreenFade>().AutoFadeIn = false;
		Button("GuestButton", win, pfm.OnCustomLoginPressed);
		Button("SkipButton", win, pfm.OnSkipLoginClicked);
		// Sits under the login root, not under the window, and its object goes to
		// MainMenuGUIControl.LogInStatusText.
		Text loginStatus = Text("LoginStatus", login);

		// Main menu
		GameObject menuWin = Obj("MainMenuWindow", ui), main = Obj("MainMenu", menuWin);
		// The indices 0, 1 and 2 select ctl.Panels in order: multiplayer, customize, training.
		Button("MultiplayerButton", main, () => ctl.ButtonClicked(0));
		Button("CustomizeButton", main, () => ctl.ButtonClicked(1));
		Button("TrainingButton", main, () => ctl.ButtonClicked(2));
		// The rate prompt starts inactive. The quit button goes through ReadyToQuit on it rather
		// than quitting directly.
		var rate = Add<RateBeforeQuit>("RatePrompt", ui, null, false);
		Text("RateText", rate.gameObject, "Enjoying the game? Rate it before you go!");
		Button("RateButton", rate.gameObject, rate.RateTheGamePos);
		Button("NoThanksButton", rate.gameObject, rate.RateTheGameNag);
		Button("QuitButton", main, rate.ReadyToQuit);
		main.AddComponent<MainMenuInvitationNotification>().InvitationNotice = Add<Image>("InvitationBadge", main);
		main.AddComponent<ChangeMenuLogo>().Title_Logo = Add<Image>("Logo", main);
		// The import component gets the Google, XP and PlayFab managers, and an inactive window
		// that holds the status text and the confirm box.
		var import = main.AddComponent<Menu_GoogleDataImport>();
		import.googleLoginManager = google;
		import.xpManager = xp;
		import.playFabManager = pfm;
		import.ImportButton = Button("ImportButton", main, import.LaunchDataTransferProcess).gameObject;
		import.Window_TransportData = Obj("ImportWindow", ui, null, false);
		import.ProcessWindowText = Text("ImportStatus", import.Window_TransportData);
		import.ConfirmWindow = Obj("ImportConfirm", import.Window_TransportData);
		// The yes and no buttons pass true and false to the same handler.
		Button("ImportYesButton", import.ConfirmWindow, () => import.IsTransferData(true));
		Button("ImportNoButton", import.ConfirmWindow, () => import.IsTransferData(false));
		var ad = Add<PopupAd>("PopupAd", ui);
		ad.Menu = main;
		// The CoinsManager that shares the PlayFabManager's object.
		ad.CloudSave = coins;

		// Multiplayer panel: how to match (quick, friend, LAN), the match panel and the LAN lobby
		var mp = Add<MultiPLayerMenu>("MultiplayerPanel", menuWin, null, false);
		GameObject mpo = mp.gameObject, leveling = Obj("LevelingPanel", mpo);
		mp.MainMenu = main;
		mp.HowToMatch = Obj("HowToMatch", mpo);
		Button("QuickMatchButton", mp.HowToMatch, mp.StartQuickMatching);
		Button("FriendMatchButton", mp.HowToMatch, mp.StartInviteFriend);
		Button("LANButton", mp.HowToMatch, mp.StartLANMultiPlayer);
		var match = Add<MatchOptionPanel>("MatchPanel", mpo, null, false);
		GameObject mo = match.gameObject;
		// The quick-match panel field and the match panel are the same object.
		mp.QuickMatchPanel = mo;
		mp.MinPlayerGroup = Obj("MinPlayerGroup", mo);
		match.menu_UnilityFunctions = util;
		match.MultiPlayerMenu = mpo;
		match.photonNetworking = photon;
		match.HowToMatch = mp.HowToMatch;
		// Three entries, all null here.
		match.Indroduction = new string[3];
		match.Introduce = Text("ModeIntroduction", mo);
		match.RoomNameInput = Add<InputField>("RoomNameInput", mo);
		// Only modes 0 and 2 get a button.
		Button("DeathMatchButton", mo, () => match.OnModeSelected(0));
		Button("TeamDeathMatchButton", mo, () => match.OnModeSelected(2));
		Button("GoButton", mo, match.OnGoPressed);
		// The notification panel starts inactive and holds the message text and the loading
		// circle.
		match.NotifiPanel = Obj("NotificationPanel", mo, null, false);
		match.NotifiMessage = Text("NotificationMessage", match.NotifiPanel);
		match.LoadingCircle = Obj("LoadingCircle", match.NotifiPanel);

		var lobby = Add<LAN_Lobby_uNET>("LANLobby", mpo, null, false);
		GameObject lo = lobby.gameObject;
		// StartLAN and LANObj both point at the lobby object.
		mp.StartLAN = mp.LANObj = lo;
		// The link runs both ways: the manager holds the lobby and the lobby holds the manager.
		lan.LobbyManager = lobby;
		lobby.uNET_NetworkMannager = lan;
		lobby.MultiPlayers_Menu = mp.HowToMatch;
		lobby.MultiPlayer_Root = mpo;
		lobby.ModeList = new string[2];
		// Read from a static, so the loading screen's instance must already be set when MainMenu
		// runs, or this line throws NullReferenceException.
		lobby.MapNames = LoadScneneUtility.loadingScreen_Static.DeathMatch_MapNames;
		lobby.NickName = Add<InputField>("NickNameInput", lo);
		lobby.StarGameButtomGroup = Obj("LANStartGroup", lo);
		Button("HostButton", lobby.StarGameButtomGroup, lobby.StartHost);
		Button("JoinButton", lobby.StarGameButtomGroup, () => lobby.SwitchGUIStatus(1));
		lobby.JoinGroup = Obj("JoinGroup", lo, null, false);
		lobby.GetIp = Add<InputField>("IPInput", lobby.JoinGroup);
		Button("ConnectButton", lobby.JoinGroup, lobby.JoinServer);
		// The lobby group starts hidden, like the join group.
		GameObject lg = lobby.LobbyGroup = Obj("LobbyGroup", lo, null, false);
		lobby.ShowIP = Text("IPText", lg);
		lobby.TotalPlayer = Text("PlayerCountText", lg);
		lobby.ModeDisplayedText = Text("ModeText", lg, MultiLan.AllStr[304]);
		lobby.MapNameDesplayed = Text("MapText", lg);
		Button("ModeButton", lg, lobby.OnChangeMode);
		Button("MapButton", lg, lobby.OnChangeMap);
		Button("StartGameButton", lg, lobby.StartTheGame);

		// Inventory: the weapons on show (3D) and the viewer / attachment editor (UI)
		GameObject inv3d = Obj("Inventory3D", null, null, false);
		var inv = Add<InventoryViewer>("Inventory", ui, null, false);
		GameObject io = inv.gameObject;
		inv.Inventory3D = inv3d;
		inv.AllWeapons = new GameObject[WeaponNames.Length];
		inv.Transforms = new Transform[WeaponNames.Length];
		// Weapon i stands at x = 20 + 2i, with its view point 1.5 in front of it; i = 3 gives the
		// weapon (26,1,0) and the view (26,1,-1.5).
		for (int i = 0; i < WeaponNames.Length; i++)
		{
			(inv.AllWeapons[i] = Weapon(i, inv3d).gameObject).transform.position = new Vector3(20 + 2 * i, 1, 0);
			(inv.Transforms[i] = Obj("View" + i, inv3d).transform).position = new Vector3(20 + 2 * i, 1, -1.5f);
		}
		// This is the WeaponNames array itself, not a copy, so a change through either reference
		// shows in both.
		inv.WeaponNameTexts = WeaponNames;
		inv.WeaponIntroTexts = new string[WeaponNames.Length];
		inv.WeaponNameText = Text("WeaponName", io);
		inv.WeaponIntroText = Text("WeaponIntro", io);
		inv.CameraTransform = cam.transform;
		inv.DefaultCameraLocController = smooth.gameObject;
		inv.PersonalLobbyChar = lobbyChar;
		inv.smoothTime = 3;
		inv.LockWeaponUI = Obj("LockedWeapon", io);
		inv.LockWeaponText = Text("LockText", inv.LockWeaponUI);
		inv.Viewer = Obj("Viewer", io);
		// The arguments -1 and 1 step to the previous and next weapon.
		Button("PrevWeaponButton", inv.Viewer, () => inv.SwitchViewWeapon(-1));
		Button("NextWeaponButton", inv.Viewer, () => inv.SwitchViewWeapon(1));
		// CustomizeButton is a Text added to the edit button's own object.
		inv.CustomizeButton = Button("EditButton", inv.Viewer, () => inv.EditModeSwitcher(1)).gameObject.AddComponent<Text>();
		inv.Editor = Obj("Editor", io, null, false);
		// The stat bars, full at the best value the weapons' stats reach (accuracy and fire rate as the viewer inverts them).
		(inv.DamageBar, inv.AccuracyBar, inv.RangeBar, inv.FireRateBar, inv.ClipSizeBar) = (Bar("DamageBar", inv.Viewer, 90), Bar("AccuracyBar", inv.Viewer, 30), Bar("RangeBar", inv.Viewer, 900), Bar("FireRateBar", inv.Viewer, 20), Bar("ClipSizeBar", inv.Viewer, 110));
		(inv.EditorDamageBar, inv.EditorAccuracyBar, inv.EditorRangeBar, inv.EditorFireRateBar, inv.EditorClipSizeBar) = (Bar("EditorDamageBar", inv.Editor, 90), Bar("EditorAccuracyBar", inv.Editor, 30), Bar("EditorRangeBar", inv.Editor, 900), Bar("EditorFireRateBar", inv.Editor, 20), Bar("EditorClipSizeBar", inv.Editor, 110));
		Button("SightButton", inv.Editor, inv.OnSightEdit);
		Button("MuzzleButton", inv.Editor, inv.OnMuzzleEdit);
		Button("MagButton", inv.Editor, inv.OnMagEdit);
		Button("ExtraButton", inv.Editor, inv.OnExtraAttEdit);
		// The attachment picker starts inactive.
		GameObject pick = inv.SelectAttachment = Obj("SelectAttachment", io, null, false);
		Button("CloseAttachmentButton", pick, inv.CloseSelectAttachmentWindow);
		// The slot count comes from the length of an array InventoryViewer already holds; the loop
		// needs it allocated, or it throws NullReferenceException.
		for (int i = 0; i < inv.SelectAttahmentImages.Length; i++)
		{
			// A copy per pass, because the for variable is shared across iterations: without it
			// every lambda would pass the final i.
			int k = i;
			Button slot = Button("Attachment" + i, pick, () => inv.OnSelectPart(k));
			var load = slot.gameObject.AddComponent<AttachmentSelectButtonLoad>();
			load.AttachmentImage = slot.gameObject.AddComponent<Image>();
			load.TextToChange = Text("UnlockLevel", slot.gameObject);
			inv.SelectAttahmentImages[i] = slot.gameObject;
		}

		// Panels of the main menu (MainmenuController.ButtonClicked 0, 1, 2)
		var cust = Add<MenuCustomizePartUtility>("CustomizePanel", menuWin, null, false);
		GameObject co = cust.gameObject;
		cust.MenuObj = main;
		cust.HoloEarth = holoEarth;
		cust.PersonalLobbyCharacter = lobbyChar;
		cust.DefaultCameraLocController = smooth.gameObject;
		cust.Inventory = io;
		cust.Inventory3D = inv3d;
		Button("InventoryButton", co, cust.GoToInventory);
		// The customize panel serves as both WeaponCustomizeObj and setLoadout.
		inv.WeaponCustomizeObj = inv.setLoadout = co;
		var loadout = co.AddComponent<SetLoadOut>();
		loadout.PersonalLobbyChar = charMan;
		loadout.Inventory = inv;
		loadout.Title = Text("LoadoutTitle", co);
		// The UI names count slots from 1 and the fields from 0.
		loadout.Slot0Text = Text("Slot1Text", co);
		loadout.Slot1Text = Text("Slot2Text", co);
		// Makes one empty Texture2D per weapon, named after it and in the same order as
		// WeaponNames.
		loadout.MainWeaponImages = Array.ConvertAll(WeaponNames, n => (Texture)new Texture2D { name = n });
		loadout.SpecialWeaponImages = new Texture[] { new Texture2D { name = "Grenade" } };
		// Indexed by (d + 1) / 2, so d = -1 gives Left and d = 1 gives Right.
		string[] dir = { "Left", "Right" };
		// The same i picks loadout "Loadout#i" and slot i; name is declared inside the loop, so
		// each button keeps its own.
		for (int i = 1; i <= 3; i++)
		{
			string name = "Loadout#" + i;
			Button("Loadout" + i + "Button", co, () => loadout.LoadLoadoutSetting(name));
			// d takes only the values -1 and 1.
			for (int d = -1; d <= 1; d += 2)
			{
				// Copies for the lambda. Slot2RightButton calls OnSlotTwoButtonPressed(1).
				int slot = i, step = d;
				Button("Slot" + i + dir[(d + 1) / 2] + "Button", co, () => { if (slot == 1) loadout.OnSlotOneButtonPressed(step); else if (slot == 2) loadout.OnSlotTwoButtonPressed(step); else loadout.OnSlotThreeButtonPressed(step); });
			}
		}

		// The training panel starts inactive with its choices inside.
		GameObject training = Obj("TrainingPanel", menuWin, null, false), choices = Obj("TrainingChoices", training);
		var practice = Add<PacticeModeSetUp>("PracticePanel", training, null, false);
		GameObject po = practice.gameObject;
		practice.TrainingMainMenu = ctl.gameObject;
		practice.TrainingPanel = choices;
		// The practice fader starts clear and inactive, under the canvas.
		practice.Fader = Fader("PracticeFader", ui, false);
		practice.MapsName = new string[3];
		practice.DifficultyStr = new[] { "Very Easy", "Easy", "Normal", "Hard", "Very Hard" };
		practice.MapDisplayText = Text("PracticeMapText", po, MultiLan.AllStr[143]);
		practice.BotNumText = Text("BotsText", po);
		practice.DifficultyText = Text("DifficultyText", po);
		Button("PracticeMapButton", po, practice.OnChangeMap);
		Button("BotsButton", po, practice.OnBOTNumberChanged);
		Button("DifficultyButton", po, practice.OnBotDifficultyChange);
		Button("LaunchButton", po, practice.OnLaunchButtomPressed);
		// The practice panel has no opener of its own: the button hides the choices, shows it and hands it the back button.
		Button("PracticeButton", choices, () => { choices.SetActive(false); po.SetActive(true); bar.SetBackPanel(po); });
		ctl.MainMenu = main;
		// The order must match the ButtonClicked indices 0, 1 and 2 above.
		ctl.Panels = new[] { mpo, co, training };

		// The tutorial starts in the menu: its character walks into the portal, which loads the training lab.
		var tutorial = choices.AddComponent<MenuStartTutorial>();
		Button("TutorialButton", choices, tutorial.StartTutorial);
		tutorial.Marble = marble;
		tutorial.BlackFader = blackFader;
		tutorial.WalkPanel = Obj("WalkPanel", ui, null, false, typeof(Animation));
		tutorial.SceneObj = Obj("TutorialScene", null, null, false);
		// A 40 by 40 floor for the tutorial character.
		Obj("Ground", tutorial.SceneObj, null, true, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(40, 1, 40);
		var portal = Add<PortalTrigger>("Portal", tutorial.SceneObj);
		// 8 units ahead of where TutorialPlayer places the character, (0,1.5,0).
		portal.transform.position = new Vector3(0, 1.5f, 8);
		// A trigger collider, so the character passes into the portal instead of being stopped by
		// it.
		portal.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		portal.Hint = Text("PortalHint", ui, "Walk into the portal", false).gameObject;
		portal.FadeScreen = blackFader;
		// A full player rig with no network manager, built under the tutorial's scene object,
		// which starts inactive.
		tutorial.CharacterObj = TutorialPlayer(tutorial.SceneObj);

		// The login state decides which window shows (MainMenuGUIControl.Awake), so it comes last.
		gui = Add<MainMenuGUIControl>("GUIControl", ui);
		pfm.mainMenuGUIControl = gui;
		// One object fills both window fields, and the same holds for the main menu window below.
		gui.LoginWIndow = gui.SpaceWindow = login;
		gui.MainMenuWindow = gui.MenuRoom = menuWin;
		gui.Menu = ctl;
		gui.SwitchToGameMatcher = mp;
		gui.Matcher = match;
		gui.LeveingPanel = leveling;
		gui.CountDownAndLoad = Text("NextMatchCountDown", leveling, "", false);
		// The handler receives the panel it closes.
		Button("CancelNextMatchButton", leveling, () => gui.OnCloseLevelingWindow(leveling));
		gui.LogInStatusText = loginStatus.gameObject;
		gui.Window = win;
		gui.LogInButton = loginButton.gameObject;
		gui.Fader = loginFader;
		gui.EarthCamera = earthCamera;
		gui.StartAnim = startAnim;
		gui.Marble = marble;
	}

	// A black full-screen Image that ScreenFade fades (FadeIn / FadeOut messages): covered if it is active at the start,
	// clear if not (its caller switches it on to fade).
	static GameObject Fader(string name, GameObject parent, bool active)
	{
		GameObject fader = Obj(name, parent, null, active, typeof(Image), typeof(ScreenFade));
		// Alpha 1 when built active, 0 when inactive.
		fader.GetComponent<Image>().color = new Color(0, 0, 0, active ? 1 : 0);
		return fader;
	}

	/// <summary>
	/// A Slider whose maxValue is the stat that fills the bar: the damage bar at 90 is full for the
	/// Sniper Rifle's 90.
	/// </summary>
	static Slider Bar(string name, GameObject parent, float max)
	{
		var bar = Add<Slider>(name, parent);
		bar.maxValue = max;
		return bar;
	}

	/// <summary>
	/// Gives the group one WeaponRifle per entry of WeaponNames, seven children in all.
	/// </summary>
	static WeaponsGroupManager Group(string name, GameObject parent)
	{
		var group = Add<WeaponsGroupManager>(name, parent);
		group.Weapons = new WeaponRifle[WeaponNames.Length];
		for (int i = 0; i < WeaponNames.Length; i++) group.Weapons[i] = Weapon(i, group.gameObject);
		return group;
	}

	/// One weapon of the menu (inventory or lobby character) or of the match (Gun): its stats, and its attachments, chosen by weapon name.
	public static WeaponRifle Weapon(int i, GameObject parent)
	{
		// An i outside 0 to 6 throws here, before any table is read.
		var w = Add<WeaponRifle>(WeaponNames[i], parent);
		GameObject go = w.gameObject;
		w.UnlockLevel = Unlocks[i];
		// The Shotgun, index 2, is the only weapon marked not customizable.
		w.IsCustomizeAble = i != 2;
		w.GunDamage = Damages[i];
		w.fullAmmo = Clips[i];
		w.accuracy = Spread[i]; w.AimAcc = AimSpread[i]; w.range = Ranges[i]; w.fireRate = Rates[i];
		go.AddComponent<SwitchWeaponToEditMode>();
		(w.SigMan = go.AddComponent<SightsManager>()).WeaponName = WeaponNames[i];
		// Three sights, k = 0 to 2: unlock level 0, 1, 3; range 0, 50, 100; far accuracy 0, -0.2,
		// -0.4; magnification 50, 40, 30.
		w.SigMan.Sights = Parts<SightsParameter>(go, "Sight", 3, (p, k) => { p.UnlockLevel = new[] { 0, 1, 3 }[k]; p.Range = 50 * k; p.FarAccuracy = -0.2f * k; p.AimMagnificationValue = 50 - 10 * k; });
		(w.MuzMan = go.AddComponent<MuzzleManager>()).WeaponName = WeaponNames[i];
		// Two muzzles: the second unlocks at level 2 with damage -3 and range -20; the first
		// changes nothing.
		w.MuzMan.Muzzles = Parts<MuzzleParameter>(go, "Muzzle", 2, (p, k) => { p.UnlockLevel = 2 * k; p.Damage = -3 * k; p.Range = -20 * k; });
		(w.MagMan = go.AddComponent<MagManager>()).WeaponName = WeaponNames[i];
		// Two mags: the second unlocks at level 2 with 10 more rounds and fire rate +0.01.
		w.MagMan.Mags = Parts<MagParameter>(go, "Mag", 2, (p, k) => { p.UnlockLevel = 2 * k; p.ClipSize = 10 * k; p.FireRate = 0.01f * k; });
		(w.ExtraAttachment = go.AddComponent<ExtraAttachmentManager>()).WeaponName = WeaponNames[i];
		// Two extras: the second unlocks at level 3 with close accuracy -0.5.
		w.ExtraAttachment.ExtraAttachments = Parts<ExtraAttachmentsParameter>(go, "Extra", 2, (p, k) => { p.UnlockLevel = 3 * k; p.CloseAccuracy = -0.5f * k; });
		return w;
	}

	/// <summary>
	/// Makes count children named kind plus index under the weapon, lets set fill each component,
	/// and returns their GameObjects rather than the components.
	/// </summary>
	static GameObject[] Parts<T>(GameObject weapon, string kind, int count, Action<T, int> set) where T : Component
	{
		var parts = new GameObject[count];
		for (int k = 0; k < count; k++)
		{
			T p = Add<T>(kind + k, weapon);
			set(p, k);
			parts[k] = p.gameObject;
		}
		return parts;
	}
}
