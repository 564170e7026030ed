using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// One game on the hero data (HeroData/: a temple and a training ground, four heroes with skills and
	/// items, stored items), logged in and on the territory screen, shared by the hero tests.
	/// </summary>
	public sealed class HeroGame : IDisposable
	{
		public GameHost Game { get; } = new GameHost(data => HeroData(data));

		public HeroGame()
		{
			Game.LogInAsGuest();
		}

		/// <summary>
		/// Lays the hero data's files over the copy of the stand-in's data (their keys replace the
		/// file's), then answers the territory's heroes in the hero lists too; edit changes the result.
		/// </summary>
		public static void HeroData(string data, Action<string> edit = null)
		{
			string protocols = Path.Combine(data, "protocols");
			foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "HeroData", "protocols")))
			{
				Merge(Path.Combine(protocols, Path.GetFileName(file)), JsonNode.Parse(File.ReadAllText(file)).AsObject());
			}
			JsonNode heroes = JsonNode.Parse(File.ReadAllText(Path.Combine(protocols, "1201.json")))["HeroList"];
			foreach (string list in new[] { "1244.json", "1246.json" })
			{
				Merge(Path.Combine(protocols, list), new JsonObject { ["HeroList"] = heroes.DeepClone() });
			}
			edit?.Invoke(protocols);
		}

		/// <summary>Sets the keys of the values in the reply file (a new file when there is none).</summary>
		public static void Merge(string file, JsonObject values)
		{
			JsonObject reply = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : new JsonObject();
			foreach (var value in values.ToList())
			{
				reply[value.Key] = value.Value.DeepClone();
			}
			File.WriteAllText(file, reply.ToJsonString());
		}

		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>
	/// The hero and item jobs: the temple, healing, the hero card, items, training, transfers.
	/// </summary>
	public class HeroTests : PopupTests, IClassFixture<HeroGame>
	{
		private const string TEMPLE = "GameMain/GameUIRoot/TempleInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/HeroItemPanel/";

		public HeroTests(HeroGame heroes) : base(heroes.Game)
		{
		}

		private string OpenBuilding(string land, string popupName, string pattern)
		{
			m_Game.Click(LANDS + land);
			return Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", popupName, pattern);
		}

		private const string HEROES = "GameMain/GameUIRoot/HeroActionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/HeroItemUI(Clone)";
		private const string CARD_TABS = "GameMain/GameUIRoot/HeroCardProfilePopup(Clone)/PopupPanel/CommonTwinTabFrameUI(Clone)/Anchor_MM/Offset/";

		/// <summary>Opens the hero list and the card of its row (1: Edda, 2: Bram, 3: the lord, 4: Mira).</summary>
		private string OpenCard(int row, string pattern)
		{
			Open(BUTTONS + "Hero", "HeroActionPopup", "HeroItemUI");
			return Open(HEROES + "[" + row + "]/BGSprite", "HeroCardProfilePopup", pattern);
		}

		private void CloseCard()
		{
			m_Game.Click(CARD_TABS + "RightTab/CloseBtn");
			WaitFor("HeroActionPopup", "HeroItemUI");
			Close("HeroActionPopup");
		}

		[Fact]
		public void HeroCardNamesTheLordAndDetailsAHeroOfAnotherSection()
		{
			OpenCard(3, @"ProfileUI.*NameLabel \[UILabel ""Guest""]");
			m_Game.Click(CARD_TABS + "RightTab/CloseBtn");
			Open(HEROES + "[2]/BGSprite", "HeroCardProfilePopup", @"NameLabel \[UILabel ""Bram""]");

			Open(CARD_TABS + "RightTab/TabUI/TabButtons/Btn02", "HeroCardProfilePopup", @"CountLabel \[UILabel ""HeroAtk 25""]");
			CloseCard();
		}

		private const string STORAGE = "GameMain/GameUIRoot/ItemManagePopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemUI/";

		/// <summary>Opens the warehouse's items, the manage popup of its button and selects the stored item (1: the sword, 2: the helmet).</summary>
		private void SelectStoredItem(string button, int item)
		{
			OpenBuilding("Land04", "WarehouseInfoPopup", "ResEarth");
			Open(Tab("WarehouseInfoPopup", "Btn02"), "WarehouseInfoPopup", "ItemSelectDrop");
			Open("GameMain/GameUIRoot/WarehouseInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemTab/ButtonUI/" + button, "ItemManagePopup", "Item_Helmet");
			m_Game.Click(STORAGE + "StorageUI/ScrollUI/ScrollView/List/Item(Clone)[" + item + "]/Profile");
			WaitFor("ItemManagePopup", "CheckSprite");
			m_Game.Click(STORAGE + "ButtonUI/" + button.Replace("SendHero", "SelectHero"));
		}

		private void ConfirmAlert()
		{
			m_Game.WaitForScreen("AlertPopup(Clone)");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
		}

		[Fact]
		public void StoredEquipmentBreaksDownIntoEssences()
		{
			SelectStoredItem("DecomposeBtn", 1);
			WaitFor("HeroItemBreakPopup", @"ItemBreakResFormat ResDiamond 0 4");
			m_Game.Click("GameMain/GameUIRoot/HeroItemBreakPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/ButtonUI/OKBtn");
			ConfirmAlert();

			string result = WaitFor("HeroItemBreakPopup", @"ItemBreakEndMessage");
			Assert.Contains("InfoLabel [UILabel \"ItemBreakResResultFormat ResFire 2\"]", result);
			Assert.Contains("3004", m_Game.Requests);
			m_Game.Click("GameMain/GameUIRoot/HeroItemBreakPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/ButtonUI/OKBtn");
			Close("WarehouseInfoPopup");
		}

		[Fact]
		public void StoredItemIsDiscarded()
		{
			SelectStoredItem("DropBtn", 2);
			ConfirmAlert();

			WaitFor("WarehouseInfoPopup", "ItemSelectDrop");
			Assert.Contains("3001", m_Game.Requests);
			Assert.DoesNotContain("ItemManagePopup(Clone)", m_Game.Screen());
			Close("WarehouseInfoPopup");
		}

		[Fact]
		public void TempleHiresTheOfferedHero()
		{
			OpenBuilding("Land06", "TempleInfoPopup", @"BtnLabel \[UILabel ""CanHire""].*NameLabel \[UILabel ""Mira""].*BtnLabel \[UILabel ""HeroChange""]");

			Open(TEMPLE + "HeroItemUI(Clone)[1]/Anchor_R/Offset/ButtonUI/Hire", "TempleNewHeroPopup", "PopupPanel");
			Assert.Contains("1252", m_Game.Requests);
			m_Game.Click("GameMain/GameUIRoot/TempleNewHeroPopup(Clone)/PopupPanel/Anchor_MM/Offset/ButtonUI/OKBtn");
			Assert.DoesNotContain("CanHire", WaitFor("TempleInfoPopup", "Mira"));
			Close("TempleInfoPopup");
		}
	}
}
