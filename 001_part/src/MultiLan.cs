using UnityEngine;

/// <summary>
/// The language table: AllStr holds every text the game shows by index, GeneralFont and CustomFont1
/// the fonts of each language. Only English (Lan 0) is kept, and only the indices the game reads.
/// </summary>
public static class MultiLan
{
	public static int Lan = 0;
	public static Font[] GeneralFont = { new Font () };
	public static Font[] CustomFont1 = { new Font () };
	public static string[] AllStr = new string[306];

	static MultiLan ()
	{
		// Scoreboard columns, and the join / leave lines after a player name
		AllStr[4] = "Player";
		AllStr[5] = "Score";
		AllStr[11] = " left the game";
		AllStr[15] = " joined the game";
		// Mode introductions of the match panel (0 deathmatch, 2 team deathmatch)
		AllStr[37] = "Deathmatch: every player for himself. Kill to score; the best score when the time runs out wins.";
		AllStr[274] = "Team Deathmatch: two teams of up to four. The team with the most kills when the time runs out wins.";
		AllStr[41] = "This is not the newest version. Please update the game.";
		// Login window status
		AllStr[99] = "Logging in...";
		AllStr[101] = "Login successful";
		AllStr[102] = "Entering the lobby...";
		AllStr[113] = "Disconnected from the server";
		// Pause menu
		AllStr[117] = "Exit Match";
		AllStr[118] = "Settings";
		AllStr[119] = "Scoreboard: ";
		AllStr[120] = "On";
		AllStr[121] = "Off";
		AllStr[122] = "Resume";
		AllStr[123] = "Settings";
		AllStr[124] = "Look Sensitivity";
		AllStr[125] = "Apply";
		AllStr[221] = "Customize Controls";
		// LAN lobby
		AllStr[141] = "Players:";
		AllStr[146] = "Your IP:";
		AllStr[304] = "Deathmatch";
		AllStr[305] = "Team Deathmatch";
		// Practice maps and bot difficulties
		AllStr[143] = "Warehouse";
		AllStr[144] = "Space Station";
		AllStr[145] = "Desert Outpost";
		AllStr[151] = "Very Easy";
		AllStr[152] = "Easy";
		AllStr[153] = "Normal";
		AllStr[154] = "Hard";
		AllStr[155] = "Very Hard";
		// Loadouts, in the lobby and in a match
		AllStr[160] = "Loadout 1";
		AllStr[161] = "Loadout 2";
		AllStr[162] = "Loadout 3";
		AllStr[209] = "Loadout 1 equipped";
		AllStr[210] = "Loadout 2 equipped";
		AllStr[211] = "Loadout 3 equipped";
		// Inventory: weapon introductions, customize button, lock texts
		AllStr[163] = "Assault rifle: steady damage and accuracy at any range.";
		AllStr[164] = "Submachine gun: a very high fire rate for close quarters.";
		AllStr[165] = "Shotgun: deadly up close, weak at a distance.";
		AllStr[166] = "Sniper rifle: one heavy shot, best when aimed.";
		AllStr[167] = "Light machine gun: a large magazine for sustained fire.";
		AllStr[168] = "Battle rifle: hard hitting and accurate, with a slower fire rate.";
		AllStr[169] = "Carbine: light and quick, a good all-rounder.";
		AllStr[170] = "Customize";
		AllStr[176] = "Not Customizable";
		AllStr[199] = "Unlocks at level ";
		AllStr[201] = "Unlock Lv. ";
		// Matching status
		AllStr[215] = "Not logged in to PlayFab";
		AllStr[216] = "Matching...";
		AllStr[217] = "Joining the room...";
		AllStr[276] = "Looking for a room...";
		AllStr[277] = "Please enter a room name";
		AllStr[278] = "Can't join that room";
		AllStr[279] = "Connecting to the server...";
		AllStr[280] = "No room found, creating one...";
		AllStr[281] = "No game mode chosen";
		AllStr[282] = "Room created";
		AllStr[283] = "Failed to create a room";
		AllStr[284] = "Joined a room";
		AllStr[285] = "Getting a player slot...";
		AllStr[286] = "The room is full";
		AllStr[287] = "Loading the map...";
		AllStr[290] = "Disconnected from the server";
		// Match status and team result
		AllStr[291] = "Waiting for other players...";
		AllStr[292] = "Both teams are ready. Get ready!";
		AllStr[296] = "The match begins!";
		AllStr[293] = "Team A wins!";
		AllStr[294] = "Team B wins!";
		AllStr[295] = "Draw!";
	}
}
