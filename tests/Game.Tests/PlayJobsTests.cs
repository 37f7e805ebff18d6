// The jobs played inside a match or the training lab, each reached as a player reaches it:
// guest login, Training > Practice > Launch (Practice_0), or the menu's tutorial; then the practice set-up ranges.
// Touch pixels are those of example/MatchScene.cs (1280x720 from the bottom left): stick 200 170, run 200 400,
// fire 1070 110, jump 1205 245, aim 1205 385, crouch 1205 525, grenade 1065 385, weapon image 640 650.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from the main menu with a fresh engine and its own data folder. Practice
/// reaches the match through the set-up buttons. Face and WalkTo steer the player with the same
/// touch commands a finger would send. Nearest picks a bot to aim at. Assertions then read game
/// objects and static fields directly, alongside the host's screen output.
/// </summary>
public class PlayJobsTests : Play
{
	/// <summary>
	/// The player is looked up by tag on every read, so after a respawn or Restart the helpers
	/// below reach the current player object.
	/// </summary>
	static GameObject Me => GameObject.FindGameObjectWithTag("Player");
	static Health Life => Me.GetComponent<Health>();
	/// <summary>
	/// CurrentGear is read on every access, so after a weapon switch Gun is the new gear's
	/// WeaponRifle component, or null if that gear has none.
	/// </summary>
	static WeaponRifle Gun => WeaponManager.CurrentGear.GetComponent<WeaponRifle>();
	/// <summary>
	/// GameObject.Find only returns active objects, so a hidden panel counts as not shown, just
	/// like a missing one.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;
	/// <summary>
	/// Invariant culture and at most one decimal keep touch coordinates parseable whatever the
	/// machine's locale: 873.46 prints as "873.5" and 800 as "800".
	/// </summary>
	static string N(float v) => v.ToString("0.#", CultureInfo.InvariantCulture);

	// Logs in as a guest, opens Training > Practice, presses the bots and difficulty buttons up to these values, launches.
	void Practice(int bots = 0, int difficulty = 2)
	{
		Do("click GuestButton", "frames 120", "click TrainingButton", "frames 30", "click PracticeButton");
		// Each click moves the bot count one step through 3,4,5,6,0,1,2 when starting from 2, so
		// seven clicks reach any count. Asking for 0 takes five clicks. The cap ends the loop even
		// if the value never matches.
		for (int i = 0; i < 7 && PacticeModeSetUp.BOTNumber != bots; i++) Do("click BotsButton");
		// Difficulty 2 shows as Normal, and each click steps 3,4,0,1,2, so five clicks cover every
		// level. The default 2 needs no click, 4 needs two and 0 needs three.
		for (int i = 0; i < 5 && PacticeModeSetUp.PracticeModeBotDifficulty != difficulty; i++) Do("click DifficultyButton");
		Do("click LaunchButton", "frames 60");
		// Practice_0 is the scene the default map (Warehouse) launches into; another map would
		// load a different scene.
		Assert.Equal("Practice_0", Scene);
	}

	// A look finger swipes sideways to turn the player toward a point (yaw = pixels x RotateSpeed (50 unless set) x 1/30 s).
	void Face(Vector3 at)
	{
		Vector3 d = at - Me.transform.position;
		// Atan2(x, z) gives the compass heading, with 0 along +z and 90 along +x. DeltaAngle turns
		// it into the shortest signed turn, between -180 and 180, from the current yaw.
		float yaw = Mathf.DeltaAngle(Me.transform.eulerAngles.y, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg);
		// The swipe length inverts yaw = pixels × RotateSpeed / 30. To turn 90° at speed 50, the
		// finger moves 54 px, to 854. Finger 3 is used so that it never collides with the stick or
		// button fingers.
		Do("touch 3 Began 800 450", "touch 3 Moved " + N(800 + yaw * 30 / Me.GetComponent<TouchScreenInput>().RotateSpeed) + " 450", "touch 3 Ended 800 450");
	}

