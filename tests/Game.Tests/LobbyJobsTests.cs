// The lobby's jobs, played from the MainMenu scene's buttons: inventory and attachments, loadouts, online match
// (Photon), LAN game (uNET); then the rules they rest on: level locks, loadout saving, room matching by mode, the LAN
// player count, uNET ids.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Each test drives the game only by named button clicks, Do commands and frame waits, then reads
/// the outcome back from PlayerPrefs, the scene name, on-screen texts, lanGot and the networking
/// singletons.
/// </summary>
public class LobbyJobsTests : Play
{
	// What each other LAN device receives: "Bob 4: 1" is the lobby's message Highest+4 (the id) with its packed numbers.
	readonly List<string> lanGot = new List<string>();

	/// <summary>
	/// xUnit builds a new instance for each fact, so each test subscribes its own lanGot and sees
	/// only messages sent after it was built.
	/// </summary>
	public LobbyJobsTests()
	{
		NetworkHost.PeerReceived += (peer, type, bytes) =>
		{
			var r = new NetworkReader(bytes);
			// Subtracting MsgType.Highest gives the lobby's own message id, so a message sent as
			// Highest + 4 prints as 4.
			string s = peer + " " + (type - MsgType.Highest) + ":";
			// The loop ends only when a read runs past the end and throws
			// IndexOutOfRangeException, so one packed 1 gives "Bob 4: 1" and an empty body just
			// "Bob 4:"; any other exception escapes.
			try { while (true) s += " " + r.ReadPackedUInt32(); } catch (IndexOutOfRangeException) { }
			lanGot.Add(s);
		};
	}

	void Click(params string[] buttons)
	{
		// The test fails at the first button ClickButton reports it could not click, and the game
		// gets a frame after each click before the next is tried.
		foreach (string b in buttons) { Assert.True(EngineHost.ClickButton(b), "no active button " + b); Frames(1); }
	}

	// Logs in with the login window's guest button; exp > 0: this device's guest account has already earned that much.
	void Guest(int exp = 0)
	{
		// With exp 0 the accounts file is left as it is and the login expects level 1.
		if (exp > 0)
		{
			// The entry's CustomId is this device's unique identifier, which the guest login is
			// expected to match; Exp and Gold are stored as strings.
			File.WriteAllText(PlayFab.PlayFabClientAPI.AccountsPath, "[{\"PlayFabId\":\"6B1D000000000001\",\"CustomId\":\"" + SystemInfo.deviceUniqueIdentifier + "\",\"Data\":{\"Exp\":\"" + exp + "\",\"Gold\":\"0\"}}]");
			// Restarting after the write starts the game again with the file in place.
			Restart();
		}
		Click("GuestButton");
		Frames(120);
		// Level is one more per full 1000 exp: Guest(2000) expects 1 + 2 = 3, and integer division
		// makes 2999 give 3 as well.
		Assert.Equal(1 + exp / 1000, Xpmanager.Level);
	}

	void Skip() { Click("SkipButton"); Frames(60); }

	static WeaponRifle InventoryWeapon(int i) => Find<InventoryViewer>().AllWeapons[i].GetComponent<WeaponRifle>();
	/// <summary>
	/// GameObject.Find returns only active objects, so this is false both for a missing object and
	/// for a hidden one.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;

