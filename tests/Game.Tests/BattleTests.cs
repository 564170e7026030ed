using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// One game on the territory screen whose mails are reports of a won battle with its log (LogID 7); the
	/// editLog changes the battle log that the server answers.
	/// </summary>
	public abstract class BattleReportGame : IDisposable
	{
		public GameHost Game { get; }

		protected BattleReportGame(Action<JsonNode> editLog = null)
		{
			Game = new GameHost(data =>
			{
				GameHost.EditReply(data, "2002", mail =>
				{
					mail["LogID"] = 7;
					mail["MessageImageType"] = 1;
				});
				if (editLog != null)
				{
					GameHost.EditReply(data, "2005", editLog);
				}
			});
			Game.LogInAsGuest();
		}

		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>The default battle log: two turns of one round, a wall, two heroes and two troops a side.</summary>
	public sealed class BattleGame : BattleReportGame
	{
	}

	/// <summary>A battle log that holds no turns.</summary>
	public sealed class TurnlessBattleGame : BattleReportGame
	{
		public TurnlessBattleGame() : base(log => log["BattleLogList"] = new JsonArray())
		{
		}
	}

	/// <summary>A battle log whose second round holds no turns.</summary>
	public sealed class EmptyRoundBattleGame : BattleReportGame
	{
		public EmptyRoundBattleGame() : base(log => log["BattleLogList"][1]["TurnList"] = new JsonArray())
		{
		}
	}

	/// <summary>
	/// Watching a battle from its report mail.
	/// </summary>
	public abstract class BattleReportTests : PopupTests
	{
		protected const string ROOT = "GameMain/GameUIRoot/";

		protected BattleReportTests(GameHost game) : base(game)
		{
		}

		/// <summary>Opens the second mail and clicks its log button; returns the requests sent before.</summary>
		protected int OpenBattleLog()
		{
			Open(EVENTS + "Btn01_Mail", "MessageListPopup", "Welcome to Ashford");
			Open(ROOT + "MessageListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/MessageItemUI(Clone)[2]/BGSprite", "MessageDetailPopup", @"BtnLabel \[UILabel ""MsgLog""]");
			int before = m_Game.Requests.Count;
			m_Game.Click(ROOT + "MessageDetailPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/Log");
			return before;
		}
	}

	public partial class BattleTests : BattleReportTests, IClassFixture<BattleGame>
	{
		private const string BATTLE = "BattleRoot(Clone)/BattlePanel/BattleUI/";
		private const string CONTROLS = BATTLE + "Anchor_MM/ButtonUI/";

		public BattleTests(BattleGame battle) : base(battle.Game)
		{
		}

		[Fact]
		public void BattleReportReplaysTheBattleToItsResult()
		{
			int before = OpenBattleLog();
			string screen = m_Game.WaitForScreen(Label("ButtonLabel", "BattleLogStart"));

			Assert.Contains("2005", m_Game.Requests.Skip(before));
			Shows(screen, Label("NameLabel", "Brenna"), Label("NameLabel", "Corin"), Label("CountLabel", "180"), Label("CountLabel", "170"), "ProfileSprite [UISprite \"AP_CastleGate\"]");
			m_Game.Click(CONTROLS + "StartBtn");
			screen = m_Game.WaitForScreen(Label("ButtonLabel", "BattleLogSpeed 2"));
			// In the first turn the attacker's cavalry meets its condition and the defender's commander cries.
			Shows(screen, Label("DescLabel", "BattleStrategyInfantry [dd9c00]()[-]"), Label("DescLabel", "[dd9c00](Battle Cry)[-] BattleStrategyCommander"));
			m_Game.Click(CONTROLS + "SpeedBtn");
			m_Game.WaitForScreen(Label("ButtonLabel", "BattleLogSpeed 4"));
			m_Game.Click(CONTROLS + "PauseBtn");
			m_Game.WaitForScreen(Label("PauseLabel", "Pause"));
			m_Game.Click(CONTROLS + "PauseBtn");
			screen = m_Game.WaitForScreen(Label("TitleLabel", "MsgTypeBattleWin"), 60f);

			// The attacker lost 50 of its 180, the defender all of its 170 and its wall.
			Shows(screen, Label("CountLabel", "130"), Label("CountLabel", "0"), Label("ButtonLabel", "BattleLogRestart"));
			m_Game.Click(CONTROLS + "StartBtn");
			screen = m_Game.WaitForScreen(Label("CountLabel", "180"));
			Assert.Contains(Label("CountLabel", "170"), screen);
			Assert.DoesNotContain("MsgTypeBattleWin", screen);
			m_Game.Click(BATTLE + "Anchor_TR/CloseBtn");
			m_Game.WaitForScreen("TerritoryRoot(Clone)");
			Assert.Null(Engine.LastException);
		}

		private static string Label(string name, string text)
		{
			return name + " [UILabel \"" + text + "\"]";
		}

		private static void Shows(string screen, params string[] lines)
		{
			foreach (string line in lines)
			{
				Assert.Contains(line, screen);
			}
		}
	}

	public class EmptyRoundBattleTests : BattleReportTests, IClassFixture<EmptyRoundBattleGame>
	{
		private const string LOG = ROOT + "BattleLogPopup(Clone)/PopupPanel/ContentsUI/";

		public EmptyRoundBattleTests(EmptyRoundBattleGame battle) : base(battle.Game)
		{
		}

		[Fact]
		public void BattleLogRoundWithoutTurnsHidesTheLoading()
		{
			OpenBattleLog();
			m_Game.WaitForScreen("ButtonLabel [UILabel \"BattleLogStart\"]");
			Open("BattleRoot(Clone)/BattlePanel/BattleUI/Anchor_TR/LogBtn", "BattleLogPopup", "TGLabel");
			string log = Open(LOG + "Anchor_TM/Offset/PagingButtonUI/Next", "BattleLogPopup", "BattleLogRound 2");

			Assert.DoesNotContain("TGLabel", log);
			Assert.DoesNotContain("LoadingPopup", m_Game.Screen());
			m_Game.Click(LOG + "Anchor_TR/Offset/LogCloseBtn");
			m_Game.Click("BattleRoot(Clone)/BattlePanel/BattleUI/Anchor_TR/CloseBtn");
			m_Game.WaitForScreen("TerritoryRoot(Clone)");
			Assert.Null(Engine.LastException);
		}
	}

	public class TurnlessBattleTests : BattleReportTests, IClassFixture<TurnlessBattleGame>
	{
		public TurnlessBattleTests(TurnlessBattleGame battle) : base(battle.Game)
		{
		}

		[Fact]
		public void BattleLogWithoutTurnsShowsOnlyTheResult()
		{
			int before = OpenBattleLog();
			WaitFor("AlertPopup", "BattleWinMessage");

			Assert.Contains("2005", m_Game.Requests.Skip(before));
			Assert.DoesNotContain("BattleRoot(Clone)", m_Game.Screen());
			Assert.Null(Engine.LastException);
			m_Game.Click(ROOT + "AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
		}
	}
}