	// Walks with the stick until the player stands (on the ground plane) within 0.3 of the point or the scene changes.
	void WalkTo(Vector3 at)
	{
		Face(at);
		// Pushing the stick 130 px straight up from its centre (200 170) walks forward. The finger
		// stays down until the loop below ends.
		Do("touch 0 Began 200 170", "touch 0 Moved 200 300");
		// Besides the 600-frame cap, the scene check stops the walk as soon as something like the
		// exit portal loads another scene.
		for (int i = 0; i < 600 && Scene == "Practice_0" && Flat(Me.transform.position - at) > 0.3f; i++) Frames(1);
		Do("touch 0 Ended 200 300");
	}
	/// <summary>
	/// Height is dropped so that jumps and slopes don't count as distance: (3, 5, 4) gives 5.
	/// </summary>
	static float Flat(Vector3 v) => new Vector2(v.x, v.z).magnitude;

	// Where the nearest bot stands, out of the player's own spawn point (auto-aim reaches 30 m).
	static Vector3 Nearest(BOTINterface[] bots) => bots.Select(b => b.transform.position).Where(p => Flat(p - Me.transform.position) > 2).OrderBy(p => Flat(p - Me.transform.position)).First();

	/// <summary>
	/// A 100 px downward look swipe, so grenades thrown next land near the player's feet.
	/// </summary>
	void LookDown() => Do("touch 3 Began 800 450", "touch 3 Moved 800 350", "touch 3 Ended 800 350");
	void Grenade() => Do("touch 4 Began 1065 385", "touch 4 Ended 1065 385", "frames 35");

	[Fact]
	public void TouchControlsWalkRunStrafeJumpJetJumpCrouchAndLook()
	{
		Practice();
		Transform me = Me.transform;
		Vector3 at = me.position;
		// Twenty frames with the stick forward give the baseline walking distance, which the run
		// and strafe checks are compared against.
		Do("touch 0 Began 200 170", "touch 0 Moved 200 300", "frames 20", "touch 0 Ended 200 300");
		float walked = Flat(me.position - at);
		Assert.True(walked > 2, "walked " + walked);
		at = me.position;
		Do("touch 1 Began 200 400", "frames 20", "touch 1 Ended 200 400");	// the run button sprints forward on its own
		Assert.True(Flat(me.position - at) > walked * 1.5f, "ran " + Flat(me.position - at));
		at = me.position;
		// Moving the stick 130 px right strafes. The dot product with me.right measures only the
		// sideways part of the movement.
		Do("touch 0 Began 200 170", "touch 0 Moved 330 170", "frames 20", "touch 0 Ended 330 170");
		Assert.True(Vector3.Dot(me.position - at, me.right) > 2, "strafed to " + me.position);
		// The first tap jumps. The height three frames later is the jump, and the second tap, made
		// in the air, should fire the jet.
		Do("touch 2 Began 1205 245", "touch 2 Ended 1205 245", "frames 3");
		float jump = me.position.y;
		Do("touch 2 Began 1205 245", "touch 2 Ended 1205 245", "frames 5");
		Assert.True(jump > at.y + 0.3f && me.position.y > jump + 0.5f && Logged("Jump Jet Activated"), "jumped to " + jump + ", jet to " + me.position.y);
		Do("frames 60");
		Assert.False(Me.GetComponent<LWCharacterController>().WeaponFallAnim.GetComponent<Animation>().IsPlaying("Fall"), "standing still lands");
		// Finger 0 starts on the right half here, so it looks instead of steering. 60 px right
		// gives 60 × 50 / 30 = 100° of yaw. Moving up pitches negative, which Unity stores as more
		// than 270, for example -10 as 350.
		Do("touch 0 Began 800 450", "touch 0 Moved 860 480", "touch 0 Ended 860 480");
		Assert.Equal(100, Mathf.DeltaAngle(0, me.eulerAngles.y), 1);
		Assert.True(Find<TouchScreenInput>().cameraPivot.localEulerAngles.x > 270, "looked up");
		Do("touch 5 Began 1205 525", "frames 20", "touch 5 Ended 1205 525");
		Assert.True(Me.GetComponent<LWCharacterController>().Crouching, "crouched by the crouch button");
	}

