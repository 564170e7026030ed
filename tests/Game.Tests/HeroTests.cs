/*
 * Builds one logged-in game on the hero data and runs the hero and item jobs against it by
 * clicking object paths, waiting for screen text and checking the protocol ids in Requests.
 * HeroGame overlays the HeroData reply files on the game's data copy and logs in once. HeroTests
 * share that game as a class fixture, so the order of their tests is not fixed and each test must
 * close every popup it opens. HeroEntryTests build a game per test instead, because they add
 * entries the login must see or change replies while the game runs. The patterns given to Open,
 * WaitFor and WaitForScreen are written as regular expressions.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// One game on the hero data (HeroData/: a temple and a training ground, five heroes with skills and
	/// items, stored items), logged in and on the territory screen, shared by the hero tests.
	/// </summary>
	public sealed class HeroGame : IDisposable
	{
		/// <summary>
		/// The delegate gets the path of the game's data copy and overlays the hero data on it,
		/// with no edit.
		/// </summary>
		public GameHost Game { get; } = new GameHost(data => HeroData(data));

		/// <summary>
		/// Logs in once for the whole class, so every HeroTests test starts from the same session
		/// and from whatever screen the previous test left.
		/// </summary>
		public HeroGame()
		{
			Game.LogInAsGuest();
		}

		/// <summary>
		/// Lays the hero data's files over the copy of the stand-in's data (their keys replace the
		/// file's), then answers the territory's heroes (and healings) in the hero lists too; edit changes the result.
		/// </summary>
		public static void HeroData(string data, Action<string> edit = null)
		{
			// Replies live one file per protocol id under protocols, named like 1201.json.
			string protocols = Path.Combine(data, "protocols");
			// Each file shipped in HeroData/protocols is merged into the file of the same name,
			// which keeps that reply's other keys.
			foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "HeroData", "protocols")))
			{
				// AsObject requires each shipped file to hold a JSON object at its root.
				Merge(Path.Combine(protocols, Path.GetFileName(file)), JsonNode.Parse(File.ReadAllText(file)).AsObject());
			}
			// Read after the merge, so the territory lists already hold the hero data's heroes; if
			// 1201 has no HeroList or HeroHealingList, DeepClone is called on null and throws.
			JsonNode territory = JsonNode.Parse(File.ReadAllText(Path.Combine(protocols, "1201.json")));
			// DeepClone is needed because a JsonNode can have only one parent, and these nodes
			// still belong to territory; 1244 gets the heroes alone, while 1246 also gets the
			// healings.
			Merge(Path.Combine(protocols, "1244.json"), new JsonObject { ["HeroList"] = territory["HeroList"].DeepClone() });
			Merge(Path.Combine(protocols, "1246.json"), new JsonObject { ["HeroList"] = territory["HeroList"].DeepClone(), ["HeroHealingList"] = territory["HeroHealingList"].DeepClone() });
			// Runs after the copies, so an edit to 1201 made here does not reach 1244 or 1246.
			edit?.Invoke(protocols);
		}

		/// <summary>Sets the keys of the values in the reply file (a new file when there is none).</summary>
		public static void Merge(string file, JsonObject values)
		{
			// A missing reply file starts as an empty object, so Merge also creates files.
			JsonObject reply = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : new JsonObject();
			// Top-level keys replace whole values, with no deeper merge: reply {"A":1,"B":{"x":1}}
			// merged with {"B":{"y":2}} gives {"A":1,"B":{"y":2}}.
			foreach (var value in values.ToList())
			{
				// The value is cloned because it still belongs to values.
				reply[value.Key] = value.Value.DeepClone();
			}
			// ToJsonString writes compact JSON with no space after a colon, so a merged file no
			// longer matches text patterns written as "\"Key\": value".
			File.WriteAllText(file, reply.ToJsonString());
		}

		/// <summary>
		/// Ends the shared game once, after the last test of the class.
		/// </summary>
		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>
	/// The jobs that a game shows as it enters the territory, and the temple list's expiry (its replies
	/// change as it runs), each on a game of its own.
	/// </summary>
	public class HeroEntryTests
	{
		[Fact]
		public void TempleAsksForANewHeroListWhenItsListExpires()
		{
			// Set inside the delegate, so the test can edit replies after login; data stays null
			// until GameHost calls the delegate.
			string data = null;
			using GameHost game = new GameHost(copy => HeroGame.HeroData(data = copy));
			game.LogInAsGuest();
			// The list that the hire tab opens with runs out 3 seconds later; the next one holds other heroes.
			GameHost.EditReply(data, "1250", reply => reply["TempleHeroUpdateTime"] = GL.Inst.TimeMgr.DateTimeBaseString(GL.Inst.TimeMgr.ServerTime.AddSeconds(3)));
			// Land06 is the temple; its info button opens the hire list.
			game.Click("TerritoryRoot(Clone)/TerritoryPanel/TerritoryUI/LandUI/Land06");
			game.Click("GameMain/GameUIRoot/MainUIPanel(Clone)/Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn");
			game.WaitForScreen("NameLabel [UILabel \"Mira\"]");
			// Edited only after the first list is on screen, so only the request that the expiry
			// causes gets the new reply; its heroes 103 and 104 are shown as Bram and Edda.
			GameHost.EditReply(data, "1250", reply =>
			{
				reply["TempleHeroUpdateTime"] = "2025-01-01 12:00:00";
				reply["TempleHeroList"] = JsonNode.Parse(@"[{""HeroID"": 103}, {""HeroID"": 104}]");
			});

			// The expiry makes the temple send 1250 again; the names checked next come only from
			// the edited reply.
			game.WaitForRequest("1250", 2);
			Assert.Contains("NameLabel [UILabel \"Edda\"]", game.WaitForScreen("NameLabel [UILabel \"Bram\"]"));
			// Any exception the game raised during the refresh fails the test.
			Assert.Null(UnityEngine.Engine.LastException);
		}

		/// <summary>
		/// Two skill notices are added to the territory reply: 103 shows as Bram, 102 as Mira, in
		/// list order.
		/// </summary>
		[Fact]
		public void NewSkillsOfTwoHeroesShowPageByPage()
		{
			using GameHost game = new GameHost(data => HeroGame.HeroData(data, protocols => HeroGame.Merge(Path.Combine(protocols, "1201.json"), new JsonObject
			{
				["HeroSkillNotifyList"] = JsonNode.Parse(@"[{""SkillNotifyID"": 1, ""HeroID"": 103, ""HeroLevel"": 3}, {""SkillNotifyID"": 2, ""HeroID"": 102, ""HeroLevel"": 3}]"),
			})));
			const string PAGE = "GameMain/GameUIRoot/HeroNewSkillInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/";

			// LastException is shared across games, so it is cleared before this game logs in.
			UnityEngine.Engine.LastException = null;
			game.LogInAsGuest();
			game.WaitForScreen("HeroNewSkillMessage Bram");
			// The first page offers closing all of them, since another notice follows.
			Assert.Contains("BtnLabel [UILabel \"HeroNewSkillAllClose\"]", game.Screen());
			game.Click(PAGE + "ButtonUI/OKBtn");

			string screen = game.WaitForScreen("HeroNewSkillMessage Mira");
			// The last page has no close-all button.
			Assert.DoesNotContain("HeroNewSkillAllClose", screen);
			game.Click(PAGE + "ButtonUI/OKBtn");
			game.Player.Wait(0.5f);
			// After the second OK the popup is gone, and 1276 must have been sent.
			Assert.DoesNotContain("HeroNewSkillInfoPopup(Clone)", game.Screen());
			Assert.Contains("1276", game.Requests);
			Assert.Null(UnityEngine.Engine.LastException);
		}

		/// <summary>
		/// The pending transfer fields added to the territory reply make the game reopen the
		/// transfer at login.
		/// </summary>
		[Fact]
		public void PendingAttributeTransferIsResumedOnEntry()
		{
			using GameHost game = new GameHost(data => HeroGame.HeroData(data, protocols => HeroGame.Merge(Path.Combine(protocols, "1201.json"), new JsonObject
			{
				["AttrTransTerritoryID"] = 5001, ["AttrTargetHiredID"] = 9002, ["AttrTargetSlotID"] = 4, ["AttrTransHiredID"] = 9004, ["AttrTransSlotID"] = 4,
			})));
			const string TRANSFER = "GameMain/GameUIRoot/HeroAttrTransPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/TransPropertyUI(Clone)/";
			const string ACTION = "GameMain/GameUIRoot/HeroAttrTransActionPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/PopupUI/ButtonUI/";

			UnityEngine.Engine.LastException = null;
			game.LogInAsGuest();
			// The transfer popup opens by itself after login; Iron Will is the attribute being
			// carried.
			game.WaitForScreen("TitleLabel [UILabel \"Iron Will\"]");
			game.Click(TRANSFER + "ButtonUI/OK");
			game.WaitForScreen("MainLabel [UILabel \"HeroAttrTransProcessConfirm\"]");
			// The confirm popup's OK runs the transfer, which must send 3031 before the complete
			// message shows.
			game.Click(ACTION + "OKBtn");

			game.WaitForScreen("MainLabel [UILabel \"HeroAttrTransProcessComplete\"]");
			Assert.Contains("3031", game.Requests);
			game.Click(ACTION + "CompleteBtn");
			Assert.Null(UnityEngine.Engine.LastException);
		}
	}

	/// <summary>
	/// The hero and item jobs: the temple, healing, the hero card, items, training, transfers.
	/// </summary>
	public class HeroTests : PopupTests, IClassFixture<HeroGame>
	{
		/// <summary>
		/// Rows of the temple's hire list, used by the hire test.
		/// </summary>
		private const string TEMPLE = "GameMain/GameUIRoot/TempleInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/HeroItemPanel/";

		/// <summary>
		/// PopupTests takes the shared game, which then backs m_Game.
		/// </summary>
		public HeroTests(HeroGame heroes) : base(heroes.Game)
		{
		}

		/// <summary>
		/// Clicks a land, then the building menu's info button, and returns the screen that Open
		/// gives back once the popup matches the pattern.
		/// </summary>
		private string OpenBuilding(string land, string popupName, string pattern)
		{
			m_Game.Click(LANDS + land);
			return Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", popupName, pattern);
		}

		/// <summary>
		/// Rows of the hero list are picked by appending "[n]", counted from 1.
		/// </summary>
		private const string HEROES = "GameMain/GameUIRoot/HeroActionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/HeroItemUI(Clone)";
		private const string CARD_TABS = "GameMain/GameUIRoot/HeroCardProfilePopup(Clone)/PopupPanel/CommonTwinTabFrameUI(Clone)/Anchor_MM/Offset/";

		/// <summary>Opens the hero list and the card of its row (1: Edda, 2: Bram, 3: the lord, 4: Mira).</summary>
		private string OpenCard(int row, string pattern)
		{
			Open(BUTTONS + "Hero", "HeroActionPopup", "HeroItemUI");
			return Open(HEROES + "[" + row + "]/BGSprite", "HeroCardProfilePopup", pattern);
		}

		/// <summary>
		/// The list has to be back on screen before it can be closed; closing the card alone would
		/// leave HeroActionPopup for the next test.
		/// </summary>
		private void CloseCard()
		{
			m_Game.Click(CARD_TABS + "RightTab/CloseBtn");
			WaitFor("HeroActionPopup", "HeroItemUI");
			Close("HeroActionPopup");
		}

		[Fact]
		public void HeroCardNamesTheLordAndDetailsAHeroOfAnotherSection()
		{
			// Row 3 is the lord, named after the guest login.
			OpenCard(3, @"ProfileUI.*NameLabel \[UILabel ""Guest""]");
			// Only the card is closed, so the list is still open for Bram's row.
			m_Game.Click(CARD_TABS + "RightTab/CloseBtn");
			Open(HEROES + "[2]/BGSprite", "HeroCardProfilePopup", @"NameLabel \[UILabel ""Bram""]");

			// The second right-hand tab shows the hero's figures, here attack 25.
			Open(CARD_TABS + "RightTab/TabUI/TabButtons/Btn02", "HeroCardProfilePopup", @"CountLabel \[UILabel ""HeroAtk 25""]");
			CloseCard();
		}

		/// <summary>
		/// The manage popup's item area, holding both the storage list and the buttons.
		/// </summary>
		private const string STORAGE = "GameMain/GameUIRoot/ItemManagePopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemUI/";

		/// <summary>Opens the warehouse's items, the manage popup of its button and selects the stored item (1: the sword, 2: the helmet).</summary>
		private void SelectStoredItem(string button, int item)
		{
			OpenBuilding("Land04", "WarehouseInfoPopup", "ResEarth");
			Open(Tab("WarehouseInfoPopup", "Btn02"), "WarehouseInfoPopup", "ItemSelectDrop");
			Open("GameMain/GameUIRoot/WarehouseInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemTab/ButtonUI/" + button, "ItemManagePopup", "Item_Helmet");
			m_Game.Click(STORAGE + "StorageUI/ScrollUI/ScrollView/List/Item(Clone)[" + item + "]/Profile");
			// CheckSprite shows that the item is selected, which is needed before the button acts
			// on it.
			WaitFor("ItemManagePopup", "CheckSprite");
			m_Game.Click(STORAGE + "ButtonUI/" + button.Replace("SendHero", "SelectHero"));
		}

		private void ConfirmAlert()
		{
			// Waits for the alert before clicking, since the click would miss while it is still
			// opening.
			m_Game.WaitForScreen("AlertPopup(Clone)");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
		}

		[Fact]
		public void StoredEquipmentBreaksDownIntoEssences()
		{
			// Item 1 is the sword; the break popup first shows what it would yield.
			SelectStoredItem("DecomposeBtn", 1);
			WaitFor("HeroItemBreakPopup", @"ItemBreakResFormat ResDiamond 0 4");
			m_Game.Click("GameMain/GameUIRoot/HeroItemBreakPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/ButtonUI/OKBtn");
			// The alert asks to confirm the break; only after it does the game send 3004.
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
			// Item 2 is the helmet; discarding it sends 3001 and returns to the warehouse's item
			// tab with the manage popup closed.
			SelectStoredItem("DropBtn", 2);
			ConfirmAlert();

			WaitFor("WarehouseInfoPopup", "ItemSelectDrop");
			Assert.Contains("3001", m_Game.Requests);
			Assert.DoesNotContain("ItemManagePopup(Clone)", m_Game.Screen());
			Close("WarehouseInfoPopup");
		}

		[Fact]
		public void StoredItemWaitsForAHeroToSendItTo()
		{
			// The helmet is sent toward a hero, but OK is clicked with no hero chosen.
			SelectStoredItem("SendHeroBtn", 2);
			WaitFor("HeroItemActionPopup", "SelectBtn");
			m_Game.Click("GameMain/GameUIRoot/HeroItemActionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/HeroUI/ButtonUI/OKButton");
			m_Game.Player.Wait(0.3f);

			Assert.Null(UnityEngine.Engine.LastException);
			// The action popup must stay open without an exception; the two Escapes, each with a
			// wait, back out before the warehouse is closed.
			Assert.Contains("HeroItemActionPopup(Clone)", m_Game.Screen());
			m_Game.Player.Execute("key Escape");
			m_Game.Player.Wait(0.3f);
			m_Game.Player.Execute("key Escape");
			m_Game.Player.Wait(0.3f);
			Close("WarehouseInfoPopup");
		}

		private const string CARD_ITEMS = "GameMain/GameUIRoot/HeroCardProfilePopup(Clone)/PopupPanel/MainUI/ItemUI/ItemPanel/";
		private const string ITEM_BUTTONS = "GameMain/GameUIRoot/HeroItemProfilePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/ButtonUI/ButtonItemUI(Clone)";

		/// <summary>Opens Mira's card on its items: a sword equipped, a helmet and two scrolls carried.</summary>
		private string OpenMirasItems()
		{
			// Row 4 of the hero list is Mira; the left tab's first button shows her items.
			OpenCard(4, @"NameLabel \[UILabel ""Mira""]");
			return Open(CARD_TABS + "LeftTab/TabUI/TabButtons/Btn01", "HeroCardProfilePopup", "InventoryUI");
		}

		[Fact]
		public void HeroEquipsByTheItemsButtonAndUnequipsByADrag()
		{
			OpenMirasItems();
			// Inventory Slot0 holds the helmet. The profile's buttons differ by item, so [4] is
			// the equip button here, while [3] is use or enchant in the other tests.
			Open(CARD_ITEMS + "InventoryUI/Slot0/CommonItemUI(Clone)", "HeroItemProfilePopup", @"BtnLabel \[UILabel ""ItemEquip""]");
			m_Game.Click(ITEM_BUTTONS + "[4]");
			// The helmet must land in equip Slot1, next to the sword in Slot0.
			WaitFor("HeroCardProfilePopup", @"EquipUI.*Slot1\s+CommonItemUI\(Clone\)\s+IconSprite \[UISprite ""Item_Helmet""]");

			// Dragging the sword to an empty inventory slot takes it off and sends 3000.
			m_Game.Drag(CARD_ITEMS + "EquipUI/Slot0/CommonItemUI(Clone)", CARD_ITEMS + "InventoryUI/Slot2");
			WaitFor("HeroCardProfilePopup", @"InventoryUI.*Slot2\s+CommonItemUI\(Clone\)\s+IconSprite \[UISprite ""Item_Sword""]");
			Assert.Contains("3000", m_Game.Requests);
			CloseCard();
		}

		[Fact]
		public void HeroUsesACarriedScroll()
		{
			OpenMirasItems();
			// Slot1 holds the two scrolls; using one sends 3002 and leaves a count of 1.
			Open(CARD_ITEMS + "InventoryUI/Slot1/CommonItemUI(Clone)", "HeroItemProfilePopup", @"BtnLabel \[UILabel ""ItemUse""]");
			m_Game.Click(ITEM_BUTTONS + "[3]");

			WaitFor("HeroCardProfilePopup", @"ItemProfileSprite \[UISprite ""Item_ExpScroll""]\s+ItemGradeSprite \[UISprite ""ItemGrade_Normal""]\s+EnchantLabel\s+CountLabel \[UILabel ""1""]");
			Assert.Contains("3002", m_Game.Requests);
			CloseCard();
		}

		[Fact]
		public void StoredEquipmentIsEnchanted()
		{
			OpenBuilding("Land04", "WarehouseInfoPopup", "ResEarth");
			// Storage Slot0 is the sword; the enchant is reached from its profile instead of the
			// manage popup.
			Open(Tab("WarehouseInfoPopup", "Btn02"), "WarehouseInfoPopup", "Item_Sword");
			Open("GameMain/GameUIRoot/WarehouseInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemTab/StorageUI/ScrollUI/ScrollView/Slot0/CommonItemUI(Clone)", "HeroItemProfilePopup", @"BtnLabel \[UILabel ""ItemEnchant""]");
			Open(ITEM_BUTTONS + "[3]", "HeroItemEnchantPopup", @"BtnLabel \[UILabel ""ItemEnchantNormal""]");
			m_Game.Click("GameMain/GameUIRoot/HeroItemEnchantPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/NormalBtn");
			ConfirmAlert();

			// The enchant level shows in the item's name, here level 1.
			WaitFor("HeroItemEnchantPopup", @"ItemNameLabel \[UILabel ""ItemEnchantFormat 1 Iron Sword""]");
			Assert.Contains("3003", m_Game.Requests);
			// Two Escapes close the enchant and profile popups before the warehouse closes.
			m_Game.Player.Execute("key Escape");
			m_Game.Player.Execute("key Escape");
			Close("WarehouseInfoPopup");
		}

		private const string NEW_SKILL = "GameMain/GameUIRoot/HeroNewSkillInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/";

		[Fact]
		public void TrainingRaisesAHeroAndShowsItsNewSkill()
		{
			// Land07 is the training ground; row 1 of its hero list is Edda.
			OpenBuilding("Land07", "TrainingHeroInfoPopup", @"NameLabel \[UILabel ""Edda""]");
			Open("GameMain/GameUIRoot/TrainingHeroInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/HeroListUI/ItemPanel/HeroItemUI(Clone)[1]/ButtonUI/Select", "HeroTrainingPopup", @"BtnLabel \[UILabel ""HeroDrillStart""]");
			m_Game.Click("GameMain/GameUIRoot/HeroTrainingPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/DrillOK");

			// Drill must both send 1275 and open the new skill page for Edda.
			WaitFor("HeroNewSkillInfoPopup", @"MsgLabel \[UILabel ""HeroNewSkillMessage Edda""]\s+SkillItemUI\(Clone\)\s+IconSprite \[UISprite ""Skill_802""]\s+NameLabel \[UILabel ""Good Harvest""]");
			Assert.Contains("1275", m_Game.Requests);
			m_Game.Click(NEW_SKILL + "ButtonUI/OKBtn");
			m_Game.Player.Execute("key Escape");
			Close("TrainingHeroInfoPopup");
		}

		/// <summary>
		/// The training ground lists heroes in an order of its own, unlike the hero list.
		/// </summary>
		private const string TRAINING_HEROES = "GameMain/GameUIRoot/TrainingHeroInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/HeroListUI/ItemPanel/HeroItemUI(Clone)";
		private const string TRANSFER = "GameMain/GameUIRoot/TrainingHeroInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/TransTab/";

		/// <summary>
		/// Opens the training ground's transfer tab on its Exp or Skill part and selects the target row, then
		/// the source row (1: Edda, 2: Bram, 3: Mira, 4: Tamsin).
		/// </summary>
		private void SelectTransferHeroes(string part, int target, int source)
		{
			OpenBuilding("Land07", "TrainingHeroInfoPopup", @"NameLabel \[UILabel ""Edda""]");
			Open(Tab("TrainingHeroInfoPopup", "Btn02"), "TrainingHeroInfoPopup", @"BtnLabel \[UILabel ""Select""]");
			m_Game.Click(TRANSFER + "SubTabUI/" + part);
			Open(TRAINING_HEROES + "[" + target + "]/ButtonUI/Select", "TrainingHeroInfoPopup", @"BtnLabel \[UILabel ""Deselect""]");
			m_Game.Click(TRAINING_HEROES + "[" + source + "]/ButtonUI/Select");
		}

		private const string SKILL_TRANS = "GameMain/GameUIRoot/HeroSkillTransPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";

		/// <summary>Opens the skill transfer from Edda to Mira.</summary>
		private void OpenSkillTransfer()
		{
			// Target row 3 is Mira, source row 1 is Edda.
			SelectTransferHeroes("Skill", 3, 1);
			Open(TRANSFER + "SkillUI/ButtonUI/SkillTrans", "HeroSkillTransPopup", @"NameLabel \[UILabel ""Edda""]");
		}

		[Fact]
		public void UnionMergesAHeroIntoAnother()
		{
			// Tamsin (row 4) is merged into Mira (row 3); the popup names both, and BtnOK sends
			// 11263.
			SelectTransferHeroes("Exp", 3, 4);
			Open(TRANSFER + "ExpUI/ButtonUI/ExpTrans", "HeroUnionPopup", @"NameLabel \[UILabel ""Tamsin""].*NameLabel \[UILabel ""Mira""]");
			m_Game.Click("GameMain/GameUIRoot/HeroUnionPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/PopupUI/ButtonUI/BtnOK");

			WaitFor("HeroUnionPopup", @"InfoLabel \[UILabel ""HeroUnionSucccessMessage""]");
			Assert.Contains("11263", m_Game.Requests);
			m_Game.Player.Execute("key Escape");
			Close("TrainingHeroInfoPopup");
		}

		[Fact]
		public void SkillTransferCarriesASkillToAnotherHero()
		{
			const string ACTION = "GameMain/GameUIRoot/HeroSkillTransActionPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/PopupUI/ButtonUI/";

			OpenSkillTransfer();
			// A skill slot is picked on both heroes before OK; without them the message of
			// SkillTransferAsksForTheSkillToCarryFirst shows instead.
			m_Game.Click(SKILL_TRANS + "BaseUI(Clone)/TransHeroUI/SkillUI/Slot01");
			m_Game.Click(SKILL_TRANS + "BaseUI(Clone)/TargetHeroUI/SkillUI/Slot01");
			Open(SKILL_TRANS + "BaseUI(Clone)/ButtonUI/OK", "HeroSkillTransConfirmPopup", @"NameLabel \[UILabel ""Good Harvest""]");
			m_Game.Click("GameMain/GameUIRoot/HeroSkillTransConfirmPopup(Clone)/PopupPanel/ContentsUI/ButtonUI/OK");
			// The advance step costs 400 gold; paying in gold gives the perfect result and sends
			// 1271.
			WaitFor("HeroSkillTransPopup", @"Gold\s+LabelOffset\s+CountLabel \[UILabel ""400""]");
			Open(SKILL_TRANS + "AdvanceUI(Clone)/ButtonUI/Gold", "HeroSkillTransActionPopup", @"MainLabel \[UILabel ""HeroSkillTransUseGoldMessage""]");
			m_Game.Click(ACTION + "OKBtn");

			WaitFor("HeroSkillTransActionPopup", @"MainLabel \[UILabel ""HeroSkillTransPerfectMessage""]");
			Assert.Contains("1271", m_Game.Requests);
			m_Game.Click(ACTION + "EndBtn");
			// Escape is pressed at most 3 times, and only while the popup remains, so a popup that
			// never closes cannot hang the test before Close runs.
			for (int i = 0; i < 3 && m_Game.Screen().Contains("HeroSkillTransPopup(Clone)"); i++)
			{
				m_Game.Player.Execute("key Escape");
				m_Game.Player.Wait(0.3f);
			}
			Close("TrainingHeroInfoPopup");
		}

		[Fact]
		public void InjuredHeroIsHealedAndAHealingFinishedAtOnce()
		{
			const string ROWS = "GameMain/GameUIRoot/HeroHealingPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/HealingItemUI(Clone)";

			// The injured-hero quick button lists Bram, who is not yet healing, and a row already
			// under healing.
			Open(MAIN + "Anchor_TR/QuickButtonUI/Bottom/Btn00_InjuredHero", "HeroHealingPopup", @"NameLabel \[UILabel ""Bram""].*BtnLabel \[UILabel ""Healing""].*MessageLabel \[UILabel ""UnderHealing""]");
			m_Game.Click(ROWS + "[1]/Anchor_R/Offset/ButtonUI/Healing");
			// Starting the healing shows a timer and sends 1247.
			WaitFor("HeroHealingPopup", @"TimeLabel \[UILabel ""00:");
			Assert.Contains("1247", m_Game.Requests);

			m_Game.Click(ROWS + "[2]/Anchor_R/Offset/ButtonUI/Immediate");
			ConfirmAlert();
			// Finishing row 2 at once, after the alert, must remove every UnderHealing label and
			// send 1242.
			WaitFor("HeroHealingPopup", @"^((?!UnderHealing).)*$");
			Assert.Contains("1242", m_Game.Requests);
			Close("HeroHealingPopup");
		}

		[Fact]
		public void CompleteCollectionGivesItsReward()
		{
			// The collection is already complete, so its button offers the reward.
			Open(BUTTONS + "Collection", "CollectionPopup", @"TitleLabel \[UILabel ""Lord's Road""].*BtnLabel \[UILabel ""HeroCollectComplete""]");

			// Reward opens the result popup and sends 1278; Escape closes the result before the
			// collection closes.
			Open("GameMain/GameUIRoot/CollectionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/CollectionItemUI(Clone)/Anchor_R/Offset/ButtonUI/Reward", "CollectionResultPopup", @"TitleLabel \[UILabel ""Lord's Road""]\s+InfoLabel \[UILabel ""CollectCompleteMessage""]");
			Assert.Contains("1278", m_Game.Requests);
			m_Game.Player.Execute("key Escape");
			Close("CollectionPopup");
		}

		[Fact]
		public void HeroCommentsAreListedAndOneIsWritten()
		{
			const string WRITE = "GameMain/GameUIRoot/HeroCommentPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/";

			OpenCard(4, @"NameLabel \[UILabel ""Mira""]");
			// The board button on Mira's card lists the comments of two writers.
			Open("GameMain/GameUIRoot/HeroCardProfilePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/InfoPanel/Anchor_L/CommentUI/BoardBtn", "HeroCommentListPopup", @"NickNameLabel \[UILabel ""Corin""]\s+ContentsLabel \[UILabel ""Strong in the front line.""].*NickNameLabel \[UILabel ""Brenna""]");
			Open("GameMain/GameUIRoot/HeroCommentListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TR/Offset/ListBtnUI/WriteBtn", "HeroCommentPopup", "InputUI");
			// Types the text into the input object at that path.
			m_Game.Player.Execute("type " + WRITE + "InputUI Brave and loyal");
			m_Game.Click(WRITE + "ButtonUI/OK");

			// Writing sends 1901 and shows the success message in an alert, which is confirmed;
			// Escape then closes the comment list so that CloseCard finds the card.
			Assert.Contains("MsgLabel [UILabel \"HeroMentWriteSuccess\"]", m_Game.WaitForScreen("HeroMentWriteSuccess"));
			Assert.Contains("1901", m_Game.Requests);
			ConfirmAlert();
			m_Game.Player.Execute("key Escape");
			m_Game.Player.Wait(0.3f);
			CloseCard();
		}

		[Fact]
		public void SkillTransferAsksForTheSkillToCarryFirst()
		{
			OpenSkillTransfer();
			// OK is pressed with no skill chosen.
			m_Game.Click(SKILL_TRANS + "BaseUI(Clone)/ButtonUI/OK");

			Assert.Contains("MsgLabel [UILabel \"HeroSkillTransSelectMessage\"]", m_Game.WaitForScreen("HeroSkillTransSelectMessage"));
			// Only a message shows; the confirm popup must not open.
			Assert.DoesNotContain("HeroSkillTransConfirmPopup(Clone)", m_Game.Screen());
			ConfirmAlert();
			m_Game.Player.Execute("key Escape");
			m_Game.Player.Wait(0.3f);
			Close("TrainingHeroInfoPopup");
		}

		[Fact]
		public void TempleHiresTheOfferedHero()
		{
			// Mira can be hired, and each row also offers a change of hero.
			OpenBuilding("Land06", "TempleInfoPopup", @"BtnLabel \[UILabel ""CanHire""].*NameLabel \[UILabel ""Mira""].*BtnLabel \[UILabel ""HeroChange""]");

			// Hire sends 1252 before the new-hero popup's OK; afterwards Mira stays listed but is
			// no longer offered for hire.
			Open(TEMPLE + "HeroItemUI(Clone)[1]/Anchor_R/Offset/ButtonUI/Hire", "TempleNewHeroPopup", "PopupPanel");
			Assert.Contains("1252", m_Game.Requests);
			m_Game.Click("GameMain/GameUIRoot/TempleNewHeroPopup(Clone)/PopupPanel/Anchor_MM/Offset/ButtonUI/OKBtn");
			Assert.DoesNotContain("CanHire", WaitFor("TempleInfoPopup", "Mira"));
			Close("TempleInfoPopup");
		}
	}
}
