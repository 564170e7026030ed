using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The battle log: from a battle-report mail into its battle, then the battle's Log button; it shares
	/// the battle tests' game.
	/// </summary>
	public partial class BattleTests
	{
		private const string LOG = "GameMain/GameUIRoot/BattleLogPopup(Clone)/PopupPanel/ContentsUI/";

		[Fact]
		public void BattleLogListsEachTurnOfTheBattle()
		{
			OpenBattleLog();
			m_Game.WaitForScreen("ButtonLabel [UILabel \"BattleLogStart\"]");
			string log = Open(BATTLE + "Anchor_TR/LogBtn", "BattleLogPopup", "TGLabel");

			Assert.Contains("TitleLabel [UILabel \"BattleLogRound 1\"]", log);
			Assert.Matches("LogItem.*NameLabel \\[UILabel \"Rider\"].*TGLabel \\[UILabel \"BattleLogAttackGateMessage BattleLogCastleGate 100\"]"
				+ ".*LogItem.*NameLabel \\[UILabel \"Archer\"].*TGLabel \\[UILabel \"BattleLogAttackMessage Spearman 70\"]", log.Replace("\n", " "));
			log = Open(LOG + "Anchor_TM/Offset/PagingButtonUI/Next", "BattleLogPopup", "BattleLogRound 2");
			Assert.Contains("TGLabel [UILabel \"BattleLogAttackHeroMessage Bram 250\"]", log);
			m_Game.Click(LOG + "Anchor_TM/Offset/PagingButtonUI/Next");
			m_Game.WaitForScreen("MessageLabel [UILabel \"BattleLogNoMoreNextInfo\"]");
			// Back on the first round, each side shows its commander once.
			log = Open(LOG + "Anchor_TM/Offset/PagingButtonUI/Prev", "BattleLogPopup", "BattleLogRound 1");
			Assert.Single(Regex.Matches(log, "HeroProfile_102"));
			m_Game.Click(LOG + "Anchor_TR/Offset/LogCloseBtn");
			m_Game.Click(BATTLE + "Anchor_TR/CloseBtn");
			m_Game.WaitForScreen("TerritoryRoot(Clone)");
			Assert.Null(Engine.LastException);
		}
	}
}
