/*
 * Plays the shrine territory's buildings through clicks on their lands and menus. ShrineGame edits
 * the territory reply so four lands hold buildings. It also adds hero clones to the territory and
 * to the hero list replies, puts one of them on an exploration, and makes the mail invite to it.
 * It logs in once for the whole class, so each ShrineTests test opens a building's popup, acts on
 * a row, waits for the protocol and the redrawn screen, and closes what it opened. The exploration
 * tests count requests before a click, so that only a 1710 sent after that click counts as the
 * list asked for anew.
 */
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
		/// <summary>
		/// The lambda is given the data folder and rewrites reply files in it, some as JSON trees
		/// and some as plain text.
		/// </summary>
		public GameHost Game { get; } = new GameHost(data =>
		{
			string protocols = Path.Combine(data, "protocols");
			// The territory reply is read once, changed as a tree below, and written back in one
			// go further down.
			JsonNode territory = Read(protocols, "1201");
			territory["KingdomLandType"] = 1;
			territory["KingdomTaxRate"] = 0.05;
			foreach (JsonNode land in territory["LandList"].AsArray())
			{
				int id = (int)land["LandID"];
				// Lands 0 to 3 get building type 12 + id, level 1 and status 1, so land 0 gets 12
				// and land 3 gets 15. Land 4 and on get -1, 0 and -1, which means no building.
				land["BuildingType"] = id < 4 ? 12 + id : -1;
				land["BuildingLevel"] = id < 4 ? 1 : 0;
				land["BuildingStatus"] = id < 4 ? 1 : -1;
				// Every land but land 0 loses its hero, so only land 0 keeps one.
				if (id > 0)
				{
					land["HiredID"] = -1;
				}
			}
			JsonArray heroes = territory["HeroList"].AsArray();
			JsonArray allHeroes = new JsonArray();
			for (int level = 2; level <= 4; level++)
			{
				// Each clone starts from the first hero, so it carries every field of a hero
				// entry.
				JsonNode hero = heroes[0].DeepClone();
				// 9006 - level gives 9004, 9003 and 9002 for levels 2, 3 and 4. EXPLORER names
				// 9004, the level 2 clone.
				hero["HiredID"] = 9006 - level;
				hero["HeroID"] = 102;
				hero["Level"] = level;
				heroes.Add(hero);
				// A second clone goes to allHeroes because a JsonNode can have only one parent,
				// and the first clone already belongs to heroes.
				allHeroes.Add(hero.DeepClone());
			}
			// The last of them explores another lord's shrine.
			territory["HeroShrineExpList"] = JsonNode.Parse(EXPLORER);
			File.WriteAllText(Path.Combine(protocols, "1201.json"), territory.ToJsonString());
			foreach (string heroList in new[] { "1244", "1246" })
			{
				// Each hero list reply gets its own copies, for the same single-parent reason.
				GameHost.EditReply(data, heroList, list => { foreach (JsonNode hero in allHeroes) list["HeroList"].AsArray().Add(hero.DeepClone()); });
			}
			// The 1714 reply carries the same exploration list as the territory.
			GameHost.EditReply(data, "1714", approve => approve["HeroShrineExpList"] = JsonNode.Parse(EXPLORER));
			// The mail invites the user to that exploration.
			GameHost.EditReply(data, "2002", detail => { detail["RequestType"] = 0; detail["RequestValue1"] = 11; });
			// String.Replace changes nothing when the exact text, spaces included, is absent.
			// These two lines therefore rely on the files' formatting.
			Replace(protocols, "1200", "\"KingdomLandType\": 0", "\"KingdomLandType\": 1");
			Replace(protocols, "1011", "\"KingdomType\": 0,", "\"KingdomType\": 1,");
		});

		/// <summary>
		/// A single exploration, id 11, by hero 9004 at land 5 of territory 7001, with an empty
		/// EndTime.
		/// </summary>
		private const string EXPLORER = "[{\"ExplorationID\": 11, \"HeroHiredID\": 9004, \"EndTime\": \"\", \"ExplorationStatus\": 0, \"TerritoryID\": 7001, \"UserNickName\": \"Corin\", \"WorldAddress\": 1, \"KingdomAddress\": 2, \"LandID\": 5}]";

		public ShrineGame()
		{
			Game.LogInAsGuest();
			// The scene asks for the explorations once it shows: their list is redrawn when they come.
			Game.WaitForRequest("1710");
			// The short wait gives the frames that redraw the list after 1710 before any test
			// clicks.
			Game.Player.Wait(0.2f);
		}

		private static JsonNode Read(string protocols, string id)
		{
			// The id is given without the .json extension. A missing file or text that is not JSON
			// makes this throw.
			return JsonNode.Parse(File.ReadAllText(Path.Combine(protocols, id + ".json")));
		}

		private static void Replace(string protocols, string id, string text, string by)
		{
			string file = Path.Combine(protocols, id + ".json");
			// Reads the whole file and writes it back, even when the text is not found.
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
		private const string ALERT_OK = "GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";
		/// <summary>
		/// Row [2] of the hero select popup. Both the leader choice and the mail invitation pick
		/// this hero.
		/// </summary>
		private const string SECOND_HERO = "GameMain/GameUIRoot/HeroSelectPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/HeroItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/SelectBtn";
		private const string LORDS = "GameMain/GameUIRoot/ShrineInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/LordManagerUI/PanelUI/ItemPanel/";

		public ShrineTests(ShrineGame shrine) : base(shrine.Game)
		{
		}

		/// <summary>
		/// Clicking the land first brings up its building menu. Open then clicks the menu's info
		/// button, and the text it returns is passed back for callers to search.
		/// </summary>
		private string OpenBuilding(string land, string popupName, string pattern)
		{
			m_Game.Click(SHRINE_LANDS + land);
			return Open(MAIN + "Anchor_MM/BuildingMenuUI/MenuUI/InfoBtn", popupName, pattern);
		}

		[Fact]
		public void ShrineInfoShowsTheBuildingAndItsLord()
		{
			OpenBuilding("Land00", "ShrineInfoPopup", @"NameLabel \[UILabel ""Shrine""].*DescLabel \[UILabel ""Shrine of the kingdom.""]");
			// The lord page shows the user as lord with reputation 120, and loading it sends 1207.
			Open(Tab("ShrineInfoPopup", "Btn02"), "ShrineInfoPopup", @"TextLabel \[UILabel ""LordInfoLordName Guest""].*TextLabel \[UILabel ""LordInfoReputation 120""]");

			Assert.Contains("1207", m_Game.Requests);
			Close("ShrineInfoPopup");
		}

		[Fact]
		public void AppointingAHeroMakesHimTheShrinesLord()
		{
			OpenBuilding("Land00", "ShrineInfoPopup", "Shrine of the kingdom.");
			// The hero's name must appear twice and Guest must be absent before the appointment.
			string popup = Open(Tab("ShrineInfoPopup", "Btn01"), "ShrineInfoPopup", @"NameLabel \[UILabel ""Mira""].*NameLabel \[UILabel ""Mira""]");

			Assert.DoesNotContain("\"Guest\"", popup);
			// The rows' military page weighs each hero against the lord.
			m_Game.Click(LORDS + "HeroItemUI(Clone)[2]/Anchor_M/Offset/TabUI/BGSprite");
			// Hire on row 2 sends 1253, after which the popup shows the user's name.
			m_Game.Click(LORDS + "HeroItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/Hire");
			WaitFor("ShrineInfoPopup", @"NameLabel \[UILabel ""Guest""]");

			Assert.Contains("1253", m_Game.Requests);
			Close("ShrineInfoPopup");
		}

		[Fact]
		public void TaxRateIsSetAtTheTaxOffice()
		{
			// The fixture's KingdomTaxRate of 0.05 shows as 5%, while the slider starts at 0%.
			OpenBuilding("Land02", "TaxOfficeInfoPopup", @"CurrentRateLabel \[UILabel ""ShrineTaxRateCurrent 5%""]\s+SelectRateLabel \[UILabel ""0%""]");
			// The rate's bounds come from buffs the shrine has none of: the slider gives 0.
			m_Game.Click(TAX + "InfoTab/TaxRateUI/Anchor_R/Offset/SetBtn");
			// Set sends 1701, and the current rate then reads 0%.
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
			// Editing the notice goes through a confirm alert and then the input popup before the
			// new text shows.
			m_Game.Click(DELPHI + "InfoTab/NoticeUI/ButtonUI/Edit");
			m_Game.WaitForScreen("MsgLabel [UILabel \"ShrineNoticeConfirmMessage 1\"]");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			m_Game.WaitForScreen("InputPopup(Clone)");
			m_Game.Player.Execute("type GameMain/GameUIRoot/InputPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/InputUI/Input/InputBGSprite Toll is due at noon");
			m_Game.Click("GameMain/GameUIRoot/InputPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK");
			WaitFor("DelphiInfoPopup", @"NoticeLabel \[UILabel ""Toll is due at noon""]");
			// The promotion tab shows another notice and the counts of empty territories and
			// settled users.
			Open(Tab("DelphiInfoPopup", "Btn01"), "DelphiInfoPopup", @"NoticeLabel \[UILabel ""Grain wanted at the shrine"".*EmptyTerrtoryLabel \[UILabel ""KingdomInfoEmpty 2""].*SettleUserLabel \[UILabel ""KingdomInfoSettleUser 4""]");

			Assert.Contains("1700", m_Game.Requests);
			Close("DelphiInfoPopup");
		}

		[Fact]
		public void HellgateQuestIsAccepted()
		{
			// Row [2] is Daily Supplies, which the list shows after A New Territory.
			const string QUEST = "GameMain/GameUIRoot/HellgateInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/QuestItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/";

			OpenBuilding("Land01", "HellgateInfoPopup", @"DescLabel \[UILabel ""Hellgate of the shrine.""]");
			Open(Tab("HellgateInfoPopup", "Btn01"), "HellgateInfoPopup", @"NameLabel \[UILabel ""A New Territory"".*NameLabel \[UILabel ""Daily Supplies"".*BtnLabel \[UILabel ""Accept""]");
			m_Game.Click(QUEST + "Accept");
			// Once accepted, the row shows Progress in place of Accept.
			WaitFor("HellgateInfoPopup", @"NameLabel \[UILabel ""Daily Supplies"".*Progress\s+LabelOffset\s+BtnLabel");

			Assert.Contains("1721", m_Game.Requests);
			Close("HellgateInfoPopup");
		}

		/// <summary>Opens the hellgate's exploration page; returns the path of its list.</summary>
		private string OpenExplorations()
		{
			OpenBuilding("Land01", "HellgateInfoPopup", "Hellgate of the shrine.");
			// Waits for four exploration rows, so the [2] to [4] row paths the tests build exist
			// before they are used.
			Open(Tab("HellgateInfoPopup", "Btn02"), "HellgateInfoPopup", @"ExploreItemUI\(Clone\).*ExploreItemUI\(Clone\).*ExploreItemUI\(Clone\).*ExploreItemUI\(Clone\)");
			return "GameMain/GameUIRoot/HellgateInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ExploreTab/ItemPanel/Table/";
		}

		/// <summary>Runs frames until the exploration list, asked for anew after the first requests given, is drawn.</summary>
		private void WaitForTheListAnew(int before)
		{
			// after: before skips the requests made before the click, so the 1710 sent when the
			// page opened does not count.
			m_Game.WaitForRequest("1710", after: before);
			WaitFor("HellgateInfoPopup", "ExploreItemUI");
		}

		/// <summary>Confirms the message; runs frames until the protocol is sent and the list, asked for anew, is drawn.</summary>
		private void ConfirmThenWaitForTheListAnew(string message, string protocolID)
		{
			m_Game.WaitForScreen("MsgLabel [UILabel \"" + message + "\"]");
			// The count is taken before the OK click that leads to the new 1710.
			int before = m_Game.Requests.Count;
			m_Game.Click(ALERT_OK);
			m_Game.WaitForRequest(protocolID);
			WaitForTheListAnew(before);
		}

		/// <summary>Runs frames while the screen shows the text, two seconds at most; fails if it still does.</summary>
		private void WaitForNo(string text)
		{
			// Twenty tries at 0.1 seconds make the two seconds.
			for (int i = 0; i < 20 && m_Game.Screen().Contains(text); i++)
			{
				m_Game.Player.Wait(0.1f);
			}
			Assert.DoesNotContain(text, m_Game.Screen());
		}

		[Fact]
		public void HellgateExplorationShowsItsPartyToFill()
		{
			const string EXPLORE = "GameMain/GameUIRoot/HellgateInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ExploreTab/ItemPanel/Table/ExploreItemUI(Clone)/";

			OpenBuilding("Land01", "HellgateInfoPopup", "Hellgate of the shrine.");
			Open(Tab("HellgateInfoPopup", "Btn02"), "HellgateInfoPopup", @"ExploreItemUI\(Clone\).*NameLabel \[UILabel ""Hellgate""].*ExploreItemUI\(Clone\).*Select\s+LabelOffset");
			// Select on the first row opens its party form, which asks for a leader before the
			// exploration can start.
			Open(EXPLORE + "Anchor_R/Offset/ButtonUI/Select", "HellgateInfoPopup", @"LeaderLabel \[UILabel ""ExploreLeader"".*BtnLabel \[UILabel ""SelectLeader"".*BtnLabel \[UILabel ""NeedExploreLeader""]");
			Close("HellgateInfoPopup");
		}

		[Fact]
		public void ExplorationLeaderIsChosenThenTheExplorationStarts()
		{
			string row = OpenExplorations() + "ExploreItemUI(Clone)[2]/";
			string party = row + "Anchor_M/Offset/ExploreMemberUI(Clone)/";

			Open(row + "Anchor_R/Offset/ButtonUI/Select", "HellgateInfoPopup", @"BtnLabel \[UILabel ""NeedExploreLeader""]");
			// Ready without a leader is refused with an alert, which the test dismisses before
			// choosing one.
			m_Game.Click(party + "Anchor_R/Offset/ButtonUI/Ready");
			m_Game.WaitForScreen("MsgLabel [UILabel \"ShrineExplorationNotLeader\"]");
			m_Game.Click(ALERT_OK);
			m_Game.Click(party + "Anchor_L/Offset/ButtonUI/LeaderBtn");
			m_Game.WaitForScreen("BtnLabel [UILabel \"SelectHero\"]");
			// The second hero becomes leader. The party then reads 0 of 3 members and offers to
			// start.
			m_Game.Click(SECOND_HERO);
			WaitFor("HellgateInfoPopup", @"BtnLabel \[UILabel ""ChangeLeader""]\s+.*BtnLabel \[UILabel ""PartyMembers 0 3""]\s+.*BtnLabel \[UILabel ""StartExplore""]");
			m_Game.Click(party + "Anchor_R/Offset/ButtonUI/Ready");
			// The started exploration asks for the list anew.
			ConfirmThenWaitForTheListAnew("ShrineExplorationStartConfirm", "1711");

			Assert.Contains("1714", m_Game.Requests);
			Close("HellgateInfoPopup");
		}

		[Fact]
		public void ExplorationPartyInvitesTheFamily()
		{
			const string INVITE = "GameMain/GameUIRoot/HellgateUserInvitePopup(Clone)/PopupPanel/ContentsUI/";
			string party = OpenExplorations() + "ExploreItemUI(Clone)[4]/Anchor_M/Offset/ExploreMemberUI(Clone)/";

			// Row [4]'s member button opens the member manager at 0 of 3.
			Open(party + "Anchor_L/Offset/ButtonUI/MemberBtn", "HellgateUserMngPopup", @"MemberLabel \[UILabel ""ExploreMembers 0 3""]");
			Open("GameMain/GameUIRoot/HellgateUserMngPopup(Clone)/PopupPanel/ContentsUI/Anchor_TR/Offset/ButtonUI/Invite", "HellgateUserInvitePopup", "Tamsin");
			// Inviting the whole family asks for confirmation and then sends 1713.
			m_Game.Click(INVITE + "Anchor_TL/Offset/ButtonUI/AllInvite");
			m_Game.WaitForScreen("MsgLabel [UILabel \"HeroInviteAllFamilyConfirm\"]");
			m_Game.Click(ALERT_OK);
			m_Game.WaitForRequest("1713");
			// A sent invitation closes the list of the family.
			WaitFor("HellgateUserMngPopup", "ExploreMembers");
			// The invite popup must close within two seconds.
			WaitForNo("HellgateUserInvitePopup(Clone)");

			Assert.Contains("1713", m_Game.Requests);
			m_Game.Click("GameMain/GameUIRoot/HellgateUserMngPopup(Clone)/PopupPanel/CommonMainFrameUI(Clone)/Anchor_TR/Offset/CloseBtn");
			Close("HellgateInfoPopup");
		}

		[Fact]
		public void FinishedExplorationGivesItsReward()
		{
			string party = OpenExplorations() + "ExploreItemUI(Clone)[3]/Anchor_M/Offset/ExploreMemberUI(Clone)/";

			// Taken before Result on row [3], so only a 1710 after the reward counts.
			int before = m_Game.Requests.Count;
			m_Game.Click(party + "Anchor_R/Offset/ButtonUI/Result");
			// The reward is told, and the list asked for anew.
			m_Game.WaitForScreen("MessageLabel [UILabel \"ShrineExploreCompleteMessage\"]");
			WaitForTheListAnew(before);

			Assert.Contains("1716", m_Game.Requests);
			Close("HellgateInfoPopup");
		}

		[Fact]
		public void ReadyExplorationIsCancelled()
		{
			string row = OpenExplorations() + "ExploreItemUI(Clone)[4]/";

			// Cancel on row [4] asks for confirmation and then sends 1712.
			m_Game.Click(row + "Anchor_R/Offset/ButtonUI/Cancel");
			// The cancelled exploration asks for the list anew.
			ConfirmThenWaitForTheListAnew("ShrineExplorationCancelConfirm", "1712");
			Close("HellgateInfoPopup");
		}

		[Fact]
		public void InvitationByMailSendsTheChosenHero()
		{
			Open(EVENTS + "Btn01_Mail", "MessageListPopup", "MessageItemUI");
			// Row [2] opens a detail with an Accept button, the invitation that reply 2002 was
			// edited for.
			Open("GameMain/GameUIRoot/MessageListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/MessageItemUI(Clone)[2]/BGSprite", "MessageDetailPopup", @"BtnLabel \[UILabel ""Accept""]");
			m_Game.Click("GameMain/GameUIRoot/MessageDetailPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/Accept");
			m_Game.WaitForScreen("MsgLabel [UILabel \"ShrineExplorationAcceptMessage\"]");
			m_Game.Click(ALERT_OK);
			m_Game.WaitForScreen("BtnLabel [UILabel \"SelectHero\"]");
			// Accepting takes a hero choice and then sends 1714.
			m_Game.Click(SECOND_HERO);
			m_Game.WaitForRequest("1714");
			// The answered invitation takes its buttons off the mail.
			WaitForNo("BtnLabel [UILabel \"Accept\"]");

			Assert.Null(UnityEngine.Engine.LastException);
			Close("MessageDetailPopup", true);
			Close("MessageListPopup");
		}

		[Fact]
		public void HeroIsWithdrawnFromTheExploration()
		{
			Open(BUTTONS + "Hero", "HeroActionPopup", "HeroItemUI");
			// The dispatched tab shows the exploring hero, the owner of the explored shrine, and a
			// button to bring the hero back.
			Open(Tab("HeroActionPopup", "Btn01"), "HeroActionPopup", @"NameLabel \[UILabel ""Mira""].*TextLabel \[UILabel ""Corin""].*ReturnExplore\s+LabelOffset\s+BtnLabel \[UILabel ""CancelExplore""]");
			m_Game.Click("GameMain/GameUIRoot/HeroActionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/DispatchItemUI(Clone)/Anchor_R/Offset/ButtonUI/ReturnExplore");
			m_Game.WaitForScreen("MsgLabel [UILabel \"ShrineExplorationCancelHeroConfirm\"]");
			m_Game.Click(ALERT_OK);
			// Confirming the withdrawal sends 1715, after which the tab shows no dispatched hero.
			m_Game.WaitForRequest("1715");
			// The withdrawn hero leaves the list of the dispatched.
			WaitFor("HeroActionPopup", @"MessageLabel \[UILabel ""NoInfoDispatchingHeroMessage""]");

			Close("HeroActionPopup");
		}
	}
}

