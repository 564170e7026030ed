using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The shrine's tax office market (S3): its buy and sell tabs, on the shrine game.
	/// </summary>
	public class TaxOfficeTests : PopupTests, IClassFixture<ShrineGame>
	{
		private const string ROWS = "GameMain/GameUIRoot/TaxOfficeInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/MarketTab/";

		public TaxOfficeTests(ShrineGame shrine) : base(shrine.Game)
		{
		}

		[Fact]
		public void TaxOfficeBuysAndSellsResourcesForGold()
		{
			string row = ROWS + "MarketItemUI(Clone)[2]/";

			m_Game.Click("ShrineRoot(Clone)/ShrinePanel/ShrineUI/LandUI/Land02");
			Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", "TaxOfficeInfoPopup", "ShrineTaxRateCurrent");
			Open(Tab("TaxOfficeInfoPopup", "Btn02"), "TaxOfficeInfoPopup", @"TitleLabel \[UILabel ""ResFoodResBuy"".*TitleLabel \[UILabel ""ResWoodResBuy"".*TitleLabel \[UILabel ""ResIronResBuy""]");
			// Nothing chosen: Buy does nothing.
			m_Game.Click(row + "ButtonUI/Buy");
			Open(row + "ItemPanelUI/ItemPanel/ResourceItemUI(Clone)/ProfileUI/CommonShopItemProfileUI/ProfileSprite", "TaxOfficeInfoPopup", @"CountFromLabel \[UILabel ""500""]\s+CountToLabel \[UILabel ""1,000""]");
			m_Game.Click(row + "ButtonUI/Buy");
			m_Game.WaitForScreen("MsgLabel [UILabel \"BuyResourceConfirmMessage ResGold 500 ResWood 1,000\"]");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			m_Game.WaitForScreen("BuyResourceSucceedMessage");

			Assert.Contains("1801", m_Game.Requests);
			Open(Tab("TaxOfficeInfoPopup", "Btn03"), "TaxOfficeInfoPopup", @"TitleLabel \[UILabel ""ResFoodResCell"".*TitleLabel \[UILabel ""ResWoodResCell"".*TitleLabel \[UILabel ""ResIronResCell""]");
			Close("TaxOfficeInfoPopup");
		}
	}
}
