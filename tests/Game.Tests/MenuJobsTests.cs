// The main menu's jobs, each played from the MainMenu scene's buttons, then the rules they rest on:
// the login errors and XP to level.
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact drives the login window and menu by Do commands, then reads PlayFabManager's statics,
/// shown objects and texts; Restart starts the game again so saved accounts and settings are read
/// back.
/// </summary>
public class MenuJobsTests : Play
{
	const string Lobby = "frames 120";	// the login window closes, the fade and the move to the lobby

	// Each starts with a frame: the scene has started (PlayFabManager.Start saved the auto-login setting) when the player taps.
	void Register(string name, string mail) => Do("frames 1", "type EmailInput " + mail, "type UserNameInput " + name, "type PasswordInput secret1", "click RegisterButton", "frames 3");
	/// <summary>
	/// The same fields take a user name or an email; the default password is the one Register
	/// types.
	/// </summary>
	void LogIn(string nameOrMail, string password = "secret1") => Do("frames 1", "type LoginNameInput " + nameOrMail, "type LoginPasswordInput " + password, "click LoginButton", "frames 3");
	/// <summary>
	/// GameObject.Find returns only active objects, so a hidden window counts as not shown.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;
	/// <summary>
	/// Reads the message box of the first PlayFabManager found; the error test compares its exact
	/// text.
	/// </summary>
	static string Error => Object.FindObjectOfType<PlayFabManager>().ErrorMessageBox.text;

	[Fact]
	public void TheGameOpensOnTheLoginWindow_TheScreenShowsWhatIsTypedThenTheMenuAfterALogin()
	{
		// Screen() lists what the screen offers as command lines, such as "type LoginNameInput
		// alice" once typed.
		Assert.Contains("scene MainMenu", Screen());
		Do("frames 1", "type LoginNameInput alice");
		// A superset check, since the screen may list more lines than these.
		Assert.Superset(new[] { "type LoginNameInput alice", "click LoginButton", "click GuestButton", "set AutoLoginToggle on" }.ToHashSet(), Screen().ToHashSet());
		Do("click GuestButton", Lobby);
		string[] menu = Screen();
		Assert.Superset(new[] { "click MultiplayerButton", "click TrainingButton", "image Logo EnglishLogo", "view 0 1 -10 0 0" }.ToHashSet(), menu.ToHashSet());
		// The guest button is gone once the menu shows.
		Assert.DoesNotContain("click GuestButton", menu);
	}

	[Fact]
	public void RegisterLoadsTheProfile_LoginByEmailIsKeptForAutoLogin()
	{
		Register("alice", "alice@mail.com");
		Do(Lobby);
		// A new account starts with 0 exp and 0 gold.
		Assert.Equal((PlayFabManager.LoginState.LoggedIn, "alice", 0, 0), (PlayFabManager.loginState, PlayFabManager.UserName, PlayFabManager.Exp, PlayFabManager.GoldBars));
		Assert.True(Shown("MainMenuWindow") && !Shown("LoginWindow") && !Shown("LoginFader"));
		Restart();
		// A login by email gets the user name registered with it.
		LogIn("alice@mail.com");
		Do(Lobby);
		Assert.Equal("alice", PlayFabManager.UserName);
		Restart();
		// With nothing typed the restarted game logs in as alice by itself, so the email login was
		// kept for auto-login.
		Do(Lobby);
		Assert.Equal((PlayFabManager.LoginState.LoggedIn, "alice", 0), (PlayFabManager.loginState, PlayFabManager.UserName, PlayFabManager.Exp));
	}

	[Fact]
	public void GuestKeepsTheDeviceAccount_SkipPlaysWithoutOne()
	{
		Do("click GuestButton", Lobby);
		string guest = PlayFabManager.UserName;
		Assert.Equal((PlayFabManager.LoginState.PlayAsGuest, 0), (PlayFabManager.loginState, PlayFabManager.Exp));
		Assert.StartsWith("Guest", guest);
		Restart();
		Do("click GuestButton", Lobby);
		// The same guest name after a restart shows the same device account was used.
		Assert.Equal(guest, PlayFabManager.UserName);
		Restart();
		Do("click SkipButton", "frames 40");
		// Skipping leaves Exp at -1, unlike a guest's 0.
		Assert.Equal((PlayFabManager.LoginState.SkipLogIn, -1), (PlayFabManager.loginState, PlayFabManager.Exp));
		Assert.True(Shown("MainMenuWindow") && !Shown("LoginWindow"));
	}

