using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// One game whose current territory is a shrine: its lands hold the Shrine (with the lord), the Hellgate, the
	/// Tax Office and Delphi, and two more heroes wait there. The user has left the beginners' kingdom.
	/// </summary>
	public sealed class ShrineGame : IDisposable
	{
		public GameHost Game { get; } = new GameHost(data =>
		{
			string protocols = Path.Combine(data, "protocols");
			JsonNode territory = Read(protocols, "1201");
			territory["KingdomLandType"] = 1;
			territory["KingdomTaxRate"] = 0.05;
			foreach (JsonNode land in territory["LandList"].AsArray())
			{
				int id = (int)land["LandID"];
				land["BuildingType"] = id < 4 ? 12 + id : -1;
				land["BuildingLevel"] = id < 4 ? 1 : 0;
				land["BuildingStatus"] = id < 4 ? 1 : -1;
				if (id > 0)
				{
					land["HiredID"] = -1;
				}
			}
			JsonArray heroes = territory["HeroList"].AsArray();
			for (int level = 3; level <= 4; level++)
			{
				JsonNode hero = heroes[0].DeepClone();
				hero["HiredID"] = 8999 + level;
				hero["HeroID"] = 102;
				hero["Level"] = level;
				heroes.Add(hero);
			}
			File.WriteAllText(Path.Combine(protocols, "1201.json"), territory.ToJsonString());
			Replace(protocols, "1200", "\"KingdomLandType\": 0", "\"KingdomLandType\": 1");
			Replace(protocols, "1011", "\"KingdomType\": 0,", "\"KingdomType\": 1,");
		});

		public ShrineGame()
		{
			Game.LogInAsGuest();
		}

		private static JsonNode Read(string protocols, string id)
		{
			return JsonNode.Parse(File.ReadAllText(Path.Combine(protocols, id + ".json")));
		}

		private static void Replace(string protocols, string id, string text, string by)
		{
			string file = Path.Combine(protocols, id + ".json");
			File.WriteAllText(file, File.ReadAllText(file).Replace(text, by));
		}

		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>
	/// The shrine's buildings, each opened from its land's menu as a user would.
	/// </summary>
	public class ShrineTests : PopupTests, IClassFixture<ShrineGame>
	{
		private const string SHRINE_LANDS = "ShrineRoot(Clone)/ShrinePanel/ShrineUI/LandUI/";
		private const string TAX = "GameMain/GameUIRoot/TaxOfficeInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/";
		private const string DELPHI = "GameMain/GameUIRoot/DelphiInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/";
		private const string LORDS = "GameMain/GameUIRoot/ShrineInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/LordManagerUI/PanelUI/ItemPanel/";

		public ShrineTests(ShrineGame shrine) : base(shrine.Game)
		{
		}

		private string OpenBuilding(string land, string popupName, string pattern)
		{
			m_Game.Click(SHRINE_LANDS + land);
			return Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", popupName, pattern);
		}

		[Fact]
		public void ShrineInfoShowsTheBuildingAndItsLord()
		{
			OpenBuilding("Land00", "ShrineInfoPopup", @"NameLabel \[UILabel ""Shrine""].*DescLabel \[UILabel ""Shrine of the kingdom.""]");
			Open(Tab("ShrineInfoPopup", "Btn02"), "ShrineInfoPopup", @"TextLabel \[UILabel ""LordInfoLordName Guest""].*TextLabel \[UILabel ""LordInfoReputation 120""]");

			Assert.Contains("1207", m_Game.Requests);
			Close("ShrineInfoPopup");
		}

		[Fact]
		public void AppointingAHeroMakesHimTheShrinesLord()
		{
			OpenBuilding("Land00", "ShrineInfoPopup", "Shrine of the kingdom.");
			string popup = Open(Tab("ShrineInfoPopup", "Btn01"), "ShrineInfoPopup", @"NameLabel \[UILabel ""Mira""].*NameLabel \[UILabel ""Mira""]");

			Assert.DoesNotContain("\"Guest\"", popup);
			// The rows' military page weighs each hero against the lord.
			m_Game.Click(LORDS + "HeroItemUI(Clone)[2]/Anchor_M/Offset/TabUI/BGSprite");
			m_Game.Click(LORDS + "HeroItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/Hire");
			WaitFor("ShrineInfoPopup", @"NameLabel \[UILabel ""Guest""]");

			Assert.Contains("1253", m_Game.Requests);
			Close("ShrineInfoPopup");
		}

		[Fact]
		public void TaxRateIsSetAtTheTaxOffice()
		{
			OpenBuilding("Land02", "TaxOfficeInfoPopup", @"CurrentRateLabel \[UILabel ""ShrineTaxRateCurrent 5%""]\s+SelectRateLabel \[UILabel ""0%""]");
			// The rate's bounds come from buffs the shrine has none of: the slider gives 0.
			m_Game.Click(TAX + "InfoTab/TaxRateUI/Anchor_R/Offset/SetBtn");
			WaitFor("TaxOfficeInfoPopup", @"CurrentRateLabel \[UILabel ""ShrineTaxRateCurrent 0%""]");

			Assert.Contains("1701", m_Game.Requests);
			Close("TaxOfficeInfoPopup");
		}

		[Fact]
		public void TradeTaxIsCollectedFromANeighbour()
		{
			OpenBuilding("Land02", "TaxOfficeInfoPopup", "ShrineTaxRateCurrent");
			Open(Tab("TaxOfficeInfoPopup", "Btn01"), "TaxOfficeInfoPopup", @"TextLabel \[UILabel ""Brookfield \(1, 1, 13\)"".*TextLabel \[UILabel ""Millbrook \(1, 1, 14\)""]\s+TaxCount\s+LabelOffset\s+CountLabel \[UILabel ""120""]");
			m_Game.Click(TAX + "ItemPanel/TaxItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/Receive");
			// The gold taken changes the resources, which lists the taxes anew.
			m_Game.WaitForRequest("1731");
			WaitFor("TaxOfficeInfoPopup", @"CountLabel \[UILabel ""120""]");

			Assert.Contains("1731", m_Game.Requests);
			Close("TaxOfficeInfoPopup");
		}

		[Fact]
		public void DelphiPostsTheNoticeAndShowsThePromotion()
		{
			OpenBuilding("Land03", "DelphiInfoPopup", @"DescLabel \[UILabel ""Delphi of the shrine.""]");
			m_Game.Click(DELPHI + "InfoTab/NoticeUI/ButtonUI/Edit");
			m_Game.WaitForScreen("MsgLabel [UILabel \"ShrineNoticeConfirmMessage 1\"]");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			m_Game.WaitForScreen("InputPopup(Clone)");
			m_Game.Player.Execute("type GameMain/GameUIRoot/InputPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/InputUI/Input/InputBGSprite Toll is due at noon");
			m_Game.Click("GameMain/GameUIRoot/InputPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK");
			WaitFor("DelphiInfoPopup", @"NoticeLabel \[UILabel ""Toll is due at noon""]");
			Open(Tab("DelphiInfoPopup", "Btn01"), "DelphiInfoPopup", @"NoticeLabel \[UILabel ""Grain wanted at the shrine"".*EmptyTerrtoryLabel \[UILabel ""KingdomInfoEmpty 2""].*SettleUserLabel \[UILabel ""KingdomInfoSettleUser 4""]");

			Assert.Contains("1700", m_Game.Requests);
			Close("DelphiInfoPopup");
		}

		[Fact]
		public void HellgateQuestIsAccepted()
		{
			const string QUEST = "GameMain/GameUIRoot/HellgateInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/QuestItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/";

			OpenBuilding("Land01", "HellgateInfoPopup", @"DescLabel \[UILabel ""Hellgate of the shrine.""]");
			Open(Tab("HellgateInfoPopup", "Btn01"), "HellgateInfoPopup", @"NameLabel \[UILabel ""A New Territory"".*NameLabel \[UILabel ""Daily Supplies"".*BtnLabel \[UILabel ""Accept""]");
			m_Game.Click(QUEST + "Accept");
			WaitFor("HellgateInfoPopup", @"NameLabel \[UILabel ""Daily Supplies"".*Progress\s+LabelOffset\s+BtnLabel");

			Assert.Contains("1721", m_Game.Requests);
			Close("HellgateInfoPopup");
		}

		[Fact]
		public void HellgateExplorationShowsItsPartyToFill()
		{
			const string EXPLORE = "GameMain/GameUIRoot/HellgateInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ExploreTab/ItemPanel/Table/ExploreItemUI(Clone)/";

			OpenBuilding("Land01", "HellgateInfoPopup", "Hellgate of the shrine.");
			Open(Tab("HellgateInfoPopup", "Btn02"), "HellgateInfoPopup", @"ExploreItemUI\(Clone\).*NameLabel \[UILabel ""Hellgate""].*ExploreItemUI\(Clone\).*Select\s+LabelOffset");
			Open(EXPLORE + "Anchor_R/Offset/ButtonUI/Select", "HellgateInfoPopup", @"LeaderLabel \[UILabel ""ExploreLeader"".*BtnLabel \[UILabel ""SelectLeader"".*BtnLabel \[UILabel ""NeedExploreLeader""]");
			Close("HellgateInfoPopup");
		}
	}
}