	[Fact]
	public void KeyboardAndMouseOnThePcBuildWalkRunStrafeJumpJetCrouchAndLook()
	{
		// The data folder survives the restart, and the game reopens as the Windows build, with
		// keyboard and mouse instead of touch.
		Restart(RuntimePlatform.WindowsPlayer);
		Practice();
		Assert.False(Shown("TouchControls"));
		// The head's local height is kept so that crouching can be measured without a crouch flag.
		Transform me = Me.transform, head = Me.GetComponent<LWCharacterController>().PlayerHead.transform;
		Vector3 at = me.position;
		Do("hold W", "frames 20");
		float walked = Flat(me.position - at);
		at = me.position;
		// W stays held while Run is held, so the second 20 frames are a sprint forward rather than
		// a sprint on its own.
		Do("hold Run", "frames 20", "release Run", "release W");
		Assert.True(walked > 2 && Flat(me.position - at) > walked * 1.5f, "walked " + walked + ", ran " + Flat(me.position - at));
		at = me.position;
		Do("hold D", "frames 20", "release D");
		Assert.True(Vector3.Dot(me.position - at, me.right) > 2);
		Do("key Space", "frames 3");
		float jump = me.position.y;
		Do("key B", "frames 5");
		Assert.True(jump > at.y + 0.3f && me.position.y > jump + 0.5f && Logged("Jump Jet Activated"), "jumped to " + jump + ", jet to " + me.position.y);
		// Sixty frames let the jet jump land before the crouch, so the head height below reflects
		// crouching rather than falling.
		Do("frames 60", "hold LeftControl", "frames 20");
		Assert.True(head.localPosition.y < 0.45f, "head at " + head.localPosition.y);
		// The axis is 10 for a single frame and then back to 0. Using the rate on the next line,
		// 10 × 50 / 100 × 4 gives the 20° expected.
		Do("release LeftControl", "axis Mouse X 10", "frames 1", "axis Mouse X 0");
		Assert.Equal(20, Mathf.DeltaAngle(0, me.eulerAngles.y), 1);	// sensitivity 50: 50 / 100 x 4 degrees a unit
	}

	[Fact]
	public void AimNarrowsTheSpread_AShotHurtsABotAndShowsTheHit_HeldFireEmptiesAndReloads_TheWeaponImageSwitches()
	{
		Practice(bots: 2, difficulty: 0);
		var gear = Find<WeaponManager>();
		var cross = Find<CrosshairController>();
		// Placing the player at (10, 1, 0) and facing (30, 1, 0) means a turn to yaw 90, with the
		// wall at a fixed distance for both spread readings.
		Me.transform.position = new Vector3(10, 1, 0);
		Face(new Vector3(30, 1, 0));	// the map's edge wall 20 m ahead
		Do("frames 20");
		float hip = cross.spread;
		// Finger 4 holds the aim button until the spread has been read, then lets go before the
		// bot is targeted.
		Do("touch 4 Began 1205 385", "frames 20");
		Assert.True(Gun.Aim && hip < cross.MaxSpread && cross.spread < hip / 2, "hip " + hip + ", aimed " + cross.spread + " at " + gear.FrontDistance);
		var bots = UnityEngine.Object.FindObjectsOfType<BOTINterface>();
		Do("touch 4 Ended 1205 385");
		Face(Nearest(bots));
		// WorldToScreenPoint gives pixels from the bottom left, the same frame as the touch
		// commands, so the tap lands on the bot.
		Vector3 on = Life.CameraObj.WorldToScreenPoint(Nearest(bots));
		Do("touch 5 Began " + N(on.x) + " " + N(on.y));	// a tap on a bot: auto-aim fires at it
		Until(() => bots.Any(b => b.blood < 200), 30);
		Assert.Contains(bots, b => b.blood < 200);
		Assert.True(gear.HitAnimations.IsPlaying("HitCrossed"));
		// Holding fire for 180 frames empties the magazine. The following asserts expect a reload
		// to have refilled it without touching the reserve count.
		Do("touch 5 Ended " + N(on.x) + " " + N(on.y), "touch 5 Began 1070 110", "frames 180", "touch 5 Ended 1070 110");
		Assert.Equal((30, 90), (Gun.fullAmmo, Gun.TotalAmmo));
		Assert.True(Gun.AmmoLeft > 0);
		// Dragging the weapon image 150 px downward switches from the rifle to the SMG.
		Do("touch 6 Began 640 650", "touch 6 Ended 640 500", "frames 2");
		Assert.Equal("SMG", WeaponManager.CurrentGear.name);
	}

