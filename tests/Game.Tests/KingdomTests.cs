using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// One game whose user has left the beginners' kingdom, logged in and on the territory screen.
	/// </summary>
	public sealed class KingdomGame : IDisposable
	{
		public GameHost Game { get; } = new GameHost(data =>
		{
			string userInfo = Path.Combine(data, "protocols", "1011.json");
			File.WriteAllText(userInfo, File.ReadAllText(userInfo).Replace("\"KingdomType\": 0,", "\"KingdomType\": 1,"));
		});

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
	public class KingdomTests : IClassFixture<KingdomGame>
	{
		private const string BUTTONS = "GameMain/GameUIRoot/MainUIPanel(Clone)/Anchor_TR/MainButtonUI/ButtonPanel/";
		private const string VISIT = "GameMain/GameUIRoot/TerritoryListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/TerritoryItemUI(Clone)/Anchor_R/Offset/ButtonUI/Visit";

		private readonly GameHost m_Game;

		public KingdomTests(KingdomGame kingdom)
		{
			m_Game = kingdom.Game;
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
