using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// One game whose user has left the beginners' kingdom, logged in and on the territory screen; the manage
	/// table offers actions on others' territories, on the user's own and on the user's farm village.
	/// </summary>
	public sealed class KingdomGame : IDisposable
	{
		public GameHost Game { get; } = new GameHost(data =>
		{
			string userInfo = Path.Combine(data, "protocols", "1011.json");
			File.WriteAllText(userInfo, File.ReadAllText(userInfo).Replace("\"KingdomType\": 0,", "\"KingdomType\": 1,"));
			AddActions(data, "Territory", "Other", "Attack", "Scouting");
			AddActions(data, "Territory", "Mine", "Visit", "Dispatch");
			AddActions(data, "FarmVil", "Mine", "Recruiting", "ResVilAbandon");
		});

		/// <summary>Offers the actions on a land type held so (the manage table's KingdomActionTypeList).</summary>
		public static void AddActions(string data, string landType, string holding, params string[] actions)
		{
			string manage = Path.Combine(data, "protocols", "1109.json");
			JsonNode table = JsonNode.Parse(File.ReadAllText(manage));
			foreach (string action in actions)
			{
				table["KingdomActionTypeList"].AsArray().Add(new JsonObject { ["KingdomLandType"] = landType, ["LandHoldingType"] = holding, ["ActionType"] = action });
			}
			File.WriteAllText(manage, table.ToJsonString());
		}

		public KingdomGame()
		{
			Game.LogInAsGuest();
		}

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
		private const string ACTIONS = "(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/";
		private const string ACTION = "GameMain/GameUIRoot/KingdomActionPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/";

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
			GoBackToTheTerritory();
		}

		[Fact]
		public void WorldMapShowsTheKingdoms()
		{
			m_Game.Click(BUTTONS + "World");
			string screen = m_Game.WaitForScreen("NoticeLabel [UILabel \"Trade welcome\"]");

			Assert.Contains("NameLabel [UILabel \"Aldric\"]", screen);
			Assert.Contains("ShrineLabel [UILabel \"Iron Wolves\"]", screen);
			GoBackToTheTerritory();
		}

		[Fact]
		public void LandAndVillageInfoShowTheirLordAndActions()
		{
			EnterTheKingdom();
			string land = Open(KLANDS + "Land13", "KingdomLandInfoPopup", @"TextLabel \[UILabel ""KingdomLord : Neighbour""].*BtnLabel \[UILabel ""Attack""].*BtnLabel \[UILabel ""Scouting""]");
			Close("KingdomLandInfoPopup", true);

			string village = Open(KLANDS + "Land14", "KingdomVilInfoPopup", @"TextLabel \[UILabel ""KingdomLord : Guest""].*BtnLabel \[UILabel ""Recruiting""].*BtnLabel \[UILabel ""ResVilAbandon""]");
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
			Open(ACTION + "CorpsUI(Clone)/ButtonUI/OkBtn", "KingdomActionPopup", @"NameLabel \[UILabel ""Ashford""].*NameLabel \[UILabel ""Brookfield""].*TGAddrLabel \[UILabel ""1, 1, 13""]");
			Open(ACTION + "ResUI(Clone)/ButtonUI/OkBtn", "AlertPopup", "ActionAttackNeighborConfirmTitle");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			WaitForRequest("1406");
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

		private void WaitForRequest(string protocolID)
		{
			for (int i = 0; i < 50 && !m_Game.Requests.Contains(protocolID); i++)
			{
				m_Game.Player.Wait(0.1f);
			}
			Assert.Contains(protocolID, m_Game.Requests);
			m_Game.Player.Wait(0.2f);
		}

		private void EnterTheKingdom()
		{
			if (m_Game.Screen().Contains("KingdomRoot(Clone)"))
			{
				return;
			}
			m_Game.Click(BUTTONS + "Kingdom");
			m_Game.WaitForScreen("KingdomRoot(Clone)");
			m_Game.WaitForScreen("NameLabel [UILabel \"Millbrook\"]");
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
