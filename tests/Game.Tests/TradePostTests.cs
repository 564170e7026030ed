/*
 * Tests the trading post and all-territory trade on a game built from edited data files. GameHost
 * is handed a callback that gets the data folder. The callback rewrites 1201.json so index 7 of
 * LandList holds a building of type 9 at level 1 with status 1, and appends a tech level. It also
 * replaces the empty BoardDataList in 1109.json with two boards. The class's tests share this game
 * through IClassFixture, and PopupTests' helpers open, read and close each popup.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A game whose territory has a trading post on its seventh land and the tech for all-territory trade, with two community boards.
	/// </summary>
	public sealed class TradePostGame : IDisposable
	{
		public GameHost Game { get; } = new GameHost(data =>
		{
			string territory = Path.Combine(data, "protocols", "1201.json");
			JsonNode info = JsonNode.Parse(File.ReadAllText(territory));
			// Index 7 of LandList, the same number as the Land07 path the first test clicks.
			JsonNode land = info["LandList"][7];
			land["BuildingType"] = 9;
			land["BuildingLevel"] = 1;
			land["BuildingStatus"] = 1;
			// The commerce tech that all-territory trade needs.
			info["TechLevelList"].AsArray().Add(JsonNode.Parse("{\"TechType\": 2002, \"TechLevel\": 1, \"InactiveFlag\": 0}"));
			File.WriteAllText(territory, info.ToJsonString());
			// Two community boards.
			string manage = Path.Combine(data, "protocols", "1109.json");
			// A plain text replace: it takes effect only when the file holds that exact text with
			// that spacing; otherwise the file is written back unchanged and no boards are added.
			File.WriteAllText(manage, File.ReadAllText(manage).Replace("\"BoardDataList\": []",
				"\"BoardDataList\": [{\"BoardID\": 1, \"BoardType\": \"Common\", \"BoardTitleFmID\": 9001, \"BoardURLFmID\": 9101}, " +
				"{\"BoardID\": 2, \"BoardType\": \"Common\", \"BoardTitleFmID\": 9501, \"BoardURLFmID\": 9502}]"));
		});

		public TradePostGame()
		{
			Game.LogInAsGuest();
		}

		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>
	/// The trading post's tabs: its trade management, the neighbours to trade with and their trade status.
	/// </summary>
	public class TradePostTests : PopupTests, IClassFixture<TradePostGame>
	{
		public TradePostTests(TradePostGame tradePost) : base(tradePost.Game)
		{
		}

		[Fact]
		public void TradingPostShowsItsGoodsItsTradesAndTheirStatus()
		{
			m_Game.Click(LANDS + "Land07");
			// The info button opens the building's own tab, trade management.
			Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "TradePostInfoPopup", @"ManageTab.*CountLabel \[UILabel ""5/10""]");
			// Each tab is clicked in turn; Open waits for the tab's own content before the next
			// click.
			Open(Tab("TradePostInfoPopup", "Btn00"), "TradePostInfoPopup", @"StateTab\s+CommonBuildingStateUI");
			Open(Tab("TradePostInfoPopup", "Btn02"), "TradePostInfoPopup", @"TextLabel \[UILabel ""Millbrook .*BtnLabel \[UILabel ""TradeQuickSale""]");
			Open(Tab("TradePostInfoPopup", "Btn03"), "TradePostInfoPopup", @"UserLabel \[UILabel ""TradeLordName Corin"".*TradeGoldLabel \[UILabel ""LastTradeGoldCount 120""]");
			Close("TradePostInfoPopup");
		}
			[Fact]
		public void AllTerritoryTradeShowsItsCountsAndTrades()
		{
			const string ALL = "GameMain/GameUIRoot/AllTradePopup(Clone)/PopupPanel/Anchor_MM/Offset/";

			Open(BUTTONS + "Trade", "DiplomacyPopup", "TradeItemUI");
			m_Game.Click("GameMain/GameUIRoot/DiplomacyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TR/Offset/ButtonUI/AllTrade");
			// WaitForScreen returns the screen text once the count shows, and the territory count
			// is read from that same text.
			string screen = m_Game.WaitForScreen("TradeLabel [UILabel \"AllTradeEnableTradeCount 2\"]");

			Assert.Contains("TerrLabel [UILabel \"AllTradeTerritory 1\"]", screen);
			// Counts the requests before OK, so only those sent after the click are searched for
			// 1282.
			int before = m_Game.Requests.Count;
			m_Game.Click(ALL + "ButtonUI/OKBtn");
			// A fixed wait, since no popup text is awaited before the request and exception
			// checks.
			m_Game.Player.Wait(0.5f);
			Assert.Contains("1282", m_Game.Requests.Skip(before));
			Assert.Null(UnityEngine.Engine.LastException);
			Close("DiplomacyPopup");
		}
			[Fact]
		public void CommunityListsTheBoardsAndOpensTheSecond()
		{
			Open(BUTTONS + "Trade", "DiplomacyPopup", "TradeItemUI");
			// The two titles must appear in board order.
			string popup = Open(Tab("DiplomacyPopup", "Btn03"), "DiplomacyPopup", @"TitleLabel \[UILabel ""Old Continent""].*TitleLabel \[UILabel ""Lord's Road""]");
			// BoardItemUI(Clone)[2] is the board the test opens; the test passes if no exception
			// is logged within 0.3 of clicking its Move button.
			m_Game.Click("GameMain/GameUIRoot/DiplomacyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/BoardItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/Move");
			m_Game.Player.Wait(0.3f);
			Assert.Null(UnityEngine.Engine.LastException);
			Close("DiplomacyPopup");
		}
	}
}
