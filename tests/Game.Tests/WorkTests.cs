/*
 * Tests of constructions, demolition, research, drills and other territory work, driven through
 * the UI like the other popup tests. WorkTests shares one TerritoryGame, while each OwnGameTests
 * test starts a GameHost of its own through StartGame and disposes it with using. StartGame's
 * optional callback gets the game's data copy, where EditReply changes the canned reply of a
 * protocol id. OwnGameTests derives from no popup class, so it reaches the popup helpers and path
 * constants through its nested Popups class, which derives from PopupTests and re-exposes them.
 * StartNewConstruction and OpenStateOfANewConstruction build on Land06 and open the state tab for
 * the construction tests.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The jobs that set work going in the territory, on a game of their own: constructions, research, drills.
	/// </summary>
	public class WorkTests : PopupTests, IClassFixture<TerritoryGame>
	{
		/// <summary>
		/// Build button of the building popup's first row; OwnGameTests reuses it through its own
		/// constant.
		/// </summary>
		internal const string BUILD_FIRST = "GameMain/GameUIRoot/BuildingPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/BuildingItemPanel/BuildingItemUI(Clone)/Anchor_R/Offset/ButtonUI/Building";
		/// <summary>
		/// Starts with (Clone) so it can follow a popup name: "WarehouseInfoPopup" + STATE gives
		/// "WarehouseInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/StateTab/CommonBuildingStateUI/".
		/// </summary>
		internal const string STATE = "(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/StateTab/CommonBuildingStateUI/";

		public WorkTests(TerritoryGame territory) : base(territory.Game)
		{
		}

		[Fact]
		public void BuildingOnAnEmptyLandStartsTheConstruction()
		{
			// Land06 is empty on this game; the popup text is kept to check which buildings it
			// offers.
			string popup = Open(LANDS + "Land06", "BuildingPopup", @"BtnLabel \[UILabel ""CanBuild""]");
			m_Game.Click(BUILD_FIRST);
			string screen = m_Game.WaitForScreen("UnderConstructionUI(Clone)");

			// The buildings that stand already (the Barracks, the Castle) are not offered again.
			Assert.DoesNotContain("Profile_BLDG_BarracksPrimary", popup);
			Assert.DoesNotContain("Profile_BLDG_Castle", popup);
			// The new building's node and its level 1 sprite must sit under Land06, after the
			// land's deco sprite.
			Assert.Matches(@"Land06\s+DecoSprite \S+ \S+\s+BarracksSecondary\(Clone\)\s+BuildingSprite \[UISprite ""BLDG_BarracksSecondary_1""]", screen);
		}

		[Fact]
		public void DemolishingABuildingEmptiesItsLand()
		{
			m_Game.Click(LANDS + "Land04");
			// On Land04 the menu's upgrade button opens the warehouse popup, waited on until its
			// destroy button shows.
			Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/UpgradeBtn", "WarehouseInfoPopup", "DestroyBtn");
			m_Game.Click("GameMain/GameUIRoot/WarehouseInfoPopup" + STATE + "CompleteUI/DestroyBtn");
			m_Game.WaitForScreen("DestroyBuildingMessage");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			string screen = m_Game.WaitForScreen("DestroyBuildUI(Clone)");

			// After the demolish the land holds only its base deco sprite and the destroy effect,
			// and the info popup has closed.
			Assert.Matches(@"Land04\s+DecoSprite \[UISprite ""LandDeco_Land04_0""]\s+DestroyBuildUI\(Clone\)", screen);
			Assert.DoesNotContain("WarehouseInfoPopup(Clone)", screen);
			// Clicking the land again opens the building popup, which now offers the warehouse as
			// a new building.
			Open(LANDS + "Land04", "BuildingPopup", @"NameLabel \[UILabel ""Warehouse""]");
			Close("BuildingPopup");
		}

		[Fact]
		public void ResearchStartsOnATechOfTheLaboratory()
		{
			const string TECH = "GameMain/GameUIRoot/LaboratoryInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/TechItemPanel/TechItemUI(Clone)/Anchor_R/Offset/";

			m_Game.Click(LANDS + "Land05");
			// The detail opens on the basic techs.
			Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "LaboratoryInfoPopup", @"NameLabel \[UILabel ""Agriculture""]");
			// Btn02 switches to a tab with a tech that can be researched.
			Open(Tab("LaboratoryInfoPopup", "Btn02"), "LaboratoryInfoPopup", @"BtnLabel \[UILabel ""CanResearch""]");
			// Starting research turns the row's info label to the researching state; no request id
			// is checked here.
			Open(TECH + "ButtonUI/Research", "LaboratoryInfoPopup", @"InfoLabel \[UILabel ""UnderResearchingInfoWithTitle""]");
			Close("LaboratoryInfoPopup");
		}

		[Fact]
		public void DrillStartsInTheBarracks()
		{
			const string DRILL = "GameMain/GameUIRoot/ArmUnitDrillPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/DrillOK";

			m_Game.Click(LANDS + "Land03");
			Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "BarracksInfoPopup", @"BtnLabel \[UILabel ""CanDrill""]");
			// The drill popup opens with a count of 1 in its input, which DrillOK then starts.
			Open("GameMain/GameUIRoot/BarracksInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/ArmItemUI(Clone)/Anchor_R/Offset/ButtonUI/Drill", "ArmUnitDrillPopup", @"DrillCountInput \[UIInput ""1""]");
			m_Game.Click(DRILL);
			WaitFor("BarracksInfoPopup", @"InfoLabel \[UILabel ""UnderDrillingInfo""]");
			Close("BarracksInfoPopup");
		}
	}

	/// <summary>
	/// The jobs that need a territory of their own or change what the other tests read, each on a game of
	/// its own (started and logged in by the test), since one game holds the engine and the data while it runs.
	/// </summary>
	public class OwnGameTests
	{
		/// <summary>
		/// OwnGameTests derives from no popup class, so its constants come from WorkTests and from
		/// Popups, which inherits them.
		/// </summary>
		private const string BUILD_FIRST = WorkTests.BUILD_FIRST;
		private const string STATE = WorkTests.STATE;
		private const string LANDS = Popups.LANDS_PATH;
		private const string MAIN = Popups.MAIN_PATH;
		private const string OK = "GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";
		/// <summary>
		/// The static TabPath method group becomes a delegate, so these tests call Tab just as
		/// PopupTests subclasses do.
		/// </summary>
		private static readonly Func<string, string, string> Tab = Popups.TabPath;

		[Fact]
		public void UpgradeOnTheStateTabStartsTheNextLevel()
		{
			using GameHost game = StartGame(data => GameHost.EditReply(data, "1211", reply => reply["BuildingLevel"] = 2));
			Popups popups = new Popups(game);
			game.Click(LANDS + "Land05");
			// The upgrade button opens the laboratory popup straight on its state tab, showing a
			// completed building's build button.
			popups.Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/UpgradeBtn", "LaboratoryInfoPopup", @"StateTab\s+CommonBuildingStateUI\s+CompleteUI\s+BuildBtn");
			game.Click("GameMain/GameUIRoot/LaboratoryInfoPopup" + STATE + "CompleteUI/BuildBtn");
			string screen = game.WaitForScreen("UnderConstructionUI(Clone)");

			// The name shows level 2 in a colour tag, from the edited 1211 reply, followed by the
			// construction marker; PopInfoUI may sit between them.
			Assert.Matches(@"NameLabel \[UILabel ""Laboratory  \[FFD94C\]2\[-\]""]\s+EmptySprite\s+(PopInfoUI\s+)?UnderConstructionUI", screen);
			Assert.Null(UnityEngine.Engine.LastException);
		}

		[Fact]
		public void FinishingAConstructionAtOnceCompletesIt()
		{
			// A construction of less than a minute costs one diamond: its Immediate button shows.
			using GameHost game = StartGame(data => GameHost.EditReply(data, "1211", reply => reply["BuildReqTime"] = 30));
			// The helper builds on Land06 and opens the state tab, where the Immediate button
			// finishes the construction.
			Popups popups = OpenStateOfANewConstruction(game);
			// Once the construction finishes at once, the state goes back to CompleteUI with its
			// build button, and 1215 must have been requested.
			popups.Open("GameMain/GameUIRoot/BarracksInfoPopup" + STATE + "UnderConstUI/ImmediateBtn", "BarracksInfoPopup", @"CompleteUI\s+BuildBtn");

			Assert.Contains("1215", game.Requests);
		}

		[Fact]
		public void CancellingANewConstructionEmptiesTheLand()
		{
			using GameHost game = StartGame(null);
			// No data edit: the default construction runs, and the cancel button is clicked with
			// no confirmation alert in between.
			OpenStateOfANewConstruction(game);
			game.Click("GameMain/GameUIRoot/BarracksInfoPopup" + STATE + "UnderConstUI/CancelBtn");
			string screen = game.WaitForScreen("MessageLabel [UILabel \"BuildingCancelComplete Stables\"]");

			// The land returns to its base deco with the destroy effect, and the state popup is
			// gone.
			Assert.Matches(@"Land06\s+DecoSprite \[UISprite ""LandDeco_Land06_0""]\s+DestroyBuildUI\(Clone\)", screen);
			Assert.DoesNotContain("BarracksInfoPopup(Clone)", screen);
			Assert.Null(UnityEngine.Engine.LastException);
		}

		[Fact]
		public void ShorteningAConstructionHalvesItsTime()
		{
			using GameHost game = StartGame(null);
			Popups popups = OpenStateOfANewConstruction(game);
			// Reduce halves the time left: the same construction lists about 00:10:00 in the
			// running tasks, so half is 00:05:00, and the pattern accepts 00:04:40 to 00:04:59 as
			// seconds pass.
			popups.Open("GameMain/GameUIRoot/BarracksInfoPopup" + STATE + "UnderConstUI/ReduceBtn", "BarracksInfoPopup", @"TimeLabel \[UILabel ""00:04:[45]\d""]");
		}

		[Fact]
		public void HeroGoesOnABuildingThatHasNone()
		{
			// Third deploy row of the castle popup's lord manager, which the wait below expects to
			// be the Barracks row.
			const string BARRACKS = "GameMain/GameUIRoot/CastleInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/LordManagerUI/PanelUI/ItemPanel/DeployItemUI(Clone)[3]/";

			// A second hero, standing by, in every hero list of the territory.
			using GameHost game = StartGame(data =>
			{
				foreach (string protocolID in new[] { "1201", "1244", "1246" })
				{
					GameHost.EditReply(data, protocolID, reply =>
					{
						// DeepClone copies the first hero so the new entry can take its own hired
						// and hero ids without changing the original.
						JsonNode hero = reply["HeroList"][0].DeepClone();
						hero["HiredID"] = 9002;
						hero["HeroID"] = 102;
						reply["HeroList"].AsArray().Add(hero);
					});
				}
			});
			Popups popups = new Popups(game);
			game.Click(LANDS + "Land00");
			// The castle popup must show the Barracks row with its message that a hero can be
			// deployed there.
			popups.Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "CastleInfoPopup", @"NameLabel \[UILabel ""Barracks""].*MessageLabel \[UILabel ""HeroDeployBuildingMessage""]");
			// ChangeBtn opens the hero selection list, waited on until the first hero's name
			// shows.
			popups.Open(BARRACKS + "Anchor_M/Offset/DeployUI/ButtonUI/ChangeBtn", "HeroSelectPopup", @"NameLabel \[UILabel ""Mira""]");
			// The second hero row is the one added by the data edit; its select button deploys it.
			game.Click("GameMain/GameUIRoot/HeroSelectPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/HeroItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/SelectBtn");
			// ((?!DeployItemUI).)* spans any text but the start of another row, so the release
			// button and the hero's name must both lie within the Barracks row.
			popups.WaitFor("CastleInfoPopup", @"NameLabel \[UILabel ""Barracks""]((?!DeployItemUI).)*ReleaseBtn((?!DeployItemUI).)*NameLabel \[UILabel ""Mira""]");

			Assert.Contains("3020", game.Requests);
		}

		[Fact]
		public void TerritoryListRenamesAndShieldsTheTerritory()
		{
			const string ITEM = "GameMain/GameUIRoot/TerritoryListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/TerritoryItemUI(Clone)/Anchor_M/Offset/PropertiesUI/";

			using GameHost game = StartGame(null);
			Popups popups = new Popups(game);
			// The label is matched on its leading name and a space, leaving the rest of the label
			// free.
			popups.Open(MAIN + "Anchor_TR/MainButtonUI/ButtonPanel/Territory", "TerritoryListPopup", @"TextLabel \[UILabel ""Ashford ");
			// The third page of the row holds the territory's functions.
			game.Click(ITEM + "BGSprite");
			// The first click turns the row to its next page, and this second click to the third,
			// waited on until FuncUI with Abandon shows.
			popups.Open(ITEM + "BGSprite", "TerritoryListPopup", @"FuncUI\s+Abandon");
			game.Click(ITEM + "FuncUI/Rename");
			// Renaming first asks to confirm a purchase, and only its OK opens the name input.
			game.WaitForScreen("BuyItemConfirmTitle");
			game.Click(OK);
			game.WaitForScreen("InputPopup(Clone)");
			game.Player.Execute("type GameMain/GameUIRoot/InputPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/InputUI/Input/InputBGSprite Eastmarch");
			game.Click("GameMain/GameUIRoot/InputPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK");
			popups.WaitFor("TerritoryListPopup", @"TextLabel \[UILabel ""Eastmarch ");
			game.Click(ITEM + "FuncUI/Shield/ButtonUI");
			game.WaitForScreen("BuyItemConfirmTitle");
			game.Click(OK);
			// The shield purchase goes through the same confirmation and then shows as a progress
			// on the row.
			popups.WaitFor("TerritoryListPopup", @"ShieldProgress");

			// Exactly two 1800 requests, matching the two confirmed purchases, renaming and
			// shielding.
			Assert.Equal(2, System.Linq.Enumerable.Count(game.Requests, id => id == "1800"));
		}

		[Fact]
		public void ResearchIsShortenedThenCancelled()
		{
			const string TECH = "GameMain/GameUIRoot/LaboratoryInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/TechItemPanel/TechItemUI(Clone)/";

			using GameHost game = StartGame(null);
			Popups popups = new Popups(game);
			game.Click(LANDS + "Land05");
			popups.Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "LaboratoryInfoPopup", @"BtnLabel \[UILabel ""CanResearch""]");
			// The research runs about ten minutes, so its timer shows 00:10 or 00:09.
			popups.Open(TECH + "Anchor_R/Offset/ButtonUI/Research", "LaboratoryInfoPopup", @"TimeLabel \[UILabel ""00:(10|09):\d\d""]");
			game.Click(TECH + "Anchor_R/Offset/ButtonUI/Reduce");
			// The reduce confirmation names 1 and 50%, and its OK leaves about half the time,
			// 00:04 or 00:05.
			game.WaitForScreen("MsgLabel [UILabel \"ReduceResearchMessage 1 50%\"]");
			popups.Open(OK, "LaboratoryInfoPopup", @"TimeLabel \[UILabel ""00:0[45]:\d\d""]");
			game.Click(TECH + "Anchor_M/Offset/CancelUI/Cancel");
			game.WaitForScreen("CancelTechResearchTitle");
			game.Click(OK);
			string screen = game.WaitForScreen("MessageLabel [UILabel \"ResearchCancelComplete Commerce\"]");

			// The cancelled tech's name is followed directly by its buff info, with no timer in
			// between.
			Assert.Matches(@"NameLabel \[UILabel ""Commerce""]\s+Anchor_M\s+Offset\s+BuffInfoUI", screen);
			Assert.Null(UnityEngine.Engine.LastException);
		}

		[Fact]
		public void LaboratoryKeepsAHiddenTechOnlyWhileItHasResearch()
		{
			// Both basic techs are out of view here (Farming Methods is at level 0): Agriculture's research
			// has completed, Commerce's has status None.
			using GameHost game = StartGame(data =>
			{
				GameHost.EditReply(data, "1104", reply =>
				{
					foreach (JsonNode tech in reply["TechDataList"].AsArray())
					{
						// Only category 1 techs get a view requirement: tech 3001 at level 1.
						if ((int)tech["TechCategory"] == 1)
						{
							tech["ViewTechList"] = JsonNode.Parse(@"[{""TechType"": 3001, ""TechLevel"": 1}]");
						}
					}
				});
				// The research list replaces whatever the 1201 reply had, with one entry for each
				// basic tech.
				GameHost.EditReply(data, "1201", reply => reply["TechResearchList"] = JsonNode.Parse(
					@"[{""TechType"": 2001, ""ResearchStatus"": 1, ""ResearchStartTime"": ""2025-01-01 09:00:00"", ""ResearchReqTime"": 120},
					   {""TechType"": 2002, ""ResearchStatus"": -1, ""ResearchStartTime"": ""2025-01-01 09:00:00"", ""ResearchReqTime"": 0}]"));
			});
			Popups popups = new Popups(game);
			game.Click(LANDS + "Land05");
			// Either name ends the wait, so the list is read as soon as it is drawn, whichever
			// tech it holds.
			string popup = popups.Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "LaboratoryInfoPopup", @"NameLabel \[UILabel ""(Agriculture|Commerce)""]");

			Assert.Contains("NameLabel [UILabel \"Agriculture\"]", popup);
			Assert.DoesNotContain("NameLabel [UILabel \"Commerce\"]", popup);
			Assert.Null(UnityEngine.Engine.LastException);
		}

		[Fact]
		public void VillageReportShowsItsCounts()
		{
			using GameHost game = StartGame(data => GameHost.EditReply(data, "1284", reply =>
			{
				// Deploy and patrol counts share one format and the present count has another, so
				// each number can be checked apart.
				reply["DeployReportCount"] = 2;
				reply["PatrolReportCount"] = 1;
				reply["PresentCount"] = 3;
			}));
			string screen = game.WaitForScreen("CountLabel [UILabel \"FeedReportCntFormat 2\"]");

			Assert.Contains("CountLabel [UILabel \"FeedReportCntFormat 1\"]", screen);
			Assert.Contains("CountLabel [UILabel \"FeedReportCntFormat2 3\"]", screen);
			Assert.Contains("1284", game.Requests);
			Assert.Null(UnityEngine.Engine.LastException);
		}

		[Fact]
		public void DailyRewardMailShowsItsGold()
		{
			using GameHost game = StartGame(data => GameHost.EditReply(data, "2002", mail =>
			{
				// The 2002 reply gets a mail image type and a single item entry; the detail must
				// then show the daily reward type.
				mail["MessageImageType"] = 28;
				mail["MessageItemList"] = JsonNode.Parse("[{\"MessageItemType\": 2, \"MessageItemCount\": 100}]");
			}));
			game.Click(MAIN + "Anchor_TL/EventButtonUI/Btn01_Mail");
			game.WaitForScreen("TitleLabel [UILabel \"Welcome to Ashford\"]");
			// The second message row, as in the shared mail tests.
			game.Click("GameMain/GameUIRoot/MessageListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/MessageItemUI(Clone)[2]/BGSprite");
			string screen = game.WaitForScreen("ContentsLabel [UILabel \"The granary is full; trade what you can spare.\"]");

			Assert.Contains("MsgTypeDailyReward", screen);
			Assert.Null(UnityEngine.Engine.LastException);
		}

		[Fact]
		public void RunningTasksListTheConstruction()
		{
			using GameHost game = StartGame(null);
			StartNewConstruction(game);
			// The quick button opens the list of running tasks.
			game.Click(MAIN + "Anchor_TR/QuickButtonUI/Top/Btn01_Building");
			string screen = game.WaitForScreen("QuickButtonTaskUI");

			// The task row must show the building's name, the construction info and a timer of
			// about ten minutes.
			Assert.Matches(@"TaskItemUI\(Clone\)\s+BGSprite\s+LabelOffset\s+TitleLabel \[UILabel ""Stables""]\s+DescLabel \[UILabel ""UnderConstructionInfo""]\s+TimeLabel \[UILabel ""00:(10|09):\d\d""]", screen);
			Assert.Null(UnityEngine.Engine.LastException);
		}

		[Fact]
		public void RunningTasksListStaysWhileItIsDragged()
		{
			using GameHost game = StartGame(null);
			StartNewConstruction(game);
			game.Click(MAIN + "Anchor_TR/QuickButtonUI/Top/Btn01_Building");
			game.WaitForScreen("TaskItemUI(Clone)");
			// Drags the task row by the offset 0, -20, then waits before checking that the list is
			// still shown.
			game.Drag(MAIN + "Anchor_MM/QuickButtonTaskUI/TaskItemParent/TaskItemUI(Clone)/BGSprite", "0 -20");
			game.Player.Wait(0.3f);

			Assert.Contains("TaskItemUI(Clone)", game.Screen());
			Assert.Null(UnityEngine.Engine.LastException);
		}

		[Fact]
		public void VisitingASecondTerritoryShowsIt()
		{
			// The data path is caught from the edit callback so a reply can be edited again once
			// the game runs.
			string data = null;
			using GameHost game = StartGame(copy =>
			{
				data = copy;
				GameHost.EditReply(copy, "1200", reply =>
				{
					// The copy of the first territory gets its own id, names, land and X address.
					JsonNode territory = reply["TerritoryList"][0].DeepClone();
					territory["TerritoryID"] = 5002;
					foreach (string name in new[] { "NameValue", "TerritoryNameValue", "LandNameValue" })
					{
						territory[name] = "\"Brookmere\"";
					}
					territory["LandID"] = 13;
					territory["AddrX"] = 5;
					reply["TerritoryList"].AsArray().Add(territory);
				});
			});
			// The server answers the territory's information with the second territory from now on.
			GameHost.EditReply(data, "1201", reply =>
			{
				reply["TerritoryID"] = 5002;
				reply["NameValue"] = "\"Brookmere\"";
			});
			Popups popups = new Popups(game);
			// The list must show both territories, the first before the added one.
			popups.Open(MAIN + "Anchor_TR/MainButtonUI/ButtonPanel/Territory", "TerritoryListPopup", @"TextLabel \[UILabel ""Ashford .*TextLabel \[UILabel ""Brookmere ");
			game.Click("GameMain/GameUIRoot/TerritoryListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/TerritoryItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/Visit");
			// The trailing newline ends the match at the label, so it must hold the second
			// territory's name alone.
			game.WaitForScreen("NameLabel [UILabel \"Brookmere\"]\n");

			Assert.Contains("1204", game.Requests);
			Assert.Null(UnityEngine.Engine.LastException);
		}

		[Fact]
		public void NeighboursSendingWithEqualProgressAreListedByPreference()
		{
			// Both neighbours get a trade sent long ago (progress 1 each); Brookfield, listed first, is now the preferred one.
			using GameHost game = StartGame(data => GameHost.EditReply(data, "1280", reply =>
			{
				reply["NeighborList"][0]["PreferPoint"] = 30;
				// The added trade copies the first, with its own id and the second neighbour's
				// territory, so both neighbours send an equal trade.
				JsonNode trade = reply["TradeList"][0].DeepClone();
				trade["TradeID"] = 702;
				trade["RTerritoryID"] = 5002;
				reply["TradeList"].AsArray().Add(trade);
			}));
			Popups popups = new Popups(game);
			// The wait needs two quick-sale labels, so both trade rows are drawn before their
			// order is checked.
			string popup = popups.Open(MAIN + "Anchor_TR/MainButtonUI/ButtonPanel/Trade", "DiplomacyPopup", @"BtnLabel \[UILabel ""TradeQuickSale"".*BtnLabel \[UILabel ""TradeQuickSale""");

			// Brookfield's row (PreferPoint 30) comes before Millbrook's (20).
			Assert.Matches(@"(?s)TextLabel \[UILabel ""Brookfield .*TextLabel \[UILabel ""Millbrook ", popup);
			Assert.Null(UnityEngine.Engine.LastException);
		}

		[Fact]
		public void WarehouseShowsTheProtectedAmounts()
		{
			// The warehouse's first level protects 1,000 of each resource.
			using GameHost game = StartGame(data => GameHost.EditReply(data, "1101", reply =>
			{
				foreach (JsonNode building in reply["BuildingDataList"].AsArray())
				{
					// Only the warehouse's first level gets the protected-storage effect.
					if ((string)building["BuildingType"] == "Warehouse")
					{
						building["LevelDataList"][0]["EffectList"] = JsonNode.Parse(@"[{""EffectType"": ""ResSecretStorageCount"", ""EffectValue"": 1000.0, ""DescriptionFmID"": 0}]");
					}
				}
			}));
			Popups popups = new Popups(game);
			game.Click(LANDS + "Land04");
			popups.Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "WarehouseInfoPopup", "ResEarth");
			// Btn03 lists the resources: 3,000 wood with 1,000 protected leaves 3,000 - 1,000 =
			// 2,000 unprotected.
			popups.Open(Tab("WarehouseInfoPopup", "Btn03"), "WarehouseInfoPopup", @"NameLabel \[UILabel ""ResWood""]\s+CountLabel \[UILabel ""3,000""]\s+ProtectLabel \[UILabel ""ResInfoProtectFormat 1,000""]\s+UnprotectLabel \[UILabel ""ResInfoUnprotectFormat 2,000""]");
		}

		/// <summary>A game of the test's own, on the territory screen.</summary>
		internal static GameHost StartGame(Action<string> editData)
		{
			// editData may be null for the default data; a callback changes the game's data copy
			// through EditReply.
			GameHost game = new GameHost(editData);
			// Login leaves the game on the territory screen, where every test here starts.
			game.LogInAsGuest();
			return game;
		}


		/// <summary>
		/// Builds the first building offered on the empty Land06 and opens the State tab of its info popup.
		/// </summary>
		private static Popups OpenStateOfANewConstruction(GameHost game)
		{
			Popups popups = StartNewConstruction(game);
			// Clicking the land after the build opens its menu, whose info button leads to the
			// barracks popup.
			game.Click(LANDS + "Land06");
			popups.Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "BarracksInfoPopup", "CommonTabbedFrameUI");
			// Btn00 is the state tab, waited on until the construction's progress bar shows.
			popups.Open(Tab("BarracksInfoPopup", "Btn00"), "BarracksInfoPopup", @"UnderConstUI\s+ProgressBar");
			return popups;
		}

		/// <summary>Builds the first building offered on the empty Land06.</summary>
		private static Popups StartNewConstruction(GameHost game)
		{
			Popups popups = new Popups(game);
			popups.Open(LANDS + "Land06", "BuildingPopup", @"BtnLabel \[UILabel ""CanBuild""]");
			game.Click(BUILD_FIRST);
			game.WaitForScreen("UnderConstructionUI(Clone)");
			return popups;
		}

		/// <summary>The popup helpers on a game of the test's own.</summary>
		internal sealed class Popups : PopupTests
		{
			public Popups(GameHost game) : base(game)
			{
			}

			/// <summary>
			/// Constants inherited from PopupTests, published again for OwnGameTests, which does
			/// not inherit them.
			/// </summary>
			public const string LANDS_PATH = LANDS;
			public const string MAIN_PATH = MAIN;

			/// <summary>
			/// Static wrapper around the base's Tab helper, which OwnGameTests turns into a
			/// delegate.
			/// </summary>
			public static string TabPath(string popupName, string button)
			{
				return Tab(popupName, button);
			}

			/// <summary>
			/// new hides the base Open with a public method that forwards to it, so code outside
			/// PopupTests can call it on a Popups instance.
			/// </summary>
			public new string Open(string path, string popupName, string pattern)
			{
				return base.Open(path, popupName, pattern);
			}

			/// <summary>
			/// Same forwarding as Open, for waiting on a popup already opened.
			/// </summary>
			public new string WaitFor(string popupName, string pattern)
			{
				return base.WaitFor(popupName, pattern);
			}
		}
	}
}
