/*
 * Tests the army screens on one shared game that starts on the territory screen. ArmyGame edits
 * the hero list, injured unit, healing and tech replies before the start and logs in as a guest
 * once. xUnit keeps that one ArmyGame for all ArmyTests and disposes it after the last test, so
 * each test closes the popups it opens and leaves the territory screen for the next. Each test
 * reaches its popup through OpenTheInjured or OpenTheLordsTroops, then checks the screen text and
 * the request numbers sent.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// One game on the territory screen whose territory has two heroes besides its lord, injured units and a tech
	/// that allows one corps.
	/// </summary>
	public sealed class ArmyGame : IDisposable
	{
		public GameHost Game { get; } = new GameHost(data =>
		{
			// Both hero list replies get the same two extra heroes, so every screen listing heroes
			// shows them.
			foreach (string heroList in new[] { "1201", "1246" })
			{
				GameHost.EditReply(data, heroList, reply =>
				{
					JsonArray heroes = reply["HeroList"].AsArray();
					foreach (int hiredID in new[] { 9002, 9003 })
					{
						// Each extra hero is a deep copy of the first hero, with its own HiredID
						// and HeroID 102 at level 3.
						JsonNode hero = heroes[0].DeepClone();
						hero["HiredID"] = hiredID;
						hero["HeroID"] = 102;
						hero["Level"] = 3;
						heroes.Add(hero);
					}
				});
			}
			// Injured spearmen and archers; healing the archers leaves the spearmen.
			GameHost.EditReply(data, "1201", territory => territory["ArmUnitInjuredList"] = JsonNode.Parse("[{\"UnitType\": 1, \"UnitCount\": 30}, {\"UnitType\": 3, \"UnitCount\": 10}]"));
			// The healing reply keeps only the 30 spearmen, so after a heal the archers are gone.
			GameHost.EditReply(data, "1232", healing => healing["ArmUnitInjuredList"] = JsonNode.Parse("[{\"UnitType\": 1, \"UnitCount\": 30}]"));
			// This replaces the tech's effect list, and the next edit appends to it. In the other
			// order, the armor effect would be overwritten.
			GameHost.EditReply(data, "1104", techs => techs["TechDataList"][0]["EffectList"] = JsonNode.Parse("[{\"EffectType\": \"PlusCreateCorpsPoint\", \"EffectValue\": 1}]"));
			// The same tech adds 5 to the spearmen's armor, which counts for their heavy and magic armor alike.
			GameHost.EditReply(data, "1104", techs =>
			{
				techs["TechDataList"][0]["EffectList"].AsArray().Add(JsonNode.Parse("{\"EffectType\": \"PlusArmorPoint\", \"EffectValue\": 5}"));
				// Only unit type 1, the spearmen, receive the tech's effects.
				techs["TechDataList"][0]["EffecteeArmUnitList"] = JsonNode.Parse("[1]");
			});
			// Adds English texts for the two armor labels, so each label shows its key followed by
			// the value.
			File.AppendAllText(Path.Combine(data, "files", "Lang_English.txt"), "\nButton.ArmUnitHeavyDef=ArmUnitHeavyDef {0}\nButton.ArmUnitMagicDef=ArmUnitMagicDef {0}\n");
		});


		public ArmyGame()
		{
			// Logs in once here, so every test starts from the territory screen.
			Game.LogInAsGuest();
		}

		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>
	/// The army jobs: corps, units, healing and troops.
	/// </summary>
	public class ArmyTests : PopupTests, IClassFixture<ArmyGame>
	{
		private const string POPUPS = "GameMain/GameUIRoot/";
		private const string CORPS = POPUPS + "MilitaryCorpsPopup(Clone)/PopupPanel/ContentsUI/";
		private const string HEALING = POPUPS + "ArmHealingPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/";
		private const string CREATE = POPUPS + "CorpsCreatePopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/";

		public ArmyTests(ArmyGame army) : base(army.Game)
		{
		}

		[Fact]
		public void CorpsFormsUnderTheChosenCommander()
		{
			OpenTheLordsTroops();
			Open(CORPS + "Anchor_TR/Offset/ButtonUI/Create", "CorpsCreatePopup", @"NameLabel \[UILabel ""No Formation""]");
			Open(CREATE + "CorpUI/CommanderUI/CommanderBtn", "HeroSelectPopup", @"HeroCorpItemUI\(Clone\).*NameLabel \[UILabel ""Mira""].*HeroCorpItemUI\(Clone\)");
			m_Game.Click(POPUPS + "HeroSelectPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/HeroCorpItemUI(Clone)/Anchor_R/Offset/ButtonUI/SelectBtn");
			WaitFor("CorpsCreatePopup", @"FormationSprite \[UISprite ""Formation_1""].*FormationSprite \[UISprite ""Formation_9""]");
			Open(CREATE + "CorpUI/CommanderUI/FormationUI/BatchBtn", "CorpsCreatePopup", @"Slot9\s+EmptyUI\s+ArmMarkSprite \[UISprite ""Mark_Arm_Archery""]\s+LabelOffset\s+PositionLabel \[UILabel ""Back""]");
			Open(CREATE + "HeroUI/SummaryUI/CreateBtn", "AlertPopup", "HeroCorpsConfirm");
			m_Game.Click(POPUPS + "AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			// The corps popup is back, and the create popup is closed after request 3010.
			WaitFor("MilitaryCorpsPopup", "OKArmUnit");
			Assert.Contains("3010", m_Game.Requests);
			Assert.DoesNotContain("CorpsCreatePopup(Clone)", m_Game.Screen());
			Close("MilitaryCorpsPopup", true);
			Close("HeroActionPopup");
		}

		[Fact]
		public void InjuredArchersAreHealed()
		{
			OpenTheInjured();
			m_Game.Click(HEALING + "ArmHealingItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/Healing");
			// Expects the spearmen still listed and the archers gone, as the edited 1232 reply
			// gives.
			WaitFor("ArmHealingPopup", @"^(?!.*Archer).*NameLabel \[UILabel ""Spearman""]");
			Assert.Contains("1232", m_Game.Requests);
			Close("ArmHealingPopup");
		}

		[Fact]
		public void InjuredUnitsAreDismissed()
		{
			const string PROFILE = POPUPS + "ArmUnitProfilePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_L/";
			OpenTheInjured();
			Open(HEALING + "ArmHealingItemUI(Clone)/Anchor_L/Offset/ProfileUI/CommonArmUnitProfileUI/ProfileSprite", "ArmUnitProfilePopup", @"ConditionLabel \[UILabel "".*ReqBuilding");
			// The dismiss count starts at 0.
			Open(PROFILE + "ButtonUI/DeleteArmBtn", "ArmUnitProfilePopup", @"CountInput \[UIInput ""0""]\s+CountSlider \[UISlider 0]");
			// Dismissing 12 of the 30 injured spearmen leaves 18, which is the count checked after
			// confirming.
			m_Game.Player.Execute("type " + PROFILE + "DeleteArmUI/Contents/CountInput 12");
			Open(PROFILE + "DeleteArmUI/DeleteArmBtn", "AlertPopup", "ArmUnitDeleteMessage");
			m_Game.Click(POPUPS + "AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			WaitFor("ArmHealingPopup", @"NameLabel \[UILabel ""Spearman""]\s+CountLabel \[UILabel ""18""]");
			Assert.Contains("1233", m_Game.Requests);
			Close("ArmHealingPopup");
		}

		[Fact]
		public void UnitProfileCountsTheTechArmorBonus()
		{
			OpenTheInjured();
			// Each label includes the tech's 5 armor bonus, since the tech's unit list names the
			// spearmen.
			string popup = Open(HEALING + "ArmHealingItemUI(Clone)/Anchor_L/Offset/ProfileUI/CommonArmUnitProfileUI/ProfileSprite", "ArmUnitProfilePopup", "ArmUnitMagicDef");
			Assert.Contains("[UILabel \"ArmUnitHeavyDef 7\"]", popup);
			Assert.Contains("[UILabel \"ArmUnitMagicDef 6\"]", popup);
			Close("ArmUnitProfilePopup", true);
			Close("ArmHealingPopup");
		}

		[Fact]
		public void LordTakesAllTheTroops()
		{
			OpenTheLordsTroops();
			m_Game.Click(CORPS + "Anchor_TR/Offset/ButtonUI/AllSet");
			WaitFor("MilitaryCorpsPopup", @"HeroArmItemUI.*NameLabel \[UILabel ""Spearman""]\s+CountLabel \[UILabel ""120""].*NameLabel \[UILabel ""Archer""]\s+CountLabel \[UILabel ""40""]");
			m_Game.Click(CORPS + "Anchor_TR/Offset/ButtonUI/OK");
			// Polls up to 30 times at 0.1 seconds, about 3 seconds, for the popup to close after
			// OK.
			for (int i = 0; i < 30 && m_Game.Screen().Contains("MilitaryCorpsPopup(Clone)"); i++)
			{
				m_Game.Player.Wait(0.1f);
			}
			Assert.DoesNotContain("MilitaryCorpsPopup(Clone)", m_Game.Screen());
			Assert.Contains("1274", m_Game.Requests);
			Assert.Null(Engine.LastException);
			Close("HeroActionPopup");
		}

		[Fact]
		public void RenamedPresetCanBeChosen()
		{
			const string INPUT = POPUPS + "InputPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";
			const string SET = POPUPS + "ArmSettingPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/PopupUI/ContentsUI/";
			OpenTheLordsTroops();
			// Saves the current troops as a preset named Front. The list then shows it, and it is
			// renamed to Rear.
			Open(CORPS + "Anchor_TR/Offset/ButtonUI/Save", "InputPopup", "InputBGSprite");
			m_Game.Player.Execute("type " + INPUT + "InputUI/Input/InputBGSprite Front");
			m_Game.Click(INPUT + "ButtonUI/OK");
			Open(CORPS + "Anchor_TR/Offset/ButtonUI/List", "ArmSettingPopup", @"TitleLabel \[UILabel ""Front""]");
			Open(SET + "ArmSetSelectUI/ArmSetPanel/ArmSetItemUI(Clone)/Anchor_L/Offset/TitleUI/BGSprite", "InputPopup", "InputBGSprite");
			m_Game.Player.Execute("type " + INPUT + "InputUI/Input/InputBGSprite Rear");
			m_Game.Click(INPUT + "ButtonUI/OK");
			WaitFor("ArmSettingPopup", @"TitleLabel \[UILabel ""Rear""]");
			m_Game.Click(SET + "OK");
			m_Game.Player.Wait(0.5f);

			Assert.Null(Engine.LastException);
			Assert.DoesNotContain("ArmSettingPopup(Clone)", m_Game.Screen());
			Close("MilitaryCorpsPopup", true);
			Close("HeroActionPopup");
		}

		private void OpenTheInjured()
		{
			// The popup is taken as ready once the first entry's count shows the 30 injured
			// spearmen.
			Open(MAIN + "Anchor_TR/QuickButtonUI/Bottom/Btn01_InjuredUnit", "ArmHealingPopup", @"CountInput \[UIInput ""30""]");
		}

		private void OpenTheLordsTroops()
		{
			Open(BUTTONS + "Hero", "HeroActionPopup", "MilitaryCorps");
			// Opens the lord's troops from the first hero entry's deploy button.
			Open(POPUPS + "HeroActionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/HeroItemUI(Clone)/Anchor_R/Offset/InfoUI/Deploy/ArmUnitBtn", "MilitaryCorpsPopup", "OKArmUnit");
		}
	}
}
