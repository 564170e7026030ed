using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The report's battle runs on a plain in the rain over two rounds more than the default log's one: the gate
	/// breaks in the second and the last leaves a quarter of the troops.
	/// </summary>
	public sealed class BattleFieldGame : BattleReportGame
	{
		public BattleFieldGame() : base(log =>
		{
			log["TerrainType"] = 1;
			log["WeatherType"] = 2;
			JsonArray turns = log["BattleLogList"].AsArray();
			JsonArray rounds = log["BattleRoundList"].AsArray();
			foreach (int turn in new[] { 2, 3 })
			{
				JsonNode next = turns[1].DeepClone();
				next["TurnIndex"] = turn;
				turns.Add(next);
			}
			foreach (int turn in new[] { 2, 4 })
			{
				JsonNode round = rounds[0].DeepClone();
				round["TurnIndex"] = turn;
				foreach (JsonNode corps in round["CorpsList"].AsArray())
				{
					corps["ArmUnitCount"] = (int)corps["ArmUnitCount"] / turn;
				}
				rounds.Add(round);
			}
			rounds[1]["ATKStrategyList"].AsArray().Add(new JsonObject { ["AttackFlag"] = 1, ["ATKArmSection"] = 99, ["ATKCondition"] = 1 });
		})
		{
		}
	}

	/// <summary>
	/// A battle of several rounds, replayed on the battle field from its report in the mail.
	/// </summary>
	public class BattleFieldTests : BattleReportTests, IClassFixture<BattleFieldGame>
	{
		private const string FIELD = "BattleFieldRoot(Clone)/BattleFieldPanel/BattleFieldUI/";

		public BattleFieldTests(BattleFieldGame battle) : base(battle.Game)
		{
		}

		[Fact]
		public void BattleReportReplaysEachRoundOnTheField()
		{
			int before = OpenBattleLog();

			string screen = m_Game.WaitForScreen("BattleBG(Clone) [UITexture \"BG_Battle_Flatland\"]");
			Assert.Contains("2005", m_Game.Requests.Skip(before));
			Assert.Contains("TitleLabel [UILabel \"1\"]", screen);
			Assert.Contains("WeatherSprite [UISprite \"Icon_Weather_Rain\"]", screen);
			Assert.Contains("EffectFX\n          Cloud\n            CloudSprite\n          Rain\n", screen.Replace("\r", ""));
			Assert.Contains("CountLabel [UILabel \"180\"]", screen);
			Assert.Contains("CountLabel [UILabel \"170\"]", screen);
			Assert.Contains("WallSprite", screen);

			// Both rounds play, the gate falls in the second (off the board, the field's background broken), and the
			// result shows with the replay button.
			m_Game.Click(FIELD + "Anchor_MM/ButtonUI/StartBtn");
			screen = m_Game.WaitForScreen("ButtonLabel [UILabel \"BattleLogRestart\"]", 60f);
			Assert.Contains("TitleLabel [UILabel \"4\"]", screen);
			Assert.Contains("BattleBG(Clone) [UITexture \"BG_Battle_Flatland_Broken\"]", screen);
			Assert.DoesNotContain("WallSprite", screen);
			Assert.Contains("TitleLabel [UILabel \"MsgTypeBattleWin\"]", screen);
			Assert.Contains("CountLabel [UILabel \"45\"]", screen);
			Assert.Contains("CountLabel [UILabel \"42\"]", screen);

			// The replay button puts the field back to the first round, the wall standing.
			m_Game.Click(FIELD + "Anchor_MM/ButtonUI/StartBtn");
			screen = m_Game.WaitForScreen("ButtonLabel [UILabel \"BattleLogStart\"]");
			Assert.Contains("TitleLabel [UILabel \"1\"]", screen);
			Assert.Contains("BattleBG(Clone) [UITexture \"BG_Battle_Flatland\"]", screen);
			Assert.Contains("WallSprite", screen);

			// A round in the battle scene comes back to the field.
			m_Game.Click(FIELD + "Anchor_TR/MovieBtn");
			m_Game.WaitForScreen("BattleRoot(Clone)");
			m_Game.Player.Wait(0.5f);
			m_Game.Click("BattleRoot(Clone)/BattlePanel/BattleUI/Anchor_TR/CloseBtn");
			m_Game.WaitForScreen("BattleBG(Clone) [UITexture \"BG_Battle_Flatland\"]");

			m_Game.Click(FIELD + "Anchor_TR/CloseBtn");
			m_Game.WaitForScreen("TerritoryRoot(Clone)");
			Assert.Null(Engine.LastException);
		}
	}
}
