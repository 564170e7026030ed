/*
 * Drives the login, account and options screens of a running game through GameHost by clicking
 * objects by their hierarchy path and waiting until the screen dump shows a given text.
 * AccountTests starts a fresh game in each test, and many of its tests first edit config.cfg or a
 * numbered protocol reply in the data folder so the game gets the answer that test needs.
 * OptionTests shares the logged-in game of the TerritoryGame fixture through PopupTests, so each
 * of its tests closes the popups it opened and turns toggled settings back. Every AccountTests
 * test checks that Engine.LastException stayed null.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The start and account jobs that need answers of their own: each test starts its own game.
	/// </summary>
	public class AccountTests
	{
		/// <summary>
		/// Root of the UI hierarchy; the path constants below are built on it and are handed to
		/// Click as full object paths.
		/// </summary>
		private const string UI = "GameMain/GameUIRoot/";
		private const string SERVER_OK = UI + "ServerListPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK";
		private const string ALERT_OK = UI + "AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";
		private const string SERVERS = UI + "LoginServerPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";
		/// <summary>
		/// Label text that the tests take as the sign that the login is done and the territory
		/// screen is up.
		/// </summary>
		private const string TERRITORY = "BtnLabel [UILabel \"MainEvent_Event\"]";
		private const string OPTION = UI + "MainUIPanel(Clone)/Anchor_TR/MainButtonUI/ButtonPanel/Option";
		private const string OPTION_TABS = UI + "GameOptionPopup(Clone)/PopupPanel/CommonTabbedFrameUI(Clone)/Anchor_TL/Offset/TabUI/TabButtons/";
		private const string PROFILE = UI + "GameOptionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ProfileOptionUI/";
		/// <summary>
		/// Label text of the start button, used as the sign that the login screen is showing.
		/// </summary>
		private const string LOGIN_START = "BtnLabel [UILabel \"Login_Start\"]";
		private const string START = UI + "LoginPanel(Clone)/Anchor_MM/LoginUI/BtnStart";

		[Fact]
		public void ServerPickedFromTheListIsTheOneConnected()
		{
			using GameHost game = new GameHost(data => EditConfig(data, "\"ServerList\": [", "\"ServerList\": [{\"Active\": 1, \"ServerID\": 2, \"ServerName\": \"Southreach\", "
				+ "\"ServerNames\": [{\"English\": \"Southreach\"}], \"ServerOrder\": 2, \"ServerUrl\": \"http://game.example/south\", \"SupportLoginType\": 1, \"ServerState\": 0},"));

			game.WaitForScreen("NameLabel [UILabel \"Southreach\"]");
			// OK before a pick is refused.
			game.Click(SERVER_OK);
			game.WaitForScreen("MsgLabel [UILabel \"ServerSelectionMessage\"]");
			game.Click(ALERT_OK);
			game.Click(UI + "ServerListPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ServerListUI/ItemPanel/ServerItemUI(Clone)[2]/BGSprite");
			game.Click(SERVER_OK);
			string screen = game.WaitForScreen(LOGIN_START);

			Assert.Contains("ServerLabel [UILabel \"Southreach\"]", screen);
			// The ID written by the config edit above, so the picked server is the one saved in
			// the config.
			Assert.Equal(2, DM.Inst.ConfigData.ServerID);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void NewTermsAreAgreedToBeforeTheLogin()
		{
			const string TERMS = UI + "ProvisionPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";
			using GameHost game = new GameHost(data =>
			{
				// The 1109 reply's PolicyVersion goes from 0 to 2. The Replace changes nothing
				// unless the file holds exactly that text.
				string manage = Path.Combine(data, "protocols", "1109.json");
				File.WriteAllText(manage, File.ReadAllText(manage).Replace("\"PolicyVersion\": 0", "\"PolicyVersion\": 2"));
			});

			game.WaitForScreen("ServerItemUI(Clone)");
			game.Click(SERVER_OK);
			game.WaitForScreen("ProvisionPopup(Clone)");
			// Ticking only the policy box leaves the popup open, as the next assertion shows. Both
			// boxes are needed before the login screen comes.
			game.Click(TERMS + "PolicyUI/CheckBtn/BGSprite");
			Assert.Contains("ProvisionPopup(Clone)", game.Screen());
			game.Click(TERMS + "PrivacyUI/CheckBtn/BGSprite");
			game.WaitForScreen(LOGIN_START);

			// After both boxes are ticked, version 2 no longer calls for the terms popup.
			Assert.False(DM.Inst.ConfigData.ShowProvision(2));
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void PublisherIDLoginShowsTheTerritory()
		{
			using GameHost game = ProfileAfterIDLogin();

			// The ID typed in ProfileAfterIDLogin is the one shown in the profile.
			Assert.Contains("ContentsLabel [UILabel \"rowan\"]", game.Screen());
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void LogoutReturnsToTheLoginScreen()
		{
			using GameHost game = ProfileAfterIDLogin();

			ConfirmProfileButton(game, "GameID/Buttons/Logout", "LogoutConfirmMessage");
			game.WaitForScreen(LOGIN_START);

			// Logging out clears the stored login type.
			Assert.Equal(GLEnum.LoginType.None, DM.Inst.ConfigData.LoginType);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void ServerChangeFromTheOptionsShowsTheServerList()
		{
			using GameHost game = new GameHost();
			game.LogInAsGuest();
			OpenProfile(game);

			ConfirmProfileButton(game, "GameServer/Buttons/Change", "ChangeServerConfirmMessage");
			game.WaitForScreen("ServerListPopup(Clone)");

			// Confirming the change resets the saved server to -1, and the server list shows
			// again.
			Assert.Equal(-1, DM.Inst.ConfigData.ServerID);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void LanguageChangeReloadsTheGameInTheChosenLanguage()
		{
			using GameHost game = new GameHost(data =>
			{
				// Puts French first in the language list. The English text file is copied under
				// the French name, so that language has a file to load.
				EditConfig(data, "\"LangList\": [", "\"LangList\": [\"French\", ");
				File.Copy(Path.Combine(data, "files", "Lang_English.txt"), Path.Combine(data, "files", "Lang_French.txt"));
			});
			game.LogInAsGuest();
			OpenProfile(game);

			game.Click(PROFILE + "GameServer/Buttons/Language");
			game.WaitForScreen("BtnLabel [UILabel \"French\"]");
			// LangItem00 is the first item, which is French after the edit above.
			game.Click(UI + "LanguageListPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/LangGrid/LangItem00");
			// The game starts again from the login scene, logs in by itself and loads the French texts.
			game.WaitForScreen("LoginScene");
			game.WaitForScreen(TERRITORY);

			Assert.Equal(SystemLanguage.French, DM.Inst.ConfigData.LanguageCode);
			// The game requested the French text file.
			Assert.Contains(game.Requests, path => path.EndsWith("Lang_French.txt"));
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void AccountWithSeveralServersLogsInOnThePickedOne()
		{
			// Declared outside the callback so the test can rewrite the same reply later, between
			// the two OK clicks.
			string login = null;
			using GameHost game = new GameHost(data =>
			{
				login = Path.Combine(data, "protocols", "1001.json");
				// A code of 100 with two servers in the reply leads to the server picker popup
				// instead of a finished login.
				File.WriteAllText(login, "{\"LoginResCode\": 100, \"LoginServerList\": [{\"ServerType\": 1, \"NickName\": \"Guest\", \"LastLoginTime\": \"2025-01-01 08:00:00\"}, "
					+ "{\"ServerType\": 2, \"NickName\": \"Ranger\", \"LastLoginTime\": \"2024-12-30 20:15:00\"}]}");
			});

			game.WaitForScreen("ServerItemUI(Clone)");
			game.Click(SERVER_OK);
			ConfirmGuestLogin(game);
			string screen = game.WaitForScreen("NickNameLabel [UILabel \"Ranger\"]");
			// Shows the Guest entry's time turned from yyyy-MM-dd HH:mm:ss into yyyy.MM.dd HH:mm.
			// Carriage returns are removed so the newlines and indentation in the expected text
			// match on any platform.
			Assert.Contains("NameLabel [UILabel \"Northwatch\"]\n                        NickNameLabel [UILabel \"Guest\"]\n                        LastLoginLabel [UILabel \"2025.01.01 08:00\"]", screen.Replace("\r", ""));

			// OK before a pick is refused.
			game.Click(SERVERS + "ButtonUI/OK");
			game.WaitForScreen("MsgLabel [UILabel \"ServerSelectionMessage\"]");
			game.Click(ALERT_OK);
			game.Click(SERVERS + "ServerListUI/ItemPanel/ServerItemUI(Clone)[2]/BGSprite");
			Assert.Contains("CheckSprite", game.WaitForScreen("CheckSprite"));
			// Before the second OK, the reply becomes a success, so the login now goes through on
			// the picked server.
			File.WriteAllText(login, "{\"LoginResCode\": 0, \"LoginServer\": \"$ServerType\", \"LoginTypeList\": [\"$LoginType\"]}");
			game.Click(SERVERS + "ButtonUI/OK");
			game.WaitForScreen(TERRITORY);

			// The second item is ServerType 2 in the reply, so the saved login server is 2.
			Assert.Equal(2, DM.Inst.ConfigData.LoginServer);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void NewVersionPutOffGoesOnToTheTerritory()
		{
			// Both games use this preferences folder. The first game only picks a server and
			// reaches the login screen, so the second game starts with that state already saved.
			string prefsDir = GameHost.NewTempDir();
			using (GameHost first = new GameHost(prefsDir: prefsDir))
			{
				first.WaitForScreen("ServerItemUI(Clone)");
				first.Click(SERVER_OK);
				first.WaitForScreen(LOGIN_START);
			}
			using GameHost game = new GameHost(data => File.WriteAllText(Path.Combine(data, "protocols", "1000.json"), "{\"NoticeID\": -1, \"LastClientVersion\": \"9.9.9\"}"), prefsDir);

			game.WaitForScreen("MsgLabel [UILabel \"NewVersionCheckMessage\"]");
			// Cancel puts off the update. The test then checks that the login still reaches the
			// territory.
			game.Click(UI + "AlertPopup(Clone)/PopupPanel/ContentsUI/CancelBtn");
			ConfirmGuestLogin(game);
			game.WaitForScreen(TERRITORY);

			Assert.Null(Engine.LastException);
			DM.Inst.ConfigData.Unregister();
		}

		[Fact]
		public void LeavingTheGameTakesThePhraseThenDeletesTheUser()
		{
			const string INPUT = UI + "InputWithTipPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/";
			using GameHost game = new GameHost();
			game.LogInAsGuest();
			OpenProfile(game);

			ConfirmProfileButton(game, "GameID/Buttons/Leave", "LeaveGameConfirmMessage");
			// The message carries the phrase to type, LeaveValidate.
			game.WaitForScreen("MessageLabel [UILabel \"LeaveValidateMessage LeaveValidate\"]");
			// The "type" command takes an object path and then the text to enter. Typing "leave"
			// does not match the phrase, so it is refused.
			game.Player.Execute("type " + INPUT + "InputUI/Input/InputBGSprite leave");
			game.Click(INPUT + "ButtonUI/OK");
			game.WaitForScreen("MsgLabel [UILabel \"LeaveValidateFailMessage\"]");
			game.Click(ALERT_OK);
			game.WaitForScreen("InputWithTipPopup(Clone)");
			game.Player.Execute("type " + INPUT + "InputUI/Input/InputBGSprite LeaveValidate");
			game.Click(INPUT + "ButtonUI/OK");
			game.WaitForScreen("MsgLabel [UILabel \"LeaveGameLastConfirmMessage\"]");
			// Request 1010 is not sent before the final confirmation.
			Assert.DoesNotContain("1010", game.Requests);
			game.Click(ALERT_OK);
			game.WaitForScreen("MsgLabel [UILabel \"LeaveGameSuccessMessage\"]");
			game.Click(ALERT_OK);

			// Only after the last OK is 1010 sent and a quit requested.
			Assert.Contains("1010", game.Requests);
			Assert.True(Engine.QuitRequested);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void ServerLockCountsDownThenRestartsFromTheLogo()
		{
			string session = null;
			string reply = null;
			using GameHost game = new GameHost(data =>
			{
				session = Path.Combine(data, "protocols", "1000.json");
				reply = File.ReadAllText(session);
				File.WriteAllText(session, "{\"ResCode\": 4, \"State\": 1, \"StateStartTime\": \"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"StateDurationTime\": 1}");
			});

			game.WaitForScreen("ServerItemUI(Clone)");
			game.Click(SERVER_OK);
			// The wait is the lock's second and up to 29 more that each client draws.
			game.WaitForScreen("TimeLabel [UILabel \"CrackWaitTime  ");
			// With the normal reply back, the countdown ends in a restart that must reach the logo
			// within the 45 second wait.
			File.WriteAllText(session, reply);
			game.WaitForScreen("Logo_Brirevan", 45f);
			game.WaitForScreen(LOGIN_START);

			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void CrackLogListsTheTerritoriesThatMoved()
		{
			using GameHost game = new GameHost(data => File.WriteAllText(Path.Combine(data, "protocols", "1210.json"),
				"{\"TerritoryCrackList\": [{\"TerritoryNameValue\": \"Ashford\", \"CrackCount\": 2}, {\"TerritoryNameValue\": \"Brookfield\", \"CrackCount\": -1}, "
				+ "{\"TerritoryNameValue\": \"Dunmore\", \"CrackCount\": 0}]}"));

			game.LogInAsGuest();
			// The expected log follows from those counts: 2 gives MoveWest 2, -1 gives MoveEast 1,
			// and Dunmore with 0 is left out.
			game.WaitForScreen("LogLabel [UILabel \"CrackLogContents Ashford MoveWest 2\\nCrackLogContents Brookfield MoveEast 1\\n\"]");
			game.Click(UI + "CrackLogPopup(Clone)/PopupPanel/Anchor_MM/Offset/ContentsUI/ButtonUI");
			// Gives the popup time to close before the screen is checked.
			game.Player.Wait(0.5f);

			Assert.DoesNotContain("CrackLogPopup(Clone)", game.Screen());
			Assert.Null(Engine.LastException);
		}

		/// <summary>
		/// Plain text replacement in files/config.cfg. Every match is replaced, and text that is
		/// not found leaves the file as it was.
		/// </summary>
		private static void EditConfig(string data, string text, string by)
		{
			string config = Path.Combine(data, "files", "config.cfg");
			File.WriteAllText(config, File.ReadAllText(config).Replace(text, by));
		}

		/// <summary>
		/// A game whose server offers the publisher's ID login besides the guest login, logged in with an
		/// ID and showing the options' profile.
		/// </summary>
		private static GameHost ProfileAfterIDLogin()
		{
			const string ID_LOGIN = UI + "LoginPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/";
			// Raising SupportLoginType from 1 to 3 adds the ID login to the account popup.
			GameHost game = new GameHost(data => EditConfig(data, "\"SupportLoginType\": 1", "\"SupportLoginType\": 3"));
			game.WaitForScreen("ServerItemUI(Clone)");
			game.Click(SERVER_OK);
			game.WaitForScreen(LOGIN_START);
			game.Click(START);
			game.WaitForScreen("AccountPopup(Clone)");
			// The Brirevan button opens the ID login popup, not the guest one.
			game.Click(UI + "AccountPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/AccountUI/Brirevan");
			game.WaitForScreen("LoginPopup(Clone)");
			game.Player.Execute("type " + ID_LOGIN + "IDInput/InputBGSprite rowan");
			game.Player.Execute("type " + ID_LOGIN + "PWInput/InputBGSprite secret");
			game.Click(ID_LOGIN + "LoginBtn");
			game.WaitForScreen(TERRITORY);
			OpenProfile(game);
			return game;
		}

		private static void ConfirmProfileButton(GameHost game, string button, string message)
		{
			// Clicks a profile button given relative to PROFILE. The expected alert must show
			// before OK is clicked, or the click would find nothing.
			game.Click(PROFILE + button);
			game.WaitForScreen("MsgLabel [UILabel \"" + message + "\"]");
			game.Click(ALERT_OK);
		}

		private static void OpenProfile(GameHost game)
		{
			game.Click(OPTION);
			game.WaitForScreen("GameOptionPopup(Clone)");
			// The frame's tabs are set a frame after the popup shows.
			game.Player.Wait(0.2f);
			// Btn01 is the profile tab.
			game.Click(OPTION_TABS + "Btn01");
			game.WaitForScreen("ProfileOptionUI");
		}

		/// <summary>
		/// Starts from the login screen and confirms the guest login.
		/// </summary>
		private static void ConfirmGuestLogin(GameHost game)
		{
			// Callers must be on the way to the login screen. This waits for it before clicking
			// start.
			game.WaitForScreen(LOGIN_START);
			game.Click(START);
			game.WaitForScreen("BtnLabel [UILabel \"Login_Guest\"]");
			game.Click(UI + "AccountPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/AccountUI/Guest");
			game.WaitForScreen("MsgLabel [UILabel \"GuestLoginMessage\"]");
			game.Click(ALERT_OK);
		}
	}

	/// <summary>
	/// The options jobs on the shared territory game: each leaves the settings as it found them.
	/// </summary>
	public class OptionTests : PopupTests, IClassFixture<TerritoryGame>
	{
		/// <summary>
		/// The content root of the options popup. Its sound and profile items hang under it.
		/// </summary>
		private const string OPTION = "GameMain/GameUIRoot/GameOptionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/";
		private const string ALERT_OK = "GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";

		public OptionTests(TerritoryGame territory) : base(territory.Game)
		{
		}

		[Fact]
		public void MusicSwitchedOffAndOnAgain()
		{
			// Open clicks the first path, then waits for the named popup to match the pattern.
			// Patterns are written as regular expressions, which is why brackets and parentheses
			// are escaped.
			Open(BUTTONS + "Option", "GameOptionPopup", "OptSoundBGM");
			// With music off, the check has no FGSprite under it, so Check is followed by
			// LabelOffset.
			Open(OPTION + "GameOptionUI/ItemPanel/Sound/BGM/BGSprite", "GameOptionPopup", @"BGM\s+BGSprite\s+Check\s+LabelOffset");
			Assert.False(DM.Inst.ConfigData.BGMOn);

			// The second click turns the music back on, leaving the shared game as it was.
			Open(OPTION + "GameOptionUI/ItemPanel/Sound/BGM/BGSprite", "GameOptionPopup", @"BGM\s+BGSprite\s+Check\s+FGSprite");
			Assert.True(DM.Inst.ConfigData.BGMOn);
			Close("GameOptionPopup");
		}

		[Fact]
		public void MenuOrderSavedMovesTheMainButtons()
		{
			const string MENU = "GameMain/GameUIRoot/GameMenuMngPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/";
			Open(BUTTONS + "Option", "GameOptionPopup", "OptSoundBGM");
			Open(Tab("GameOptionPopup", "Btn02"), "GameMenuMngPopup", "Btn_Main_Territory");

			// Clicking the first item and then the second swaps the first two main buttons, so
			// Kingdom now comes before Territory.
			m_Game.Click(MENU + "MenuUI/ItemPanel/ItemSrc(Clone)[1]");
			Open(MENU + "MenuUI/ItemPanel/ItemSrc(Clone)[2]", "GameMenuMngPopup", @"ItemSrc\(Clone\) \[UISprite ""Btn_Main_Kingdom""].*ItemSrc\(Clone\) \[UISprite ""Btn_Main_Territory""]");
			m_Game.Click(MENU + "ButtonUI/OKBtn");
			m_Game.WaitForScreen("MsgLabel [UILabel \"GameMenuSaveMessage\"]");
			m_Game.Click(ALERT_OK);
			m_Game.Player.Wait(0.2f);
			// After the save, the main screen's button panel shows Kingdom ahead of Territory.
			Assert.Matches(@"ButtonPanel\s+Kingdom \[UISprite ""Btn_Main_Kingdom""]\s+LabelOffset\s+BtnLabel \[UILabel ""Main_Kingdom""]\s+Territory ", m_Game.Screen());

			// The reset brings back the order of the code.
			m_Game.Click(MENU + "ButtonUI/ResetBtn");
			m_Game.WaitForScreen("MsgLabel [UILabel \"GameMenuResetMessage\"]");
			m_Game.Click(ALERT_OK);
			WaitFor("GameMenuMngPopup", @"ItemSrc\(Clone\) \[UISprite ""Btn_Main_Territory""].*ItemSrc\(Clone\) \[UISprite ""Btn_Main_Kingdom""]");
			Close("GameMenuMngPopup");
			Close("GameOptionPopup");
		}

		[Fact]
		public void MenuSelectionIsDroppedWithTheTab()
		{
			const string MENU = "GameMain/GameUIRoot/GameMenuMngPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/";
			Open(BUTTONS + "Option", "GameOptionPopup", "OptSoundBGM");
			Open(Tab("GameOptionPopup", "Btn02"), "GameMenuMngPopup", "Btn_Main_Territory");

			// The territory's last button is chosen, then the world tab, which has fewer: its first click only chooses.
			m_Game.Click(MENU + "MenuUI/ItemPanel/ItemSrc(Clone)[12]");
			Open(Tab("GameMenuMngPopup", "Btn03"), "GameMenuMngPopup", @"ItemSrc\(Clone\) \[UISprite ""Btn_Main_Territory""].*ItemSrc\(Clone\) \[UISprite ""Btn_Main_Kingdom""].*ItemSrc\(Clone\) \[UISprite ""Btn_Main_Hero""]");
			// The chosen item from the other tab is dropped, so this click only selects Territory
			// (its SelectSprite shows) and does not swap it.
			Open(MENU + "MenuUI/ItemPanel/ItemSrc(Clone)[1]", "GameMenuMngPopup", @"ItemSrc\(Clone\) \[UISprite ""Btn_Main_Territory""]\s+LabelOffset\s+BtnLabel \[UILabel ""Main_Territory""]\s+SelectSprite.*ItemSrc\(Clone\) \[UISprite ""Btn_Main_Kingdom""]");

			Close("GameMenuMngPopup");
			Close("GameOptionPopup");
		}

		[Fact]
		public void CustomerMessageIsSent()
		{
			const string FORM = "GameMain/GameUIRoot/CustomerMessagePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";
			Open(BUTTONS + "Option", "GameOptionPopup", "OptSoundBGM");
			// Tab Btn03 opens the customer message form, which fills in the Guest name.
			Open(Tab("GameOptionPopup", "Btn03"), "CustomerMessagePopup", @"BGSprite \[UIInput ""Guest""]");

			// An empty message is refused.
			m_Game.Click(FORM + "ButtonUI/Send");
			m_Game.WaitForScreen("MessageLabel [UILabel \"InvalidInputMessage\"]");
			m_Game.Player.Execute("type " + FORM + "ContentsUI/Email/BGSprite guest@example.org");
			m_Game.Player.Execute("type " + FORM + "ContentsUI/Title/BGSprite Lost hero");
			m_Game.Player.Execute("type " + FORM + "ContentsUI/Contents/BGSprite Aldric left the castle.");
			m_Game.Click(FORM + "ButtonUI/Send");
			// Returns once the success message is shown. By then the form popup must be gone and
			// request 11050 sent.
			string screen = m_Game.WaitForScreen("MessageLabel [UILabel \"MessageSendSucceededMessage\"]");

			Assert.DoesNotContain("CustomerMessagePopup(Clone)", screen);
			Assert.Contains("11050", m_Game.Requests);
			Assert.Null(Engine.LastException);
			Close("GameOptionPopup");
		}

		[Fact]
		public void CreditsOpenFromTheProfile()
		{
			Open(BUTTONS + "Option", "GameOptionPopup", "OptSoundBGM");
			// The profile tab carries the credits entry.
			Open(Tab("GameOptionPopup", "Btn01"), "GameOptionPopup", "OptShowThanks");
			Open(OPTION + "ProfileOptionUI/Thanks/ShowBtn", "ThanksPopup", "CloseBtn");

			m_Game.Click("GameMain/GameUIRoot/ThanksPopup(Clone)/PopupPanel/Anchor_MM/Offset/CloseBtn");
			// Waits for the credits popup to close before the screen is checked.
			m_Game.Player.Wait(0.5f);
			Assert.DoesNotContain("ThanksPopup(Clone)", m_Game.Screen());
			Close("GameOptionPopup");
		}
	}
}
