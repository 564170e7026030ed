/*
 * Starts a fresh game for each test and follows the boot path from the logo and the server list to
 * the login. The failure tests change one reply or the config file before the game starts and
 * check the alert. They then check that OK leads back to the server list or retries the load. The
 * hash test runs two games on one prefs folder, so the second sees what the first stored.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		private const string SERVER_LIST = "ServerItemUI(Clone)";
		private const string SERVER_OK = "GameMain/GameUIRoot/ServerListPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK";
		private const string ALERT = "MsgLabel [UILabel";
		private const string ALERT_OK = "GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";

		[Fact]
		public void StartShowsTheLogoThenTheLoginScreen()
		{
			using GameHost game = new GameHost();

			game.WaitForScreen("Logo_Brirevan");
			game.WaitForScreen("LoginPanel");
		}

		[Fact]
		public void GuestLoginShowsTheTerritory()
		{
			using GameHost game = new GameHost();

			game.LogInAsGuest();
			string screen = game.WaitForScreen("NameLabel [UILabel \"Ashford\"]");

			Assert.Contains("TerritoryScene", screen);
			Assert.Contains("UserNameLabel [UILabel \"Guest\"]", screen);
			Assert.Contains("CountLabel [UILabel \"5,000\"]", screen);
			Assert.Contains("TerritoryRoot(Clone)", screen);
		}

		[Fact]
		public void ServerUnderMaintenanceIsRefused()
		{
			using GameHost game = new GameHost(data => GameHost.Replace(Path.Combine(data, "files", "config.cfg"), "\"ServerState\": 0", "\"ServerState\": 1"));

			game.WaitForScreen(SERVER_LIST);
			game.Click(SERVER_OK);
			string screen = game.WaitForScreen(ALERT);

			Assert.DoesNotContain("ConnectServerMessage", screen);
			game.Click(ALERT_OK);
			game.WaitForScreen(SERVER_LIST);
		}

		[Fact]
		public void FailedConfigLoadIsRetried()
		{
			string config = null;
			using GameHost game = new GameHost(data =>
			{
				config = Path.Combine(data, "files", "config.cfg");
				// Moving config.cfg away makes its load fail. Putting it back before OK lets the
				// retry find it.
				File.Move(config, config + ".away");
			});

			game.WaitForScreen(ALERT);
			File.Move(config + ".away", config);
			game.Click(ALERT_OK);
			game.WaitForScreen(SERVER_LIST);
		}

		[Fact]
		public void SessionErrorLeadsBackToTheServerChange()
		{
			using GameHost game = new GameHost(data => File.WriteAllText(Path.Combine(data, "protocols", "1000.json"), "{\"ResCode\": 1}"));

			game.WaitForScreen(SERVER_LIST);
			game.Click(SERVER_OK);
			game.WaitForScreen(ALERT);
			game.Click(ALERT_OK);
			game.WaitForScreen(SERVER_LIST);
		}

		[Fact]
		public void CodeTablesWithAnUnchangedHashAreNotDownloadedAgain()
		{
			// Both games share this prefs folder, so what the first stores is read by the second.
			string prefsDir = GameHost.NewTempDir();
			using (GameHost first = new GameHost(prefsDir: prefsDir))
			{
				first.WaitForScreen(SERVER_LIST);
				first.Click(SERVER_OK);
				first.WaitForScreen("Login_Start");
				Assert.Contains("1101", first.Requests);
			}
			using GameHost second = new GameHost(prefsDir: prefsDir);

			second.WaitForScreen("Login_Start");

			// The second run asks 1100 but not 1101, since nothing it needs had changed.
			Assert.Contains("1100", second.Requests);
			Assert.DoesNotContain("1101", second.Requests);
			DM.Inst.ConfigData.Unregister();
		}

		[Fact]
		public void TemporaryBanShowsItsPeriod()
		{
			using GameHost game = new GameHost(data => File.WriteAllText(Path.Combine(data, "protocols", "1000.json"),
				"{\"ResCode\": 10, \"State\": 11, \"StateStartTime\": \"2025-01-01 10:00:00\", \"StateDurationTime\": 3600}"));

			game.WaitForScreen(SERVER_LIST);
			game.Click(SERVER_OK);
			string screen = game.WaitForScreen(ALERT);

			// The end shown is the start plus StateDurationTime, 3600 seconds, which is one hour
			// later.
			Assert.Contains("NTMSG_ErrorBannedUser_Temporary 2025-01-01 10:00:00 2025-01-01 11:00:00", screen);
		}

	}
}
