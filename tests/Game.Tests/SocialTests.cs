using System.Linq;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The family, trade, mail and chat jobs, on one shared game on the territory screen.
	/// </summary>
	public class SocialTests : PopupTests, IClassFixture<TerritoryGame>
	{
		private const string ROOT = "GameMain/GameUIRoot/";
		private const string FAMILY = ROOT + "FamilyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/";
		private const string OK = ROOT + "AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";

		public SocialTests(TerritoryGame territory) : base(territory.Game)
		{
		}

		/// <summary>Opens the family popup from the diplomacy popup's family tab.</summary>
		private string OpenFamily()
		{
			Open(BUTTONS + "Trade", "DiplomacyPopup", "TradeItemUI");
			Open(Tab("DiplomacyPopup", "Btn02"), "DiplomacyPopup", "FamilyManager");
			return Open(ROOT + "DiplomacyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TR/Offset/ButtonUI/FamilyManager", "FamilyPopup", @"LordNameLabel \[UILabel ""Tamsin""]");
		}

		/// <summary>Runs frames until the server received the request, after the ones it had.</summary>
		private void WaitForRequest(int before, string protocolID)
		{
			for (int i = 0; i < 50 && !m_Game.Requests.Skip(before).Contains(protocolID); i++)
			{
				m_Game.Player.Wait(0.1f);
			}
			Assert.Contains(protocolID, m_Game.Requests.Skip(before));
		}

		private void CloseFamily()
		{
			Close("FamilyPopup");
			Close("DiplomacyPopup");
		}

		[Fact]
		public void FamilyPopupListsTheMembersUnderTheirTitles()
		{
			string popup = OpenFamily();

			Assert.Contains("LordNameLabel [UILabel \"FamilyTitleLordName\"]", popup);
			Assert.Contains("ContributionLabel [UILabel \"30\"]", popup);
			CloseFamily();
		}

		[Fact]
		public void FamilyRequestSendsTheName()
		{
			OpenFamily();
			Open(Tab("FamilyPopup", "Btn01"), "FamilyPopup", @"LordNameLabel \[UILabel ""Ilse""]");
			Open(FAMILY + "ButtonUI/FamilyReq", "FamilyRegPopup", "InputBGSprite");
			m_Game.Player.Execute("type " + ROOT + "FamilyRegPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/InputUI/Input/InputBGSprite Brenna");
			int before = m_Game.Requests.Count;
			m_Game.Click(ROOT + "FamilyRegPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK");
			WaitForRequest(before, "2310");
			WaitForRequest(before, "2302");
			Assert.Null(UnityEngine.Engine.LastException);
			CloseFamily();
		}

		[Fact]
		public void FamilyRequestIsApprovedFromTheRequestTab()
		{
			OpenFamily();
			Open(Tab("FamilyPopup", "Btn01"), "FamilyPopup", @"LordNameLabel \[UILabel ""Ilse""]");
			Open(FAMILY + "ItemPanel/FamilyRegItemUI(Clone)/Anchor_L/Offset/ActionUI/Response/ApproveBtn", "AlertPopup", "FamilyReqApproveMessage");
			int before = m_Game.Requests.Count;
			m_Game.Click(OK);
			WaitForRequest(before, "2311");
			WaitForRequest(before, "2302");
			Assert.Null(UnityEngine.Engine.LastException);
			CloseFamily();
		}

		[Fact]
		public void FamilyMemberIsRemovedAfterTheConfirm()
		{
			OpenFamily();
			m_Game.Click(FAMILY + "ItemPanel/FamilyListItemUI(Clone)/BGSprite");
			Open(FAMILY + "ButtonUI/FamilyDelete", "AlertPopup", "FamilyDeleteMessage");
			int before = m_Game.Requests.Count;
			m_Game.Click(OK);
			WaitForRequest(before, "2313");
			WaitForRequest(before, "2301");
			Assert.Null(UnityEngine.Engine.LastException);
			CloseFamily();
		}

		[Fact]
		public void FamilyMessageIsWrittenToTheFamily()
		{
			const string WRITE = ROOT + "MessageListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TM/Offset/WriteUI/";

			OpenFamily();
			string popup = Open(ROOT + "FamilyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TR/Offset/ButtonUI/FamilyMessage", "MessageListPopup", @"Label \[UILabel ""MsgFamily Guest""]");
			m_Game.Player.Execute("type " + WRITE + "Title/BGSprite Harvest");
			m_Game.Player.Execute("type " + WRITE + "Contents/BGSprite Bring grain");
			int before = m_Game.Requests.Count;
			m_Game.Click(ROOT + "MessageListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TR/Offset/WriteButtonUI/Send");
			WaitForRequest(before, "2316");
			Assert.Null(UnityEngine.Engine.LastException);
			Close("MessageListPopup");
			CloseFamily();
		}

		[Fact]
		public void TradeIsSentToTheNeighbour()
		{
			Open(BUTTONS + "Trade", "DiplomacyPopup", @"BtnLabel \[UILabel ""TradeQuickSale""]");
			int before = m_Game.Requests.Count;
			m_Game.Click(ROOT + "DiplomacyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/TradeItemUI(Clone)/Anchor_R/Offset/ButtonUI/Send");
			WaitFor("DiplomacyPopup", @"BtnLabel \[UILabel ""IsTrading""]");

			Assert.Contains("1290", m_Game.Requests.Skip(before));
			Close("DiplomacyPopup");
		}

		[Fact]
		public void TradePastItsQuickSaleTimeIsSoldQuickly()
		{
			string popup = Open(BUTTONS + "Trade", "DiplomacyPopup", @"DescLabel \[UILabel ""KingdomTradeCanQuickSale""]");
			Open(ROOT + "DiplomacyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/TradeItemUI(Clone)/Anchor_R/Offset/ButtonUI/QuickSale", "AlertPopup", "TradeQuickSaleTitle");
			int before = m_Game.Requests.Count;
			m_Game.Click(OK);
			popup = WaitFor("DiplomacyPopup", @"^(?!.*TradeQuickSale)");

			Assert.Contains("1289", m_Game.Requests.Skip(before));
			Close("DiplomacyPopup");
		}
	}
}
