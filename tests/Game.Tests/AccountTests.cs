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
		private const string UI = "GameMain/GameUIRoot/";
		private const string SERVER_OK = UI + "ServerListPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK";
		private const string ALERT_OK = UI + "AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";
		private const string SERVERS = UI + "LoginServerPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";
		private const string TERRITORY = "BtnLabel [UILabel \"MainEvent_Event\"]";
		private const string OPTION = UI + "MainUIPanel(Clone)/Anchor_TR/MainButtonUI/ButtonPanel/Option";
		private const string OPTION_TABS = UI + "GameOptionPopup(Clone)/PopupPanel/CommonTabbedFrameUI(Clone)/Anchor_TL/Offset/TabUI/TabButtons/";
		private const string PROFILE = UI + "GameOptionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ProfileOptionUI/";

		[Fact]
		public void AccountWithSeveralServersLogsInOnThePickedOne()
		{
			string login = null;
			using GameHost game = new GameHost(data =>
			{
				login = Path.Combine(data, "protocols", "1001.json");
				File.WriteAllText(login, "{\"LoginResCode\": 100, \"LoginServerList\": [{\"ServerType\": 1, \"NickName\": \"Guest\", \"LastLoginTime\": \"2025-01-01 08:00:00\"}, "
					+ "{\"ServerType\": 2, \"NickName\": \"Ranger\", \"LastLoginTime\": \"2024-12-30 20:15:00\"}]}");
			});

			game.WaitForScreen("ServerItemUI(Clone)");
			game.Click(SERVER_OK);
			ConfirmGuestLogin(game);
			string screen = game.WaitForScreen("NickNameLabel [UILabel \"Ranger\"]");
			Assert.Contains("NameLabel [UILabel \"Northwatch\"]\n                        NickNameLabel [UILabel \"Guest\"]\n                        LastLoginLabel [UILabel \"2025.01.01 08:00\"]", screen.Replace("\r", ""));

			// OK before a pick is refused.
			game.Click(SERVERS + "ButtonUI/OK");
			game.WaitForScreen("MsgLabel [UILabel \"ServerSelectionMessage\"]");
			game.Click(ALERT_OK);
			game.Click(SERVERS + "ServerListUI/ItemPanel/ServerItemUI(Clone)[2]/BGSprite");
			Assert.Contains("CheckSprite", game.WaitForScreen("CheckSprite"));
			File.WriteAllText(login, "{\"LoginResCode\": 0, \"LoginServer\": \"$ServerType\", \"LoginTypeList\": [\"$LoginType\"]}");
			game.Click(SERVERS + "ButtonUI/OK");
			game.WaitForScreen(TERRITORY);

			Assert.Equal(2, DM.Inst.ConfigData.LoginServer);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void NewVersionPutOffGoesOnToTheTerritory()
		{
			string prefsDir = GameHost.NewTempDir();
			using (GameHost first = new GameHost(prefsDir: prefsDir))
			{
				first.WaitForScreen("ServerItemUI(Clone)");
				first.Click(SERVER_OK);
				first.WaitForScreen("BtnLabel [UILabel \"Login_Start\"]");
			}
			using GameHost game = new GameHost(data => File.WriteAllText(Path.Combine(data, "protocols", "1000.json"), "{\"NoticeID\": -1, \"LastClientVersion\": \"9.9.9\"}"), prefsDir);

			game.WaitForScreen("MsgLabel [UILabel \"NewVersionCheckMessage\"]");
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

			game.Click(PROFILE + "GameID/Buttons/Leave");
			game.WaitForScreen("MsgLabel [UILabel \"LeaveGameConfirmMessage\"]");
			game.Click(ALERT_OK);
			game.WaitForScreen("MessageLabel [UILabel \"LeaveValidateMessage LeaveValidate\"]");
			game.Player.Execute("type " + INPUT + "InputUI/Input/InputBGSprite leave");
			game.Click(INPUT + "ButtonUI/OK");
			game.WaitForScreen("MsgLabel [UILabel \"LeaveValidateFailMessage\"]");
			game.Click(ALERT_OK);
			game.WaitForScreen("InputWithTipPopup(Clone)");
			game.Player.Execute("type " + INPUT + "InputUI/Input/InputBGSprite LeaveValidate");
			game.Click(INPUT + "ButtonUI/OK");
			game.WaitForScreen("MsgLabel [UILabel \"LeaveGameLastConfirmMessage\"]");
			Assert.DoesNotContain("1010", game.Requests);
			game.Click(ALERT_OK);
			game.WaitForScreen("MsgLabel [UILabel \"LeaveGameSuccessMessage\"]");
			game.Click(ALERT_OK);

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
			File.WriteAllText(session, reply);
			game.WaitForScreen("Logo_Brirevan", 45f);
			game.WaitForScreen("BtnLabel [UILabel \"Login_Start\"]");

			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void CrackLogListsTheTerritoriesThatMoved()
		{
			using GameHost game = new GameHost(data => File.WriteAllText(Path.Combine(data, "protocols", "1210.json"),
				"{\"TerritoryCrackList\": [{\"TerritoryNameValue\": \"Ashford\", \"CrackCount\": 2}, {\"TerritoryNameValue\": \"Brookfield\", \"CrackCount\": -1}, "
				+ "{\"TerritoryNameValue\": \"Dunmore\", \"CrackCount\": 0}]}"));

			game.LogInAsGuest();
			game.WaitForScreen("LogLabel [UILabel \"CrackLogContents Ashford MoveWest 2\\nCrackLogContents Brookfield MoveEast 1\\n\"]");
			game.Click(UI + "CrackLogPopup(Clone)/PopupPanel/Anchor_MM/Offset/ContentsUI/ButtonUI");
			game.Player.Wait(0.5f);

			Assert.DoesNotContain("CrackLogPopup(Clone)", game.Screen());
			Assert.Null(Engine.LastException);
		}

		private static void OpenProfile(GameHost game)
		{
			game.Click(OPTION);
			game.WaitForScreen("GameOptionPopup(Clone)");
			// The frame's tabs are set a frame after the popup shows.
			game.Player.Wait(0.2f);
			game.Click(OPTION_TABS + "Btn01");
			game.WaitForScreen("ProfileOptionUI");
		}

		/// <summary>
		/// Starts from the login screen and confirms the guest login.
		/// </summary>
		private static void ConfirmGuestLogin(GameHost game)
		{
			game.WaitForScreen("BtnLabel [UILabel \"Login_Start\"]");
			game.Click(UI + "LoginPanel(Clone)/Anchor_MM/LoginUI/BtnStart");
			game.WaitForScreen("BtnLabel [UILabel \"Login_Guest\"]");
			game.Click(UI + "AccountPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/AccountUI/Guest");
			game.WaitForScreen("MsgLabel [UILabel \"GuestLoginMessage\"]");
			game.Click(ALERT_OK);
		}
	}
}
