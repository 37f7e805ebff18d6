/*
 * Builds the game's two-language text table once, when MultiLan is first used. The field
 * initializers pick the language and allocate the arrays, then the static constructor writes each
 * kept string into its slot. Each entry picks its text with Lan == 1 ? Chinese : English, so the
 * table holds only one language at a time and nothing changes it afterwards. Slots that are never
 * written stay null.
 */
using UnityEngine;

/// <summary>
/// The language table: AllStr holds every text the game shows by index, GeneralFont and CustomFont1
/// the fonts of each language. Lan follows the device's language once at start: Chinese (Lan 1) or English (Lan 0);
/// only the indices the game reads are kept.
/// </summary>
public static class MultiLan
{
	/// <summary>
	/// Read once when the class initializes, so a device language change is picked up only on the
	/// next launch. All three Chinese variants give 1; any other language, including an unknown
	/// one, gives 0.
	/// </summary>
	public static int Lan = Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional ? 1 : 0;
	/// <summary>
	/// Two entries each, one for each value of Lan (0 English, 1 Chinese).
	/// </summary>
	public static Font[] GeneralFont = { new Font (), new Font () };
	public static Font[] CustomFont1 = { new Font (), new Font () };
	/// <summary>
	/// 306 slots so that the highest index written, 305, fits. Writing an index of 306 or more in
	/// the constructor would throw, and every later use of MultiLan would then fail with a
	/// TypeInitializationException.
	/// </summary>
	public static string[] AllStr = new string[306];

