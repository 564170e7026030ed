using System;
using System.IO;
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
			// A hero's military page weighs every section that has units: the hero code table needs each one's battle coefficients.
			JsonNode heroCode = Read(protocols, "1102");
			JsonArray sections = heroCode["HeroSectionDataList"].AsArray();
			foreach (string section in new[] { "Cavalry", "Archery" })
			{
				JsonNode coef = sections[7].DeepClone();
				coef["ArmSection"] = section;
				sections.Add(coef);
			}
			File.WriteAllText(Path.Combine(protocols, "1102.json"), heroCode.ToJsonString());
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
	}
}