	[Fact]
	public void AGrenadeExplodesAfterItsFuse_HurtsThePlayerNearIt_PushesTheGrenadeBesideIt()
	{
		Practice();
		LookDown();
		Grenade();
		var first = Find<GrenadeExplosion>();
		Grenade();
		// The second grenade is told apart from the first by reference, since both carry the same
		// component.
		var second = UnityEngine.Object.FindObjectsOfType<GrenadeExplosion>().Single(g => g != first);
		// By now the first grenade has had 110 frames and the second 75. After 15 more frames (125
		// and 90), the loss of exactly 100 and the moved second grenade expect the first alone to
		// have exploded.
		Do("frames 40");
		Assert.Equal(Life.PlayerTotalHealth, Life.PlayerHealth);
		Vector3 lay = second.transform.position;
		Do("frames 15");
		Assert.Equal(Life.PlayerTotalHealth - 100, Life.PlayerHealth);
		Assert.True(Vector3.Distance(lay, second.transform.position) > 0.5f, "pushed to " + second.transform.position);
	}

	[Fact]
	public void PracticeBotsSpawnSpotAndShoot_KillingOneScoresAndGivesXp_BotsAndPlayerRespawn()
	{
		Practice(bots: 2, difficulty: 4);
		var bots = UnityEngine.Object.FindObjectsOfType<BOTINterface>();
		// The test waits up to 300 frames for a bot to hurt the player, which shows the bots
		// spotted and shot on their own.
		Until(() => Life.PlayerHealth < Life.PlayerTotalHealth, 300);
		Assert.True(Logged("Shooted Player"), "no bot shot the player");
		Face(Nearest(bots));
		Vector3 on = Life.CameraObj.WorldToScreenPoint(Nearest(bots));
		Assert.Contains(Screen(), l => l.StartsWith("seen BOT(Clone) "));
		Do("touch 5 Began " + N(on.x) + " " + N(on.y));	// a tap on a bot: auto-aim fires at it
		// Auto-aim keeps firing while finger 5 rests on the bot, for up to 90 frames until one
		// bot's blood reaches zero.
		Until(() => bots.Any(b => b.blood <= 0), 90);
		var bot = bots.First(b => b.blood <= 0);
		Do("touch 5 Ended " + N(on.x) + " " + N(on.y));
		Assert.Contains("Score : 100", Texts);
		Assert.Contains(Xpmanager.XpToAdded, new[] { 15, 20 });	// 15 a kill at difficulty 4, 5 more for a headshot
		Assert.Contains("Exp: " + Xpmanager.XpToAdded, Texts);
		// An inactive camera is taken as the player's death. Up to 1800 frames are allowed for the
		// bots to land the kill.
		Until(() => !Life.CameraObj.gameObject.activeSelf, 1800);
		Assert.True(Life.DeadBody.activeSelf, "the bots never killed the player");
		Do("frames 310");
		Assert.True(Life.CameraObj.gameObject.activeSelf && !Life.DeadBody.activeSelf);
		// The bot captured before its death is checked again, so the same object is expected back
		// with 120 blood and its tag restored.
		Assert.Equal((120, "BotDetected"), (bot.blood, bot.tag));
		// Two bots were picked.
		Assert.Equal(2, bots.Length);
	}

	[Fact]
	public void PracticeBotsAreStillOnTheMapAfterThreeMinutes()
	{
		Practice(bots: 2);
		// 5400 frames is three minutes at the 1/30 s frame used throughout these tests.
		Do("frames 5400");
		// Every bot must still stand inside the 30.5 m square around the centre and above the
		// ground plane.
		Assert.All(UnityEngine.Object.FindObjectsOfType<BOTINterface>(), b => Assert.True(Math.Max(Math.Abs(b.transform.position.x), Math.Abs(b.transform.position.z)) < 30.5f && b.transform.position.y > 0, "a bot at " + b.transform.position));
	}

