/*
 * Drives shop purchases through the game's UI against reply files that are edited in the data
 * folder. ShopGame rewrites the replies, logs in, and is shared by every ShopTests test. Each test
 * therefore closes the popups it opened, so the next test starts from the territory screen.
 * ShopTests open the shop, pick a tab and a row, confirm, then check the requests sent and the
 * screen text. ShopNoticeTests builds its own game whose login replies make the roll book, the
 * coffee ad and a subscription notice show one after another.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// One game with a coffee package in the shop, whose territory runs the Harvest Blessing buff and
	/// holds a paid coffee package not yet granted; the shop's purchases answer with success and leave
	/// the diamonds at 50, so that the tests don't depend on their order.
	/// </summary>
	public sealed class ShopGame : IDisposable
	{
		/// <summary>
		/// The lambda is given the data folder and edits the reply files in it. xUnit makes this
		/// class fixture once for ShopTests, so the edits and the login hold for all of its tests.
		/// </summary>
		public GameHost Game { get; } = new GameHost(data =>
		{
			string protocols = Path.Combine(data, "protocols");
			// Item 501's ItemNameFmID 9560 matches the format added on the next line, so its row
			// is named "Coffee Package". The helpers wait for that name to know the list is drawn.
			Edit(protocols, "1107.json", shop => shop["ShopItemDataList"].AsArray().Add(JsonNode.Parse("{\"ShopItemID\": 501, \"ItemCategory\": \"Cash\", \"ItemType\": \"CoffeePackage\", \"ItemRange\": \"CurrTerritory\", \"PayCalcType\": \"None\", \"PayType\": \"Cash\", \"ItemCount\": 1.0, \"ItemNameFmID\": 9560, \"ProfileSpriteName\": \"ShopItem_501\", \"ShowConditionID\": -1}")));
			Edit(protocols, "1112.json", format => format["FormatList"].AsArray().Add(JsonNode.Parse("{\"FormatID\": 9560, \"Contents\": \"Coffee Package\"}")));
			Edit(protocols, "1201.json", territory =>
			{
				// A running use of item 201 is the buff that OpenTheBuffExtension expects to find
				// on tab Btn01 with an Extend button.
				territory["ItemUsingList"] = JsonNode.Parse("[{\"ItemUsingID\": 1, \"ShopItemID\": 201, \"ItemCount\": 1.0, \"UsingStartTime\": \"2025-01-01 09:00:00\", \"DurationTime\": 86400}]");
				// With 501 unprocessed, the coffee row offers Use rather than Buy. The 1803 reply
				// below empties this list, and that turns the row back to Buy.
				territory["ItemUnprocessedList"] = JsonNode.Parse("[501]");
			});
			// Replies 1800 and 1802 both succeed and keep the diamonds at 50, so a purchase in one
			// test leaves the balance that the price checks in the others count on.
			File.WriteAllText(Path.Combine(protocols, "1800.json"), "{\"BuyItemResCode\": 0, \"DiamondCount\": 50}");
			// Overwrite is true, so the copy replaces the 1802 reply already in the folder.
			File.Copy(Path.Combine(protocols, "1800.json"), Path.Combine(protocols, "1802.json"), true);
			File.WriteAllText(Path.Combine(protocols, "1803.json"), "{\"BuyItemResCode\": 0, \"KeyGroupList\": [\"ShopItem\"], \"ItemUsingList\": [], \"ItemUnprocessedList\": []}");
		});

		/// <summary>Changes a reply file of the data folder through its JSON.</summary>
		public static void Edit(string protocols, string file, Action<JsonNode> change)
		{
			// Parses the whole file, lets change mutate the root node in place, and writes the
			// result back. Calls on the same file compose, each one reading what the last wrote. A
			// missing file or text that is not JSON makes it throw.
			JsonNode node = JsonNode.Parse(File.ReadAllText(Path.Combine(protocols, file)));
			change(node);
			File.WriteAllText(Path.Combine(protocols, file), node.ToJsonString());
		}

		public ShopGame()
		{
			// Logging in once here puts every test of the class on the same logged-in territory.
			Game.LogInAsGuest();
		}

		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>
	/// Purchases from the shop (the diamonds stay 50): an item, a package, the coffee package, a name
	/// change, the extension of a running buff.
	/// </summary>
	public class ShopTests : PopupTests, IClassFixture<ShopGame>
	{
		/// <summary>
		/// Ends at the row's button folder. OpenToBuy puts a row index into it, while the coffee
		/// and buff tests use it without an index.
		/// </summary>
		private const string ROW_BUTTONS = "GameMain/GameUIRoot/ShopItemListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/CommonShopItemUI(Clone)/Anchor_R/Offset/ButtonUI/";
		private const string CONFIRM_OK = "GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";
		private const string EXTENSION = "GameMain/GameUIRoot/ShopItemExtensionPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";

		public ShopTests(ShopGame shop) : base(shop.Game)
		{
		}

		[Fact]
		public void ItemBoughtWithDiamondsIsSentToTheServer()
		{
			OpenToBuy("Btn02", "Scout's Horn");
			m_Game.Click(CONFIRM_OK);
			m_Game.WaitForScreen("BuyItemSucceedMessage");

			Assert.Contains("1800", m_Game.Requests);
			Assert.Null(Engine.LastException);
			Close("ShopItemListPopup");
		}

		[Fact]
		public void ItemDearerThanTheDiamondsSaysTheyLack()
		{
			OpenToBuy("Btn02", "Temple Summons");
			// The lack alert shows instead of a purchase only because this item costs more than
			// the 50 diamonds the replies leave.
			Open(CONFIRM_OK, "AlertPopup", @"MsgLabel \[UILabel ""BuyItemLackDiamondMessage""]");
			m_Game.Click(CONFIRM_OK);
			WaitFor("ShopItemListPopup", @"TipLabel \[UILabel ""ShopItemListPopup.0""]");

			Assert.Null(Engine.LastException);
			Close("ShopItemListPopup");
		}

		[Fact]
		public void EventPackageBoughtWithDiamondsLeadsToTheBuffTab()
		{
			OpenToBuy("Btn03", "Battle Pack");
			m_Game.Click(CONFIRM_OK);
			WaitFor("ShopItemListPopup", @"TipLabel \[UILabel ""ShopItemListPopup.1""]");

			Assert.Contains("1802", m_Game.Requests);
			Close("ShopItemListPopup");
		}

		[Fact]
		public void CoffeePackageConfirmedInItsPopupIsGranted()
		{
			// The row shows Use because the fixture left 501 unprocessed.
			Open(BUTTONS + "Shop", "ShopItemListPopup", @"NameLabel \[UILabel ""Coffee Package""].*BtnLabel \[UILabel ""Use""]");
			Open(ROW_BUTTONS + "Use", "ShopItemInfoPopup", @"NameLabel \[UILabel ""Coffee Package""]\s+LabelOffset\s+InfoLabel \[UILabel ""CoffeePackageConfirmMessage""]");
			m_Game.Click("GameMain/GameUIRoot/ShopItemInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OKBtn");
			// Once the 1803 reply has emptied the unprocessed list, the same row offers Buy again.
			WaitFor("ShopItemListPopup", @"NameLabel \[UILabel ""Coffee Package""].*BtnLabel \[UILabel ""Buy""]");

			Assert.Contains("1803", m_Game.Requests);
			Close("ShopItemListPopup");
			// The completion popup is awaited only after the list closes, and its OK is clicked so
			// the screen is left as it was found.
			WaitFor("CoffeeCompletePopup", @"MainLabel \[UILabel ""CoffeePackageComplete""]");
			m_Game.Click("GameMain/GameUIRoot/CoffeeCompletePopup(Clone)/PopupPanel/Anchor_MM/Offset/ButtonUI/OKBtn");
		}

		[Fact]
		public void NameChangeShowsTheNewNameInTheNameBar()
		{
			const string INPUT = "GameMain/GameUIRoot/InputPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";

			OpenToBuy("Btn02", "Name Change");
			// The input starts with the current name, Guest, which comes from the guest login.
			Open(CONFIRM_OK, "InputPopup", @"InputBGSprite \[UIInput ""Guest""]");
			// The player's type command writes the text into the field at the given path.
			m_Game.Player.Execute("type " + INPUT + "InputUI/Input/InputBGSprite Rowan");
			m_Game.Click(INPUT + "ButtonUI/OK");
			m_Game.WaitForScreen("UserNameLabel [UILabel \"Rowan\"]");

			Assert.Null(Engine.LastException);
			Close("ShopItemListPopup");
		}

		[Fact]
		public void ExtendingTheRunningBuffBuysItsPeriod()
		{
			OpenTheBuffExtension();
			m_Game.Click(EXTENSION + "ButtonUI/BuyBtn");
			// Polls up to 50 times at 0.1 seconds, five seconds in all, for the extension popup to
			// close. The assert after the loop fails if it is still there.
			for (int i = 0; i < 50 && m_Game.Screen().Contains("ShopItemExtensionPopup(Clone)"); i++)
			{
				m_Game.Player.Wait(0.1f);
			}

			Assert.DoesNotContain("ShopItemExtensionPopup(Clone)", m_Game.Screen());
			Assert.Contains("1800", m_Game.Requests);
			Assert.Null(Engine.LastException);
			Close("ShopItemListPopup");
		}

		[Fact]
		public void ExtendingBeyondTheDiamondsOffersTheCashTab()
		{
			OpenTheBuffExtension();
			// Plus raises the count from 1 to 2 and the price from 50 to 100. That is twice the 50
			// diamonds, so Buy brings up the lack alert.
			Open(EXTENSION + "CountUI/PlusBtn", "ShopItemExtensionPopup", @"PriceLabel \[UILabel ""100""]\s+CountUI\s+LabelOffset\s+CountLabel \[UILabel ""2""]");
			Open(EXTENSION + "ButtonUI/BuyBtn", "AlertPopup", @"MsgLabel \[UILabel ""BuyItemLackDiamondMessage""]");
			// Cancel, not OK, dismisses the alert; then the extension popup and the list are
			// closed in turn.
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/CancelBtn");
			Close("ShopItemExtensionPopup", true);
			Close("ShopItemListPopup");
		}

		/// <summary>Opens the tab and the purchase confirm of its row that shows the name.</summary>
		private void OpenToBuy(string tab, string name)
		{
			// Waits for the coffee row's name, which the list shows when first opened, before
			// switching tabs.
			Open(BUTTONS + "Shop", "ShopItemListPopup", "Coffee Package");
			string popup = Open(Tab("ShopItemListPopup", tab), "ShopItemListPopup", @"NameLabel \[UILabel """ + name + @"""]");
			// Splitting at each row marker leaves the text before the first row in part 0, so part
			// k is the k-th row. If the name is in part 2, the path gets [2], the second row.
			int row = Array.FindIndex(popup.Split("CommonShopItemUI(Clone)"), part => part.Contains(name));
			// Replace puts the index only into the row segment of ROW_BUTTONS. The alert must
			// quote the same name, which proves the right row was picked.
			Open(ROW_BUTTONS.Replace("ShopItemUI(Clone)/", "ShopItemUI(Clone)[" + row + "]/") + "Buy", "AlertPopup", @"MsgLabel \[UILabel ""BuyItemConfirmMessage " + name + @"""]");
		}

		private void OpenTheBuffExtension()
		{
			Open(BUTTONS + "Shop", "ShopItemListPopup", "Coffee Package");
			// Tab Btn01 holds the running buff that comes from the fixture's ItemUsingList.
			Open(Tab("ShopItemListPopup", "Btn01"), "ShopItemListPopup", @"NameLabel \[UILabel ""Harvest Blessing""].*TitleLabel \[UILabel ""UsingBuff""]");
			// The extension popup opens at count 1 and price 50, the base that both extension
			// tests build on.
			Open(ROW_BUTTONS + "Extend", "ShopItemExtensionPopup", @"BtnLabel \[UILabel ""Extend""]\s+PriceLabel \[UILabel ""50""]");
		}
	}

	/// <summary>
	/// The shop's notices after the day's roll book: a user on the login day from which the coffee ad
	/// shows, whose daily diamond subscription ends within the reminding day, logs in on a day of the
	/// roll book.
	/// </summary>
	public class ShopNoticeTests
	{
		/// <summary>
		/// Builds its own GameHost inside a using, so these edits never reach the shared ShopGame.
		/// </summary>
		[Fact]
		public void RollBookIsFollowedByTheCoffeeAdThenTheSubscriptionNotice()
		{
			using GameHost game = new GameHost(data =>
			{
				string protocols = Path.Combine(data, "protocols");
				ShopGame.Edit(protocols, "1030.json", loginEvent =>
				{
					loginEvent["InfoResCode"] = 1;
					loginEvent["TotalLoginCount"] = 5;
				});
				// The coffee ad lists nine coffee packages, each sold through its cash item.
				ShopGame.Edit(protocols, "1107.json", shop =>
				{
					for (int i = 1; i <= 9; i++)
					{
						// For i = 1 the shop item is 511. Its ItemVariable1, 521, names the cash
						// item added on the next line, with market id coffee_1.
						shop["ShopItemDataList"].AsArray().Add(JsonNode.Parse("{\"ShopItemID\": " + (510 + i) + ", \"ItemCategory\": \"Cash\", \"ItemType\": \"CoffeePackage\", \"PayType\": \"Cash\", \"ItemVariable1\": " + (520 + i) + ", \"ShowConditionID\": -1}"));
						shop["ShopItemCashDataList"].AsArray().Add(JsonNode.Parse("{\"ShopItemID\": " + (520 + i) + ", \"MarketType\": \"GooglePlay\", \"MarketItemID\": \"coffee_" + i + "\", \"PayCount\": 0.99}"));
					}
				});
				ShopGame.Edit(protocols, "1109.json", manage => manage["TotalLoginRewardListCount"] = 7);
				// This second Edit of 1107 reads the file the loop above wrote, so the nine coffee
				// items and item 506 all end up in the shop.
				ShopGame.Edit(protocols, "1107.json", shop => shop["ShopItemDataList"].AsArray().Add(JsonNode.Parse("{\"ShopItemID\": 506, \"ItemCategory\": \"Cash\", \"ItemType\": \"EveryDayDia\", \"ItemRange\": \"CurrTerritory\", \"PayCalcType\": \"None\", \"PayType\": \"Cash\", \"ItemCount\": 1.0, \"DurationTime\": 86400, \"ProfileSpriteName\": \"ShopItem_506\", \"ShowConditionID\": -1}")));
				// Replacing the whole ItemUsingList leaves the subscription 506 as the only item
				// in use.
				ShopGame.Edit(protocols, "1201.json", territory => territory["ItemUsingList"] = JsonNode.Parse("[{\"ItemUsingID\": 2, \"ShopItemID\": 506, \"ItemCount\": 1.0, \"UsingStartTime\": \"2024-12-31 10:00:00\", \"DurationTime\": 86400}]"));
			});
			game.LogInAsGuest();
			// Each popup is awaited and closed in turn: the roll book, then the coffee ad, and
			// only then the item notice. This is what proves their order.
			game.WaitForScreen("RollBookPopup(Clone)");
			game.Click("GameMain/GameUIRoot/RollBookPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/OKBtn");
			game.WaitForScreen("BalloonLabel [UILabel \"CoffeeADMessage\"]");
			game.Click("GameMain/GameUIRoot/CoffeeAdPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/PopupUI/CloseBtn");
			string screen = game.WaitForScreen("ItemNoticePopup(Clone)");

			Assert.Contains("MainLabel [UILabel \"ExtendSubscriptionMainMsg\"]", screen);
			// The info message is matched only up to its first argument, which the test leaves
			// open.
			Assert.Contains("InfoLabel [UILabel \"ExtendSubscriptionInfoMsg ", screen);
			Assert.Null(Engine.LastException);
		}
	}
}
