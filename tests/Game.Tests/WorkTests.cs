using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The jobs that set work going in the territory, on a game of their own: constructions, research, drills.
	/// </summary>
	public class WorkTests : PopupTests, IClassFixture<TerritoryGame>
	{
		public WorkTests(TerritoryGame territory) : base(territory.Game)
		{
		}

		[Fact]
		public void BuildingOnAnEmptyLandStartsTheConstruction()
		{
			Open(LANDS + "Land06", "BuildingPopup", @"BtnLabel \[UILabel ""CanBuild""]");
			m_Game.Click("GameMain/GameUIRoot/BuildingPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/BuildingItemPanel/BuildingItemUI(Clone)/Anchor_R/Offset/ButtonUI/Building");
			string screen = m_Game.WaitForScreen("UnderConstructionUI(Clone)");

			Assert.Contains("BuildingSprite [UISprite \"BLDG_BarracksPrimary_1\"]", screen);
		}

		[Fact]
		public void ResearchStartsOnATechOfTheLaboratory()
		{
			const string TECH = "GameMain/GameUIRoot/LaboratoryInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/TechItemPanel/TechItemUI(Clone)/Anchor_R/Offset/";

			m_Game.Click(LANDS + "Land05");
			Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "LaboratoryInfoPopup", "DestroyBuild");
			Open(Tab("LaboratoryInfoPopup", "Btn02"), "LaboratoryInfoPopup", @"BtnLabel \[UILabel ""CanResearch""]");
			Open(TECH + "ButtonUI/Research", "LaboratoryInfoPopup", @"InfoLabel \[UILabel ""UnderResearchingInfoWithTitle""]");
			Close("LaboratoryInfoPopup");
		}

		[Fact]
		public void DrillStartsInTheBarracks()
		{
			const string DRILL = "GameMain/GameUIRoot/ArmUnitDrillPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/DrillOK";

			m_Game.Click(LANDS + "Land03");
			Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "BarracksInfoPopup", @"BtnLabel \[UILabel ""CanDrill""]");
			Open("GameMain/GameUIRoot/BarracksInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/ArmItemUI(Clone)/Anchor_R/Offset/ButtonUI/Drill", "ArmUnitDrillPopup", @"DrillCountInput \[UIInput ""1""]");
			m_Game.Click(DRILL);
			WaitFor("BarracksInfoPopup", @"InfoLabel \[UILabel ""UnderDrillingInfo""]");
			Close("BarracksInfoPopup");
		}
	}
}
