using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A battle of several rounds, replayed on the battle field from its report in the mail.
	/// </summary>
	public class BattleFieldTests
	{
		private const string ROOT = "GameMain/GameUIRoot/";
		private const string FIELD = "BattleFieldRoot(Clone)/BattleFieldPanel/BattleFieldUI/";

		/// <summary>
		/// The mail's messages report a won battle (log 7), and the default log of one round, on a plain in the rain,
		/// runs two rounds more: the gate breaks in the second and the last leaves a quarter of the troops.
		/// </summary>
		private static void BattleData(string data)
		{
			GameHost.EditReply(data, "2002", mail =>
			{
				mail["MessageImageType"] = 1;
				mail["LogID"] = 7;
			});
			GameHost.EditReply(data, "2005", log =>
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
			});
		}

		[Fact]
		public void BattleReportReplaysEachRoundOnTheField()
		{
			using GameHost game = new GameHost(BattleData);
			Engine.LastException = null;
			game.LogInAsGuest();
			game.Click(ROOT + "MainUIPanel(Clone)/Anchor_TL/EventButtonUI/Btn01_Mail");
			game.WaitForScreen("MessageItemUI(Clone)");
			game.Click(ROOT + "MessageListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/MessageItemUI(Clone)[2]/BGSprite");
			game.WaitForScreen("TitleLabel [UILabel \"MsgTypeBattleWin\"]");
			int before = game.Requests.Count;
			game.Click(ROOT + "MessageDetailPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/Log");

			string screen = game.WaitForScreen("BattleBG(Clone) [UITexture \"BG_Battle_Flatland\"]");
			Assert.Contains("2005", game.Requests.Skip(before));
			Assert.Contains("TitleLabel [UILabel \"1\"]", screen);
			Assert.Contains("WeatherSprite [UISprite \"Icon_Weather_Rain\"]", screen);
			Assert.Contains("EffectFX\n          Cloud\n            CloudSprite\n          Rain\n", screen.Replace("\r", ""));
			Assert.Contains("CountLabel [UILabel \"180\"]", screen);
			Assert.Contains("CountLabel [UILabel \"170\"]", screen);

			// Both rounds play, the second on the broken gate's field, and the result shows with the replay button.
			game.Click(FIELD + "Anchor_MM/ButtonUI/StartBtn");
			screen = game.WaitForScreen("ButtonLabel [UILabel \"BattleLogRestart\"]", 60f);
			Assert.Contains("TitleLabel [UILabel \"4\"]", screen);
			Assert.Contains("BattleBG(Clone) [UITexture \"BG_Battle_Flatland_Broken\"]", screen);
			Assert.Contains("TitleLabel [UILabel \"MsgTypeBattleWin\"]", screen);
			Assert.Contains("CountLabel [UILabel \"45\"]", screen);
			Assert.Contains("CountLabel [UILabel \"42\"]", screen);

			// A round in the battle scene comes back to the field, reset to the first round.
			game.Click(FIELD + "Anchor_TR/MovieBtn");
			game.WaitForScreen("BattleRoot(Clone)");
			game.Player.Wait(0.5f);
			game.Click("BattleRoot(Clone)/BattlePanel/BattleUI/Anchor_TR/CloseBtn");
			screen = game.WaitForScreen("BattleBG(Clone) [UITexture \"BG_Battle_Flatland\"]");
			Assert.Contains("ButtonLabel [UILabel \"BattleLogStart\"]", screen);

			game.Click(FIELD + "Anchor_TR/CloseBtn");
			game.WaitForScreen("TerritoryRoot(Clone)");
			Assert.Null(Engine.LastException);
		}
	}
}
