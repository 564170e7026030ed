/*
 * Drives the Google Play build's store, rewarded video, notification, sign-in, account-link and
 * bundle-download flows through GameHost clicks and screen waits. Each test checks the screens,
 * the requests the server logged, and the text the game writes to its log. GooglePlayTests share
 * one logged-in game through the GooglePlayGame fixture, so each test closes the popups it opened
 * before it ends. GooglePlayOwnGameTests start a GameHost per test, often on edited server data,
 * and dispose it with using. Log captures what the game writes during an action, and
 * GoogleIAB.PayForTests is switched on only inside try/finally so that later games see an unpaid
 * store again.
 */
using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// One game, logged in as a guest, shared by the store, ad and notification tests.
	/// </summary>
	public sealed class GooglePlayGame : IDisposable
	{
		/// <summary>
		/// The initializer builds the game before the constructor body runs, so LogInAsGuest acts
		/// on a started game; xUnit creates this fixture once for the whole GooglePlayTests class.
		/// </summary>
		public GameHost Game { get; } = new GameHost();

		public GooglePlayGame()
		{
			Game.LogInAsGuest();
		}

		public void Dispose()
		{
			// Quits the game and stops its server after the last test of the class, so the game's
			// state carries over between tests until here.
			Game.Dispose();
		}
	}

	/// <summary>
	/// The Google Play build's jobs: the store, the rewarded video, the sign-ins and the notifications,
	/// each run by the game's own managers over the stand-ins.
	/// </summary>
	public class GooglePlayTests : PopupTests, IClassFixture<GooglePlayGame>
	{
		private const string SHOP_BUY = "GameMain/GameUIRoot/ShopItemListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/CommonShopItemUI(Clone)[3]/Anchor_R/Offset/ButtonUI/Buy";
		/// <summary>
		/// Matches the CountLabel printed two lines under a Diamond node, with either line ending;
		/// a test appends the expected count and the closing quote and bracket. This pins the
		/// number to the diamonds, where a bare CountLabel search could hit another counter.
		/// </summary>
		private const string DIAMONDS = "Diamond\r?\n\\s+LabelOffset\r?\n\\s+CountLabel \\[UILabel \"";
		private const string ALERT_OK = "GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";

		public GooglePlayTests(GooglePlayGame game) : base(game.Game)
		{
		}


		/// <summary>
		/// Runs the action with the game's log kept, and returns the log.
		/// </summary>
		public static string Log(Action action)
		{
			TextWriter console = Engine.LogWriter;
			StringWriter log = new StringWriter();
			Engine.LogWriter = log;
			// The finally puts the previous writer back even when the action throws; in that case
			// the captured text is lost and the exception propagates to the test.
			try
			{
				action();
			}
			finally
			{
				Engine.LogWriter = console;
			}
			return log.ToString();
		}

		[Fact]
		public void CashPurchaseEndsUnpaidUntilTheStorePaysThenTheVerifyAddsTheDiamonds()
		{
			Open(BUTTONS + "Shop", "ShopItemListPopup", "NoInfoShopItemMessage|ShopItem_");
			Open(Tab("ShopItemListPopup", "Btn00"), "ShopItemListPopup", @"ShopItem_401.*ShopItem_402");

			// The shared game may already have sent 1811 requests in other tests, so the
			// assertions compare against this baseline and not against zero.
			int verifies = m_Game.Requests.Count(id => id == "1811");
			m_Game.Click(SHOP_BUY);
			// While the store does not pay, the purchase ends in the cancel message, no 1811
			// request is sent and no loading popup is left behind.
			string screen = m_Game.WaitForScreen("MessageLabel [UILabel \"BuyCashItemCanceledMessage User canceled.\"]");
			Assert.DoesNotContain("LoadingPopup", screen);
			Assert.Equal(verifies, m_Game.Requests.Count(id => id == "1811"));

			// Paying is switched on only for the second click; the finally turns it off even if
			// the wait fails, because the switch outlives this test in the process.
			GoogleIAB.PayForTests(true);
			try
			{
				m_Game.Click(SHOP_BUY);
				screen = m_Game.WaitForScreen("MessageLabel [UILabel \"BuyItemSucceedMessage\"]");
			}
			finally
			{
				GoogleIAB.PayForTests(false);
			}
			// After the paid purchase the diamond count reads 160, and exactly one more 1811
			// request has been sent than the baseline.
			Assert.Matches(DIAMONDS + "160\"]", screen);
			Assert.Equal(verifies + 1, m_Game.Requests.Count(id => id == "1811"));
			Assert.DoesNotContain("LoadingPopup", screen);
			Assert.Null(Engine.LastException);
			Close("ShopItemListPopup");
		}

		[Fact]
		public void HeroBoughtWithCashReachesItsPurchaseOnceTheStorePays()
		{
			Open(BUTTONS + "Shop", "ShopItemListPopup", "NoInfoShopItemMessage|ShopItem_");
			// Waits until the Cash tab lists the hero item 410 ahead of item 401, the order that
			// the Buy path below is clicked against.
			Open(Tab("ShopItemListPopup", "Btn00"), "ShopItemListPopup", @"ShopItem_410.*NameLabel \[UILabel ""Aldric""].*ShopItem_401");

			GoogleIAB.PayForTests(true);
			try
			{
				m_Game.Click("GameMain/GameUIRoot/ShopItemListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/CommonShopItemUI(Clone)/Anchor_R/Offset/ButtonUI/Buy");
				m_Game.WaitForScreen("MessageLabel [UILabel \"BuyItemSucceedMessage\"]");
			}
			finally
			{
				GoogleIAB.PayForTests(false);
			}
			// Requests holds the shared game's whole history, so this only shows that a 1803
			// request went out at some point, not that this click sent it.
			Assert.Contains("1803", m_Game.Requests);
			Assert.Null(Engine.LastException);
			Close("ShopItemListPopup");
		}

		[Fact]
		public void AlarmOptionSwitchesAndAStartedConstructionSchedulesItsFinishNotification()
		{
			const string ALARM = "GameMain/GameUIRoot/GameOptionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/GameOptionUI/ItemPanel/Notify/Alarm/BGSprite";
			// The option's label is the only state checked: a click turns OptNotifySound into
			// OptNotifyAlarm, and reopening the popup shows the choice was kept.
			Open(BUTTONS + "Option", "GameOptionPopup", "OptNotifySound");
			m_Game.Click(ALARM);
			Assert.DoesNotContain("OptNotifySound", WaitFor("GameOptionPopup", "OptNotifyAlarm"));
			Close("GameOptionPopup");
			Open(BUTTONS + "Option", "GameOptionPopup", "OptNotifyAlarm");
			// After the option is switched back and the popup closed, three more 1206 requests are
			// expected. WaitForRequest polls for up to 50 waits of 0.2 s, and the Equal then
			// checks that no extra request arrived.
			int queries = m_Game.Requests.Count(id => id == "1206");
			m_Game.Click(ALARM);
			WaitFor("GameOptionPopup", "OptNotifySound");
			Close("GameOptionPopup");
			m_Game.WaitForRequest("1206", queries + 3);
			Assert.Equal(queries + 3, m_Game.Requests.Count(id => id == "1206"));

			string log = Log(() =>
			{
				Open(LANDS + "Land06", "BuildingPopup", @"BtnLabel \[UILabel ""CanBuild""]");
				m_Game.Click("GameMain/GameUIRoot/BuildingPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/BuildingItemPanel/BuildingItemUI(Clone)/Anchor_R/Offset/ButtonUI/Building");
				m_Game.WaitForScreen("UnderConstructionUI(Clone)");
			});
			// The captured log must hold a SendNotification call with a numeric argument, followed
			// by the building message's text.
			Assert.Matches(@"IOSLocalNotification::SendNotification\(\d+\) .*NotifyBuildingMessage Ashford \w+", log);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void RewardedVideoGivesItsReward()
		{
			m_Game.Click(MAIN + "Anchor_TL/ChattingPreviewUI/BGSprite");
			WaitFor("ChattingPopup", "ADRewardRecv");
			m_Game.Click("GameMain/GameUIRoot/ChattingPopup(Clone)/PopupPanel/ContentsUI/Anchor_TR/Offset/ButtonUI/RecvBtn");
			// Confirming the video alert with OK grants the reward. The wait below accepts any
			// CountLabel of 55, and the Matches then ties that number to the diamonds.
			m_Game.WaitForScreen("DetailLabel [UILabel \"ShowADVideoMessage  5\"]");
			m_Game.Click(ALERT_OK);
			string screen = m_Game.WaitForScreen("CountLabel [UILabel \"55\"]");

			Assert.Contains("1981", m_Game.Requests);
			Assert.Matches(DIAMONDS + "55\"]", screen);
			Assert.Null(Engine.LastException);
			Close("ChattingPopup");
		}
	}

	/// <summary>
	/// The Google Play build's jobs that start a game of their own: the sign-ins, the account link, a
	/// purchase resent, the bundle download.
	/// </summary>
	public class GooglePlayOwnGameTests
	{
		/// <summary>
		/// This class does not derive from PopupTests, so it declares its own paths.
		/// </summary>
		private const string MAIN = "GameMain/GameUIRoot/MainUIPanel(Clone)/";
		private const string ACCOUNT = "GameMain/GameUIRoot/AccountPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/AccountUI/";
		private const string SHOP = "GameMain/GameUIRoot/ShopItemListPopup(Clone)/PopupPanel/";
		private const string ALERT_OK = "GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";

		/// <summary>
		/// Chooses the server and logs in with the account popup's button (Google, Facebook).
		/// </summary>
		private static void LogInWith(GameHost game, string button)
		{
			// The button name is used twice: as the Login_ label text to wait for, and as the
			// child of AccountUI to click.
			game.WaitForScreen("ServerItemUI(Clone)");
			game.Click("GameMain/GameUIRoot/ServerListPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK");
			game.WaitForScreen("BtnLabel [UILabel \"Login_Start\"]");
			game.Click("GameMain/GameUIRoot/LoginPanel(Clone)/Anchor_MM/LoginUI/BtnStart");
			game.WaitForScreen("BtnLabel [UILabel \"Login_" + button + "\"]");
			game.Click(ACCOUNT + button);
			game.WaitForScreen("BtnLabel [UILabel \"MainEvent_Event\"]");
		}

		[Fact]
		public void GoogleLoginReachesTheTerritoryWithTheGoogleButtonsThatShowPlayGames()
		{
			using GameHost game = new GameHost();

			LogInWith(game, "Google");
			string screen = game.WaitForScreen("NameLabel [UILabel \"Ashford\"]");
			Assert.Contains("GoogleButtonUI", screen);
			// The three clicks are sent without waits between them; only what the game logs while
			// they run is kept.
			string log = GooglePlayTests.Log(() =>
			{
				game.Click(MAIN + "Anchor_TL/GoogleButtonUI/LeaderBoard");
				game.Click(MAIN + "Anchor_TL/GoogleButtonUI/Achievements");
				game.Click(MAIN + "Anchor_TL/GoogleButtonUI/VideoCapture");
			});

			Assert.Contains("1001", game.Requests);
			Assert.Contains("PlayGamesPlatform::ShowLeaderboardUI()", log);
			Assert.Contains("PlayGamesPlatform::ShowAchievementsUI()", log);
			Assert.Contains("PlayGamesPlatform::Video.ShowCaptureOverlay()", log);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void GuestLinksToGoogle()
		{
			using GameHost game = new GameHost();
			game.LogInAsGuest();

			game.Click(MAIN + "Anchor_TR/MainButtonUI/ButtonPanel/Option");
			game.WaitForScreen("TitleLabel [UILabel \"GameOptionPopup\"]");
			game.Player.Wait(0.2f);
			game.Click("GameMain/GameUIRoot/GameOptionPopup(Clone)/PopupPanel/CommonTabbedFrameUI(Clone)/Anchor_TL/Offset/TabUI/TabButtons/Btn01");
			game.WaitForScreen("BtnLabel [UILabel \"OptChangeGameID\"]");
			game.Click("GameMain/GameUIRoot/GameOptionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ProfileOptionUI/GameID/Buttons/Create");
			game.WaitForScreen("BtnLabel [UILabel \"Link_Google\"]");
			game.Click(ACCOUNT + "Google");
			game.WaitForScreen("MsgLabel [UILabel \"AccountLinkSuccessMessage\"]");

			Assert.Contains("1020", game.Requests);
			Assert.Null(Engine.LastException);
		}

		/// <summary>
		/// Opens the shop on its Cash tab.
		/// </summary>
		private static void OpenCashTab(GameHost game)
		{
			game.Click(MAIN + "Anchor_TR/MainButtonUI/ButtonPanel/Shop");
			game.WaitForScreen("TitleLabel [UILabel \"ShopItemListPopup\"]");
			game.Player.Wait(0.2f);
			game.Click(SHOP + "CommonTabbedFrameUI(Clone)/Anchor_TL/Offset/TabUI/TabButtons/Btn00");
		}

		[Fact]
		public void PaidPurchaseWhoseVerifyFailedIsSentAgainWhenTheCashTabOpens()
		{
			// GameHost runs this callback in its constructor on a copy of the data folder, so
			// verify holds the copy's path by the time the test moves the file back.
			string verify = null;
			using GameHost game = new GameHost(data =>
			{
				verify = Path.Combine(data, "protocols", "1811.json");
				// The good reply is kept aside as .ok, so the first 1811 request gets a reply with
				// ResCode 5 and the purchase stays unverified.
				File.Move(verify, verify + ".ok");
				File.WriteAllText(verify, "{\"ResCode\": 5}");
			});
			game.LogInAsGuest();
			OpenCashTab(game);
			game.WaitForScreen("ShopItem_402");

			GoogleIAB.PayForTests(true);
			try
			{
				game.Click(SHOP + "ContentsUI/Anchor_TL/Offset/ItemPanel/CommonShopItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/Buy");
				game.WaitForScreen("TitleLabel [UILabel \"NTMSG_ErrorTitle\"]");
				game.Click(ALERT_OK);
				game.WaitForScreen("MsgLabel [UILabel \"BuyCashItemNTErrorMessage\"]");
				game.Click(ALERT_OK);
				game.Click(SHOP + "CommonTabbedFrameUI(Clone)/Anchor_TR/Offset/CloseBtn");
				// The good reply is restored with overwrite on, replacing the failing one before
				// the Cash tab is opened again.
				File.Move(verify + ".ok", verify, true);

				OpenCashTab(game);
				// Reopening the Cash tab resends the paid but unverified purchase; the
				// already-bought alert comes first, then the success message.
				game.WaitForScreen("MsgLabel [UILabel \"BuyItemAlreadyBoughtMessage\"]");
				game.Click(ALERT_OK);
				string screen = game.WaitForScreen("MessageLabel [UILabel \"BuyItemSucceedMessage\"]");

				// Two 1811 requests are expected: the one that failed and the one resent when the
				// tab reopened.
				Assert.Equal(2, game.Requests.Count(id => id == "1811"));
				Assert.Contains("CountLabel [UILabel \"160\"]", screen);
				Assert.Null(Engine.LastException);
			}
			finally
			{
				GoogleIAB.PayForTests(false);
			}
		}

		/// <summary>
		/// From the login screen's start button, logs in as a guest and waits for the territory screen.
		/// </summary>
		private static void StartAsGuest(GameHost game)
		{
			game.WaitForScreen("BtnLabel [UILabel \"Login_Start\"]");
			game.Click("GameMain/GameUIRoot/LoginPanel(Clone)/Anchor_MM/LoginUI/BtnStart");
			game.WaitForScreen("BtnLabel [UILabel \"Login_Guest\"]");
			game.Click(ACCOUNT + "Guest");
			game.WaitForScreen("MsgLabel [UILabel \"GuestLoginMessage\"]");
			game.Click(ALERT_OK);
			game.WaitForScreen("NameLabel [UILabel \"Ashford\"]");
		}

		/// <summary>
		/// Server data that offers two bundles (VNMap, GuildBuildingProfile) and serves the files given.
		/// </summary>
		private static Action<string> Bundles(params string[] files)
		{
			return data =>
			{
				// The 1108 reply offers both bundles. Only the named files are written under
				// files, each as 1024 'b' characters, so a bundle left out of the list gets no
				// file on the server.
				File.WriteAllText(Path.Combine(data, "protocols", "1108.json"), "{\"BundleDataList\": [{\"BundleType\": \"VNMap\", \"BundleFileSize\": 3072, \"BundleVersion\": 3, \"MultiLangFlag\": 0}, {\"BundleType\": \"GuildBuildingProfile\", \"BundleFileSize\": 1024, \"BundleVersion\": 2, \"MultiLangFlag\": 0}]}");
				foreach (string file in files)
				{
					File.WriteAllText(Path.Combine(data, "files", file + "_Windows.unity3d"), new string('b', 1024));
				}
			};
		}

		/// <summary>
		/// Chooses the server, accepts the bundles and their download.
		/// </summary>
		private static void AcceptBundleDownload(GameHost game)
		{
			game.WaitForScreen("ServerItemUI(Clone)");
			game.Click("GameMain/GameUIRoot/ServerListPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK");
			game.WaitForScreen("MsgLabel [UILabel \"BundleDownReqMessage\"]");
			game.Click(ALERT_OK);
			game.WaitForScreen("MsgLabel [UILabel \"DownloadBundleDataMessage 4\"]");
			game.Click(ALERT_OK);
		}

		[Fact]
		public void AcceptedBundleDownloadReachesTheTerritoryAndTheNextStartDownloadsNothing()
		{
			const string BUNDLE = "/files/bundle/VNMap_Windows.unity3d";
			Action<string> bundles = Bundles("VNMap", "GuildBuildingProfile");
			// Both hosts use this folder, so the second game starts with whatever the first one
			// saved.
			string prefs = GameHost.NewTempDir();
			using (GameHost first = new GameHost(bundles, prefs))
			{
				AcceptBundleDownload(first);
				StartAsGuest(first);

				Assert.Contains(BUNDLE, first.Requests);
				Assert.Null(Engine.LastException);
			}
			// Because prefsDir is passed, GameHost leaves ConfigData registered on Dispose; the
			// second game therefore unregisters it itself at the end.
			using (GameHost second = new GameHost(bundles, prefs))
			{
				// The saved guest logs in by itself.
				second.WaitForScreen("NameLabel [UILabel \"Ashford\"]");

				// Each GameHost starts with an empty Requests queue, so the missing path shows
				// that the second start downloaded nothing. The path is recorded because the
				// request carries no ProtocolID.
				Assert.DoesNotContain(BUNDLE, second.Requests);
				Assert.Null(Engine.LastException);
				DM.Inst.ConfigData.Unregister();
			}
		}

		[Fact]
		public void BundleThatFailsToDownloadShowsItsError()
		{
			using GameHost game = new GameHost(Bundles("GuildBuildingProfile"));

			AcceptBundleDownload(game);
			// Bundles was given only GuildBuildingProfile, so the VNMap download answers 404. The
			// status appears in the error message, and OK returns the game to the server list.
			game.WaitForScreen("MsgLabel [UILabel \"NTMSG_ErrorBundleDataVersionWithPoint VNMap-404 Not Found\"]");
			game.Click(ALERT_OK);
			game.WaitForScreen("ServerItemUI(Clone)");
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void FacebookShareOfAHiredHeroAsksForItsReward()
		{
			using GameHost game = new GameHost(data => HeroGame.HeroData(data, protocols => GameHost.Replace(Path.Combine(protocols, "1109.json"), "\"FaceBookBoastList\": []",
				"\"FaceBookBoastList\": [{\"FBBoastID\": 7, \"ImageURL\": \"http://game.example/files/boast.png\", \"ConditionType\": \"HireHero\", \"Condition1\": 5, \"Condition2\": 0, \"Condition3\": 0, \"RewardType\": 1, \"RewardCount\": 10, \"RewardTarget\": 0, \"ReplaceTarget\": 0}]")));
			// Replace first asserts that the empty boast list is present, then inserts one
			// HireHero boast whose RewardCount of 10 shows as FBRewardMessage 10.
			LogInWith(game, "Facebook");
			game.Click("TerritoryRoot(Clone)/TerritoryPanel/TerritoryUI/LandUI/Land06");
			game.Click(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn");
			game.WaitForScreen("BtnLabel [UILabel \"CanHire\"]");
			game.Player.Wait(0.2f);
			game.Click("GameMain/GameUIRoot/TempleInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/HeroItemPanel/HeroItemUI(Clone)[1]/Anchor_R/Offset/ButtonUI/Hire");
			game.WaitForScreen("[UILabel \"FBRewardMessage 10\"]");
			string log = GooglePlayTests.Log(() =>
			{
				game.Click("GameMain/GameUIRoot/FacebookSharePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/ButtonUI/ShareBtn");
				// Polls for up to 50 waits of 0.1 s while the share popup is still shown; the loop
				// never fails by itself, and the DoesNotContain below does.
				for (int i = 0; i < 50 && game.Screen().Contains("FacebookSharePopup(Clone)"); i++)
				{
					game.Player.Wait(0.1f);
				}
			});

			Assert.Matches(@"FB::ShareLink\(\) : would share ""FBShareHireHeroTitle \w+"" \(FBShareHireHeroMessage \S+ \d+ \w+\)", log);
			Assert.Contains("1963", game.Requests);
			Assert.DoesNotContain("FacebookSharePopup(Clone)", game.Screen());
			Assert.Null(Engine.LastException);
		}
	}
}
