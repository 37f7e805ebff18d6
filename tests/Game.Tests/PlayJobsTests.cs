using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PlayJobsTests : Play
{
	readonly ITestOutputHelper o;
	public PlayJobsTests(ITestOutputHelper o) { this.o = o; }

	void Practice(int botClicks = 5)
	{
		Do("click GuestButton", "frames 120", "click TrainingButton", "frames 30", "click PracticeButton");
		for (int i = 0; i < botClicks; i++) Do("click BotsButton");
		Do("click LaunchButton", "frames 60");
	}

	static GameObject Me => GameObject.FindGameObjectWithTag("Player");
	void Face(Vector3 at)
	{
		Vector3 d = at - Me.transform.position;
		float yaw = Mathf.DeltaAngle(Me.transform.eulerAngles.y, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg);
		Do("touch 3 Began 800 450", "touch 3 Moved " + (800 + yaw * 0.6f).ToString(System.Globalization.CultureInfo.InvariantCulture) + " 450", "touch 3 Ended 800 450");
	}

	[Fact]
	public void Explore2()
	{
		Do("click GuestButton", "frames 120", "click TrainingButton", "frames 30", "click PracticeButton");
		for (int i = 0; i < 6; i++) Do("click BotsButton");
		for (int i = 0; i < 3; i++) Do("click DifficultyButton");
		o.WriteLine(string.Join("|", Texts));
		Do("click LaunchButton", "frames 60");
		var bots = UnityEngine.Object.FindObjectsOfType<BOTINterface>();
		o.WriteLine(Scene + " bots " + bots.Length + " diff " + OfflineManager.BOTDifficulty + " me " + Me.transform.position + string.Join(",", bots.Select(b => b.name + b.transform.position)));
		var bot = bots[0];
		Face(bot.transform.position);
		var cam = Find<TouchScreenInput>().MainCamera;
		var sp = cam.WorldToScreenPoint(bot.transform.position);
		o.WriteLine("fwd " + Me.transform.forward + " screen " + sp + " bot " + bot.transform.position);
		Do($"touch 5 Began {(int)sp.x} {(int)sp.y}", "frames 60");
		o.WriteLine("blood " + bot.blood + " fire " + TouchScreenInput.IsFire + " auto " + TouchScreenInput.AutoFireEnemy + " texts " + string.Join("|", Texts));
		Do($"touch 5 Ended {(int)sp.x} {(int)sp.y}", "frames 60");
		o.WriteLine("health " + Me.GetComponent<Health>().PlayerHealth + " xp " + Xpmanager.XpToAdded + " pts " + Find<PracticeMode>().Points + " texts " + string.Join("|", Texts));
		Do("frames 300");
		o.WriteLine("health " + Me.GetComponent<Health>().PlayerHealth + " bot " + bot.blood + bot.tag + bot.transform.position);
		foreach (var l in EngineHost.Log.Where(l => !l.Contains("inactive")).Skip(10).Take(60)) o.WriteLine(l);
	}

	[Fact]
	public void Explore3()
	{
		Practice();
		var h = Me.GetComponent<Health>();
		Do("touch 3 Began 800 450", "touch 3 Moved 800 350", "touch 3 Ended 800 350");
		o.WriteLine("pitch " + Find<TouchScreenInput>().cameraPivot.localEulerAngles + " me " + Me.transform.position);
		Do("touch 4 Began 1065 385", "touch 4 Ended 1065 385", "frames 35");
		var g = GameObject.Find("Grenade(Clone)");
		o.WriteLine("grenade " + (g ? g.transform.position.ToString() : "none"));
		Do("touch 4 Began 1065 385", "touch 4 Ended 1065 385", "frames 35");
		o.WriteLine("grenade " + (g ? g.transform.position.ToString() : "none") + " health " + h.PlayerHealth);
		for (int k = 0; k < 12; k++) { Do("frames 10"); o.WriteLine("t " + Time.time + " grenade " + (g ? g.transform.position.ToString() : "none") + " health " + h.PlayerHealth + " body " + h.DeadBody.activeSelf + h.DeadBody.transform.position + h.DeadBody.GetComponent<Rigidbody>().velocity); }
		foreach (var l in EngineHost.Log.Where(l => !l.Contains("inactive")).Skip(10).Take(60)) o.WriteLine(l);
	}

	[Fact]
	public void Explore4()
	{
		Practice();
		Do("key Escape", "frames 2");
		o.WriteLine("paused " + InGamePausedMenu.control + " touch " + GameObject.Find("TouchControls") + " gui " + string.Join("|", EngineHost.GuiButtons()));
		Do("gui Settings", "frames 1");
		o.WriteLine("gui " + string.Join("|", EngineHost.GuiButtons()) + " labels " + string.Join("|", EngineHost.GuiLabels()));
		Find<InGamePausedMenu>().MouseSensity = 80;
		Do("gui Apply", "frames 1");
		o.WriteLine("sens " + PlayerPrefs.GetFloat("MouseSensityData") + " rs " + Find<TouchScreenInput>().RotateSpeed);
		Do("gui Customize Controls", "frames 1");
		o.WriteLine("custom " + (GameObject.Find("ControlCustomize") != null) + " gui " + string.Join("|", EngineHost.GuiButtons()));
		var fire = GameObject.Find("FireButton").GetComponent<GUITexture>();
		Do("touch 0 Began 1070 110", "touch 0 Moved 900 200", "touch 0 Ended 900 200", "frames 2");
		o.WriteLine("fire " + fire.pixelInset);
		Do("touch 0 Began 1000 300", "touch 1 Began 1150 100", "touch 0 Stationary 1000 300", "touch 1 Moved 1250 0", "frames 1");
		o.WriteLine("fire " + fire.pixelInset);
		Do("gui Save && Quit", "frames 30");
		o.WriteLine("fire " + fire.pixelInset + " saved " + PlayerPrefs.GetFloat("FireButtonNewPX") + " menu " + (GameObject.Find("PauseMenu") != null) + " custom " + (GameObject.Find("ControlCustomize") != null));
		Do("gui Exit Match", "click ExitButton", "frames 5");
		o.WriteLine("scene " + Scene);
		foreach (var l in EngineHost.Log.Where(l => !l.Contains("inactive")).Skip(10).Take(60)) o.WriteLine(l);
	}

	[Fact]
	public void Explore()
	{
		Practice();
		var p = GameObject.FindGameObjectWithTag("Player");
		o.WriteLine(Scene + " bots=" + OfflineManager.BOTNumbers + " " + PacticeModeSetUp.BOTNumber + " pos " + p.transform.position + " ground " + IsGroundedDetect.Ground + " mobile " + TouchScreenInput.IsUsingMobileInput);
		o.WriteLine("bots " + UnityEngine.Object.FindObjectsOfType<BOTINterface>().Length);
		Do("touch 0 Began 200 170", "touch 0 Moved 200 300", "frames 30");
		o.WriteLine("pos " + p.transform.position);
		Do("touch 0 Ended 200 300", "touch 1 Began 200 400", "touch 0 Began 200 170", "touch 0 Moved 200 300", "frames 30");
		o.WriteLine("run pos " + p.transform.position + " run " + TouchScreenInput.IsRun);
		Do("touch 1 Ended 200 400", "touch 0 Moved 300 170", "frames 30");
		o.WriteLine("strafe pos " + p.transform.position);
		Do("touch 0 Ended 300 170", "frames 5", "touch 2 Began 1205 245", "touch 2 Ended 1205 245", "frames 5");
		o.WriteLine("jump pos " + p.transform.position);
		Do("touch 2 Began 1205 245", "touch 2 Ended 1205 245", "frames 5");
		o.WriteLine("jet pos " + p.transform.position + " " + Logged("Jump Jet"));
		Do("frames 60");
		o.WriteLine("land pos " + p.transform.position + " rot " + p.transform.eulerAngles);
		Do("touch 3 Began 700 400", "touch 3 Moved 800 400", "touch 3 Moved 900 450", "frames 3");
		o.WriteLine("look rot " + p.transform.eulerAngles + " pivot " + Find<TouchScreenInput>().cameraPivot.localEulerAngles);
		foreach (var l in EngineHost.Log.Where(l => !l.Contains("inactive")).Take(100)) o.WriteLine(l);
	}
}