	[Fact]
	public void InventoryShowsWeaponsAndTheirLockAndSavesTheAttachmentsPickedIntoTheWeaponsStats()
	{
		Guest(2000); // level 3
		// Three Next clicks from the first weapon land on the sniper rifle, which unlocks at level
		// 4 and so shows locked at level 3.
		Click("CustomizeButton", "InventoryButton", "NextWeaponButton", "NextWeaponButton", "NextWeaponButton");
		Assert.Contains("Sniper Rifle", Texts);
		Assert.Contains("Unlocks at level 4", Texts);
		Assert.Equal(800, Find<InventoryViewer>().RangeBar.value);
		// Two Prev clicks go back to the SMG, open at level 3, and Edit opens its attachment
		// editor.
		Click("PrevWeaponButton", "PrevWeaponButton", "EditButton");
		Assert.Contains("SMG", Texts);
		Assert.False(Shown("LockedWeapon"));
		// Each category button opens its list and AttachmentN picks entry N: sight 2, muzzle 1,
		// mag 1, extra 1, as the PlayerPrefs ints then read back.
		Click("SightButton", "Attachment2", "MuzzleButton", "Attachment1", "MagButton", "Attachment1", "ExtraButton", "Attachment1");

		// Picks are saved per weapon under its name plus the category, so the assault rifle's key
		// staying unset shows they are not shared.
		Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { PlayerPrefs.GetInt("SMGSightData"), PlayerPrefs.GetInt("SMGMuzzleData"), PlayerPrefs.GetInt("SMGMagData"), PlayerPrefs.GetInt("SMGExtraAttachmentData") });
		Assert.False(PlayerPrefs.HasKey("Assault RifleSightData"));
		WeaponRifle smg = InventoryWeapon(1);
		// Only the picked sight's child object is active on the weapon.
		Assert.True(smg.transform.Find("Sight2").gameObject.activeSelf);
		Assert.False(smg.transform.Find("Sight0").gameObject.activeSelf);
		// The editor bars must show these same damage, range and clip values.
		Assert.Equal((15, 45, 230f), (smg.GunDamage, smg.fullAmmo, smg.range));
		Assert.Equal(1.6f, smg.AimAcc, 3);
		Assert.Equal(3.5f, smg.accuracy, 3);
		var bars = Find<InventoryViewer>();
		Assert.Equal((15f, 230f, 45f), (bars.EditorDamageBar.value, bars.EditorRangeBar.value, bars.EditorClipSizeBar.value));

