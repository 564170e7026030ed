/*
 * Fixtures and xUnit test classes that drive the guild screens of a running game through GameHost
 * by clicking UI paths, waiting for screen text or regex matches, and checking which request ids
 * were sent. Each GuildGame subclass builds one GameHost whose data folder is edited by a
 * callback: the user's KingdomType in protocols/1011.json is set from 0 to 1, then the subclass
 * edit runs, and then the user logs in as guest. Through IClassFixture, xUnit shares one such game
 * across all tests of a class, so each test starts from the screen the previous one left. That is
 * why tests close popups or press Escape at the end, and why request counts are often taken before
 * an action and waited on relative to that baseline. GuildPopupTests holds the navigation helpers
 * that the master-side classes share.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Answers the guild screen's invitations.</summary>
	internal static class Invitations
	{
		/// <summary>Approves the second invitation of the invitations tab, once asked to confirm, and waits for the request.</summary>
		public static void ApproveTheSecondInvitation(this GameHost game)
		{
			// The [2] index picks the second invite row. Its Approve button raises a confirmation
			// alert rather than sending the request at once.
			game.Click("GameMain/GameUIRoot/GuildListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/GuildInviteListUI/ItemPanel/GuildItemUI(Clone)[2]/Anchor_R/Offset/ApproveBtn");
			// Waits for the confirmation message before clicking OK, so the click lands on that
			// alert.
			game.WaitForScreen("MsgLabel [UILabel \"GuildInviteApproveMessage\"]");
			game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			// Blocks until request 2231 is recorded. GuildFullTests goes on to expect a max-member
			// message, because its fixture edits this request's reply.
			game.WaitForRequest("2231");
		}
	}

	/// <summary>
	/// One game whose user has left the beginners' kingdom, on the territory screen.
	/// </summary>
	public abstract class GuildGame : IDisposable
	{
		/// <summary>
		/// One game per fixture instance. It is created and logged in by the constructor, shared by
		/// every test of the class that uses the fixture, and released in Dispose.
		/// </summary>
		public GameHost Game { get; }

		/// <param name="editData">Further changes to the game's data, after the user has left the beginners' kingdom.</param>
		protected GuildGame(Action<string> editData)
		{
			// The callback gets the game's data folder path and rewrites protocol files under it.
			// The callback is set up here and the login only follows afterwards.
			Game = new GameHost(data =>
			{
				// Path to the stored user info, data/protocols/1011.json.
				string userInfo = Path.Combine(data, "protocols", "1011.json");
				// The replace is a literal text match, so the file must contain exactly
				// "KingdomType": 0, with this spacing and trailing comma for the user to leave the
				// beginners' kingdom. If it doesn't, the text is left unchanged and no error is
				// raised.
				File.WriteAllText(userInfo, File.ReadAllText(userInfo).Replace("\"KingdomType\": 0,", "\"KingdomType\": 1,"));
				// The subclass edit runs after the kingdom change, so it can also touch 1011.json.
				// A null editData, as GuildlessGame passes, skips the call through the
				// null-conditional.
				editData?.Invoke(data);
			});
			// Logs in once for the whole fixture. Tests never log in themselves and start from the
			// screen this leaves.
			Game.LogInAsGuest();
		}

		/// <summary>
		/// xUnit calls this after the last test of the class that uses the fixture.
		/// </summary>
		public void Dispose()
		{
			// Shuts down the one game this fixture owns.
			Game.Dispose();
		}
	}

	/// <summary>A user with no guild (the default data).</summary>
	public sealed class GuildlessGame : GuildGame
	{
		/// <summary>
		/// Passing null leaves only the kingdom change, so the default data stands.
		/// </summary>
		public GuildlessGame() : base(null)
		{
		}
	}

	/// <summary>A user with no guild, whose invitations lead to guilds that are full.</summary>
	public sealed class GuildlessInvitedToFullGuildsGame : GuildGame
	{
		/// <summary>
		/// Edits the reply to request 2231 so that ApproveResCode is 2. Approving an invitation
		/// then yields GuildCantInviteApproveMaxMember in place of a join.
		/// </summary>
		public GuildlessInvitedToFullGuildsGame() : base(data => GameHost.EditReply(data, "2231", reply => reply["ApproveResCode"] = 2))
		{
		}
	}

	/// <summary>A user who masters the guild North, with every authority (15), a notice, two members and room to block one user.</summary>
	public sealed class GuildMasterGame : GuildGame
	{
		/// <summary>
		/// Replaces the whole 2201.json with MY_GUILD instead of patching it, so no field from the
		/// default data survives.
		/// </summary>
		public GuildMasterGame() : base(data => File.WriteAllText(Path.Combine(data, "protocols", "2201.json"), MY_GUILD))
		{
		}

		/// <summary>
		/// Guild data shared by several fixtures. The values the tests check come from here:
		/// GuildMemberCount 2 and GuildMemberMaxCount 30 show as "2 / 30", the empty
		/// GuildBlockUserIDList shows as GuildBlockUser(0/1), and resource type 0 with count 40
		/// shows as CountLabel 40. Other fixtures derive their data with String.Replace on exact
		/// substrings of this text, for example "ResourceType": 0, "ResourceCount": 40 and
		/// "ShrineCount": 1. Changing spacing or order here makes those replaces match nothing and
		/// silently leaves the values at 40 and 1.
		/// </summary>
		internal const string MY_GUILD = @"{""GuildID"": 301, ""GuildMarkID"": 1, ""Name"": ""North"", ""Ranking"": 1, ""CreatedTime"": ""2024-12-01 09:00:00"", ""MasterUserID"": 1001, ""MasterNickName"": ""Guest"", ""RankingPoint"": 12000, ""GuildMemberMaxCount"": 30, ""GuildBankruptcyState"": 0, ""Description"": ""Wardens of the northern pass"", ""Notice"": ""Muster at dawn"", ""GuildMemberCount"": 2, ""MasterGuildID"": -1, ""DiplomacyReqTime"": """", ""SlaveDiplomacyTime"": """", ""BankruptcyStateStartTime"": """", ""JoinFlag"": 0, ""ShrineCount"": 1, ""MemberVilCount"": 0, ""AuthorityID"": 15, ""AuthorityNameValue"": ""Master"", ""Contribution"": 500, ""UsableContribution"": 400, ""DailyDonationCount"": 0, ""DailyDonationMaxCount"": 100000, ""JoinState"": 1, ""JoinTime"": ""2025-01-01 09:00:00"", ""RequestMemberCount"": 2, ""InactiveMemberCount"": 0, ""GuildMarkList"": [1, 2], ""GuildBlockUserIDList"": [], ""Togetherness"": 1, ""GuildResourceList"": [{""ResourceType"": 0, ""ResourceCount"": 40}, {""ResourceType"": 1, ""ResourceCount"": 3000}]}";
	}

	/// <summary>The master of North, whose guild may run no shrine yet (ShrineCount 0).</summary>
	public sealed class ShrinelessGuildMasterGame : GuildGame
	{
		/// <summary>
		/// Literal replace of "ShrineCount": 1 with 0. The shrine test then finds that the most it
		/// can buy is zero.
		/// </summary>
		public ShrinelessGuildMasterGame() : base(data => File.WriteAllText(Path.Combine(data, "protocols", "2201.json"), GuildMasterGame.MY_GUILD.Replace(@"""ShrineCount"": 1", @"""ShrineCount"": 0")))
		{
		}
	}

	/// <summary>
	/// The guild jobs of a user with no guild: browse, search, create, look at a guild and ask to join, answer invitations.
	/// </summary>
	public class GuildlessTests : PopupTests, IClassFixture<GuildlessGame>
	{
		/// <summary>
		/// Prefix for paths inside the guild list popup. Unlike GuildPopupTests.LIST, it stops at
		/// ContentsUI/, so callers add the anchor themselves.
		/// </summary>
		private const string LIST = "GameMain/GameUIRoot/GuildListPopup(Clone)/PopupPanel/ContentsUI/";
		/// <summary>
		/// Buttons of the guild info popup that opens from a list row, such as JoinBtn.
		/// </summary>
		private const string INFO = "GameMain/GameUIRoot/GuildInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/GuildInfoUI/CommonGuildInfoUI/ButtonUI/";
		/// <summary>
		/// OK button of the shared alert popup that answers confirmations.
		/// </summary>
		private const string OK = "GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";

		public GuildlessTests(GuildlessGame guildless) : base(guildless.Game)
		{
		}

		[Fact]
		public void GuildListShowsTheGuildsInTheirRankingOrder()
		{
			// Open returns the popup's screen dump. The regex requires North to come before South,
			// and requires the South row to show its master and a member count of 5/20 in that
			// order.
			string popup = Open(BUTTONS + "Guild", "GuildListPopup", @"TitleLabel \[UILabel ""North""].*TitleLabel \[UILabel ""South""]\s+NickNameLabel \[UILabel ""Corin""]\s+MemberLabel \[UILabel ""5/20""]");

			// Exactly two guild rows: any extra row in the list fails here, even if the pattern
			// above matched.
			Assert.Equal(2, Regex.Matches(popup, "GuildItemUI\\(Clone\\)").Count);
			Close("GuildListPopup");
		}

		[Fact]
		public void AskingToJoinAnOpenGuildSendsTheRequest()
		{
			Open(BUTTONS + "Guild", "GuildListPopup", @"TitleLabel \[UILabel ""North""]");
			// With no index, the path picks the first row, North. The info popup must show its
			// member count and description.
			Open(LIST + "Anchor_TL/Offset/GuildListUI/ItemPanel/GuildItemUI(Clone)/BGSprite", "GuildInfoPopup", @"GuildNameLabel \[UILabel ""North""].*TextLabel \[UILabel ""GuildInfoMember 12 / 30""].*ContentsLabel \[UILabel ""Wardens of the northern pass""]");
			// Tab builds the path of a popup's tab button. Btn01 of the info popup lists the
			// guild's diplomatic ties.
			Open(Tab("GuildInfoPopup", "Btn01"), "GuildInfoPopup", @"TitleLabel \[UILabel ""GuildStatusAlliance""]\s+ListLabel \[UILabel ""South""]");
			// Switches back to the first tab, because JoinBtn is only looked for there.
			Open(Tab("GuildInfoPopup", "Btn00"), "GuildInfoPopup", "JoinBtn");
			m_Game.Click(INFO + "JoinBtn");
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildJoinConfirmMessage North\"]");
			m_Game.Click(OK);
			// The success text is matched anywhere on screen, whichever label shows it.
			m_Game.WaitForScreen("GuildJoinSuccessMessage");

			Assert.Contains("2211", m_Game.Requests);
			// After a successful join the info popup must have closed, leaving only the list popup
			// for Close to handle.
			Assert.DoesNotContain("GuildInfoPopup(Clone)", m_Game.Screen());
			Close("GuildListPopup");
		}

		[Fact]
		public void CreatingAGuildTakesItsNameAndMark()
		{
			// Fields of the creation popup. The name input and the mark list both sit under this
			// prefix.
			const string CREATE = "GameMain/GameUIRoot/GuildCreatePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";
			// Buttons of the confirmation popup shown after Create.
			const string CONFIRM = "GameMain/GameUIRoot/GuildCreateConfirmPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/PopupUI/";

			Open(BUTTONS + "Guild", "GuildListPopup", @"BtnLabel \[UILabel ""GuildCreate""]");
			Open(LIST + "Anchor_TR/Offset/GuildListButtonUI/Create", "GuildCreatePopup", "Next");
			// The player's type command takes the target path, then a space, then the text to
			// enter.
			m_Game.Player.Execute("type " + CREATE + "ContentsUI/Name/BGSprite Ravens");
			// Next moves from the name step to the mark step. The wait requires the second mark
			// sprite to be listed, so the click that follows has a target.
			Open(CREATE + "ButtonUI/Next", "GuildCreatePopup", @"GuildMarkItem\(Clone\).*MarkSprite \[UISprite ""GuildMark_2""]");
			// Chooses the second mark before Create.
			m_Game.Click(CREATE + "GuildMarkUI/Contents/ContentsPanel/GuildMarkItem(Clone)[2]/MarkBGSprite");
			m_Game.Click(CREATE + "ButtonUI/Create");
			m_Game.WaitForScreen("GuildCreateConfirmPopup(Clone)");
			m_Game.Click(CONFIRM + "ButtonUI/BtnOK");
			// Waits for the creation request that the confirm button sends.
			m_Game.WaitForRequest("2210");

			Assert.Contains("2210", m_Game.Requests);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void AGuildOnHoldTakesNoRequest()
		{
			Open(BUTTONS + "Guild", "GuildListPopup", @"TitleLabel \[UILabel ""South""]");
			// Opens the second row's info. Its join attempt is turned down with GuildCantJoinHold,
			// and no join request is awaited.
			Open(LIST + "Anchor_TL/Offset/GuildListUI/ItemPanel/GuildItemUI(Clone)[2]/BGSprite", "GuildInfoPopup", @"GuildNameLabel \[UILabel ""North""]");
			m_Game.Click(INFO + "JoinBtn");
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildCantJoinHold\"]");
			// Dismisses the refusal alert before closing the two popups in turn.
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			Close("GuildInfoPopup");
			Close("GuildListPopup");
		}

		[Fact]
		public void RefusingAnInvitationTakesItsGuildOffTheList()
		{
			Open(BUTTONS + "Guild", "GuildListPopup", @"TitleLabel \[UILabel ""North""]");
			// Btn01 of the list popup is the invitations tab. The pattern requires East before
			// West and checks West's master name.
			Open(Tab("GuildListPopup", "Btn01"), "GuildListPopup", @"TitleLabel \[UILabel ""East""].*TitleLabel \[UILabel ""West""]\s+NickNameLabel \[UILabel ""Edric""]");
			// Refuses the second invitation, West. Like approval, this asks for confirmation
			// first.
			m_Game.Click(LIST + "Anchor_TL/Offset/GuildInviteListUI/ItemPanel/GuildItemUI(Clone)[2]/Anchor_R/Offset/RefuseBtn");
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildInviteRefuseMessage\"]");
			m_Game.Click(OK);
			// The negative lookahead anchored at the start fails the match while "West" still
			// appears within the reach of .*, so the wait ends only once West is gone and East is
			// still listed.
			WaitFor("GuildListPopup", @"^(?!.*""West"").*TitleLabel \[UILabel ""East""]");

			Assert.Contains("2232", m_Game.Requests);
			Close("GuildListPopup");
		}

		[Fact]
		public void AcceptingAnInvitationJoinsItsGuild()
		{
			// A baseline count of 2201 requests, taken because the shared game may already have
			// sent some in earlier tests.
			int asked = m_Game.Requests.Count(id => id == "2201");

			Open(BUTTONS + "Guild", "GuildListPopup", @"TitleLabel \[UILabel ""North""]");
			// Waits until the second row shows its approve button before the helper clicks it.
			Open(Tab("GuildListPopup", "Btn01"), "GuildListPopup", @"TitleLabel \[UILabel ""West""].*ApproveBtn\s+LabelOffset\s+BtnLabel \[UILabel ""GuildApprove""]");
			m_Game.ApproveTheSecondInvitation();
			// The guild info is asked again, now that the user has joined.
			m_Game.WaitForRequest("2201", asked + 2);

			// Success here means only that the game raised no exception while handling the join.
			Assert.Null(Engine.LastException);
			Close("GuildListPopup");
		}
	}

	/// <summary>
	/// An invitation to a guild that has filled up meanwhile.
	/// </summary>
	public class GuildFullTests : PopupTests, IClassFixture<GuildlessInvitedToFullGuildsGame>
	{
		/// <summary>
		/// Uses the fixture whose reply to 2231 reports a full guild.
		/// </summary>
		public GuildFullTests(GuildlessInvitedToFullGuildsGame invited) : base(invited.Game)
		{
		}

		[Fact]
		public void AFullGuildTakesNoInvitedMember()
		{
			Open(BUTTONS + "Guild", "GuildListPopup", @"TitleLabel \[UILabel ""North""]");
			Open(Tab("GuildListPopup", "Btn01"), "GuildListPopup", @"TitleLabel \[UILabel ""West""]");
			// Same clicks as the successful approval. Only the edited reply differs.
			m_Game.ApproveTheSecondInvitation();
			// The refusal message comes from ApproveResCode 2 in the edited reply.
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildCantInviteApproveMaxMember\"]");

			Assert.Null(Engine.LastException);
		}
	}

	/// <summary>The master of North, where the shrine's building data has no level-1 entry.</summary>
	public sealed class ShrineWithoutLevelOneGame : GuildGame
	{
		/// <summary>
		/// Builds on the master's guild data and also edits the reply to request 1111.
		/// </summary>
		public ShrineWithoutLevelOneGame() : base(data =>
		{
			// Writes MY_GUILD first, so the user masters North as in GuildMasterGame.
			File.WriteAllText(Path.Combine(data, "protocols", "2201.json"), GuildMasterGame.MY_GUILD);
			// Takes the first building whose BuildingType is 3 and sets the Level of its first
			// LevelDataList entry to 2. That entry then has no level 1. First throws if no
			// building has type 3, which fails the fixture's setup.
			GameHost.EditReply(data, "1111", code => code["GuildBuildingDataList"].AsArray().First(building => (int)building["BuildingType"] == 3)["LevelDataList"][0]["Level"] = 2);
		})
		{
		}
	}

	/// <summary>
	/// A shrine start where the guild may run none: the most it can buy is nothing.
	/// </summary>
	public class ShrinelessGuildMasterTests : GuildPopupTests, IClassFixture<ShrinelessGuildMasterGame>
	{
		/// <summary>
		/// Uses the fixture where ShrineCount is 0.
		/// </summary>
		public ShrinelessGuildMasterTests(ShrinelessGuildMasterGame master) : base(master.Game)
		{
		}

		[Fact]
		public void ShrineStartOfTheMostItCanBuyIsRefusedWhenThatIsNone()
		{
			const string ACTIVE = "GameMain/GameUIRoot/GuildShrineActivePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";

			// Btn03 of the building popup lists the shrine. Its row must offer the Active button.
			OpenBuildingTab("Btn03", @"ShrineItemUI\(Clone\).*Active\s+LabelOffset\s+BtnLabel");
			Open("GameMain/GameUIRoot/GuildBuildingMngPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/BuildingTab/ItemPanel/ShrineItemUI(Clone)/Anchor_R/Offset/ButtonUI/Active", "GuildShrineActivePopup", "BuyOK");
			// The max button sets the count to the most the guild can buy, which here is nothing.
			m_Game.Click(ACTIVE + "InputUI/CountMaxBtn");
			m_Game.Click(ACTIVE + "ButtonUI/BuyOK");
			// Buying that count is refused with a lack-of-resource message.
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildBuildingErrorLackResource\"]");

			// No request 2270 may be sent when the count is nothing.
			Assert.DoesNotContain("2270", m_Game.Requests);
			Assert.Null(Engine.LastException);
		}
	}

	public class ShrineWithoutLevelOneTests : GuildPopupTests, IClassFixture<ShrineWithoutLevelOneGame>
	{
		/// <summary>
		/// Uses the fixture whose shrine data has no level-1 entry.
		/// </summary>
		public ShrineWithoutLevelOneTests(ShrineWithoutLevelOneGame master) : base(master.Game)
		{
		}

		[Fact]
		public void ShrineWithoutLevelOneDataIsListed()
		{
			// Without level-1 data, the shrine row must show the Lack button rather than Active.
			// The list must still be built without an exception.
			OpenBuildingTab("Btn03", @"ShrineItemUI\(Clone\).*Lack\s+LabelOffset\s+BtnLabel");

			Assert.Null(Engine.LastException);
			Close("GuildBuildingMngPopup");
		}
	}

	/// <summary>The guild popup's ways to the screens behind its rows, which the guild master's tests share.</summary>
	public abstract class GuildPopupTests : PopupTests
	{
		/// <summary>
		/// Prefix for rows and tabs inside the guild list popup. It reaches one level deeper than
		/// GuildlessTests' own LIST.
		/// </summary>
		protected const string LIST = "GameMain/GameUIRoot/GuildListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/";

		/// <summary>
		/// Forwards the shared game to PopupTests.
		/// </summary>
		protected GuildPopupTests(GameHost game) : base(game)
		{
		}

		/// <summary>Opens the guild popup on its tab (Btn02 status, Btn03 management) and clicks the row's button.</summary>
		protected void OpenRow(string tab, string row, string popupName, string pattern)
		{
			// Opens the guild popup from the main buttons. It waits for GuildInfoTitle, so the tab
			// click below has its button.
			Open(BUTTONS + "Guild", "GuildListPopup", "GuildInfoTitle");
			// Switches tabs. GuildMenuOpen in the dump shows the tab's rows are ready.
			Open(Tab("GuildListPopup", tab), "GuildListPopup", "GuildMenuOpen");
			// Each row's Move button opens the screen behind it. The wait names that popup and the
			// pattern it must show.
			Open(LIST + row + "/Anchor_R/Offset/ButtonUI/Move", popupName, pattern);
		}

		/// <summary>Opens the guild buildings from the management tab, on the tab given.</summary>
		protected void OpenBuildingTab(string tab, string pattern)
		{
			// The sixth management row leads to the building popup. Its resource state title shows
			// it has loaded, before the tab is chosen.
			OpenRow("Btn03", "GuildMngUI/ItemPanel/MngItemUI(Clone)[6]", "GuildBuildingMngPopup", @"TitleLabel \[UILabel ""GuildResourceState""]");
			// Changes to the wanted building tab and waits for the caller's pattern.
			Open(Tab("GuildBuildingMngPopup", tab), "GuildBuildingMngPopup", pattern);
		}
	}

	/// <summary>
	/// The guild jobs of its master: the guild's info, members, donations, management, buildings, diplomacy and quests.
	/// </summary>
	public class GuildMasterTests : GuildPopupTests, IClassFixture<GuildMasterGame>
	{
		/// <summary>
		/// Info panel of the guild list popup, holding the notice edit button and the donate
		/// button.
		/// </summary>
		private const string INFO = LIST + "GuildInfoUI/CommonGuildInfoUI/";
		/// <summary>
		/// Same alert OK path as in GuildlessTests, which Confirm clicks.
		/// </summary>
		private const string OK = "GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";
		/// <summary>
		/// The manager popup. Its button list and select panel sit under this prefix.
		/// </summary>
		private const string MANAGER = "GameMain/GameUIRoot/GuildManagerPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/PopupUI/";
		/// <summary>
		/// Buttons of the manager popup. Callers add an index such as [2], or no index for the
		/// first.
		/// </summary>
		private const string BUTTON = MANAGER + "ButtonUI/ButtonListUI/ButtonItemUI(Clone)";
		/// <summary>
		/// The member list popup, reached from the manager popup.
		/// </summary>
		private const string MEMBERS = "GameMain/GameUIRoot/GuildManagerListPopup(Clone)/PopupPanel/ContentsUI/";
		/// <summary>
		/// The list popup's action button. What it does depends on which list is open, for example
		/// expel, invite or appoint.
		/// </summary>
		private const string ACTION = MEMBERS + "Anchor_TR/Offset/ListBtnUI/Action";

		/// <summary>
		/// Uses the master's guild fixture.
		/// </summary>
		public GuildMasterTests(GuildMasterGame master) : base(master.Game)
		{
		}

		[Fact]
		public void MasterEditsTheNoticeAndListsTheMembers()
		{
			const string INPUT = "GameMain/GameUIRoot/InputContentsPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";

			// The info tab must show North, 2 of 30 members and the notice written in MY_GUILD.
			Open(BUTTONS + "Guild", "GuildListPopup", @"GuildNameLabel \[UILabel ""North""].*TextLabel \[UILabel ""GuildInfoMember 2 / 30""].*ContentsLabel \[UILabel ""Muster at dawn""]");
			m_Game.Click(INFO + "NoticeUI/EditBtn");
			m_Game.WaitForScreen("InputContentsPopup(Clone)");
			// Types the new notice into the input popup.
			m_Game.Player.Execute("type " + INPUT + "InputUI/InputBGSprite Muster at noon");
			m_Game.Click(INPUT + "ButtonUI/OK");
			// The notice label must update within the same popup after OK.
			WaitFor("GuildListPopup", @"ContentsLabel \[UILabel ""Muster at noon""]");
			// Btn01 of the list popup lists members. The second member row must show rank 1 and
			// contribution 300.
			Open(Tab("GuildListPopup", "Btn01"), "GuildListPopup", @"NickNameLabel \[UILabel ""Guest"".*MemberItemUI\(Clone\).*NickNameLabel \[UILabel ""Brenna""]\s+RankLabel \[UILabel ""1""]\s+ContributionLabel \[UILabel ""300""]");

			Assert.Contains("2219", m_Game.Requests);
			Close("GuildListPopup");
		}

		[Fact]
		public void DonatingGoldAsksThenThanks()
		{
			const string DONATE = "GameMain/GameUIRoot/GuildDonatePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/PopupUI/ContentsUI/";

			Open(BUTTONS + "Guild", "GuildListPopup", "GuildInfoDonate");
			// The donate popup must list at least two donation items with count inputs, because
			// the next step types into the second one.
			Open(INFO + "GuildInfoUI/Contents/AppendInfo/DonateBtn", "GuildDonatePopup", @"DonateItemUI\(Clone\).*DonateItemUI\(Clone\).*CountInput");
			// Enters 500 in the second item's count.
			m_Game.Player.Execute("type " + DONATE + "PropertiesUI/PropertiesPanel/Anchor_L/Offset/DonateItemUI(Clone)[2]/CountInput 500");
			m_Game.Click(DONATE + "DonateBtn");
			// No closing quote, so this matches a message that goes on with arguments after its
			// key.
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildDonateWithResConfirm");
			m_Game.Click(OK);
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildDonateSuccess\"]");
			// Dismisses the success alert. The donate popup then needs its own close button.
			m_Game.Click(OK);

			Assert.Contains("2221", m_Game.Requests);
			Assert.Null(Engine.LastException);
			m_Game.Click("GameMain/GameUIRoot/GuildDonatePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/PopupUI/CloseBtn");
			Close("GuildListPopup");
		}

		/// <summary>Clicks the path (none: waits only) and answers OK to the alert whose message starts with the text.</summary>
		private void Confirm(string path, string message)
		{
			// A null path means the alert is expected to appear without a click, as a follow-up to
			// an earlier confirmation.
			if (path != null)
			{
				m_Game.Click(path);
			}
			// The message has no closing quote, so it matches any label text that starts with it,
			// such as a key followed by a name.
			m_Game.WaitForScreen("MsgLabel [UILabel \"" + message);
			m_Game.Click(OK);
		}

		/// <summary>Types the text into the input popup's field (a path under its Anchor_M) and clicks its OK.</summary>
		private void EnterName(string popupName, string input, string text)
		{
			// Input popups share this path shape, so only the popup name and the field path vary.
			string popup = "GameMain/GameUIRoot/" + popupName + "(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";
			// The type command expects the path and then the text, split by a space.
			m_Game.Player.Execute("type " + popup + input + " " + text);
			m_Game.Click(popup + "ButtonUI/OK");
		}

		/// <summary>Opens the management tab's row: 1 person, 2 manager, 3 appoint, 4 personnel.</summary>
		private void OpenManagement(int row, string popupName, string pattern)
		{
			// Rows are picked by index, so a change in the menu order would send these tests to
			// other screens.
			OpenRow("Btn03", "GuildMngUI/ItemPanel/MngItemUI(Clone)[" + row + "]", popupName, pattern);
		}

		[Fact]
		public void MasterApprovesAJoinRequest()
		{
			const string REQUESTS = "GameMain/GameUIRoot/GuildManagerListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/RequestListUI/ItemPanel/";

			OpenManagement(4, "GuildManagerPopup", @"BtnLabel \[UILabel ""GuildJoinReq""]");
			// The second manager button lists pending invites and join requests. The second row
			// offers GuildJoinApprove.
			Open(BUTTON + "[2]", "GuildManagerListPopup",
				@"LordNameLabel \[UILabel ""Iris"".*BtnLabel \[UILabel ""GuildInviteCancel"".*LordNameLabel \[UILabel ""Hale"".*BtnLabel \[UILabel ""GuildJoinApprove""]");
			// Approves the second row's request through its confirmation alert.
			Confirm(REQUESTS + "MemberItemUI(Clone)[2]/Anchor_L/Offset/ActionUI/Response/ApproveBtn", "GuildJoinApproveConfirm");
			m_Game.WaitForRequest("2213");

			Assert.Contains("2213", m_Game.Requests);
			Assert.Null(Engine.LastException);
			m_Game.Player.Execute("key Escape");
			m_Game.Player.Execute("key Escape");
		}

		[Fact]
		public void MasterUnblocksAUser()
		{
			const string BLOCKS = "GameMain/GameUIRoot/GuildBlockUserListPopup(Clone)/PopupPanel/ContentsUI/Anchor_";

			// The fifth status row lists blocked users. The second entry shows its guild as South.
			OpenRow("Btn02", "GuildStatusUI/ItemPanel/StatusItemUI(Clone)[5]", "GuildBlockUserListPopup", @"NickNameLabel \[UILabel ""Fenn"".*NickNameLabel \[UILabel ""Garrick""]\s+GuildNameLabel \[UILabel ""South""]");
			// Selects the second blocked user. Delete acts on the selected entry.
			m_Game.Click(BLOCKS + "TL/Offset/ItemPanel/GuildBlockUserItemUI(Clone)[2]/BGSprite");
			Confirm(BLOCKS + "TR/Offset/ButtonUI/Delete", "GuildBlockUserDelete");
			// Waits for the unblock request after the confirmation.
			m_Game.WaitForRequest("2235");

			Assert.Contains("2235", m_Game.Requests);
			Assert.Null(Engine.LastException);
			m_Game.Player.Execute("key Escape");
		}

		[Fact]
		public void MasterRenouncesAnAlliance()
		{
			const string SELECT = "GameMain/GameUIRoot/GuildManagerPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/PopupUI/SelectUI/";

			// The fifth management row opens diplomacy. The list shows the own guild first and the
			// ally South second.
			OpenRow("Btn03", "GuildMngUI/ItemPanel/MngItemUI(Clone)[5]", "GuildDiplomacyPopup", @"StatusLabel \[UILabel ""GuildStatusMyGuild""]\s+TitleLabel \[UILabel ""North"".*StatusLabel \[UILabel ""GuildStatusAlliance""]\s+TitleLabel \[UILabel ""South""]");
			// The second row's action button opens the manager popup with the renounce choice.
			Open("GameMain/GameUIRoot/GuildDiplomacyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/GuildListUI/ItemPanel/GuildItemUI(Clone)[2]/Anchor_R/Offset/ActionBtn", "GuildManagerPopup", @"TextLabel \[UILabel ""GuildRenounceAnAlliance""]");
			// The only choice shows checked but counts once it is clicked again.
			m_Game.Click(SELECT + "CheckUI/CheckItem(Clone)/BGSprite");
			// The second click on the same choice.
			m_Game.Click(SELECT + "CheckUI/CheckItem(Clone)/BGSprite");
			// AppointBtn opens the action popup. The pattern requires its renounce message.
			Open(SELECT + "ButtonUI/AppointBtn", "GuildActionPopup", @"MsgLabel \[UILabel ""GuildRenounceAnAllianceMsg""]");
			m_Game.Click("GameMain/GameUIRoot/GuildActionPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/PopupUI/ButtonUI/BtnOK");
			// The request goes out only after BtnOK on the action popup.
			m_Game.WaitForRequest("2241");

			Assert.Contains("2241", m_Game.Requests);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void DiplomacyStateListsTheAlly()
		{
			// The third status row shows diplomatic state. Its alliance list must name South.
			OpenRow("Btn02", "GuildStatusUI/ItemPanel/StatusItemUI(Clone)[3]", "GuildDiplomacyStatePopup", @"TitleLabel \[UILabel ""GuildStatusAlliance""]\s+ListLabel \[UILabel ""South""]");
			m_Game.Player.Execute("key Escape");
		}

		[Fact]
		public void TradeTaxIsReceivedFromADependentGuild()
		{
			const string DEPENDENTS = "GameMain/GameUIRoot/GuildDiplomacyPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/DependencyListUI/ItemPanel/";

			OpenRow("Btn03", "GuildMngUI/ItemPanel/MngItemUI(Clone)[5]", "GuildDiplomacyPopup", @"TitleLabel \[UILabel ""South""]");
			// Btn03 of the diplomacy popup lists dependent guilds. The second row shows rank 4 and
			// a tax count of 90.
			Open(Tab("GuildDiplomacyPopup", "Btn03"), "GuildDiplomacyPopup", @"NickNameLabel \[UILabel ""Dara"".*NickNameLabel \[UILabel ""Edric""]\s+RankLabel \[UILabel ""4""]\s+TaxCountLabel \[UILabel ""90""]");
			// Clicks the action on the second dependent to receive its tax.
			m_Game.Click(DEPENDENTS + "DependencyItemUI(Clone)[2]/Anchor_L/Offset/ActionBtn");
			m_Game.WaitForRequest("2264");

			Assert.Contains("2264", m_Game.Requests);
			Assert.Null(Engine.LastException);
			Close("GuildDiplomacyPopup");
		}

		[Fact]
		public void MasterRenamesTheGuild()
		{
			const string INPUT = "GameMain/GameUIRoot/InputPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";

			OpenManagement(2, "GuildManagerPopup", @"BtnLabel \[UILabel ""GuildNameChange""].*TextLabel \[UILabel ""GuildActionTextGuildName North""]");
			// The fourth button opens the rename input.
			m_Game.Click(BUTTON + "[4]");
			m_Game.WaitForScreen("InputPopup(Clone)");
			m_Game.Player.Execute("type " + INPUT + "InputUI/Input/InputBGSprite Ravens");
			m_Game.Click(INPUT + "ButtonUI/OK");
			m_Game.WaitForRequest("2225");
			// A short wait after the request, so that the game has applied the reply before the
			// guild data is read directly.
			m_Game.Player.Wait(0.3f);

			// The guild keeps the diamonds that the reply gives.
			Assert.Equal(30, DM.Inst.GuildData.MyGuild.GetGuildDiaCount());
			// The reply must also be handled without an exception.
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void MasterExpelsTheMemberHeChose()
		{
			// The manager popup must show 2 of 30 members in its member text.
			OpenManagement(4, "GuildManagerPopup", @"BtnLabel \[UILabel ""GuildMemberManager""].*TextLabel \[UILabel ""GuildActionTextMember GuildActionTextFormatMember 2/30""]");
			// The first button lists members for management. The second row is the one that will
			// be expelled.
			Open(BUTTON + "[1]", "GuildManagerListPopup", @"NickNameLabel \[UILabel ""Guest"".*NickNameLabel \[UILabel ""Brenna""].*BtnLabel \[UILabel ""GuildForceLeave""]");
			// Baseline of 2204 requests before the expulsion, used to wait for the list being
			// asked for again.
			int listed = m_Game.Requests.Count(id => id == "2204");
			// With no member checked, the action is refused with a choice message.
			Confirm(ACTION, "GuildCantMemberForceLeaveChoice");
			// The refusal must not send an expel request.
			Assert.DoesNotContain("2216", m_Game.Requests);
			// Checks the second member's box, so the next action names that member.
			m_Game.Click(MEMBERS + "Anchor_TL/Offset/MemberMgrListUI/ItemPanel/MemberItemUI(Clone)[2]/Anchor_L/Offset/CheckBox");
			// The confirmation now names the checked member.
			Confirm(ACTION, "GuildMemberForceLeaveConfirm Brenna");
			m_Game.WaitForRequest("2216");
			// The members are listed again without him.
			m_Game.WaitForRequest("2204", listed + 1);

			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void MasterInvitesAUserByName()
		{
			OpenManagement(4, "GuildManagerPopup", @"BtnLabel \[UILabel ""GuildJoinReq""]");
			Open(BUTTON + "[2]", "GuildManagerListPopup", @"BtnLabel \[UILabel ""GuildInvite 2/30""]");
			// On the invite list, the action opens a popup for entering a user's name.
			Open(ACTION, "FamilyRegPopup", "InputBGSprite");
			// Enters the name and clicks OK, which sends the invite request awaited below.
			EnterName("FamilyRegPopup", "InputUI/Input/InputBGSprite", "Fenn");
			m_Game.WaitForRequest("2229");

			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void MasterHandsTheMastershipToAMember()
		{
			// The first management row offers GuildMasterMandate, which hands on the mastership.
			OpenManagement(1, "GuildManagerPopup", @"BtnLabel \[UILabel ""GuildMasterMandate""]");
			// The third button lists members to choose as the new master.
			Open(BUTTON + "[3]", "GuildManagerListPopup", @"NickNameLabel \[UILabel ""Brenna"".*BtnLabel \[UILabel ""GuildSetMasterDelegate""]");
			// Checks the second member as the one to receive the mastership.
			m_Game.Click(MEMBERS + "Anchor_TL/Offset/MemberListUI/ItemPanel/MemberItemUI(Clone)[2]/Anchor_L/Offset/CheckBox");
			Confirm(ACTION, "GuildSetMasterDelegateConfirm Brenna");
			// A success alert follows on its own, so no click is needed.
			Confirm(null, "GuildSetMasterDelegateSuccess");
			// A short wait, so that the list popup can close before the screen is checked.
			m_Game.Player.Wait(0.2f);

			Assert.Contains("2217", m_Game.Requests);
			// After the hand-over the member list popup must be gone.
			Assert.DoesNotContain("GuildManagerListPopup(Clone)", m_Game.Screen());
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void MasterLeavesAfterBeingToldTheMastershipPassesOn()
		{
			OpenManagement(1, "GuildManagerPopup", @"BtnLabel \[UILabel ""GuildLeave""]");
			// Baseline for counting 2201 requests sent after leaving.
			int asked = m_Game.Requests.Count(id => id == "2201");
			// The first button is Leave. For a master, the confirmation warns that the mastership
			// passes on.
			Confirm(BUTTON + "[1]", "GuildWithdrawalConfirmDelegate");
			// The leave request is sent after OK on that warning.
			m_Game.WaitForRequest("2215");
			// The guild screen asks again for the user's guild.
			m_Game.WaitForRequest("2201", asked + 1);

			Assert.Null(Engine.LastException);
			Close("GuildListPopup");
		}

		/// <summary>Opens the office of the second member, Brenna, who builds for the guild.</summary>
		private void OpenBrennasOffice()
		{
			// The third management row opens the member list directly, with GuildSetAppoint as its
			// action.
			OpenManagement(3, "GuildManagerListPopup", @"NickNameLabel \[UILabel ""Brenna"".*BtnLabel \[UILabel ""GuildSetAppoint""]");
			m_Game.Click(MEMBERS + "Anchor_TL/Offset/MemberListUI/ItemPanel/MemberItemUI(Clone)[2]/Anchor_L/Offset/CheckBox");
			// The action opens the manager popup for the checked member. It must show the member's
			// current authority, the appoint title and the dismiss button.
			Open(ACTION, "GuildManagerPopup", @"TextLabel \[UILabel ""GuildActionTextLordName Brenna""]\s+.*TextLabel \[UILabel ""GuildActionTextAuthority Builder"".*TextLabel \[UILabel ""GuildAppointPersonnel"".*DismissBtn");
		}

		[Fact]
		public void MasterAppointsAMemberToAnOffice()
		{
			OpenBrennasOffice();
			// Types the title of the office.
			m_Game.Player.Execute("type " + MANAGER + "SelectUI/InputUI/TextInput Steward");
			// Checks the fourth authority box for the office.
			m_Game.Click(MANAGER + "SelectUI/CheckUI/CheckItem(Clone)[4]/BGSprite");
			// Appointing asks for confirmation once, and the request is checked afterwards.
			Confirm(MANAGER + "SelectUI/ButtonUI/AppointBtn", "GuildAuthorityAppointMessage");

			Assert.Contains("2227", m_Game.Requests);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void MasterDismissesAnOfficer()
		{
			OpenBrennasOffice();
			// Dismissal first asks for confirmation.
			Confirm(MANAGER + "SelectUI/ButtonUI/DismissBtn", "GuildAuthorityDismissConfirm");
			// A second alert follows on its own.
			Confirm(null, "GuildAuthorityDismissMessage");

			Assert.Contains("2233", m_Game.Requests);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void MasterClosesTheGuildToRequestsAndRewritesItsDescription()
		{
			// The fourth management row shows join control with the unlock checkbox first and then
			// the lock checkbox.
			OpenManagement(4, "GuildManagerPopup", @"UnlockCheck\s+CheckBox\s+FGSprite\s+LockCheck");
			// Clicking the lock checkbox asks whether to stop taking join requests.
			Confirm(MANAGER + "ContentsUI/GuildJoinUI/LockCheck/CheckBox", "GuildJoinConfirmStop");
			m_Game.WaitForRequest("2228");
			// Waits for the redrawn state, in which FGSprite follows the lock checkbox.
			WaitFor("GuildManagerPopup", @"LockCheck\s+CheckBox\s+FGSprite");
			// The third button opens the description input.
			Open(BUTTON + "[3]", "InputContentsPopup", "InputBGSprite");
			// Enters the new description, which sends the request awaited below.
			EnterName("InputContentsPopup", "InputUI/InputBGSprite", "Wardens of the eastern pass");
			m_Game.WaitForRequest("2218");

			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void MasterChangesAndBuysTheGuildMark()
		{
			const string MARKS = MEMBERS + "Anchor_TL/Offset/GuildMarkUI/ContentsPanel/";
			const string MARK_OK = "GameMain/GameUIRoot/GuildMarkPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/PopupUI/ButtonUI/BtnOK";

			OpenManagement(2, "GuildManagerPopup", @"BtnLabel \[UILabel ""GuildMarkChange""]");
			// The first button lists marks. The guild holds 40 diamonds, mark 1 is shown as bought
			// and mark 2 is listed.
			Open(BUTTON + "[1]", "GuildManagerListPopup", @"CountLabel \[UILabel ""40""].*BuyedSprite\s+MarkSprite \[UISprite ""GuildMark_1""].*MarkSprite \[UISprite ""GuildMark_2""]");
			// Choosing the second mark asks for change confirmation.
			Open(MARKS + "GuildMarkUI/Contents/GuildMarkItem(Clone)[2]/MarkBGSprite", "GuildMarkPopup", "GuildChangeMarkConfirmMessage");
			m_Game.Click(MARK_OK);
			m_Game.WaitForRequest("2224");
			// Changing the mark leaves 30 of the 40 diamonds on the list.
			WaitFor("GuildManagerListPopup", @"CountLabel \[UILabel ""30""]");
			// Escape closes the change list before the buy list opens.
			m_Game.Player.Execute("key Escape");
			// The second button lists marks for sale. It shows a price of X 10 and mark 3.
			Open(BUTTON + "[2]", "GuildManagerListPopup", @"CountLabel \[UILabel ""X 10"".*MarkSprite \[UISprite ""GuildMark_3""]");
			// Mark 3 is the first item of the second GuildMarkUI clone.
			Open(MARKS + "GuildMarkUI(Clone)[2]/Contents/GuildMarkItem(Clone)/MarkBGSprite", "GuildMarkPopup", "GuildBuyMarkConfirmMessage");
			// Buying asks twice. The second message includes the price of 10.
			Confirm(MARK_OK, "GuildBuyMarkConfirmMessage2 10");
			m_Game.WaitForRequest("2223");

			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void MasterDeclaresBankruptcyButCannotDismantleAGuildWithMembers()
		{
			// The second management row offers both dismantling and bankruptcy.
			OpenManagement(2, "GuildManagerPopup", @"BtnLabel \[UILabel ""GuildDismantling"".*BtnLabel \[UILabel ""GuildBankruptcy""]");
			// The third button tries to dismantle the guild. With 2 members it is refused.
			Confirm(BUTTON + "[3]", "GuildCantDismantlingMember");
			// The fifth button starts bankruptcy. Its alert is answered, then a second one
			// follows.
			Confirm(BUTTON + "[5]", "GuildBankruptcyMessage");
			// The trailing space lets the message carry an argument after its key.
			Confirm(null, "GuildBankruptcyConfirm ");
			m_Game.WaitForRequest("2250");

			// The refused dismantling must not have sent request 2226.
			Assert.DoesNotContain("2226", m_Game.Requests);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void MasterBlocksAUserUntilTheListIsFull()
		{
			// The block button shows 0 of 1 places used, matching the empty block list in
			// MY_GUILD.
			OpenManagement(4, "GuildManagerPopup", @"BtnLabel \[UILabel ""GuildBlockUser\(0/1\)""]");
			// The fourth button opens a name input. Its button shows a cost argument of 1.
			Open(BUTTON + "[4]", "IconTextInputPopup", @"BtnLabel \[UILabel ""GuildBlockUserRegisterButton 1""]");
			EnterName("IconTextInputPopup", "InputUI/InputBGSprite", "Fenn");
			// Two alerts follow the entry: a confirmation, then a success message naming the user.
			Confirm(null, "GuildBlockUserConfirmMessage Fenn");
			Confirm(null, "GuildBlockUserSuccessMessage Fenn");
			// The button now shows the single place as used.
			WaitFor("GuildManagerPopup", @"BtnLabel \[UILabel ""GuildBlockUser\(1/1\)""]");
			// The one place is taken now.
			Confirm(BUTTON + "[4]", "GuildBlockUserFailLimit");

			// Exactly one block request: the refused second attempt sent none.
			Assert.Single(m_Game.Requests, id => id == "2234");
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void MasterBuildsAGuildBuilding()
		{
			// Baseline of 2270 requests, since the shrine test sends the same request and may run
			// before this one.
			int built = m_Game.Requests.Count(id => id == "2270");
			const string BUILDINGS = "GameMain/GameUIRoot/GuildBuildingMngPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/BuildingTab/ItemPanel/";

			// Btn01 of the building popup lists buildings with a Building button.
			OpenBuildingTab("Btn01", @"BuildingItemUI\(Clone\).*Building\s+LabelOffset\s+BtnLabel");
			m_Game.Click(BUILDINGS + "BuildingItemUI(Clone)/Anchor_R/Offset/ButtonUI/Building");
			// Waits for one more 2270 than the baseline, rather than for any 2270.
			m_Game.WaitForRequest("2270", built + 1);

			// Exactly one new request, so a double send would fail.
			Assert.Equal(built + 1, m_Game.Requests.Count(id => id == "2270"));
			Assert.Null(Engine.LastException);
			Close("GuildBuildingMngPopup");
		}

		[Fact]
		public void MasterActivatesABuiltGuildBuilding()
		{
			// The fourth status row lists built buildings. The passive list must show level 1.
			OpenRow("Btn02", "GuildStatusUI/ItemPanel/StatusItemUI(Clone)[4]", "GuildBuildingPopup", @"PassiveItemUI\(Clone\).*LevelLabel \[UILabel ""1""]");
			// Btn01 switches to buildings that can be activated.
			Open(Tab("GuildBuildingPopup", "Btn01"), "GuildBuildingPopup", @"ActiveItemUI\(Clone\).*Active\s+LabelOffset");
			m_Game.Click("GameMain/GameUIRoot/GuildBuildingPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/ActiveItemUI(Clone)/Anchor_R/Offset/ButtonUI/Active");
			// A prefix match, since the message carries arguments.
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildBuildingActiveConfirmMessage");
			m_Game.Click(OK);
			// Activation is sent only after OK.
			m_Game.WaitForRequest("2272");

			Assert.Contains("2272", m_Game.Requests);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void MasterStartsAGuildShrine()
		{
			// Baseline of 2270 requests, since building construction uses the same request.
			int built = m_Game.Requests.Count(id => id == "2270");
			const string ACTIVE = "GameMain/GameUIRoot/GuildShrineActivePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";

			OpenBuildingTab("Btn03", @"ShrineItemUI\(Clone\).*Active\s+LabelOffset\s+BtnLabel");
			Open("GameMain/GameUIRoot/GuildBuildingMngPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/BuildingTab/ItemPanel/ShrineItemUI(Clone)/Anchor_R/Offset/ButtonUI/Active", "GuildShrineActivePopup", "BuyOK");
			// In this guild, with ShrineCount 1, the max button gives a count that can be bought.
			m_Game.Click(ACTIVE + "InputUI/CountMaxBtn");
			m_Game.Click(ACTIVE + "ButtonUI/BuyOK");
			// Waits for any alert, whatever its message, before answering OK.
			m_Game.WaitForScreen("AlertPopup(Clone)");
			m_Game.Click(OK);
			// The shrine start is sent as one more 2270 request.
			m_Game.WaitForRequest("2270", built + 1);

			Assert.Equal(built + 1, m_Game.Requests.Count(id => id == "2270"));
			Assert.Null(Engine.LastException);
		}
	}
}

