/*
 * Buys and sells resources at the shrine's tax office through the shared popup helpers. Clicking
 * the shrine's land selects it, and the info button opens the popup. The buy tab's wood row then
 * makes a purchase, the sell tab is checked, and the popup closes.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The shrine's tax office market: its buy and sell tabs, on the shrine game.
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
			// The confirm text asks 500 gold for 1,000 wood, the same counts BuyOnMarketRow waits
			// for on the chosen row.
			BuyOnMarketRow("TaxOfficeInfoPopup", row, "BuyResourceConfirmMessage ResGold 500 ResWood 1,000");
			Open(Tab("TaxOfficeInfoPopup", "Btn03"), "TaxOfficeInfoPopup", @"TitleLabel \[UILabel ""ResFoodResCell"".*TitleLabel \[UILabel ""ResWoodResCell"".*TitleLabel \[UILabel ""ResIronResCell""]");
			Close("TaxOfficeInfoPopup");
		}
	}
}
