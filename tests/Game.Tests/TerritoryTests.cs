/*
 * Tests the territory screen and holds the popup helpers that every test class here builds on.
 * TerritoryGame logs a guest into one GameHost. Through IClassFixture, xUnit hands that host to
 * each TerritoryTests instance, so all tests play the same game in turn, and each must leave no
 * popup open; PopupTests' constructor closes any leftovers before a test starts. A test clicks a
 * UI path, then polls the screen's text dump. It cuts out the named popup's lines and matches them
 * against a regex until they match or ten seconds pass. It then closes the popup with its frame's
 * close button.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// One game, logged in as a guest and on the territory screen, shared by the territory tests.
	/// </summary>
	public sealed class TerritoryGame : IDisposable
	{
		public GameHost Game { get; } = new GameHost();

		public TerritoryGame()
		{
			// xUnit builds a class fixture once for the class, so this log-in runs once, and if it
			// fails, every test in the class fails.
			Game.LogInAsGuest();
		}

		public void Dispose()
		{
			// Runs after the class's last test, so the host and its state carry across all of
			// them.
			Game.Dispose();
		}
	}

	/// <summary>
	/// The jobs reachable from the territory screen: each opens its popup as a user would and finds the
	/// server stand-in's data in it.
	/// </summary>
	public class TerritoryTests : PopupTests, IClassFixture<TerritoryGame>
	{
		public TerritoryTests(TerritoryGame territory) : base(territory.Game)
		{
		}

		[Fact]
		public void TerritoryListShowsTheTerritoryAndItsBuildingCount()
		{
			// The pattern only needs the label to begin with the territory name and a space; the
			// building count is then checked on the returned popup text, where the 7 sits inside
			// the label's colour markup.
			string popup = Open(BUTTONS + "Territory", "TerritoryListPopup", @"TextLabel \[UILabel ""Ashford ");

			Assert.Contains("BuildLabel [UILabel \"MainQuick_Building [FFD94C]7[-]\"]", popup);
			Close("TerritoryListPopup");
		}

		[Fact]
		public void HeroListShowsTheLordOfTheCastle()
		{
			// Hero 101 is a player card: its name is the user's nickname, not its Format table name.
			string popup = Open(BUTTONS + "Hero", "HeroActionPopup", @"NameLabel \[UILabel ""Guest""]\s+HeroLevelUI\s+BGSprite\s+LabelOffset\s+LevelLabel \[UILabel ""5""]");

			Assert.Contains("StateLabel [UILabel \"HeroLordOfCastle\"]", popup);
			Assert.Contains("NameLabel [UILabel \"Castle\"]", popup);
			Close("HeroActionPopup");
		}

		[Fact]
		public void EmptyLandOffersTheBuildingsToBuild()
		{
			// Land06 holds no building yet, so the popup shows level 0 for the offered building.
			string popup = Open(LANDS + "Land06", "BuildingPopup", @"LevelLabel \[UILabel ""0""]\s+NameLabel \[UILabel ""Stables""]");

			Assert.Contains("BtnLabel [UILabel \"CanBuild\"]", popup);
			Close("BuildingPopup");
		}

		/// <summary>
		/// Each row selects a land's building, opens its info popup and waits for the first
		/// pattern; rows with a tab then click that tab and wait for its pattern. The first two
		/// rows leave both tab arguments null, so only the first check runs.
		/// </summary>
		[Theory]
		[InlineData("Land00", "CastleInfoPopup", @"LevelLabel \[UILabel ""2""]\s+NameLabel \[UILabel ""Lumber Camp""]")]
		[InlineData("Land03", "BarracksInfoPopup", @"NameLabel \[UILabel ""Archer""]\s+CountLabel \[UILabel ""40""]")]
		[InlineData("Land04", "WarehouseInfoPopup", "ResEarth", "Btn03", @"NameLabel \[UILabel ""ResWood""]\s+CountLabel \[UILabel ""3,000""]\s+ProtectLabel \[UILabel ""0""]")]
		[InlineData("Land05", "LaboratoryInfoPopup", @"NameLabel \[UILabel ""Commerce""]", "Btn02", @"LevelLabel \[UILabel ""0""]\s+NameLabel \[UILabel ""Farming Methods""]")]
		public void BuildingInfoShowsTheTerritorysData(string land, string popupName, string shows, string tab = null, string tabShows = null)
		{
			m_Game.Click(LANDS + land);
			Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", popupName, shows);
			// Rows give tab and tabShows together, so the tab's pattern is set whenever a tab is
			// clicked.
			if (tab != null)
			{
				Open(Tab(popupName, tab), popupName, tabShows);
			}
			Close(popupName);
		}

		[Fact]
		public void ResourcesShowTheCountsAndLeadToTheMarket()
		{
			// Matches the wood row's stock and warehouse capacity in order; the 2,000 asserted
			// next may be any ResLabel in the popup.
			string popup = Open(MAIN + "Anchor_TR/ResourceBarUI/BGSprite", "ResourceInfoPopup", @"NameLabel \[UILabel ""ResWood""]\s+ResLabel \[UILabel ""3,000""]\s+WareLabel \[UILabel ""10,000""]");

			Assert.Contains("ResLabel [UILabel \"2,000\"]", popup);
			// The gold row's up button opens the market on top of the resource popup, so the
			// market closes first and the resource popup, which uses the mini frame, closes after
			// it.
			Open("GameMain/GameUIRoot/ResourceInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/InfoUI/GoldUI/UpBtn", "MarketInfoPopup", @"TitleLabel \[UILabel ""ResFoodResBuy""]");
			Close("MarketInfoPopup");
			Close("ResourceInfoPopup", true);
		}

		[Fact]
		public void MarketExchangesGoldForFood()
		{
			// Row path without an index, the first MarketItemUI; the confirm text below shows it
			// trades for food.
			const string ROW = "GameMain/GameUIRoot/MarketInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/MarketTab/MarketItemUI(Clone)/";

			m_Game.Click(LANDS + "Land08");
			Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "MarketInfoPopup", @"TitleLabel \[UILabel ""ResFoodResBuy"".*TitleLabel \[UILabel ""ResWoodResBuy""]");
			BuyOnMarketRow("MarketInfoPopup", ROW, "BuyResourceConfirmMessage ResGold 500 ResFood 1,000");
			Open(Tab("MarketInfoPopup", "Btn02"), "MarketInfoPopup", @"TitleLabel \[UILabel ""ResFoodResCell""]");
			Close("MarketInfoPopup");
		}

		[Fact]
		public void CastleLordInfoShowsTheLordAndTheTerritory()
		{
			m_Game.Click(LANDS + "Land00");
			// Waiting for DeployItemUI makes sure the first tab has loaded before the Btn02 tab is
			// clicked.
			Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "CastleInfoPopup", "DeployItemUI");
			string popup = Open(Tab("CastleInfoPopup", "Btn02"), "CastleInfoPopup", @"TextLabel \[UILabel ""LordInfoLordName Guest""]");

			Assert.Contains("TextLabel [UILabel \"LordInfoTerritoryName Ashford\"]", popup);
			Assert.Contains("TextLabel [UILabel \"LordInfoArmUnitInfantry 120\"]", popup);
			Close("CastleInfoPopup");
		}

		[Fact]
		public void TradeListsTheNeighbour()
		{
			// The brackets and parentheses of the colour markup and the coordinates are escaped,
			// so they are matched literally.
			string popup = Open(BUTTONS + "Trade", "DiplomacyPopup", @"TextLabel \[UILabel ""Brookfield \[c0c0c0\]\(1, 1, 13\)\[-\]""]");

			Assert.Contains("NameLabel [UILabel \"Neighbour\"]", popup);
			Close("DiplomacyPopup");
		}

		[Fact]
		public void RankingListsTheUsersInTheirOrder()
		{
			// With Singleline, .* crosses lines, so the pattern fixes the order Brenna, Guest,
			// Corin; the count below then rules out a fourth ranking row.
			string popup = Open(BUTTONS + "Ranking", "RankingListPopup", @"""Brenna"".*""Guest"".*""Corin""");

			Assert.Equal(3, Regex.Matches(popup, "UserRankingItemUI").Count);
			Close("RankingListPopup");
		}

		[Fact]
		public void ShopTabListsItsItemWithItsPrice()
		{
			Open(BUTTONS + "Shop", "ShopItemListPopup", "DiaDouble");
			Open(Tab("ShopItemListPopup", "Btn01"), "ShopItemListPopup", @"NameLabel \[UILabel ""Harvest Blessing""].*BtnLabel \[UILabel ""Buy""]\s+CountLabel \[UILabel ""50""]");
			Close("ShopItemListPopup");
		}

		[Fact]
		public void OptionProfileShowsTheUserAndTheServer()
		{
			Open(BUTTONS + "Option", "GameOptionPopup", "OptSoundBGM");
			Open(Tab("GameOptionPopup", "Btn01"), "GameOptionPopup", @"ContentsLabel \[UILabel ""Guest""].*ContentsLabel \[UILabel ""Northwatch""]");
			Close("GameOptionPopup");
		}

		[Fact]
		public void QuestListShowsTheQuestAndItsReward()
		{
			string popup = Open(EVENTS + "Btn00_Quest", "QuestListPopup", @"NameLabel \[UILabel ""A New Territory""]");

			Assert.Contains("TitleLabel [UILabel \"500\"]", popup);
			Close("QuestListPopup");
		}

		[Fact]
		public void MailListsTheMessages()
		{
			string popup = Open(EVENTS + "Btn01_Mail", "MessageListPopup", @"TitleLabel \[UILabel ""Welcome to Ashford""]");

			Assert.Equal(2, Regex.Matches(popup, "MessageItemUI").Count);
			Close("MessageListPopup");
		}

		[Fact]
		public void EventsShowTheRunningEvent()
		{
			Open(EVENTS + "Btn02_Event", "EventMainPopup", @"TitleLabel \[UILabel ""Harvest Festival""]");
			// This popup closes through the mini frame's close button, not the tabbed frame's.
			Close("EventMainPopup", true);
		}

		[Fact]
		public void ReportWithoutReportsSaysSo()
		{
			Open(MAIN + "Anchor_TR/QuickButtonUI/Bottom/Btn05_Report", "ReportInfoPopup", @"MessageLabel \[UILabel ""NoReportInfoMessage""]");
			Close("ReportInfoPopup", true);
		}

		[Fact]
		public void KingdomIsClosedToABeginner()
		{
			// Kingdom opens an alert instead of leaving the territory for a beginner.
			Open(BUTTONS + "Kingdom", "AlertPopup", @"TitleLabel \[UILabel ""BeginnerGoingWorldTitle""]");

			// With no popup to wait for, a fixed half-second wait follows OK, and the scene must
			// still be the territory.
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			m_Game.Player.Wait(0.5f);
			Assert.Contains("TerritoryScene", m_Game.Screen());
		}

		[Fact]
		public void MilitaryListsTheUnits()
		{
			Open(BUTTONS + "Military", "MilitaryPopup", @"NameLabel \[UILabel ""Spearman""]\s+CountLabel \[UILabel ""120""]");
			Close("MilitaryPopup");
		}

		[Fact]
		public void CollectionListsTheCollectionsInProgressThenTheFinishedOnes()
		{
			string popup = Open(BUTTONS + "Collection", "CollectionPopup", @"\[UILabel ""Lord's Road""]");

			// Checked on the in-progress tab's text before switching, so a finished collection
			// must not be listed there.
			Assert.DoesNotContain("Valley Recruits", popup);
			Open(Tab("CollectionPopup", "Btn01"), "CollectionPopup", @"\[UILabel ""Valley Recruits""]");
			Close("CollectionPopup");
		}
	}

	/// <summary>
	/// Opens, reads and closes popups on a game that shows the territory screen; a test starts with no popup open.
	/// </summary>
	public abstract class PopupTests
	{
		protected const string MAIN = "GameMain/GameUIRoot/MainUIPanel(Clone)/";
		protected const string BUTTONS = MAIN + "Anchor_TR/MainButtonUI/ButtonPanel/";
		protected const string EVENTS = MAIN + "Anchor_TL/EventButtonUI/";
		protected const string LANDS = "TerritoryRoot(Clone)/TerritoryPanel/TerritoryUI/LandUI/";
		/// <summary>
		/// Matches a PopupManager line at two spaces of indent followed by a line at four spaces
		/// that starts with a non-space, i.e. PopupManager has a child, so a popup is open;
		/// Multiline lets ^ match at every line start.
		/// </summary>
		private static readonly Regex OPEN_POPUP = new Regex(@"^  PopupManager\r?\n    \S", RegexOptions.Multiline);

		protected readonly GameHost m_Game;

		protected PopupTests(GameHost game)
		{
			m_Game = game;
			// A test that failed may have left popups open: the back key closes the top one.
			for (int i = 0; i < 5 && OPEN_POPUP.IsMatch(m_Game.Screen()); i++)
			{
				// At most five presses, 0.2 apart; if popups remain after five, the assert below
				// fails the test rather than looping on.
				m_Game.Player.Execute("key Escape");
				m_Game.Player.Wait(0.2f);
			}
			Assert.DoesNotMatch(OPEN_POPUP, m_Game.Screen());
			// Clears an exception left by an earlier test, so the checks of Engine.LastException
			// in WaitFor only see this test's.
			Engine.LastException = null;
		}

		/// <summary>
		/// Clicks the path and runs frames until the popup shows the pattern (a regular expression over
		/// its lines of the screen); returns the popup's lines then.
		/// </summary>
		protected string Open(string path, string popupName, string pattern)
		{
			m_Game.Click(path);
			return WaitFor(popupName, pattern);
		}

		/// <summary>
		/// Runs frames until the popup shows the pattern; returns the popup's lines then.
		/// </summary>
		protected string WaitFor(string popupName, string pattern)
		{
			// The ten-second limit is measured on the wall clock while the loop waits 0.2 at a
			// time; Singleline lets .* in a pattern span the popup's lines.
			Stopwatch watch = Stopwatch.StartNew();
			string popup = Popup(popupName);
			while (popup == null || !Regex.IsMatch(popup, pattern, RegexOptions.Singleline))
			{
				// On timeout the message shows the popup's last lines, or the whole screen when
				// the popup never appeared.
				Assert.True(watch.Elapsed.TotalSeconds < 10, popupName + " never showed " + pattern + ":\n" + (popup ?? m_Game.Screen()));
				m_Game.Player.Wait(0.2f);
				popup = Popup(popupName);
			}
			// Checked once the pattern matches, so an exception logged while the popup opened
			// fails the test here.
			Assert.Null(Engine.LastException);
			// The popup finishes loading (its frame's tabs) a frame after it shows.
			m_Game.Player.Wait(0.1f);
			// Returns the text read before the extra wait, so content loaded during that wait is
			// not in it.
			return popup;
		}

		protected void Close(string popupName, bool miniFrame = false)
		{
			// The two frames put their close buttons in different places: miniFrame picks the mini
			// frame's under Anchor_MM, otherwise the tabbed frame's under Anchor_TR.
			m_Game.Click("GameMain/GameUIRoot/" + popupName + (miniFrame ? "(Clone)/PopupPanel/CommonMiniFrameUI(Clone)/Anchor_MM/Offset/CloseBtn" : "(Clone)/PopupPanel/CommonTabbedFrameUI(Clone)/Anchor_TR/Offset/CloseBtn"));
			// Up to 20 waits of 0.1; if the popup is still shown, the assert fails.
			for (int i = 0; i < 20 && Popup(popupName) != null; i++)
			{
				m_Game.Player.Wait(0.1f);
			}
			Assert.Null(Popup(popupName));
		}

		/// <summary>
		/// Buys on a market row (its path, ending in "/"): Buy does nothing until the row's resource is
		/// chosen, then the exchange is confirmed with the message given and sent (1801).
		/// </summary>
		protected void BuyOnMarketRow(string popupName, string row, string confirmMessage)
		{
			// Nothing chosen: Buy does nothing.
			m_Game.Click(row + "ButtonUI/Buy");
			// Clicking the row's resource sprite chooses it; Open waits for the 500 to 1,000
			// counts, so every caller's row must show those counts.
			Open(row + "ItemPanelUI/ItemPanel/ResourceItemUI(Clone)/ProfileUI/CommonShopItemProfileUI/ProfileSprite", popupName, @"CountFromLabel \[UILabel ""500""]\s+CountToLabel \[UILabel ""1,000""]");
			// The second Buy, now with a resource chosen, brings up the AlertPopup carrying the
			// confirm message.
			m_Game.Click(row + "ButtonUI/Buy");
			m_Game.WaitForScreen("MsgLabel [UILabel \"" + confirmMessage + "\"]");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			m_Game.WaitForScreen("BuyResourceSucceedMessage");
			// Passes if 1801 is anywhere in the shared game's requests, including ones sent before
			// this call.
			Assert.Contains("1801", m_Game.Requests);
		}

		protected static string Tab(string popupName, string button)
		{
			// Builds the path of a tab button in the tabbed frame's tab bar; button is the
			// button's name, such as Btn02.
			return "GameMain/GameUIRoot/" + popupName + "(Clone)/PopupPanel/CommonTabbedFrameUI(Clone)/Anchor_TL/Offset/TabUI/TabButtons/" + button;
		}

		/// <summary>The popup's lines of the screen, or null while it is not shown.</summary>
		private string Popup(string popupName)
		{
			// Takes the popup's (Clone) line at four spaces and every following line indented six
			// or more, its subtree in the dump, ending at the first shallower line; a last line
			// with no line break is left out.
			Match match = Regex.Match(m_Game.Screen(), @"^    " + popupName + @"\(Clone\)\r?\n(      .*\r?\n)*", RegexOptions.Multiline);
			return match.Success ? match.Value : null;
		}
	}
}
