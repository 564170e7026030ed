using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// One game whose user has left the beginners' kingdom, logged in and on the territory screen; the default
	/// manage table offers the actions on the lands.
	/// </summary>
	public sealed class KingdomGame : IDisposable
	{
		/// <summary>
		/// Built when the fixture is built, with KingdomData editing a copy of the data folder
		/// before the server starts. The constructor below then logs in, so every test of the class
		/// starts from a logged-in game.
		/// </summary>
		public GameHost Game { get; } = new GameHost(KingdomData);

		/// <summary>The kingdom tests' data: a user out of the beginners' kingdom, two marches.</summary>
		public static void KingdomData(string data)
		{
			string userInfo = Path.Combine(data, "protocols", "1011.json");
			// A plain string Replace writes the file back unchanged when the text is absent,
			// whereas GameHost.Replace on the next line asserts that its text is present.
			File.WriteAllText(userInfo, File.ReadAllText(userInfo).Replace("\"KingdomType\": 0,", "\"KingdomType\": 1,"));
			// The user holds the kingdom's shrine and two more territories: Highmere, the primary one, and Larkspur.
			GameHost.Replace(userInfo, "\"PrimaryTerritoryID\": 5001,", "\"PrimaryTerritoryID\": 5003,");
			string lands = Path.Combine(data, "protocols", "1410.json");
			JsonNode kingdom = JsonNode.Parse(File.ReadAllText(lands));
			// The indexes into LandList match the land numbers that the tests click (Land00,
			// Land15, Land16). User 1001 and the name Guest are the values that ASHFORD gives the
			// guest, so these lands show as the guest's own.
			foreach (int land in new[] { 0, 15, 16 })
			{
				kingdom["LandList"][land]["UserID"] = 1001;
				kingdom["LandList"][land]["UserNickName"] = "Guest";
			}
			// Land 15 becomes territory 5003, the new PrimaryTerritoryID set above, so abandoning
			// it is refused. Land 16 (territory 5004) is the territory that can be abandoned.
			kingdom["LandList"][15]["TerritoryID"] = 5003;
			kingdom["LandList"][15]["LordHeroID"] = 101;
			kingdom["LandList"][16]["TerritoryID"] = 5004;
			File.WriteAllText(lands, kingdom.ToJsonString());
			// The user's attack on Brookfield and the neighbour's on Ashford, on the way (the lists of the login, the kingdom, the world, the check, the summon and the start of an action).
			JsonObject marches = new JsonObject
			{
				["ActionIDList"] = new JsonArray(8001),
				["EnemyActionIDList"] = new JsonArray(8002),
				["ActionList"] = new JsonArray(March(8001, ASHFORD, BROOKFIELD)),
				["ActionEnemyList"] = new JsonArray(March(8002, BROOKFIELD, ASHFORD)),
			};
			// The kingdom to the right has an Eastmarch where Brookfield is.
			string next = Path.Combine(data, "protocols", "1412.json");
			// The name inside 1412 is a JSON string that itself holds quoted text, so the search
			// includes the escaped quotes. This is the same quoted form that March writes into
			// TerritoryNameValue.
			File.WriteAllText(next, File.ReadAllText(next).Replace("\\\"Brookfield\\\"", "\\\"Eastmarch\\\""));
			// Every listed reply gets the same four march lists, so the marches stay visible
			// whichever of these replies the game reads last.
			foreach (string protocolID in new[] { "1400", "1405", "1406", "1407", "1410", "1500", "1501" })
			{
				string file = Path.Combine(data, "protocols", protocolID + ".json");
				JsonNode reply = JsonNode.Parse(File.ReadAllText(file));
				foreach (var list in marches)
				{
					// DeepClone is required because a System.Text.Json node can have only one
					// parent. Putting the same node into a second reply would throw.
					reply[list.Key] = list.Value.DeepClone();
				}
				File.WriteAllText(file, reply.ToJsonString());
			}
			// Morgana, whose shrine lord has chosen no flag yet, leads the Silver Hawks.
			GameHost.EditReply(data, "1500", world =>
			{
				// Index 2 of KingdomList is changed here, and WorldMapShowsTheKingdoms then looks
				// for the guild name on the world map.
				world["KingdomList"][2]["ShrineFlagID"] = -1;
				world["KingdomList"][2]["ShrineGuildName"] = "Silver Hawks";
			});
		}

		/// <summary>
		/// The fields are land ID, user ID, nickname, territory ID and name, in the order March
		/// reads them by index. The numbers must stay boxed ints, because March unboxes them with
		/// an (int) cast, and that cast throws InvalidCastException for any other boxed type, a
		/// long included.
		/// </summary>
		public static readonly object[] ASHFORD = { 12, 1001, "Guest", 5001, "Ashford" };
		public static readonly object[] BROOKFIELD = { 13, 1002, "Neighbour", 5002, "Brookfield" };

		/// <summary>An attack under way from one territory of the kingdom to another, ten hours long.</summary>
		public static JsonObject March(long actionID, object[] from, object[] to)
		{
			// ReqTime is in seconds: 36000 s is the ten hours of the summary. The march has no
			// corps heroes and uses hero 102, and MarchGame sets ActionFlag to 0 for its armies
			// heading home.
			JsonObject march = new JsonObject { ["ActionID"] = actionID, ["ActionType"] = 0, ["ActionFlag"] = 1, ["SubActionID"] = -1, ["StartTime"] = "2025-01-01 09:00:00", ["ReqTime"] = 36000, ["HeroMasterID"] = 102, ["CorpsHeroList"] = new JsonArray() };
			// The same block fills the source fields (S_) from `from` and the target fields (T_)
			// from `to`, so both ends lie in world 1, kingdom 301 and differ only by the land
			// tuple.
			foreach ((string side, object[] land) in new[] { ("S_", from), ("T_", to) })
			{
				march[side + "WorldID"] = 1;
				march[side + "WorldAddress"] = 1;
				march[side + "KingdomID"] = 301;
				march[side + "KingdomAddress"] = 1;
				march[side + "KingdomLandID"] = (int)land[0];
				march[side + "UserID"] = (int)land[1];
				march[side + "UserNickName"] = (string)land[2];
				march[side + "TerritoryID"] = (int)land[3];
				// The name is wrapped in literal quote characters, matching the quoted form
				// searched for in 1412.
				march[side + "TerritoryNameValue"] = "\"" + land[4] + "\"";
				march[side + "LordHeroID"] = 101;
				march[side + "GuildID"] = -1;
			}
			return march;
		}

		/// <summary>
		/// Logs in after the property initializer has already started the server and the game.
		/// </summary>
		public KingdomGame()
		{
			Game.LogInAsGuest();
		}

		/// <summary>
		/// Runs once, after the last test of the class, and quits the game and stops the server
		/// through GameHost.Dispose.
		/// </summary>
		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>
	/// The kingdom and world maps, opened from the main buttons, and the way back to the territory.
	/// </summary>
	public class KingdomTests : PopupTests, IClassFixture<KingdomGame>
	{
		private const string VISIT = "GameMain/GameUIRoot/TerritoryListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/TerritoryItemUI(Clone)/Anchor_R/Offset/ButtonUI/Visit";
		private const string KLANDS = "KingdomRoot(Clone)/KingdomPanel/KingdomUI/LandUI/";
		/// <summary>
		/// Starts with "(Clone)" so that it can be appended directly to a popup path without it,
		/// such as INFO or "…/KingdomLandInfoPopup".
		/// </summary>
		private const string ACTIONS = "(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/";
		private const string ACTION = "GameMain/GameUIRoot/KingdomActionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/";
		private const string INFO = "GameMain/GameUIRoot/KingdomLandInfoPopup";
		private const string OK = "GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";

		public KingdomTests(KingdomGame kingdom) : base(kingdom.Game)
		{
		}

		[Fact]
		public void KingdomMapShowsItsLandsAndLeadsBackToTheTerritory()
		{
			m_Game.Click(BUTTONS + "Kingdom");
			string screen = m_Game.WaitForScreen("KingdomRoot(Clone)");
			screen = m_Game.WaitForScreen("NameLabel [UILabel \"Millbrook\"]");

			Assert.Contains("NameLabel [UILabel \"Ashford\"]", screen);
			Assert.Contains("NameLabel [UILabel \"Brookfield\"]", screen);
			// The marching armies: the user's from Ashford at Brookfield, the neighbour's at Ashford.
			Assert.Matches(@"Land12\s+(\S.*\s+)*?AttackUI\(Clone\)\s+ArrowSprite\s+ActionUnit\s+ArmUnitSprite\s+FlagSprite \[UISprite ""Flag_0""]", screen);
			// The lazy group skips only as many lines as needed to reach the first AttackUI after
			// the land's name, so each pattern checks the land's own march. Flag_0 and Flag_2 tell
			// the guest's army from the neighbour's.
			Assert.Matches(@"Land13\s+(\S.*\s+)*?AttackUI\(Clone\)\s+ArrowSprite\s+ActionUnit\s+ArmUnitSprite\s+FlagSprite \[UISprite ""Flag_2""]", screen);
			Assert.Null(Engine.LastException);
			// Leaves the shared game on the territory screen for whichever test runs next.
			GoBackToTheTerritory();
		}

		[Fact]
		public void WorldMapShowsTheKingdoms()
		{
			m_Game.Click(BUTTONS + "World");
			string screen = m_Game.WaitForScreen("NoticeLabel [UILabel \"Trade welcome\"]");

			Assert.Contains("NameLabel [UILabel \"Aldric\"]", screen);
			Assert.Contains("ShrineLabel [UILabel \"Iron Wolves\"]", screen);
			Assert.Contains("ShrineLabel [UILabel \"Silver Hawks\"]", screen);
			GoBackToTheTerritory();
		}

		[Fact]
		public void LandAndVillageInfoShowTheirLordAndActions()
		{
			EnterTheKingdom();
			string land = Open(KLANDS + "Land13", "KingdomLandInfoPopup", @"TextLabel \[UILabel ""KingdomLord : Neighbour""].*BtnLabel \[UILabel ""Attack""].*BtnLabel \[UILabel ""Scouting""]");
			Close("KingdomLandInfoPopup", true);

			string village = Open(KLANDS + "Land14", "KingdomVilInfoPopup", @"TextLabel \[UILabel ""KingdomLord : Guest""].*BtnLabel \[UILabel ""Recruiting""].*BtnLabel \[UILabel ""ResVilAbandon""]");
			// The village popup's request must have reached the server by the time the popup shows
			// its buttons.
			Assert.Contains("1413", m_Game.Requests);
			Close("KingdomVilInfoPopup", true);
		}

		[Fact]
		public void AttackMarchesTheChosenHeroToTheLand()
		{
			EnterTheKingdom();
			m_Game.Click(KLANDS + "Land13");
			Open("GameMain/GameUIRoot/KingdomLandInfoPopup" + ACTIONS + "Attack", "KingdomActionPopup", @"NameLabel \[UILabel ""Guest""]");
			// No hero chosen yet: the march is refused.
			Open(ACTION + "CorpsUI(Clone)/ButtonUI/OkBtn", "AlertPopup", "CantActionNoHeroTitle");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			m_Game.Click(ACTION + "CorpsUI(Clone)/HeroItemPanel/HeroItemUI(Clone)/BGSprite");
			// The action popup now shows both ends of the march: Ashford as its start and land 13
			// (Brookfield) as its target.
			Open(ACTION + "CorpsUI(Clone)/ButtonUI/OkBtn", "KingdomActionPopup", @"NameLabel \[UILabel ""Ashford""].*NameLabel \[UILabel ""Brookfield""].*TGAddrLabel \[UILabel ""1, 1, 13""]");
			// The user's army already marches on Brookfield: a second one is confirmed, then the attack on a neighbour.
			Open(ACTION + "ResUI(Clone)/ButtonUI/OkBtn", "AlertPopup", "ActionAlreadyConfirmTitle");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			WaitFor("AlertPopup", "ActionAttackNeighborConfirmTitle");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			// Goes through the helper below, which waits for the request and then gives the game
			// one more short wait.
			WaitForRequest(m_Game, "1406");
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void VillageRecruitsSellswords()
		{
			EnterTheKingdom();
			Open(KLANDS + "Land14", "KingdomVilInfoPopup", "Recruiting");
			// Recruiting waits for the village's troops (1413).
			m_Game.Player.Wait(1f);
			Open("GameMain/GameUIRoot/KingdomVilInfoPopup" + ACTIONS + "Recruiting", "MercenaryRecruitPopup", @"TitleLabel \[UILabel ""Sellsword""]");
			Open("GameMain/GameUIRoot/MercenaryRecruitPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/MercenaryItemPanel/MercenaryItemUI(Clone)/Anchor_R/Offset/ButtonUI/Recruit", "ArmUnitDrillPopup", @"DrillCountInput \[UIInput ""1""]");
			m_Game.Click("GameMain/GameUIRoot/ArmUnitDrillPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/DrillOK");
			WaitFor("MercenaryRecruitPopup", @"NameLabel \[UILabel ""Sellsword""]\s+CountLabel \[UILabel ""10""]");
			Assert.Contains("1414", m_Game.Requests);
			Close("MercenaryRecruitPopup");
			Close("KingdomVilInfoPopup", true);
		}

		[Fact]
		public void EnemyMarchOnTheTerritoryIsIntercepted()
		{
			EnterTheKingdom();
			// Clicks the neighbour's marching unit over Land12 (Ashford), whose march comes from
			// Brookfield. The action popup that opens is aimed at Brookfield.
			MarchFromAshford(KLANDS + "Land12/AttackUI(Clone)/ActionUnit", "Brookfield");
		}

		[Fact]
		public void CoordinatesJumpToTheMarchsTarget()
		{
			// Does not enter the kingdom first: the quick button sits on the main interface.
			// Brookfield at 1, 1, 13 is the target of the guest's march 8001.
			Open(MAIN + "Anchor_TR/QuickButtonUI/Bottom/Btn04_MilitaryCoord", "QuickMovePopup", @"NameLabel \[UILabel ""Brookfield""]\s+AddrLabel \[UILabel ""1, 1, 13""]");
			m_Game.Click("GameMain/GameUIRoot/QuickMovePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/ItemGrid/MoveItem00");
			// The map opens on the land and, once faded in, shows its info.
			WaitFor("KingdomLandInfoPopup", @"TextLabel \[UILabel ""KingdomLord : Neighbour""].*TitleLabel \[UILabel ""Brookfield""]");
			Assert.Contains("KingdomRoot(Clone)", m_Game.Screen());
			Close("KingdomLandInfoPopup", true);
		}

		[Fact]
		public void VillageIsAbandoned()
		{
			EnterTheKingdom();
			Open(KLANDS + "Land14", "KingdomVilInfoPopup", "ResVilAbandon");
			Open("GameMain/GameUIRoot/KingdomVilInfoPopup" + ACTIONS + "ResVilAbandon", "AlertPopup", "AbandonResVilConfirmMessage");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			WaitForRequest(m_Game, "1415");
			// Polls for up to 20 × 0.1 s = 2 s for the popup to close after the server's answer,
			// then asserts that it has closed.
			for (int i = 0; i < 20 && m_Game.Screen().Contains("KingdomVilInfoPopup(Clone)"); i++)
			{
				m_Game.Player.Wait(0.1f);
			}
			Assert.DoesNotContain("KingdomVilInfoPopup(Clone)", m_Game.Screen());
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void ShrineSummonsTheHellCorpsWhoseHeroSpeaks()
		{
			EnterTheKingdom();
			m_Game.Click(KLANDS + "Land00");
			// The brackets of the colour codes are escaped in the pattern. The summons costs 10
			// diamonds and 10 reputation.
			Open("GameMain/GameUIRoot/KingdomLandInfoPopup" + ACTIONS + "CallHellArmUnit", "AlertPopup", @"DetailLabel \[UILabel ""RewardDiamond \[ff9c00]-10\[-] RewardReputation \[ff9c00]-10\[-]""]");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			WaitFor("HeroMessagePopup", @"MessageLabel \[UILabel ""HellCallSuccess2""]");
			Assert.Contains("1407", m_Game.Requests);
			m_Game.Click("GameMain/GameUIRoot/HeroMessagePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK");
			Close("KingdomLandInfoPopup", true);
		}

		[Fact]
		public void HeroIsDispatchedToTheUsersOtherTerritory()
		{
			EnterTheKingdom();
			m_Game.Click(KLANDS + "Land15");
			MarchFromAshford("GameMain/GameUIRoot/KingdomLandInfoPopup" + ACTIONS + "Dispatch", "Highmere");
		}

		[Fact]
		public void OtherTerritoryIsAbandonedButNotThePrimary()
		{
			EnterTheKingdom();
			m_Game.Click(KLANDS + "Land15");
			// Land 15 holds territory 5003, the primary territory, so abandoning it brings up only
			// the refusal, and the test then closes the info popup itself.
			Open(INFO + ACTIONS + "TerritoryAbandon", "AlertPopup", "AbandonPrimaryTerritoryTitle");
			m_Game.Click(OK);
			Close("KingdomLandInfoPopup", true);

			// Land 16 holds the guest's non-primary territory 5004, so both confirmations pass and
			// the info popup closes on its own, which the loop below waits for.
			AbandonTerritory("Land16");
			for (int i = 0; i < 20 && m_Game.Screen().Contains("KingdomLandInfoPopup(Clone)"); i++)
			{
				m_Game.Player.Wait(0.1f);
			}
			Assert.DoesNotContain("KingdomLandInfoPopup(Clone)", m_Game.Screen());
		}

		[Fact]
		public void AbandoningTheCurrentTerritoryMovesToThePrimary()
		{
			EnterTheKingdom();
			// The shared request queue may already hold a 1204 from an earlier test or from the
			// login. Counting first makes the wait below look only at requests sent after this
			// point.
			int sent = m_Game.Requests.Count;
			// Land 12 is Ashford, territory 5001, which is the current territory, so after
			// abandoning it the game moves to the primary territory and the territory screen.
			AbandonTerritory("Land12");
			WaitForRequest(m_Game, "1204", sent);
			m_Game.WaitForScreen("TerritoryRoot(Clone)");
			m_Game.WaitForScreen("BtnLabel [UILabel \"MainEvent_Event\"]");
			Assert.Null(Engine.LastException);
		}

		/// <summary>Abandons the user's territory on the land after both confirmations (1208, 1416).</summary>
		private void AbandonTerritory(string land)
		{
			m_Game.Click(KLANDS + land);
			// The 10 in the message is part of the label text that the game prints.
			Open(INFO + ACTIONS + "TerritoryAbandon", "AlertPopup", @"MsgLabel \[UILabel ""AbandonTerritoryConfirmMessage 10""]");
			m_Game.Click(OK);
			WaitFor("AlertPopup", "TerritoryAbandonTitle");
			m_Game.Click(OK);
			// 1416 is awaited first, and only then is 1208 asserted, since 1208 has to come before
			// it.
			WaitForRequest(m_Game, "1416");
			Assert.Contains("1208", m_Game.Requests);
			Assert.Null(Engine.LastException);
		}

		/// <summary>
		/// Opens the action popup, chooses the first hero, checks the lands on the way and starts the action (1406).
		/// </summary>
		private void MarchFromAshford(string opener, string target)
		{
			Open(opener, "KingdomActionPopup", @"NameLabel \[UILabel ""Guest""]");
			m_Game.Click(ACTION + "CorpsUI(Clone)/HeroItemPanel/HeroItemUI(Clone)/BGSprite");
			Open(ACTION + "CorpsUI(Clone)/ButtonUI/OkBtn", "KingdomActionPopup", @"StartLandProfile.*NameLabel \[UILabel ""Ashford""].*TargetLandProfile.*NameLabel \[UILabel """ + target + @"""]");
			m_Game.Click(ACTION + "ResUI(Clone)/ButtonUI/OkBtn");
			WaitForRequest(m_Game, "1406");
			Assert.Null(Engine.LastException);
		}

		/// <summary>Waits for the game's request, sent after the first ones given.</summary>
		internal static void WaitForRequest(GameHost game, string protocolID, int after = 0)
		{
			// `after` is passed by name and the count stays at 1. The extra 0.2 s lets the game
			// handle the reply before the next click.
			game.WaitForRequest(protocolID, after: after);
			game.Player.Wait(0.2f);
		}

		private void EnterTheKingdom()
		{
			// The tests of the class share one game, so the map may already be open from a
			// previous test. Waiting for Millbrook makes sure the lands have loaded, not just the
			// map's root.
			if (m_Game.Screen().Contains("KingdomRoot(Clone)"))
			{
				return;
			}
			m_Game.Click(BUTTONS + "Kingdom");
			m_Game.WaitForScreen("KingdomRoot(Clone)");
			m_Game.WaitForScreen("NameLabel [UILabel \"Millbrook\"]");
		}

		[Fact]
		public void WorldLandLeadsIntoItsKingdom()
		{
			m_Game.Click(BUTTONS + "World");
			m_Game.WaitForScreen("WorldLabel [UILabel \"KingdomAddress Old Continent 2\"]");
			m_Game.Click("WorldRoot(Clone)/WorldPanel/WorldUI/LandUI/Land02");
			m_Game.WaitForScreen("KingdomRoot(Clone)");
			m_Game.WaitForScreen("NameLabel [UILabel \"Millbrook\"]");
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void KingdomMapPagesToTheNextKingdomAtItsEdge()
		{
			const string RIGHT = MAIN + "Anchor_TR/RArrowButtonUI/ArrowBtn";
			EnterTheKingdom();
			// The arrow button only counts when its ArrowBtn child follows on the next line,
			// indented as the screen prints it. Before the drag that pair must be missing.
			Assert.DoesNotContain("RArrowButtonUI" + Environment.NewLine + "          ArrowBtn", m_Game.Screen());
			// The map takes drags once its camera has settled on the territory.
			m_Game.Player.Wait(2f);
			// Dragging the background 3000 pixels to the left reaches the kingdom's right edge,
			// where the right arrow shows up.
			m_Game.Drag("KingdomRoot(Clone)/KingdomBGPanel/KingdomBG", "-3000 0");
			m_Game.WaitForScreen("RArrowButtonUI" + Environment.NewLine + "          ArrowBtn");
			m_Game.Click(RIGHT);
			m_Game.WaitForScreen("NameLabel [UILabel \"Eastmarch\"]");
			Assert.Contains("1412", m_Game.Requests);
			Assert.Null(Engine.LastException);
			GoBackToTheTerritory();
		}

		[Fact]
		public void WorldMapPagesAtItsEdges()
		{
			const string ARROWS = MAIN + "Anchor_TR/";
			m_Game.Click(BUTTONS + "World");
			m_Game.WaitForScreen("NoticeLabel [UILabel \"Trade welcome\"]");
			m_Game.Player.Wait(2f);
			// The world map is dragged 4000 pixels left for the right arrow, and later 4000 pixels
			// up for the top arrow. The top arrow sits under Anchor_MM, not Anchor_TR.
			m_Game.Drag("WorldRoot(Clone)/WorldBGPanel/WorldBG", "-4000 0");
			m_Game.WaitForScreen("RArrowButtonUI" + Environment.NewLine + "          ArrowBtn");
			m_Game.Click(ARROWS + "RArrowButtonUI/ArrowBtn");
			WaitForRequest(m_Game, "1500");
			// The page fades out and in again before the map takes drags.
			m_Game.Player.Wait(2f);
			m_Game.Drag("WorldRoot(Clone)/WorldBGPanel/WorldBG", "0 -4000");
			m_Game.WaitForScreen("TArrowButtonUI" + Environment.NewLine + "          ArrowBtn");
			m_Game.Click(MAIN + "Anchor_MM/TArrowButtonUI/ArrowBtn");
			m_Game.WaitForScreen("NameLabel [UILabel \"Isolde\"]");
			Assert.Contains("1501", m_Game.Requests);
			Assert.Null(Engine.LastException);
			GoBackToTheTerritory();
		}

		private void GoBackToTheTerritory()
		{
			m_Game.Click(BUTTONS + "Territory");
			m_Game.WaitForScreen("TerritoryItemUI(Clone)");
			m_Game.Click(VISIT);
			m_Game.WaitForScreen("TerritoryRoot(Clone)");
			m_Game.WaitForScreen("BtnLabel [UILabel \"MainEvent_Event\"]");
		}
	}
}

namespace Game.Tests
{
	/// <summary>
	/// A game of the kingdom tests' data whose recall answers with the neighbour's march alone, whose second hero
	/// is dispatched to Highmere and whose two armies come home from there.
	/// </summary>
	public sealed class MarchGame : IDisposable
	{
		/// <summary>
		/// Starts from the kingdom tests' data and adds more to it. Every change is written to the
		/// copied folder before the server reads it.
		/// </summary>
		public GameHost Game { get; } = new GameHost(data =>
		{
			KingdomGame.KingdomData(data);
			// The neighbour's hero also comes to stay in Ashford; the capture leaves the marches as they are.
			JsonObject stay = KingdomGame.March(8003, KingdomGame.BROOKFIELD, KingdomGame.ASHFORD);
			stay["ActionType"] = 5;
			foreach (string protocolID in new[] { "1400", "1405", "1410", "1500", "1501", "1480" })
			{
				string file = Path.Combine(data, "protocols", protocolID + ".json");
				JsonNode reply = JsonNode.Parse(File.ReadAllText(file));
				// The capture reply is built as a copy of 1400's current contents, which
				// KingdomData has already filled with the marches, plus CaptureResCode 0. The 1480
				// file that was just read is discarded.
				if (protocolID == "1480")
				{
					reply = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "protocols", "1400.json")));
					reply["CaptureResCode"] = 0;
				}
				reply["EnemyActionIDList"].AsArray().Add(8003);
				reply["ActionEnemyList"].AsArray().Add(stay.DeepClone());
				File.WriteAllText(file, reply.ToJsonString());
			}
			// A second hero of Ashford, dispatched to Highmere (the territory, its heroes, all the heroes and the dispatches).
			JsonObject kingdom = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "protocols", "1410.json"))).AsObject();
			// The Highmere land record is the base of the dispatch entry. The world and kingdom
			// fields are copied into it from the top level of the 1410 reply.
			JsonObject dispatch = kingdom["LandList"][15].DeepClone().AsObject();
			foreach (string key in new[] { "WorldID", "WorldAddress", "KingdomID", "KingdomAddress", "KingdomNameValue" })
			{
				dispatch[key] = kingdom[key].DeepClone();
			}
			dispatch["DispatchID"] = 7001;
			dispatch["HiredID"] = 9002;
			dispatch["TargetTerritoryID"] = 5003;
			dispatch["DispatchTime"] = "2025-01-01 09:00:00";
			dispatch["CorpsID"] = -1;
			// Only replies that have a HeroList get the second hero, a copy of the first with
			// HiredID 9002 and HeroID 102. Every listed reply gets the dispatch list, whose
			// HiredID is also 9002.
			foreach (string protocolID in new[] { "1201", "1244", "1245", "1246" })
			{
				GameHost.EditReply(data, protocolID, reply =>
				{
					if (reply["HeroList"] is JsonArray heroes)
					{
						JsonNode hero = heroes[0].DeepClone();
						hero["HiredID"] = 9002;
						hero["HeroID"] = 102;
						heroes.Add(hero);
					}
					reply["HeroDispatchList"] = new JsonArray(dispatch.DeepClone());
				});
			}
			// 1246 is edited a second time, after the loop, to mark hero 9002 as dispatching.
			GameHost.EditReply(data, "1246", heroes => heroes["DispatchingHiredIDList"] = new JsonArray(9002));
			// The user's armies on the way home from Highmere, ten hours and ten minutes away; the cancel and the check after it
			// (1403, 1400) answer without the near one.
			JsonObject far = KingdomGame.March(8005, HIGHMERE, KingdomGame.ASHFORD);
			JsonObject near = KingdomGame.March(8004, HIGHMERE, KingdomGame.ASHFORD);
			// ReqTime 600 s is ten minutes, against the ten hours of `far`.
			near["ReqTime"] = 600;
			foreach (JsonObject home in new[] { far, near })
			{
				home["ActionFlag"] = 0;
				// Skip(1) works because 1400 is first in the array, so only the near army is left
				// out of the check reply. The far army is added to every listed reply.
				foreach (string protocolID in new[] { "1400", "1405", "1410", "1500", "1501" }.Skip(home == near ? 1 : 0))
				{
					GameHost.EditReply(data, protocolID, reply =>
					{
						reply["ActionIDList"].AsArray().Add(home["ActionID"].DeepClone());
						reply["ActionList"].AsArray().Add(home.DeepClone());
					});
				}
			}
			// Read after the loop, so the check holds the far army and the neighbour's marches but
			// not the near army. 1403 copies these lists from it.
			JsonNode check = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "protocols", "1400.json")));
			GameHost.EditReply(data, "1403", cancel =>
			{
				foreach (string list in new[] { "ActionIDList", "EnemyActionIDList", "ActionList", "ActionEnemyList" })
				{
					cancel[list] = check[list].DeepClone();
				}
			});
			// Replaces 1402 outright: the guest has no marches left and only the neighbour's two
			// remain, so no back button should be left after the recall.
			File.WriteAllText(Path.Combine(data, "protocols", "1402.json"), new JsonObject
			{
				["ActionIDList"] = new JsonArray(),
				["EnemyActionIDList"] = new JsonArray(8002, 8003),
				["ActionList"] = new JsonArray(),
				["ActionEnemyList"] = new JsonArray(KingdomGame.March(8002, KingdomGame.BROOKFIELD, KingdomGame.ASHFORD), stay.DeepClone()),
			}.ToJsonString());
		});

		/// <summary>
		/// The fields are in the same order as ASHFORD: land 15 and territory 5003 match the land
		/// that KingdomData gave the guest as the primary territory.
		/// </summary>
		public static readonly object[] HIGHMERE = { 15, 1001, "Guest", 5003, "Highmere" };

		public MarchGame()
		{
			Game.LogInAsGuest();
		}

		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>
	/// The troop movements: the user's march and the neighbour's two, the user's recalled and the neighbour's
	/// staying hero captured; the user's dispatched hero followed and recalled; an army on the way home arriving at once.
	/// </summary>
	public class MovementTests : PopupTests, IClassFixture<MarchGame>
	{
		public MovementTests(MarchGame march) : base(march.Game)
		{
		}

		private const string POPUPS = "GameMain/GameUIRoot/";
		private const string ITEMS = POPUPS + "MilitaryMovementPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/";

		[Fact]
		public void MarchIsRecalled()
		{
			OpenTheMovements();
			Open(ITEMS + "MovementItemUI(Clone)[3]/Anchor_R/Offset/ButtonUI/Back", "AlertPopup", "ActionBackConfirmTitle");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			// Waits until the movement list has reloaded after the recall, with both the attack
			// and the dispatch still listed.
			WaitFor("MilitaryMovementPopup", @"^(?!.*KingdomActionBack).*TitleLabel \[UILabel ""Attack""].*TitleLabel \[UILabel ""Dispatch""]");
			Assert.Contains("1402", m_Game.Requests);
			Close("MilitaryMovementPopup");
		}

		[Fact]
		public void StayingEnemyHeroIsCaptured()
		{
			OpenTheMovements();
			Open(ITEMS + "MovementItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/Action", "DispatchActionPopup", @"MsgLabel \[UILabel ""DispatchActionMessage Neighbour Ashford 1, 1, 12""]");
			Open(POPUPS + "DispatchActionPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/Capture", "AlertPopup", @"DispatchCatchNewMessage 60.*% 01:00:00");
			m_Game.Click(POPUPS + "AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			// Polls for up to 30 × 0.1 s = 3 s for the capture popup to close once the server has
			// answered.
			for (int i = 0; i < 30 && m_Game.Screen().Contains("DispatchActionPopup(Clone)"); i++)
			{
				m_Game.Player.Wait(0.1f);
			}
			Assert.DoesNotContain("DispatchActionPopup(Clone)", m_Game.Screen());
			Assert.Contains("1481", m_Game.Requests);
			Assert.Contains("1480", m_Game.Requests);
			Close("MilitaryMovementPopup");
		}

		[Fact]
		public void DispatchedHeroIsFollowedAndRecalled()
		{
			const string HEROES = POPUPS + "HeroActionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/";
			Open(BUTTONS + "Hero", "HeroActionPopup", @"NameLabel \[UILabel ""Mira""].*StateLabel \[UILabel ""HeroIsDispatched""]");
			// The hero's dispatch button follows him to the dispatching tab (1244, 1245): where he is and whose land it is.
			Open(HEROES + "HeroItemUI(Clone)[2]/Anchor_R/Offset/ButtonUI/DispatchBtn", "HeroActionPopup", @"NameLabel \[UILabel ""Mira""].*TextLabel \[UILabel ""1, 1, 15""].*TextLabel \[UILabel ""Guest""].*TextLabel \[UILabel ""Highmere""].*BtnLabel \[UILabel ""DispatchBack""]");
			Assert.Contains("1245", m_Game.Requests);
			Open(HEROES + "DispatchItemUI(Clone)/Anchor_R/Offset/ButtonUI/Dispatching", "AlertPopup", @"MsgLabel \[UILabel ""DispatchBackConfirmMessage Mira""]");
			m_Game.Click(POPUPS + "AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			KingdomTests.WaitForRequest(m_Game, "1406");
			Assert.Null(Engine.LastException);
			Close("HeroActionPopup");
		}

		[Fact]
		public void ArmyOnTheWayHomeArrivesAtOnceForDiamonds()
		{
			const string ALERT = POPUPS + "AlertPopup(Clone)/PopupPanel/ContentsUI/";
			OpenTheMovements();
			// Ten hours cost more diamonds than the user's 50.
			Open(ITEMS + "MovementItemUI(Clone)[5]/Anchor_R/Offset/ButtonUI/Immediate", "AlertPopup", @"MsgLabel \[UILabel ""ImmediateTastConfirmMessage \d{3}""]");
			m_Game.Click(ALERT + "OKBtn");
			WaitFor("AlertPopup", "LackDiamondConfirmTitle");
			m_Game.Click(ALERT + "CancelBtn");
			// The pattern accepts two costs for the ten-minute army.
			Open(ITEMS + "MovementItemUI(Clone)[4]/Anchor_R/Offset/ButtonUI/Immediate", "AlertPopup", @"MsgLabel \[UILabel ""ImmediateTastConfirmMessage (10|9)""]");
			m_Game.Click(ALERT + "OKBtn");
			// The near army is home: one army from Highmere is left on the way.
			WaitFor("MilitaryMovementPopup", @"^(?!.*Highmere.*Highmere).*NameLabel \[UILabel ""Highmere""]");
			Assert.Contains("1403", m_Game.Requests);
			Close("MilitaryMovementPopup");
		}

		private void OpenTheMovements()
		{
			// The pattern checks that the list shows the dispatch, the action button, Ashford and
			// a back button, in that order, before any test clicks an item.
			Open(MAIN + "Anchor_TR/QuickButtonUI/Top/Btn02_MilitaryMove", "MilitaryMovementPopup", @"TitleLabel \[UILabel ""Dispatch""].*BtnLabel \[UILabel ""KingdomActionAction""].*NameLabel \[UILabel ""Ashford""].*BtnLabel \[UILabel ""KingdomActionBack""]");
		}
	}
}