	/// <summary>
	/// Runs after the field initializers above, so Lan is already decided and AllStr already
	/// allocated when the lines below read and write them. The order of the assignments does not
	/// matter; they are grouped by screen, not sorted by index.
	/// </summary>
	static MultiLan ()
	{
		// Scoreboard columns, and the join / leave lines after a player name
		AllStr[4] = Lan == 1 ? "玩家" : "Player";
		AllStr[5] = Lan == 1 ? "分数" : "Score";
		// The leading space in 11 and 15 lets a caller append the text straight after a player
		// name, as name + AllStr[11].
		AllStr[11] = Lan == 1 ? " 离开了游戏" : " left the game";
		AllStr[15] = Lan == 1 ? " 加入了游戏" : " joined the game";
		// Mode introductions of the match panel (0 deathmatch, 2 team deathmatch)
		AllStr[37] = Lan == 1 ? "死亡竞赛：各自为战。击杀得分；时间结束时分数最高者获胜。" : "Deathmatch: every player for himself. Kill to score; the best score when the time runs out wins.";
		// Team deathmatch's introduction sits at 274, far from the deathmatch one at 37.
		AllStr[274] = Lan == 1 ? "团队死亡竞赛：两队各最多四人。时间结束时击杀最多的队伍获胜。" : "Team Deathmatch: two teams of up to four. The team with the most kills when the time runs out wins.";
		AllStr[41] = Lan == 1 ? "这不是最新版本。请更新游戏。" : "This is not the newest version. Please update the game.";
		// Login window status
		AllStr[99] = Lan == 1 ? "正在登录..." : "Logging in...";
		AllStr[101] = Lan == 1 ? "登录成功" : "Login successful";
		AllStr[102] = Lan == 1 ? "正在进入大厅..." : "Entering the lobby...";
		AllStr[113] = Lan == 1 ? "与服务器的连接已断开" : "Disconnected from the server";
		// Pause menu
		AllStr[117] = Lan == 1 ? "退出比赛" : "Exit Match";
		AllStr[118] = Lan == 1 ? "设置" : "Settings";
		AllStr[119] = Lan == 1 ? "记分板：" : "Scoreboard: ";
		AllStr[120] = Lan == 1 ? "开" : "On";
		AllStr[121] = Lan == 1 ? "关" : "Off";
		AllStr[122] = Lan == 1 ? "继续" : "Resume";
		// 118 and 123 hold the same text in both languages, but they are separate slots, so
		// editing one leaves the other unchanged.
		AllStr[123] = Lan == 1 ? "设置" : "Settings";
		AllStr[124] = Lan == 1 ? "视角灵敏度" : "Look Sensitivity";
		AllStr[125] = Lan == 1 ? "应用" : "Apply";
		AllStr[221] = Lan == 1 ? "自定义按键" : "Customize Controls";
		// LAN lobby
		AllStr[141] = Lan == 1 ? "玩家：" : "Players:";
		AllStr[146] = Lan == 1 ? "你的IP：" : "Your IP:";
		AllStr[304] = Lan == 1 ? "死亡竞赛" : "Deathmatch";
		AllStr[305] = Lan == 1 ? "团队死亡竞赛" : "Team Deathmatch";
		// Practice maps and bot difficulties
		AllStr[143] = Lan == 1 ? "仓库" : "Warehouse";
		AllStr[144] = Lan == 1 ? "太空站" : "Space Station";
		AllStr[145] = Lan == 1 ? "沙漠前哨" : "Desert Outpost";
		AllStr[151] = Lan == 1 ? "非常简单" : "Very Easy";
		AllStr[152] = Lan == 1 ? "简单" : "Easy";
		AllStr[153] = Lan == 1 ? "普通" : "Normal";
		AllStr[154] = Lan == 1 ? "困难" : "Hard";
		AllStr[155] = Lan == 1 ? "非常困难" : "Very Hard";
		// Loadouts, in the lobby and in a match
		AllStr[160] = Lan == 1 ? "配装 1" : "Loadout 1";
		AllStr[161] = Lan == 1 ? "配装 2" : "Loadout 2";
		AllStr[162] = Lan == 1 ? "配装 3" : "Loadout 3";
		AllStr[209] = Lan == 1 ? "已装备配装 1" : "Loadout 1 equipped";
		AllStr[210] = Lan == 1 ? "已装备配装 2" : "Loadout 2 equipped";
		AllStr[211] = Lan == 1 ? "已装备配装 3" : "Loadout 3 equipped";
		// Inventory: weapon introductions, customize button, lock texts
		AllStr[163] = Lan == 1 ? "突击步枪：任何距离都有稳定的伤害和精度。" : "Assault rifle: steady damage and accuracy at any range.";
		AllStr[164] = Lan == 1 ? "冲锋枪：射速极高，适合近距离作战。" : "Submachine gun: a very high fire rate for close quarters.";
		AllStr[165] = Lan == 1 ? "霰弹枪：近距离致命，远距离无力。" : "Shotgun: deadly up close, weak at a distance.";
		AllStr[166] = Lan == 1 ? "狙击步枪：一发重击，瞄准时最佳。" : "Sniper rifle: one heavy shot, best when aimed.";
		AllStr[167] = Lan == 1 ? "轻机枪：大容量弹匣，可持续射击。" : "Light machine gun: a large magazine for sustained fire.";
		AllStr[168] = Lan == 1 ? "战斗步枪：伤害高且精准，射速较慢。" : "Battle rifle: hard hitting and accurate, with a slower fire rate.";
		AllStr[169] = Lan == 1 ? "卡宾枪：轻便快速，全能之选。" : "Carbine: light and quick, a good all-rounder.";
		AllStr[170] = Lan == 1 ? "自定义" : "Customize";
		AllStr[176] = Lan == 1 ? "不可自定义" : "Not Customizable";
		// The trailing space in 199 and 201 keeps them apart from whatever is appended after them.
		AllStr[199] = Lan == 1 ? "解锁等级 " : "Unlocks at level ";
		AllStr[201] = Lan == 1 ? "解锁 Lv. " : "Unlock Lv. ";
		// Matching status
		AllStr[215] = Lan == 1 ? "未登录 PlayFab" : "Not logged in to PlayFab";
		AllStr[216] = Lan == 1 ? "匹配中..." : "Matching...";
		AllStr[217] = Lan == 1 ? "正在加入房间..." : "Joining the room...";
		AllStr[276] = Lan == 1 ? "正在寻找房间..." : "Looking for a room...";
		AllStr[277] = Lan == 1 ? "请输入房间名称" : "Please enter a room name";
		AllStr[278] = Lan == 1 ? "无法加入该房间" : "Can't join that room";
		AllStr[279] = Lan == 1 ? "正在连接服务器..." : "Connecting to the server...";
		AllStr[280] = Lan == 1 ? "未找到房间，正在创建..." : "No room found, creating one...";
		AllStr[281] = Lan == 1 ? "未选择游戏模式" : "No game mode chosen";
		AllStr[282] = Lan == 1 ? "房间已创建" : "Room created";
		AllStr[283] = Lan == 1 ? "创建房间失败" : "Failed to create a room";
		AllStr[284] = Lan == 1 ? "已加入房间" : "Joined a room";
		AllStr[285] = Lan == 1 ? "正在获取玩家位置..." : "Getting a player slot...";
		AllStr[286] = Lan == 1 ? "房间已满" : "The room is full";
		AllStr[287] = Lan == 1 ? "正在加载地图..." : "Loading the map...";
		// Same text as 113 in both languages; keep the two in step when editing.
		AllStr[290] = Lan == 1 ? "与服务器的连接已断开" : "Disconnected from the server";
		// Match status and team result
		AllStr[291] = Lan == 1 ? "正在等待其他玩家..." : "Waiting for other players...";
		AllStr[292] = Lan == 1 ? "两队均已就绪。准备！" : "Both teams are ready. Get ready!";
		// 296 is set before 293 to 295; only the index, not the line order, decides where a string
		// lives.
		AllStr[296] = Lan == 1 ? "比赛开始！" : "The match begins!";
		AllStr[293] = Lan == 1 ? "A队获胜！" : "Team A wins!";
		AllStr[294] = Lan == 1 ? "B队获胜！" : "Team B wins!";
		AllStr[295] = Lan == 1 ? "平局！" : "Draw!";
	}
}