		Restart(); // the next start builds the weapon with the saved parts
		Skip();
		Click("CustomizeButton", "InventoryButton");
		Assert.Equal((15, 45, 230f), (InventoryWeapon(1).GunDamage, InventoryWeapon(1).fullAmmo, InventoryWeapon(1).range));
	}

	[Fact]
	public void LoadoutsKeepTheirOwnTwoWeaponsAndSpecialItemRefuseALockedWeaponAndAreSaved()
	{
		Guest(2000); // level 3: the shotgun (2) is open, the sniper rifle (4) is locked
		// Slot1 buttons change Slot0Index, Slot2 buttons Slot1Index and Slot3 buttons Slot2Index,
		// the special item; a step skips the weapon the other slot holds, so slot 2 passes the
		// shotgun to a level 4 weapon.
		Click("CustomizeButton", "Loadout2Button", "Slot1RightButton", "Slot2RightButton");
		Assert.Contains("Loadout 2", Texts);
		Assert.Contains("LV 4", Texts);
		// The locked pick in the second slot leaves its key unset.
		Assert.False(PlayerPrefs.HasKey("Loadout#2:LoatoutDataSlot1"));
		Click("Slot2LeftButton", "Slot3RightButton"); // back past the shotgun in slot 1 to the SMG; the grenade
		// Slot 2 is read with default -1 so an unset key cannot pass as the grenade's 0.
		Assert.Equal((2, 1, 0), (PlayerPrefs.GetInt("Loadout#2:LoatoutDataSlot0"), PlayerPrefs.GetInt("Loadout#2:LoatoutDataSlot1"), PlayerPrefs.GetInt("Loadout#2:LoatoutDataSlot2", -1)));
		Frames(20);
		// After 20 frames the shotgun chosen for the first slot is shown as a hand weapon.
		Assert.True(Shown("HandWeapons/Shotgun"));

		Click("Loadout1Button");
		// Switching to loadout 1 saves nothing for it and shows its defaults, weapons 0 and 1.
		Assert.False(PlayerPrefs.HasKey("Loadout#1:HaveLoatoutData"));
		Assert.Equal((0, 1), (Find<SetLoadOut>().Slot0Index, Find<SetLoadOut>().Slot1Index));
		Restart();
		Skip();
		Click("CustomizeButton", "Loadout2Button");
		Assert.Equal((2, 1, 0), (Find<SetLoadOut>().Slot0Index, Find<SetLoadOut>().Slot1Index, Find<SetLoadOut>().Slot2Index));
	}

	[Fact]
	public void GoConnectsCreatesARoomOfTheChosenModeGetsAnInGameIdAndLoadsItsMap()
	{
		Guest();
		Click("MultiplayerButton", "QuickMatchButton", "TeamDeathMatchButton", "GoButton");
		Frames(60);
		// Team deathmatch is room mode 2 under Md, and the scene is the mode's name plus the map
		// number stored under Mp.
		Assert.Equal(2, (int)PhotonNetwork.room.customProperties["Md"]);
		Assert.Equal("TeamDeathMatch_" + PhotonNetwork.room.customProperties["Mp"], Scene);
		// GD is this player's in-game id; the player who made the room gets 0.
		Assert.Equal(0, (int)PhotonNetwork.player.customProperties["GD"]);
	}

	[Fact]
	public void LanHostPicksModeAndMapSeesPlayersAndIpAndStartLoadsTheMapOnEveryDevice()
	{
		Skip();
		Click("MultiplayerButton", "LANButton");
		// The nickname is typed before Host so the host's name is Alice, read back through MyName.
		Do("type NickNameInput Alice");
		// One click each on Mode and Map gives Team Deathmatch and Space Station.
		Click("HostButton", "ModeButton", "MapButton");
		Assert.Contains("Your IP: 127.0.0.1", Texts);
		Assert.Contains("Team Deathmatch", Texts);
		Assert.Contains("Space Station", Texts);
		Do("peer join Bob", "frames 60");
		Assert.Contains("Players: 2", Texts);
		// Message 4 carries the joiner's id: Bob, the first to join, gets 1 because the host holds
		// 0.
		Assert.Contains("Bob 4: 1", lanGot);
		var lan = (LAN_MultiplayerInGameController_uNET)NetworkManager.singleton;
		Assert.Equal((0, "Alice"), (lan.MyIndex, lan.MyName));

		Click("StartGameButton");
		Frames(2);
		Assert.Contains("Bob 3: 2 1 2", lanGot); // team deathmatch, map 1, two players
		// Space Station is map 1, so the scene is TeamDeathMatch_1, the name pattern the Photon
		// match uses too.
		Assert.Equal("TeamDeathMatch_1", Scene);
		// 1 is the value a LAN start leaves in the static Networking_Method.
		Assert.Equal(1, InGameController.Networking_Method);
	}

	[Fact]
	public void AJoinToAnotherDevicesLanGameGetsItsIdLoadsItsMapSendsItsPlayAndALostConnectionGoesBackToTheMenu()
	{
		Skip();
		Click("MultiplayerButton", "LANButton", "JoinButton");
		Do("peer host Srv", "type IPInput 127.0.0.1");
		Click("ConnectButton");
		// The lobby group shows right after Connect, before any message from the host.
		Assert.True(Shown("LobbyGroup"));
		Do("peer lobby Srv 4 1", "peer lobby Srv 3 0 0 2", "frames 30"); // our id, then deathmatch on map 0 with two players
		Assert.Equal(1, ((LAN_MultiplayerInGameController_uNET)NetworkManager.singleton).MyIndex);
		// Mode 0 is deathmatch, so mode 0 on map 0 loads DeathMatch_0.
		Assert.Equal("DeathMatch_0", Scene);
		Assert.Contains(lanGot, s => s.StartsWith("Srv 2:")); // our player's packets reach the device hosting
		Do("peer leave Srv", "frames 30");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void LevelLocks_AWeaponOrAttachmentAboveThePlayersLevelIsShownLockedAndCantBePicked()
	{
		Guest(); // level 1
		Click("CustomizeButton", "InventoryButton");
		Assert.False(Shown("LockedWeapon"));
		// At level 1 the weapon two steps on is locked until level 2.
		Click("NextWeaponButton", "NextWeaponButton");
		Assert.Contains("Unlocks at level 2", Texts);
		// Back at the assault rifle, its sight list shows entry 2 locked until level 3.
		Click("PrevWeaponButton", "PrevWeaponButton", "EditButton", "SightButton");
		Assert.Contains("Unlock Lv. 3", Texts);
		// Clicking a locked entry writes no key.
		Click("Attachment2");
		Assert.False(PlayerPrefs.HasKey("Assault RifleSightData"));
		Click("Attachment1"); // unlocks at level 1: open
		Assert.Equal(1, PlayerPrefs.GetInt("Assault RifleSightData"));
		// The first entries of muzzle, mag and extra are not open at level 1, so none of their
		// keys is written.
		Click("MuzzleButton", "Attachment1", "MagButton", "Attachment1", "ExtraButton", "Attachment1");
		Assert.False(PlayerPrefs.HasKey("Assault RifleMuzzleData") || PlayerPrefs.HasKey("Assault RifleMagData") || PlayerPrefs.HasKey("Assault RifleExtraAttachmentData"));
		// With only sight 1 picked the rifle reads 25 damage, 30 rounds and 350 range.
		Assert.Equal((25, 30, 350f), (InventoryWeapon(0).GunDamage, InventoryWeapon(0).fullAmmo, InventoryWeapon(0).range));
	}

	[Fact]
	public void LoadoutSaving_ALockedWeaponPickedIsNotSavedAndTheLoadoutKeepsItsLastOpenWeapon()
	{
		Guest(); // level 1: weapons 0 and 1 only
		Click("CustomizeButton", "Slot2RightButton");
		Assert.Contains("LV 2", Texts);
		// The locked pick leaves HaveLoatoutData unset, so nothing of loadout 1 is saved yet.
		Assert.False(PlayerPrefs.HasKey("Loadout#1:HaveLoatoutData"));
		Click("Loadout1Button", "Slot1RightButton"); // slot 1 steps past the SMG held in slot 2 to the locked shotgun
		Assert.Contains("LV 2", Texts);
		Assert.False(PlayerPrefs.HasKey("Loadout#1:HaveLoatoutData"));
		Click("Slot1LeftButton"); // back past the SMG to the open rifle: saved
		// The LV 2 tag is gone once an open weapon is shown.
		Assert.Empty(Texts.Intersect(new[] { "LV 2" }));
		Assert.Equal(0, PlayerPrefs.GetInt("Loadout#1:LoatoutDataSlot0", -1));
		// The saved loadout: rifle and the default SMG in the slot never saved.
		Click("Loadout3Button", "Loadout1Button");
		Assert.Equal((0, 1), (Find<SetLoadOut>().Slot0Index, Find<SetLoadOut>().Slot1Index));
	}

	[Fact]
	public void PhotonMatching_ARandomMatchJoinsOnlyARoomOfTheChosenModeAndTakesTheLowestFreeId()
	{
		Guest();
		// Carl's room is deathmatch (Md 0) and Dana's team deathmatch (Md 2) on map 2.
		PhotonHost.PeerCreateRoom("Carl", "carl-dm", new Hashtable { { "Md", 0 }, { "Mp", 1 } }, 6);
		PhotonHost.PeerCreateRoom("Dana", "dana-tdm", new Hashtable { { "Md", 2 }, { "Mp", 2 } }, 8);
		// Dana already holds id 0 in her room, so this player must take 1, the lowest free id.
		PhotonHost.PeerSetProperties("Dana", new Hashtable { { "GD", 0 } });
		Click("MultiplayerButton", "QuickMatchButton", "TeamDeathMatchButton", "GoButton");
		Frames(60);
		// Only Dana's room matches mode 2, and its Mp 2 gives TeamDeathMatch_2.
		Assert.Equal(("dana-tdm", "TeamDeathMatch_2"), (PhotonNetwork.room.name, Scene));
		Assert.Equal(1, (int)PhotonNetwork.player.customProperties["GD"]);
		Assert.False(Logged("Exception"));
	}

	[Fact]
	public void PhotonMatching_AFailedRoomIsReportedAndBackReturnsToTheMenuDisconnected()
	{
		Guest();
		Click("MultiplayerButton", "FriendMatchButton", "GoButton"); // no room name typed
		Frames(40);
		// A friend match with an empty room name fails with this notice.
		Assert.Contains("Please enter a room name", Texts);
		// 200 more frames later the notice has closed by itself and the scene is still MainMenu.
		Frames(200);
		Assert.False(Shown("NotificationPanel"));
		Assert.Equal("MainMenu", Scene);
		// The first Back leaves the friend match panel, the second the multiplayer panel, after
		// which Photon is disconnected.
		Click("BackButton", "BackButton");
		Assert.True(Shown("MainMenu"));
		Assert.Equal(ConnectionState.Disconnected, PhotonNetwork.connectionState);
	}

	[Fact]
	public void LanPlayerCount_APlayerJoiningAfterTheStartBeginsTheDeathmatchAndItsLeaveGoesBackToWaiting()
	{
		Skip();
		Click("MultiplayerButton", "LANButton", "HostButton");
		Frames(60);
		// The host starts alone, so the match waits.
		Click("StartGameButton");
		Frames(60);
		Assert.Contains("Waiting for other players...", Texts);
		// Bob's join packet (code 0, id 1, prefab 0, spawn point 2, his name) adds the second
		// player, which begins the match.
		Do("peer join Bob", "frames 60", "peer send Bob i:0 i:1 i:0 i:2 s:Bob", "frames 2");
		Assert.Contains("Bob 6: 2", lanGot); // each device is told the count
		Assert.Contains("The match begins!", Texts);
		// Bob leaving drops the count below two and the match goes back to waiting.
		Do("peer leave Bob", "frames 2");
		Assert.Contains("Waiting for other players...", Texts);
	}

	[Fact]
	public void LanIds_PeersGetDistinctIdsInConnectionOrderAndALostConnectionGoesBackToTheLanMenu()
	{
		Skip();
		Click("MultiplayerButton", "LANButton", "HostButton");
		// Ids follow connection order: Bob gets 1, Carl 2.
		Do("peer join Bob", "peer join Carl", "frames 60");
		Assert.Equal(new[] { "Bob 4: 1", "Carl 4: 2" }, lanGot.FindAll(s => s.Contains(" 4: ")));
		Assert.Equal(0, ((LAN_MultiplayerInGameController_uNET)NetworkManager.singleton).MyIndex);
		Do("peer leave Bob", "frames 2");
		// After Bob leaves, the count is two: the host and Carl.
		Assert.Contains("Players: 2", Texts);
		Do("peer join Dan", "frames 60");
		Assert.Contains("Dan 4: 1", lanGot); // Bob's freed id

		Click("BackButton"); // leaves the lobby; then a join where no one hosts
		Frames(40);
		Click("JoinButton");
		// No device hosts at this address, so the connect fails.
		Do("type IPInput 192.168.0.9");
		Click("ConnectButton");
		Frames(40);
		// A failed join shows the LAN start group again, with neither the lobby nor the join
		// group, and leaves no uNET client active.
		Assert.True(Shown("LANStartGroup"));
		Assert.False(Shown("LobbyGroup"));
		Assert.False(Shown("JoinGroup"));
		Assert.False(NetworkClient.active);
	}
}
