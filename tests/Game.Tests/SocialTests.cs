/*
 * UI tests for the family, trade, chat and mail popups and for a family visit, driven by clicking
 * paths in the game's screen tree, waiting for a popup whose text matches a regular expression,
 * and checking which request ids the game sent. SocialTests shares one TerritoryGame across its
 * tests, so most tests close the popups they opened and leave the territory screen for the next
 * one; FamilyVisitTests uses a KingdomGame fixture instead. Before each click that should send a
 * request, a test records Requests.Count and then waits or asserts only on the ids after that
 * index. OpenFamily, TypeFamilyRequest and OpenSecondMessage chain the opening steps that several
 * tests share.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The family, trade, mail and chat jobs, on one shared game on the territory screen.
	/// </summary>
	public class SocialTests : PopupTests, IClassFixture<TerritoryGame>
	{
		/// <summary>
		/// Prefix of every popup path under the UI root; a popup instance is addressed by its name
		/// plus (Clone), as the paths below show.
		/// </summary>
		private const string ROOT = "GameMain/GameUIRoot/";
		/// <summary>
		/// Top-left content node of the family popup, to which the family tests append their button
		/// and item-panel paths.
		/// </summary>
		private const string FAMILY = ROOT + "FamilyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/";
		private const string OK = ROOT + "AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";
		private const string MAIL = ROOT + "MessageListPopup(Clone)/PopupPanel/ContentsUI/";
		/// <summary>
		/// Built on MAIN from the base class: the chat preview on the main screen, whose click
		/// opens the chatting popup.
		/// </summary>
		private const string CHAT = MAIN + "Anchor_TL/ChattingPreviewUI/BGSprite";

		/// <summary>
		/// The class fixture's single game goes to the base, so every test here drives the same
		/// running game and sees the state earlier tests left.
		/// </summary>
		public SocialTests(TerritoryGame territory) : base(territory.Game)
		{
		}

		/// <summary>Opens the family popup from the diplomacy popup's family tab.</summary>
		private string OpenFamily()
		{
			// Each Open clicks a path and waits for the named popup to match the pattern, and
			// these three steps must run in this order, since each button only exists in the popup
			// opened before it.
			Open(BUTTONS + "Trade", "DiplomacyPopup", "TradeItemUI");
			Open(Tab("DiplomacyPopup", "Btn02"), "DiplomacyPopup", "FamilyManager");
			// The pattern is a regular expression, so the label's bracket is escaped; the family
			// popup's text is returned for callers to assert on.
			return Open(ROOT + "DiplomacyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TR/Offset/ButtonUI/FamilyManager", "FamilyPopup", @"LordNameLabel \[UILabel ""Tamsin""]");
		}

		/// <summary>Opens the family popup's request tab and types a name into its request popup.</summary>
		private void TypeFamilyRequest(string name)
		{
			OpenFamily();
			// Btn01 switches to the request tab, and the wait on a row label keeps the request
			// button below from being clicked before the tab is drawn.
			Open(Tab("FamilyPopup", "Btn01"), "FamilyPopup", @"LordNameLabel \[UILabel ""Ilse""]");
			Open(FAMILY + "ButtonUI/FamilyReq", "FamilyRegPopup", "InputBGSprite");
			// Typing goes through the player's text command on the input's sprite; the name stays
			// unsent until a caller clicks the request popup's OK.
			m_Game.Player.Execute("type " + ROOT + "FamilyRegPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/InputUI/Input/InputBGSprite " + name);
		}

		/// <summary>Runs frames until the server received the request, after the ones it had.</summary>
		private void CloseFamily()
		{
			// The family popup is closed before the diplomacy popup it was opened from, returning
			// to the territory screen for the next test on the shared game.
			Close("FamilyPopup");
			Close("DiplomacyPopup");
		}

		[Fact]
		public void FamilyBonusDiamondsAreCollected()
		{
			Open(BUTTONS + "Trade", "DiplomacyPopup", "TradeItemUI");
			// The family tab is waited on until a +5 count shows; the plus is escaped because the
			// pattern is a regular expression.
			Open(Tab("DiplomacyPopup", "Btn02"), "DiplomacyPopup", @"CountLabel \[UILabel ""\+5""]");
			// The count taken before the click lets WaitForRequest look only at requests sent
			// after it, so an earlier request with the same id cannot satisfy the wait.
			int before = m_Game.Requests.Count;
			m_Game.Click(ROOT + "DiplomacyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/FamilyItemUI(Clone)/Anchor_R/Offset/ButtonUI/Receive");
			m_Game.WaitForRequest("2314", after: before);
			// Matched as literal text, newline and indentation included, so the count must be the
			// Diamond node's own label.
			m_Game.WaitForScreen("Diamond\n            LabelOffset\n              CountLabel [UILabel \"55\"]");
			// The engine must have recorded no exception while these steps ran.
			Assert.Null(UnityEngine.Engine.LastException);
			Close("DiplomacyPopup");
		}

		[Fact]
		public void FamilyPopupListsTheMembersUnderTheirTitles()
		{
			string popup = OpenFamily();

			// The text returned by OpenFamily must hold the title row's label and a member
			// contribution of 30.
			Assert.Contains("LordNameLabel [UILabel \"FamilyTitleLordName\"]", popup);
			Assert.Contains("ContributionLabel [UILabel \"30\"]", popup);
			CloseFamily();
		}

		[Fact]
		public void FamilyRequestSendsTheName()
		{
			TypeFamilyRequest("Brenna");
			int before = m_Game.Requests.Count;
			m_Game.Click(ROOT + "FamilyRegPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK");
			// Both ids must come after the click; their relative order is not checked, since each
			// wait starts from the same index.
			m_Game.WaitForRequest("2310", after: before);
			m_Game.WaitForRequest("2302", after: before);
			Assert.Null(UnityEngine.Engine.LastException);
			CloseFamily();
		}

		[Fact]
		public void FamilyRequestToOneselfIsRefusedBeforeAnyRequest()
		{
			// The player's own name, as the chat lines show it, so the request is aimed at the
			// player.
			TypeFamilyRequest("Guest");
			int before = m_Game.Requests.Count;
			Open(ROOT + "FamilyRegPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK", "AlertPopup", "NotReqMySelfFamilyMessage");

			// Skip(before) limits the check to the requests since the OK click, so the refusal has
			// to come from the client's alert alone.
			Assert.DoesNotContain("2310", m_Game.Requests.Skip(before));
			// The alert is dismissed before the family popups are closed.
			m_Game.Click(OK);
			CloseFamily();
		}

		[Fact]
		public void FamilyRequestIsApprovedFromTheRequestTab()
		{
			OpenFamily();
			Open(Tab("FamilyPopup", "Btn01"), "FamilyPopup", @"LordNameLabel \[UILabel ""Ilse""]");
			// [2] picks the second request row, and its approve button first asks for confirmation
			// in an alert.
			Open(FAMILY + "ItemPanel/FamilyRegItemUI(Clone)[2]/Anchor_L/Offset/ActionUI/Response/ApproveBtn", "AlertPopup", "FamilyReqApproveMessage");
			int before = m_Game.Requests.Count;
			m_Game.Click(OK);
			m_Game.WaitForRequest("2311", after: before);
			m_Game.WaitForRequest("2302", after: before);
			Assert.Null(UnityEngine.Engine.LastException);
			CloseFamily();
		}

		[Fact]
		public void FamilyMemberIsRemovedAfterTheConfirm()
		{
			OpenFamily();
			// Selecting the second member row first gives the delete button its target.
			m_Game.Click(FAMILY + "ItemPanel/FamilyListItemUI(Clone)[2]/BGSprite");
			Open(FAMILY + "ButtonUI/FamilyDelete", "AlertPopup", "FamilyDeleteMessage");
			int before = m_Game.Requests.Count;
			m_Game.Click(OK);
			m_Game.WaitForRequest("2313", after: before);
			m_Game.WaitForRequest("2301", after: before);
			Assert.Null(UnityEngine.Engine.LastException);
			CloseFamily();
		}

		[Fact]
		public void FamilyMessageIsWrittenToTheFamily()
		{
			// Write form of the message list popup that the family popup opens.
			const string WRITE = ROOT + "MessageListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TM/Offset/WriteUI/";

			OpenFamily();
			// The message popup's label must name the family of the guest as addressee.
			string popup = Open(ROOT + "FamilyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TR/Offset/ButtonUI/FamilyMessage", "MessageListPopup", @"Label \[UILabel ""MsgFamily Guest""]");
			m_Game.Player.Execute("type " + WRITE + "Title/BGSprite Harvest");
			m_Game.Player.Execute("type " + WRITE + "Contents/BGSprite Bring grain");
			int before = m_Game.Requests.Count;
			m_Game.Click(ROOT + "MessageListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TR/Offset/WriteButtonUI/Send");
			m_Game.WaitForRequest("2316", after: before);
			Assert.Null(UnityEngine.Engine.LastException);
			// The message popup sits above the family popups, so it is closed first.
			Close("MessageListPopup");
			CloseFamily();
		}

		[Fact]
		public void TradePromotionsListTheTradersAndTheirMessages()
		{
			Open(BUTTONS + "Trade", "DiplomacyPopup", "TradeItemUI");
			// Btn01 is the promotions tab; the wait is on one trader's message, and the returned
			// text is checked for another.
			string popup = Open(Tab("DiplomacyPopup", "Btn01"), "DiplomacyPopup", @"DescLabel \[UILabel ""Timber wanted.""]");

			Assert.Contains("DescLabel [UILabel \"Iron for grain at fair rates.\"]", popup);
			Close("DiplomacyPopup");
		}

		[Fact]
		public void TradeIsSentToTheNeighbour()
		{
			// The popup is waited on until a row offers TradeQuickSale, so a trade row is drawn
			// before Send is clicked.
			Open(BUTTONS + "Trade", "DiplomacyPopup", @"BtnLabel \[UILabel ""TradeQuickSale""]");
			int before = m_Game.Requests.Count;
			m_Game.Click(ROOT + "DiplomacyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/TradeItemUI(Clone)/Anchor_R/Offset/ButtonUI/Send");
			// The row's button label turns to IsTrading, and only then are the requests since the
			// click searched for 1290.
			WaitFor("DiplomacyPopup", @"BtnLabel \[UILabel ""IsTrading""]");

			Assert.Contains("1290", m_Game.Requests.Skip(before));
			Close("DiplomacyPopup");
		}

		[Fact]
		public void TradePastItsQuickSaleTimeIsSoldQuickly()
		{
			// The wait needs the quick-sale description, so the popup holds a row past its
			// quick-sale time.
			string popup = Open(BUTTONS + "Trade", "DiplomacyPopup", @"DescLabel \[UILabel ""KingdomTradeCanQuickSale""]");
			// Quick sale on the second trade row asks for confirmation in an alert before anything
			// is sent.
			Open(ROOT + "DiplomacyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/TradeItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/QuickSale", "AlertPopup", "TradeQuickSaleTitle");
			int before = m_Game.Requests.Count;
			m_Game.Click(OK);
			popup = WaitFor("DiplomacyPopup", @"^(?!.*TradeQuickSale)");

			Assert.Contains("1289", m_Game.Requests.Skip(before));
			Close("DiplomacyPopup");
		}
			[Fact]
		public void ChatShowsTheLinesOfEachChannelAndSendsOne()
		{
			const string INPUT = ROOT + "ChattingPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/InputUI/";

			// The first wait needs the default channel's fully formatted line, colour tags and
			// time included.
			Open(CHAT, "ChattingPopup", @"MessageLabel \[UILabel ""\uFEFF\[ Brenna ] ChatMessageFormat \[FFFFFF]Grain for iron, anyone\?\[-] \[999999]18:00\[-]""]");
			// Btn01 switches to the kingdom channel.
			Open(Tab("ChattingPopup", "Btn01"), "ChattingPopup", @"\[ Neighbour ] ChatMessageKingdomFormat \[FFFFFF]Welcome to Greenvale.\[-]");
			// The input's submit sends the line (ChattingPopupContentsUI.InputSubmit), as the send button does.
			int before = m_Game.Requests.Count;
			m_Game.Player.Execute("type " + INPUT + "InputLabelUI/ContentsInput Iron for grain");
			// \w+ accepts any colour code on the player's own line, while the text between the
			// tags must be what was typed.
			WaitFor("ChattingPopup", @"\[ Guest ] ChatMessageKingdomFormat \[\w+]Iron for grain\[-]");

			Assert.Contains("12510", m_Game.Requests.Skip(before));
			Close("ChattingPopup");
		}

		[Fact]
		public void ChatLineOpensItsUsersActions()
		{
			// Any MessageLabel is enough here; the Btn00 tab then waits for a known line.
			Open(CHAT, "ChattingPopup", "MessageLabel");
			Open(Tab("ChattingPopup", "Btn00"), "ChattingPopup", "Grain for iron");
			int before = m_Game.Requests.Count;
			// The second chat row opens the user management popup, which is waited on until it
			// shows the line's author.
			Open(ROOT + "ChattingPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel(Clone)/ChattingItemUI(Clone)[2]/BGSprite", "ChattingUserMngPopup", "Brenna");

			// Opening a user's actions sends 2520, looked for only among the requests since the
			// click.
			Assert.Contains("2520", m_Game.Requests.Skip(before));
		}

		[Fact]
		public void ChatBlockKeepsTheOtherChannelsLines()
		{
			const string ITEMS = ROOT + "ChattingPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel(Clone)/";

			Open(CHAT, "ChattingPopup", "MessageLabel");
			Open(Tab("ChattingPopup", "Btn01"), "ChattingPopup", "Welcome to Greenvale");
			// Both channels are drawn before the block, so the later kingdom tab check shows their
			// lines after the refill.
			Open(Tab("ChattingPopup", "Btn00"), "ChattingPopup", "I have iron to spare");
			// Blocking Corin on the common tab refills every channel's panel (ChattingPopupContentsUI.UpdateBlackListUser).
			Open(ITEMS + "ChattingItemUI(Clone)[4]/BGSprite", "ChattingUserMngPopup", @"NameLabel \[UILabel ""Corin""]");
			m_Game.Click(ROOT + "ChattingUserMngPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ManageUI/ButtonUI/BlockUI");
			// The pattern asks for the blocked line to be gone while the other line stays.
			WaitFor("ChattingPopup", @"^(?!.*iron to spare).*Grain for iron");
			// Escape dismisses the user management popup, and the short wait lets it close before
			// the screen is checked.
			m_Game.Player.Execute("key Escape");
			m_Game.Player.Wait(0.3f);
			Assert.DoesNotContain("ChattingUserMngPopup(Clone)", m_Game.Screen());

			// The kingdom tab, hidden during the block, shows its earlier line again.
			Open(Tab("ChattingPopup", "Btn01"), "ChattingPopup", @"\[ Neighbour ] ChatMessageKingdomFormat \[FFFFFF]Welcome to Greenvale.\[-]");
			Close("ChattingPopup");
		}
			/// <summary>Opens the mailbox and the second message's detail.</summary>
		private void OpenSecondMessage()
		{
			// The mailbox opens from the event button, waited on until the first message's title
			// shows.
			Open(EVENTS + "Btn01_Mail", "MessageListPopup", @"TitleLabel \[UILabel ""Welcome to Ashford""]");
			// [2] selects the second message row, whose detail must show that message's contents.
			Open(MAIL + "Anchor_TL/Offset/ItemPanel/MessageItemUI(Clone)[2]/BGSprite", "MessageDetailPopup", @"ContentsLabel \[UILabel ""The granary is full; trade what you can spare.""]");
		}

		[Fact]
		public void MailDetailShowsTheSecondMessage()
		{
			OpenSecondMessage();

			// The detail also holds a contents label with the sender's name.
			Assert.Contains("ContentsLabel [UILabel \"Brenna\"]", m_Game.Screen());
			Close("MessageDetailPopup", true);
			Close("MessageListPopup");
		}

		[Fact]
		public void MailIsWrittenToAPlayer()
		{
			const string WRITE = MAIL + "Anchor_TM/Offset/WriteUI/";

			Open(EVENTS + "Btn01_Mail", "MessageListPopup", "Welcome to Ashford");
			// Btn00 is the write tab, whose form is waited on before any typing.
			Open(Tab("MessageListPopup", "Btn00"), "MessageListPopup", "WriteUI");
			m_Game.Player.Execute("type " + WRITE + "Receiver/BGSprite Brenna");
			m_Game.Player.Execute("type " + WRITE + "Title/BGSprite Iron");
			m_Game.Player.Execute("type " + WRITE + "Contents/BGSprite Two carts of iron");
			int before = m_Game.Requests.Count;
			m_Game.Click(MAIL + "Anchor_TR/Offset/WriteButtonUI/Send");
			m_Game.WaitForRequest("2010", after: before);
			Assert.Null(UnityEngine.Engine.LastException);
			Close("MessageListPopup");
		}

		[Fact]
		public void MailIsKeptFromItsDetail()
		{
			OpenSecondMessage();
			int before = m_Game.Requests.Count;
			m_Game.Click(ROOT + "MessageDetailPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/Keep");
			m_Game.WaitForRequest("2021", after: before);
			Assert.Null(UnityEngine.Engine.LastException);
			m_Game.Player.Wait(0.3f);
			Close("MessageListPopup");
		}

		[Fact]
		public void MailCheckedInTheListIsDeleted()
		{
			Open(EVENTS + "Btn01_Mail", "MessageListPopup", "Welcome to Ashford");
			// Ticking the second row's check box selects it for DeleteSelected.
			m_Game.Click(MAIL + "Anchor_TL/Offset/ItemPanel/MessageItemUI(Clone)[2]/Anchor_L/Offset/CheckBox");
			int before = m_Game.Requests.Count;
			m_Game.Click(MAIL + "Anchor_TR/Offset/ListButtonUI/DeleteSelected");
			m_Game.WaitForRequest("2011", after: before);
			Assert.Null(UnityEngine.Engine.LastException);
			Close("MessageListPopup");
		}

		[Fact]
		public void MailGiftIsClaimedFromTheList()
		{
			Open(EVENTS + "Btn01_Mail", "MessageListPopup", "Welcome to Ashford");
			int before = m_Game.Requests.Count;
			// The gift button on the first message row claims its attachment, and 2003 must follow
			// the click.
			m_Game.Click(MAIL + "Anchor_TL/Offset/ItemPanel/MessageItemUI(Clone)/Anchor_R/Offset/ButtonUI/Gift");
			m_Game.WaitForRequest("2003", after: before);
			Assert.Null(UnityEngine.Engine.LastException);
			Close("MessageListPopup");
		}

		[Fact]
		public void MailIsForwardedToAPlayer()
		{
			const string FORWARD = ROOT + "ForwardInputPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";

			OpenSecondMessage();
			// The detail's Forward button opens an input popup for the receiver's name.
			Open(ROOT + "MessageDetailPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/TopButtonUI/Forward", "ForwardInputPopup", "InputBGSprite");
			m_Game.Player.Execute("type " + FORWARD + "InputUI/Input/InputBGSprite Corin");
			// The first OK only asks for confirmation, with the typed name in the message; only
			// the alert's OK sends 2030.
			Open(FORWARD + "ButtonUI/OK", "AlertPopup", @"MsgLabel \[UILabel ""MessageForwardConfirm Corin""]");
			int before = m_Game.Requests.Count;
			m_Game.Click(OK);
			m_Game.WaitForRequest("2030", after: before);
			Assert.Null(UnityEngine.Engine.LastException);
			Close("MessageDetailPopup", true);
			Close("MessageListPopup");
		}
	}
}

namespace Game.Tests
{
	/// <summary>
	/// A visit to a family member's territory, by a user who has left the beginners' kingdom.
	/// </summary>
	public class FamilyVisitTests : PopupTests, IClassFixture<KingdomGame>
	{
		/// <summary>
		/// The kingdom fixture's game is shared through the same popup base as the territory tests.
		/// </summary>
		public FamilyVisitTests(KingdomGame kingdom) : base(kingdom.Game)
		{
		}

		/// <summary>
		/// Sum of the x and y gaps between the camera and a land node on the kingdom map, z left
		/// out: for a land at (3, 4) and a camera at (1, 1), the result is 2 + 3 = 5.
		/// </summary>
		private static float Distance(UnityEngine.Vector3 camera, string land)
		{
			UnityEngine.Vector3 position = UnityEngine.Engine.Find("KingdomRoot(Clone)/KingdomPanel/KingdomUI/LandUI/" + land).transform.position;
			return System.Math.Abs(position.x - camera.x) + System.Math.Abs(position.y - camera.y);
		}

		[Fact]
		public void VisitingAFamilyMemberFocusesTheKingdomMapOnTheirLand()
		{
			Open(BUTTONS + "Trade", "DiplomacyPopup", "TradeItemUI");
			Open(Tab("DiplomacyPopup", "Btn02"), "DiplomacyPopup", @"BtnLabel \[UILabel ""KingdomActionVisit""]");
			// Move on the family row leaves the territory for the kingdom map.
			m_Game.Click("GameMain/GameUIRoot/DiplomacyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/FamilyItemUI(Clone)/Anchor_R/Offset/ButtonUI/Move");
			m_Game.WaitForScreen("KingdomRoot(Clone)");
			// Two seconds let the camera settle on its target before its position is read.
			m_Game.Player.Wait(2f);

			// The camera stands nearer to Kin's land (15) than to the user's own (12), where it would stand otherwise.
			UnityEngine.Vector3 camera = UnityEngine.Engine.Find("KingdomRoot(Clone)/KingdomCamera").transform.position;
			Assert.True(Distance(camera, "Land15") < Distance(camera, "Land12"));
			Assert.Null(UnityEngine.Engine.LastException);
		}
	}
}