	[Fact]
	public void GooglePlayProgressIsImportedIntoTheAccountOnce()
	{
		Register("alice", "alice@mail.com");
		Do(Lobby);
		// The saved progress is exp then gold: 2500 exp shows as level 1 + 2500 / 1000 = 3.
		File.WriteAllText(PlayGamesPlatform.SavedGamePath("PlayerProgress"), "2500,40");
		Do("click ImportButton", "frames 60");
		Assert.Contains("Gold: 40, Level: 3", Texts);
		Do("click ImportYesButton", "frames 60");
		Assert.Equal((2500, 40), (PlayFabManager.Exp, PlayFabManager.GoldBars));
		Restart();
		LogIn("alice");
		Do(Lobby);
		Assert.Equal((2500, 40), (PlayFabManager.Exp, PlayFabManager.GoldBars));
		// ImportButton can no longer be clicked, so the import happens once per account.
		Assert.False(EngineHost.ClickButton("ImportButton"));
	}

	[Fact]
	public void MenuByLoginState_MultiplayerPanelAndBack_QuitAfterTheRatePrompt()
	{
		Assert.True(Shown("LoginWindow") && !Shown("MainMenuWindow"));
		Do("click SkipButton", "frames 40");
		// Reloading MainMenu after a skip shows the menu at once, without the login window.
		SceneManager.LoadScene("MainMenu");
		Frames(1);
		Assert.True(Shown("MainMenuWindow") && !Shown("LoginWindow"));
		Do("click MultiplayerButton");
		// The multiplayer panel brings a toolbar and hides Quit; Back undoes both.
		Assert.True(Shown("MultiplayerPanel") && Shown("ToolBar") && !Shown("QuitButton"));
		Do("click BackButton");
		Assert.True(!Shown("MultiplayerPanel") && !Shown("ToolBar") && Shown("QuitButton"));
		Do("click QuitButton");
		// Quit first shows the rate prompt; only No Thanks requests the quit.
		Assert.True(Shown("RatePrompt") && !EngineHost.QuitRequested);
		Do("click NoThanksButton");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void InvitationBadgeShowsWhileAnInvitationWaits()
	{
		Do("click SkipButton", "frames 90");
		Image badge = GameObject.Find("InvitationBadge").GetComponent<Image>();
		Assert.False(badge.enabled);
		Do("invite Bob", "frames 45");
		Assert.True(badge.enabled);
		Do("invite clear", "frames 45");
		Assert.False(badge.enabled);
	}

	[Fact]
	public void RewardedAdWatchedToItsEndAddsFiveCoinsToTheAccount()
	{
		Register("alice", "alice@mail.com");
		Do(Lobby);
		Restart();
		LogIn("alice");
		// Menu loads 3 to 8 (auto-login); the 8th always offers the rewarded ad, 15 s after the load.
		for (int load = 3; load <= 8; load++) { Restart(); Frames(2); }
		Do("ad watched", "frames 600");
		Assert.Equal(5, PlayFabManager.GoldBars);
		Restart();
		Do(Lobby);
		// The five coins are still there after another restart, so they were saved to the account.
		Assert.Equal(5, PlayFabManager.GoldBars);
	}

	[Fact]
	public void MatchXpIsAddedToTheAccountAndTheLevelFollows()
	{
		Register("alice", "alice@mail.com");
		Do(Lobby);
		Xpmanager.IsCaculateAndSaveXp = true;	// as a match's end sets them before the menu loads
		Xpmanager.XpToAdded = 2500;
		SceneManager.LoadScene("MainMenu");
		// Five frames let the reloaded menu add XpToAdded to the account before the restart.
		Frames(5);
		Restart();
		LogIn("alice");
		Do(Lobby);
		// 2500 exp gives level 1 + 2500 / 1000 = 3.
		Assert.Equal((2500, 3), (PlayFabManager.Exp, Xpmanager.Level));
	}

	[Fact]
	public void StringsFontsAndLogoFollowTheDevicesLanguage()
	{
		// One run through login, menu, quick match panel and a practice match ended by Escape;
		// each "screen" prints what is shown at that point.
		string[] session = { "frames 30", "click GuestButton", "frames 2", "screen", Lobby, "screen", "click MultiplayerButton", "click QuickMatchButton", "frames 1", "screen",
			"click BackButton", "click BackButton", "frames 30", "click TrainingButton", "frames 30", "click PracticeButton", "frames 10", "screen", "click LaunchButton", "frames 90", "key Escape", "frames 2", "screen" };
		foreach (var (language, shown) in new[] {
			("English", new[] { "image Logo EnglishLogo", "text Login successful", "text Deathmatch: every player for himself. Kill to score; the best score when the time runs out wins.", "text Warehouse", "text Normal", "button Scoreboard: Off" }),
			("Chinese", new[] { "image Logo ChineseLogo", "text 登录成功", "text 死亡竞赛：各自为战。击杀得分；时间结束时分数最高者获胜。", "text 仓库", "text 普通", "button 记分板：关" }) })
		{
			// Each language runs the whole session in its own game started with --language.
			string[] printed = Host("--language " + language, session);
			Assert.Superset(shown.ToHashSet(), printed.ToHashSet());
			Assert.DoesNotContain(printed, l => l.Contains("Exception"));	// each font is looked up by the language
		}
	}

	[Fact]
	public void ShadersFollowTheQualityLevel()
	{
		// Quality 1 expects the mobile bumped diffuse shader and 5 the IBL one, on both the scene
		// object and the character.
		foreach (var (level, shader) in new[] { (1, "Mobile/Bumped Diffuse"), (5, "Marmoset/Mobile/Bumped Specular IBL Fast") })
		{
			QualitySettings.SetQualityLevel(level);
			Do("click SkipButton", "frames 60", "click TrainingButton", "frames 30", "click PracticeButton", "frames 10", "click LaunchButton", "frames 60");
			Assert.Equal("Practice_0", Scene);
			Assert.Equal(shader, Find<ChangeShader>().GetComponent<Renderer>().sharedMaterial.shader.name);
			Assert.Equal(shader, Find<ChangeCharacterShader>().GetComponent<Renderer>().sharedMaterial.shader.name);
			// Restart before the next level so it runs the same path from the login window.
			Restart();
		}
	}

	[Fact]
	public void LoginErrorsShowTheirMessage()
	{
		Register("alice", "alice@mail.com");
		Restart();
		LogIn("bob");
		// An unknown name gives Account not found; a wrong password names username or email by how
		// the login was typed.
		Assert.Equal("Account not found", Error);
		LogIn("alice", "wrong12");
		Assert.Equal("Invalid username or password", Error);
		LogIn("alice@mail.com", "wrong12");
		Assert.Equal("Invalid email or password", Error);
		Register("carol", "carol-at-mail");
		// carol-at-mail has no @ and fails as an address; alice's address is already taken.
		Assert.Equal("Invalid email address", Error);
		Register("carol", "alice@mail.com");
		Assert.Equal("Email address not available", Error);
		// None of these failures logs in.
		Assert.Equal(PlayFabManager.LoginState.BeforeLogin, PlayFabManager.loginState);
	}

	[Fact]
	public void XpToLevel_LevelOneFromNoExp_OneMoreEachThousand()
	{
		var xp = Find<Xpmanager>();
		// The values match 1 + exp / 1000 in integer division: 999 gives 1, 1000 gives 2, 10000
		// gives 11, and -1 truncates to 1.
		Assert.Equal(new[] { 1, 1, 1, 2, 2, 3, 11 }, new[] { -1, 0, 999, 1000, 1999, 2000, 10000 }.Select(xp.LevelCaculator));
	}
}
