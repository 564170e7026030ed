using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A game whose mail carries a battle log, on the territory screen.
	/// </summary>
	public sealed class BattleMailGame : System.IDisposable
	{
		public GameHost Game { get; } = new GameHost(data => GameHost.EditReply(data, "2002", mail =>
		{
			mail["LogID"] = 9001;
			mail["MessageImageType"] = 1;
		}));

		public BattleMailGame()
		{
			Game.LogInAsGuest();
		}

		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>
	/// The battle log (B2): from a battle-report mail into its battle, then the battle's Log button.
	/// </summary>
	public class BattleLogTests : PopupTests, IClassFixture<BattleMailGame>
	{
		private const string LOG = "GameMain/GameUIRoot/BattleLogPopup(Clone)/PopupPanel/ContentsUI/";

		public BattleLogTests(BattleMailGame battle) : base(battle.Game)
		{
		}

		[Fact]
		public void BattleLogListsEachTurnOfTheBattle()
		{
			Open(EVENTS + "Btn01_Mail", "MessageListPopup", "Welcome to Ashford");
			Open("GameMain/GameUIRoot/MessageListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/MessageItemUI(Clone)[2]/BGSprite", "MessageDetailPopup", "MsgLog");
			m_Game.Click("GameMain/GameUIRoot/MessageDetailPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/Log");
			m_Game.WaitForScreen("ButtonLabel [UILabel \"BattleLogStart\"]");
			string log = Open("BattleRoot(Clone)/BattlePanel/BattleUI/Anchor_TR/LogBtn", "BattleLogPopup", "TGLabel");

			Assert.Contains("TitleLabel [UILabel \"BattleLogRound 1\"]", log);
			Assert.Matches("LogItem.*NameLabel \\[UILabel \"Rider\"].*TGLabel \\[UILabel \"BattleLogAttackGateMessage BattleLogCastleGate 100\"]"
				+ ".*LogItem.*NameLabel \\[UILabel \"Archer\"].*TGLabel \\[UILabel \"BattleLogAttackMessage Spearman 70\"]", log.Replace("\n", " "));
			log = Open(LOG + "Anchor_TM/Offset/PagingButtonUI/Next", "BattleLogPopup", "BattleLogRound 2");
			Assert.Contains("TGLabel [UILabel \"BattleLogAttackHeroMessage Bram 250\"]", log);
			m_Game.Click(LOG + "Anchor_TM/Offset/PagingButtonUI/Next");
			m_Game.WaitForScreen("MessageLabel [UILabel \"BattleLogNoMoreNextInfo\"]");
			Assert.Null(Engine.LastException);
		}
	}
}