	[Fact]
	public void TheTutorialLooksSprintsJumpsAndWalksIntoTheRange_ItsTargetsFallToAutoAndAimedFire_ThenBackToTheMenu()
	{
		Do("click GuestButton", "frames 120", "click TrainingButton", "frames 30", "click TutorialButton", "frames 30");
		Assert.DoesNotContain(Screen(), l => l.StartsWith("image BlackFader "));
		Assert.False(Logged("has no receiver"), "the tutorial's FadeOut reaches the fader");
		Do("touch 0 Began 200 170", "touch 0 Moved 200 300");
		// Walking forward on the menu leads into the tutorial portal. The fader appears while the
		// menu scene is still loaded.
		Until(() => Screen().Any(l => l.StartsWith("image BlackFader ")), 200);	// the portal covers the menu
		Assert.Equal("MainMenu", Scene);
		Until(() => Scene == "TrainingLab", 90);
		Do("touch 0 Ended 200 300");
		TouchScreenInput input = Find<TouchScreenInput>();
		// The tutorial begins with looking, running and jumping all disabled, and their buttons
		// hidden.
		Assert.False(input.Rotate || input.Run || input.Jump || input.DoubleJump || Shown("RunButton") || Shown("JumpButton"));
		Until(() => Shown("LookAroundOKButton"), 90);
		// The slider value 7 must reach both PlayerPrefs and the live RotateSpeed, and turn
		// looking on, as asserted next.
		Do("click LookAroundOKButton", "frames 5", "set SensitivitySlider 7", "click SensitivityOKButton", "click KeepSensitivityButton");
		Assert.Equal((7f, 7f, true), (PlayerPrefs.GetFloat("MouseSensityData"), input.RotateSpeed, input.Rotate));
		Do("click AutoRotateOKButton", "frames 2", "click SprintOKButton");
		Assert.True(input.AutoRotate && input.Run && Shown("RunButton") && !Shown("RotatingTutorial"));
		Do("touch 1 Began 200 400", "frames 5");	// the run button sprints forward on its own
		Assert.True(TouchScreenInput.IsRun, "sprinting");
		Until(() => !Shown("SprintHint"), 60);
		Do("touch 1 Ended 200 400");
		Until(() => Shown("JumpOKButton"), 120);
		Assert.False(Shown("SprintTutorial"));
		Do("click JumpOKButton", "touch 0 Began 200 170", "touch 0 Moved 200 300", "frames 20");
		// With jumping now allowed but the stick alone used, the hurdle should keep the player
		// short of z = 2.5.
		Assert.True(input.Jump && input.DoubleJump && Me.transform.position.z < 2.5f, "the hurdle stops a walk at " + Me.transform.position);
		Do("touch 2 Began 1205 245", "touch 2 Ended 1205 245", "frames 3", "touch 2 Began 1205 245", "touch 2 Ended 1205 245");
		Assert.True(Logged("Jump Jet Activated") && !Logged("Exception"));
		Until(() => !Shown("JumpHint"), 60);
		Do("touch 0 Ended 200 300");
		// The gate places the player at exactly (0, 1, -20). Unity's Vector3 == compares within a
		// small tolerance.
		Until(() => Me.transform.position == new Vector3(0, 1, -20), 120);
		Assert.Contains(Screen(), l => l.StartsWith("image BlackScreen "));	// the gate moves the player behind the fader
		Until(() => Shown("AutoFireOKButton"), 120);
		Assert.Equal(new Vector3(0, 1, -20), Me.transform.position);
		Do("frames 90");	// the window pops up as the screen clears
		Assert.DoesNotContain(Screen(), l => l.StartsWith("image BlackScreen "));
		Do("click AutoFireOKButton");
		Vector3 on = Life.CameraObj.WorldToScreenPoint(GameObject.Find("CloseTarget").transform.position);
		// Tapping the close target fires at it for 30 frames. The AimFire window can only be
		// clicked once that target is down.
		Do("touch 5 Began " + N(on.x) + " " + N(on.y), "frames 30", "touch 5 Ended " + N(on.x) + " " + N(on.y));
		Assert.True(EngineHost.ClickButton("AimFireOKButton"), "the close target is still up");
		foreach (string target in new[] { "FarTarget0", "FarTarget1" })
		{
			Face(GameObject.Find(target).transform.position);
			// Each far target is aimed at and fired on for 30 frames, with 20 more frames before
			// turning to the next one.
			Do("touch 4 Began 1205 385", "touch 5 Began 1070 110", "frames 30", "touch 5 Ended 1070 110", "touch 4 Ended 1205 385", "frames 20");
		}
		var first = GameObject.Find("FarTarget0").GetComponent<TrainingTarget>();	// risen again since
		Face(first.transform.position);
		Do("touch 4 Began 1205 385", "touch 5 Began 1070 110");
		// Firing continues until the risen target's Blood reaches zero, to show that a target can
		// be taken down twice.
		Until(() => first.Blood <= 0, 30);
		Do("touch 5 Ended 1070 110", "touch 4 Ended 1205 385");
		Assert.True(first.Anim.GetComponent<Animation>().IsPlaying("TakenDown"), "a risen target falls again");
		// ClickButton reports whether it clicked. The ChangeWeapon window is expected only after
		// both far targets are down.
		Assert.True(EngineHost.ClickButton("ChangeWeaponOKButton"), "a far target is still up");
		Until(() => Scene == "MainMenu", 150);
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void EscapePausesAndResumes_SettingsSaveTheSensitivity_ExitLeavesForTheMenu()
	{
		Practice();
		Do("key Escape", "frames 1");
		Assert.Contains("Resume", EngineHost.GuiButtons());
		Assert.False(Shown("TouchControls"));
		Do("gui Resume", "frames 1");
		Assert.DoesNotContain("Resume", EngineHost.GuiButtons());
		Assert.True(Shown("TouchControls") && Find<TouchScreenInput>().enabled);
		Do("key Escape", "frames 1", "gui Settings");
		Assert.Contains("Look Sensitivity", EngineHost.GuiLabels());
		Do("gui Apply");
		Assert.Equal(50f, PlayerPrefs.GetFloat("MouseSensityData"));	// a new install keeps the default
		// The settings window's first slider shows 50 on a scale of 0 to 100 before any change.
		Assert.Contains("slider 1 50 (0-100)", Screen());
		Do("slide 1 80", "frames 1", "gui Apply");
		Assert.Equal((80f, 80f), (PlayerPrefs.GetFloat("MouseSensityData"), Find<TouchScreenInput>().RotateSpeed));
		Do("gui Exit Match", "click ExitButton", "frames 5");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void TouchButtonsDraggedAndPinchedAreSavedLoadNextTimeAndReset()
	{
		Practice();
		Do("key Escape", "frames 1", "gui Settings", "gui Customize Controls", "frames 1");
		// The fire button is dragged from (1070, 110) to (900, 200): an offset of -170, +90.
		Do("touch 0 Began 1070 110", "touch 0 Moved 900 200", "touch 0 Ended 900 200", "frames 1");
		// The fingers start 40 px apart and end 240 apart, so the pinch widens the button by 200
		// px.
		Pinch((880, 200), (920, 200), (780, 200), (1020, 200));
		Rect fire = GameObject.Find("FireButton").GetComponent<GUITexture>().pixelInset;
		// The reset rect is (1000, 40, 140, 140), so the drag gives 1000 - 170 = 830 and 40 + 90 =
		// 130.
		Assert.Equal((830f, 130f), (fire.x, fire.y));
		Assert.Equal(340, fire.width);	// grown by the pinch's 200 px
		Do("gui Save && Quit", "frames 20");
		Assert.True(Shown("TouchControls") && !Shown("ControlCustomize"));
		Restart();
		Practice();
		// After the restart, the saved layout must come back unchanged for the same data folder.
		Assert.Equal(fire, GameObject.Find("FireButton").GetComponent<GUITexture>().pixelInset);
		Do("key Escape", "frames 1", "gui Settings", "gui Customize Controls", "gui Reset");
		Assert.Equal(new Rect(1000, 40, 140, 140), GameObject.Find("FireButton").GetComponent<GUITexture>().pixelInset);
	}

	// Two fingers in the same frames: down at a and b, apart to c and d, up.
	void Pinch((float x, float y) a, (float x, float y) b, (float x, float y) c, (float x, float y) d)
	{
		// Both fingers go in one command so that they move in the same frame. The Ended phase
		// reuses the spread-apart positions c and d.
		foreach (var (p, q, phase) in new[] { (a, b, "Began"), (c, d, "Moved"), (c, d, "Ended") })
			Do($"touch 0 {phase} {N(p.x)} {N(p.y)} 1 {phase} {N(q.x)} {N(q.y)}");
		Frames(1);
	}

	[Fact]
	public void WhileDeadTheLoadoutPanelEquipsALoadoutSavedInTheLobby()
	{
		// These are set before launch so that the match finds them as saved loadouts.
		PlayerPrefs.SetInt("Loadout#2:LoatoutDataSlot0", 4);	// as the lobby saves it: LMG and SMG
		PlayerPrefs.SetInt("Loadout#2:LoatoutDataSlot1", 1);
		Practice();
		Assert.False(Shown("LoadoutPanel"));
		LookDown();
		// Grenades at the player's feet, up to nine, until death opens the loadout panel.
		for (int i = 0; i < 9 && !Shown("LoadoutPanel"); i++) Grenade();	// at the feet until dead
		Assert.True(Life.DeadBody.activeSelf);
		Do("click Loadout2Button", "key J", "frames 1");	// J was the older picker's key: nothing else equips
		Assert.Equal("LMG", WeaponManager.CurrentGear.name);
		// The 330 frames let the respawn finish, which closes the panel and keeps the equipped
		// slots.
		Do("frames 330");
		Assert.False(Shown("LoadoutPanel"));
		Assert.Equal((4, 1), (Find<WeaponManager>().FirstWeaponIndex, Find<WeaponManager>().SecondWeaponIndex));
	}

	[Fact]
	public void OfflineCameraMask_AClickExplodesWhereItPoints_TheJumpPadThrowsThePlayerUp_TheExitPortalLoadsTheMenu()
	{
		Practice();
		// A culling mask of 1 renders layer 0 alone.
		Assert.Equal(1, Find<f>().GetComponent<Camera>().cullingMask);
		Assert.Contains(Find<RandomMat>().GetComponent<Renderer>().material.mainTexture, Find<RandomMat>().LWPTex);
		Do("mouse 640 360", "key Mouse0");	// a click in the middle of the demo camera's view: the ground at its foot
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<ParticleScript>(), e => e.transform.position.magnitude < 0.1f);
		Me.transform.position = new Vector3(0, -150, 0);	// far below the map: back to the reset point
		Do("frames 100");
		Assert.True(Me.transform.position.y > 0, "left at " + Me.transform.position);
		// The rotation is kept so that the test can show it has changed by the time the jump pad
		// is reached.
		Quaternion holo = Find<AndromedaModelSystem>().transform.rotation;
		WalkTo(GameObject.Find("JumpPad").transform.position);
		float top = 0;
		// The highest point over 20 frames is recorded, since the bounce may peak before the loop
		// ends.
		for (int i = 0; i < 20; i++) { Frames(1); top = Math.Max(top, Me.transform.position.y); }
		Assert.True(top > 2, "bounced to " + top);
		Assert.NotEqual(holo, Find<AndromedaModelSystem>().transform.rotation);
		WalkTo(new Vector3(20, 1, 10));	// round the crate
		WalkTo(GameObject.Find("ExitPortal").transform.position);
		Do("frames 10");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void PracticeSetUp_BotsCycle0To6_DifficultyCycle0To4_MapsCycle_LaunchCarriesThemIntoTheMatch()
	{
		Do("click GuestButton", "frames 120", "click TrainingButton", "frames 30", "click PracticeButton");
		Assert.Equal(new[] { "Warehouse", "2", "Normal" }, Texts.Where(t => t != "").Take(3));
		// Select runs lazily, so the seven clicks happen during ToArray on the next line. Starting
		// from 2, they walk 3 to 6, wrap to 0, and end back at 2.
		var bots = Enumerable.Range(0, 7).Select(i => { Do("click BotsButton"); return PacticeModeSetUp.BOTNumber; });
		Assert.Equal(new[] { 3, 4, 5, 6, 0, 1, 2 }, bots.ToArray());
		// Each click is followed by reading the single text that names a difficulty level. Five
		// clicks bring it back to Normal.
		var levels = Enumerable.Range(0, 5).Select(i => { Do("click DifficultyButton"); return Texts.Single(t => t.Contains("Easy") || t.Contains("Normal") || t.Contains("Hard")); });
		Assert.Equal(new[] { "Hard", "Very Hard", "Very Easy", "Easy", "Normal" }, levels.ToArray());
		var maps = Enumerable.Range(0, 3).Select(i => { Do("click PracticeMapButton"); return Texts.First(t => t != ""); });
		Assert.Equal(new[] { "Space Station", "Desert Outpost", "Warehouse" }, maps.ToArray());
		// One more click each gives 3 bots, difficulty 3 (Hard) and the Space Station map, which
		// loads Practice_1.
		Do("click BotsButton", "click DifficultyButton", "click PracticeMapButton", "click LaunchButton", "frames 60");
		Assert.Equal(("Practice_1", 3, 3), (Scene, OfflineManager.BOTNumbers, OfflineManager.BOTDifficulty));
	}
}
