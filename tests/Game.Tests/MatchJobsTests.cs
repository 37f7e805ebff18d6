// The match's jobs, reached as a player reaches them: guest login, the multiplayer panel's quick match of a mode, Go
// through the Photon stand-in (this device makes the room: master, in-game id 0) -> DeathMatch_x / TeamDeathMatch_x.
// Other devices' players join with PhotonHost and play by their packets. Sync, deathmatch, team
// deathmatch, health; then the rules they rest on: each packet code's round trip, kill scoring, team balance.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchJobsTests : Play
{
	const string RoundTime = "frames 12560"; // with the frames before it, the round's 420 s have run out and the 5 s to the menu not yet
	readonly List<byte[]> bobGot = new List<byte[]>();

	public MatchJobsTests() { PhotonHost.PeerReceived += (peer, content) => { if (peer == "Bob" && content is byte[] b) bobGot.Add(b); }; }

	static InGameController Game => Find<InGameController>();
	static Health Me => Find<Health>();

	void Enter(string mode) => Do("click GuestButton", "frames 120", "click MultiplayerButton", "click QuickMatchButton", "click " + mode + "Button", "click GoButton", "frames 60");

	// That device's player joins the room, takes its in-game id (as its own game does on joining) and, unless told
	// not to, sends its join packet (prefab 0, at spawn point 2).
	void Join(string name, int id, bool spawn = true)
	{
		Do("peer join " + name, "peer set " + name + " GD i:" + id);
		if (spawn) Do($"peer send {name} i:0 i:{id} i:0 i:2 s:{name}", "frames 2");
	}

	// Bob got a packet starting with these ints.
	bool BobGot(params int[] values) => bobGot.Any(b => b.Length >= 4 * values.Length && values.Select((v, i) => BitConverter.ToInt32(b, 4 * i) == v).All(x => x));

	// Bob's body stands 6 m ahead of this player's camera, its chest in the sight line; this player fires for that many frames.
	void ShootBob(int frames)
	{
		Transform cam = Camera.main.transform;
		Vector3 at = cam.position + cam.forward * 6 + new Vector3(0, 0.2f, 0);
		FormattableString move = $"peer send Bob i:1 i:1 f:{at.x} f:{at.y} f:{at.z} f:0 f:1 f:0 i:0 i:0";
		Do(FormattableString.Invariant(move), "frames 30", "touch 0 Began 1070 110", "frames " + frames, "touch 0 Ended 1070 110");
	}

	[Fact]
	public void AnotherDevicesPlayerSpawnsMovesTakesOurHitAndItsHealthDeathRespawnAndScoreShow()
	{
		Enter("DeathMatch");
		Join("Bob", 1);
		var bob = Game.AllPlayersChar[1].GetComponent<CharacterPrefabInterface>();
		Assert.Equal((1, "Bob"), (bob.PlayerID, Game.PlayerNames[1]));
		Assert.Contains("Bob joined the game", EngineHost.GuiLabels());
		Assert.True(BobGot(0, 0, 0, 0)); // this device's join packet answers
		Do("peer send Bob i:1 i:1 f:3 f:1 f:5 f:0 f:1 f:10 i:2 i:1", "frames 1");
		Assert.True(bob.BodyAnim.IsPlaying("WalkForward") && bob.ArmsAnim.IsPlaying("Reload"));
		Do("frames 30");
		Assert.True(Vector3.Distance(new Vector3(3, 1, 5), bob.transform.position) < 0.05f);

		ShootBob(3);
		Assert.True(BobGot(3, 0) && BobGot(4, 0, 1, 25, 0) && BobGot(5, 1, Game.PlayerTotalHealth - 25, 0));
		Do("peer send Bob i:5 i:0 i:100 i:1", "peer send Bob i:6 i:1", "frames 2");
		Assert.Equal(100, Me.PlayerHealth);
		Assert.True(bob.DeadBody.activeSelf && !bob.LivingBody.activeSelf);
		Do("peer send Bob i:7 i:0 i:1", "peer send Bob i:13 i:1 i:100 i:0", "peer send Bob i:12 i:1 i:3", "frames 2");
		Assert.True(!bob.DeadBody.activeSelf && bob.LivingBody.activeSelf && bob.Weapons[3].activeSelf);
		Assert.Equal(100, Game.EveryPlayerScore[1]);
		ShootBob(0);
		Vector3 on = Camera.main.WorldToScreenPoint(bob.transform.position);
		Do(FormattableString.Invariant($"touch 1 Began {on.x} {on.y}"), "frames 2");	// a tap on Bob: auto-aim fires at him
		Assert.True(TouchScreenInput.AutoFireEnemy);
		Do("peer leave Bob", "frames 2");
		Assert.True(bob == null && Game.PlayerNames[1] == null);
		Assert.False(TouchScreenInput.AutoFireEnemy, "auto-aim lets go of a player who left");
	}

	[Fact]
	public void DeathmatchWaitsForTwoCountsInScoresAKillEndsOnTimeShowsTheScoreboardSavesXpAndGoesBackToTheMenu()
	{
		Enter("DeathMatch");
		Assert.Contains("Waiting for other players...", Texts);
		Join("Bob", 1);
		Assert.Contains("The match begins!", Texts);
		ShootBob(40);
		Assert.True(Game.IsPlayerDead[1]);
		Assert.True(BobGot(13, 0, 100, 0) && BobGot(6, 1));
		Assert.Contains("Points: 100", Texts);
		Assert.Contains("+100", Texts);	// the pop-up stays 2 s
		Do(RoundTime);
		Assert.Contains("ScoreBoard", EngineHost.GuiLabels());
		Assert.Contains("100", EngineHost.GuiLabels());
		Assert.True(Xpmanager.IsCaculateAndSaveXp && Xpmanager.XpToAdded == 100);
		Do("frames 200");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(100, PlayFabManager.Exp);
		Assert.Contains(Texts, t => t.StartsWith("Starting Next Match at"));
	}

	[Fact]
	public void TeamDeathmatchSharesTheTeamPickKeepsTeamScoresInTheRoomAndEndsWithTheWinner()
	{
		Enter("TeamDeathMatch");
		Join("Bob", 1);
		Do("peer send Bob i:26 i:1 i:1 i:1", "frames 2"); // Bob picks team B and asks for our teams
		Do("click TeamAButton", "frames 2");
		Assert.True(BobGot(26, 0, 0, 1) && (int)PhotonNetwork.player.customProperties["TB"] == 0);
		Assert.Equal(new[] { 0, 1 }, Game.PlayerTeam.Take(2));
		Assert.Contains("Both teams are ready. Get ready!", Texts);
		Do("frames 100", "peer send Bob i:4 i:1 i:0 i:300 i:0", "frames 2"); // Bob kills this player
		Assert.Equal(100, (int)PhotonNetwork.room.customProperties["TBS"]);
		Do(RoundTime);
		Assert.Contains("Team B wins!", Texts);
		Assert.Contains("Bob", Texts);
	}

	[Fact]
	public void DamageShowsItsDirectionAndBloodRegeneratesKillsRespawnsAndTheKillZoneKillsToo()
	{
		Enter("DeathMatch");
		Join("Bob", 1);
		Do("peer send Bob i:4 i:1 i:0 i:50 i:0", "frames 2");
		Assert.NotNull(GameObject.Find("HitArrow"));
		Assert.True(Me.PlayerHealth < Me.PlayerTotalHealth && Me.BleadingUIEffect.color.a > 0);
		Do("frames 620");
		Assert.True(Me.PlayerHealth >= Me.PlayerTotalHealth && Me.BleadingUIEffect.color.a <= 0);

		Do("peer send Bob i:4 i:1 i:0 i:300 i:0", "frames 2");
		Assert.True(Game.IsPlayerDead[0] && Camera.main == null && GameObject.Find("PlayerDeadBody") != null);
		Do("frames 310");
		Assert.True(!Game.IsPlayerDead[0] && Camera.main != null && GameObject.Find("PlayerDeadBody") == null);

		Do("touch 1 Began 200 400"); // runs straight ahead from the spawn point, out through the far wall's opening
		Until(() => Game.IsPlayerDead[0], 300);
		Do("touch 1 Ended 200 400", "frames 2");
		Assert.True(Game.IsPlayerDead[0] && BobGot(4, 0, 0, 87940) && BobGot(8), "the fall is a death Bob hears of");
		Assert.Contains(EngineHost.GuiLabels(), l => l.EndsWith("commit suicide."));
		Do("frames 310");
		Assert.True(!Game.IsPlayerDead[0] && Me.transform.position.y > 0);
	}

	[Fact]
	public void EachCodesBytesFromAnotherDeviceReachTheirHandler()
	{
		Enter("TeamDeathMatch");
		Join("Bob", 1, spawn: false);
		InGameController g = Game;
		var mode = Find<ModeTeamDeathMatch>();
		CharacterPrefabInterface Body() => g.AllPlayersChar[1].GetComponent<CharacterPrefabInterface>();
		var at = new Vector3(1, 2, 3);
		// code, this device's send, whether the packet names its sender (made Bob's), undo of the send's own local effect, the effect.
		var codes = new (int, Action, bool, Action, Func<bool>)[]
		{
			(0, () => g.InitiateMyselfRemote(1, 2), true, null, () => g.AllPlayersChar[1] != null && g.AllPlayerCharPrefabID[1] == 1),
			(1, () => { }, true, null, () => Vector3.Distance(g.PlayersLastPos[1], g.LocalPLayer.transform.position) < 0.5f),
			(2, () => g.SendBulletParticle(at, Quaternion.identity, 6), false, null, () => g.Bloodcache.Count(b => b.transform.position == at) == 2),
			(3, g.SendGunFlash, true, null, () => Body().GunFlash.GetComponent<Renderer>().material.mainTexture != null),
			(4, () => g.HaveNewDamageSend(1, 1, 10, 0), false, null, () => InGameController.PlayersHealth[1] == g.PlayerTotalHealth - 20),
			(5, () => g.SendSyncronizeHealth(1, 100, 0), false, () => InGameController.PlayersHealth[1] = 0, () => InGameController.PlayersHealth[1] == 100),
			(6, () => g.SendPutPlayerDie(1), false, () => g.IsPlayerDead[1] = false, () => g.IsPlayerDead[1]),
			(7, () => g.SendPlayerRestore(0, 1, true), false, () => g.IsPlayerDead[1] = true, () => !g.IsPlayerDead[1]),
			(8, () => g.AddMessageToLog("hello", true), false, null, () => EngineHost.GuiLabels().Count(l => l == "hello") == 2),
			(12, () => g.SendWeaponSyncronize(1, 3), false, () => Body().SyncronizeWeapon(0), () => Body().Weapons[3].activeSelf),
			(13, () => g.SendNewScore(1, 300, 0), false, () => g.EveryPlayerScore[1] = 0, () => g.EveryPlayerScore[1] == 300),
			(14, g.SendJPEmit, true, null, () => Body().JetPackFire.Any(e => e.EmitCalls > 0)),
			(15, () => g.SendObjectCreated(at, Quaternion.identity, 1, new Vector3(5, 0, 0), 0, 1, 0, true, 0, 5), false, () => { UnityEngine.Object.Destroy(g.ObjectManageList[5]); g.ObjectManageList[5] = null; }, () => g.ObjectManageList[5] != null && g.ObjectManageList[5].GetComponent<Rigidbody>().velocity.x > 4),
			(17, () => g.SendChooseTeam(1, 1), false, () => g.TeamBPlayerList.Remove(1), () => g.TeamBPlayerList.Count(i => i == 1) == 1),
			(18, () => g.SendSyncronizeTeamScore(1, 500), false, () => g.TeamBScore = 0, () => g.TeamBScore == 500),
			(19, () => g.SendObjectDestroy(5, 1, "gone"), false, () => g.ObjectManageList[5] = new GameObject("Thing"), () => g.ObjectManageList[5] == null),
			(20, () => g.SendTime(77), false, () => mode.TimeLeftUI.text = "", () => mode.TimeLeftUI.text == "77"),
			(25, () => g.SendRemoteCharAnimation(0), true, null, () => Body().ArmsAnim.IsPlaying("ThrowGrenade")),
			(26, () => g.UpdateTeamStatus(1, 0), true, null, () => g.PlayerTeam[1] == 1),
			(27, () => g.SendNewTeamScore(0, 400), false, () => mode.TeamAScore = 0, () => mode.TeamAScore == 400),
		};
		var failed = new List<int>();
		foreach (var (code, send, fromBob, undo, effect) in codes)
		{
			bobGot.Clear();
			send();
			Frames(4);
			byte[] bytes = bobGot.Last(b => BitConverter.ToInt32(b, 0) == code);
			if (fromBob) BitConverter.GetBytes(1).CopyTo(bytes, 4);
			undo?.Invoke();
			Assert.False(effect(), "before code " + code);
			PhotonHost.PeerRaiseEvent("Bob", 0, bytes);
			Frames(2);
			if (!effect()) failed.Add(code);
		}
		Assert.Empty(failed);
	}

	[Fact]
	public void KillsScore100AHeadshot150ASelfKillNothingAndATeammateCantBeHurt()
	{
		Enter("TeamDeathMatch");
		Join("Bob", 1);
		Join("Carol", 2);
		Do("peer send Bob i:26 i:1 i:1 i:0", "peer send Carol i:26 i:2 i:0 i:0", "click TeamAButton", "frames 100");
		Do("peer send Carol i:4 i:2 i:0 i:300 i:0", "frames 2"); // Carol fires at her teammate
		Assert.True(!Game.IsPlayerDead[0] && InGameController.PlayersHealth[0] == Game.PlayerTotalHealth && !BobGot(5, 0));
		Do("peer send Carol i:4 i:2 i:1 i:300 i:8", "frames 2"); // Carol's headshot kills Bob (B)
		Assert.True(BobGot(13, 2, 150, 1) && Score(2) == 150 && (int)PhotonNetwork.room.customProperties["TAS"] == 150);
		Do("frames 310", "peer send Bob i:4 i:1 i:2 i:300 i:0", "frames 2"); // respawned, Bob kills Carol
		Assert.True(BobGot(13, 1, 100, 0) && Score(1) == 100 && (int)PhotonNetwork.room.customProperties["TBS"] == 100);
		Do("peer send Bob i:4 i:1 i:1 i:300 i:9", "frames 2"); // Bob falls into the kill zone
		Assert.True(Game.IsPlayerDead[1] && Score(1) == 100);
		Assert.Contains("Bob commit suicide.", EngineHost.GuiLabels());
	}

	static int Score(int id) => Game.EveryPlayerScore[id];

	[Fact]
	public void ATeamIsRefusedWhenItWouldBeTwoAhead_SoNeitherSidePassesFour()
	{
		Enter("TeamDeathMatch");
		string[] peers = { "P1", "P2", "P3", "P4", "P5", "P6", "P7" };
		for (int i = 0; i < peers.Length; i++) Join(peers[i], i + 1);
		bool Pick(string team) { Do("click Team" + team + "Button", "frames 2"); return GameObject.Find("TeamPickPanel") == null; }
		Do("peer send P1 i:26 i:1 i:0 i:0", "frames 2");
		Assert.False(Pick("A")); // 2 to 0
		for (int i = 2; i <= 7; i++) Do($"peer send P{i} i:26 i:{i} i:{(i <= 4 ? 0 : 1)} i:0", "frames 1");
		Assert.False(Pick("A")); // 5 to 3
		Do("peer send P4 i:26 i:4 i:1 i:0", "frames 2"); // P4 moves to B: 3 to 4
		Assert.False(Pick("B")); // 3 to 5
		Assert.True(Pick("A")); // 4 to 4
		Assert.Equal(0, Game.PlayerTeam[0]);
	}
}
