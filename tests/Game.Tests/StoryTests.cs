using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The main story: a user whose main quest's mission needs the rider story logs in and plays it,
	/// choosing at the gate and giving a name; at its end the quest goes on and the territory shows.
	/// </summary>
	public class StoryTests
	{
		private const string UI = "VisualNovelRoot(Clone)/VisualNovelPanel/VisualNovelUI/";
		private const string NEXT = UI + "Anchor_MM/Contents/ContentsBG";
		private const string INPUT = UI + "Anchor_MM/InputUI/InputField/";

		[Fact]
		public void StoryChoiceNameAndLogLeadToTheTerritory()
		{
			using GameHost game = new GameHost(data =>
			{
				string protocols = Path.Combine(data, "protocols");
				ShopGame.Edit(protocols, "1600.json", quests => quests["QuestList"][0]["ProgressType"] = 0);
				ShopGame.Edit(protocols, "1106.json", quests => quests["QuestDataList"][0]["MissionDataList"][0]["VisualNovelID"] = 1);
				File.WriteAllText(Path.Combine(protocols, "1610.json"), "{\"QuestResCode\": 0, \"QuestID\": 1, \"MissionID\": 1, \"ProgressType\": 1, \"QuestCreatedTime\": \"2025-01-01 09:00:00\", \"MissionStartTime\": \"2025-01-01 09:00:00\", \"MissionEndTime\": \"\"}");
			});
			foreach (string[] step in new[]
			{
				new[] { "ServerItemUI(Clone)", "ServerListPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/ButtonUI/OK" },
				new[] { "\"Login_Start\"", "LoginPanel(Clone)/Anchor_MM/LoginUI/BtnStart" },
				new[] { "\"Login_Guest\"", "AccountPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/AccountUI/Guest" },
				new[] { "\"GuestLoginMessage\"", "AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn" },
			})
			{
				game.WaitForScreen(step[0]);
				game.Click("GameMain/GameUIRoot/" + step[1]);
			}

			game.WaitForScreen("Content01 [UILabel \"A rider waits at the gate.\"]");
			game.Player.Wait(1f);
			game.Click(NEXT);
			game.WaitForScreen("ContentLabel [UILabel \"Send him away\"]");
			game.Click(UI + "Anchor_MM/Branches/BranchNode/NodeSrc(Clone)[2]/BGSprite");
			game.WaitForScreen("Content01 [UILabel \"Tell us your name, lord.\"]");

			game.Click(UI + "Anchor_TR/LogBtn");
			string log = game.WaitForScreen("LogItemUI(Clone)");
			Assert.Matches("\"A rider waits at the gate.\"][^\\[]*\\[UILabel \"Send him away\"][^\\[]*\\[UILabel \"Tell us your name, lord.\"]", log);
			game.Click(UI + "Anchor_TR/LogCloseBtn");

			game.Player.Wait(1f);
			game.Click(NEXT);
			game.WaitForScreen("TitleLabel [UILabel \"OptNickName\"]");
			game.Player.Execute("type " + INPUT + "InputBGSprite A");
			game.Click(INPUT + "OKBtn");
			game.WaitForScreen("MsgLabel [UILabel \"InputCharLengthMessage OptNickName 2 12\"]");
			game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");

			game.Player.Execute("type " + INPUT + "InputBGSprite Rowan");
			game.Click(INPUT + "OKBtn");
			game.WaitForScreen("Content01 [UILabel \"The road to Ashford is open.\"]");
			game.Player.Wait(1f);
			game.Click(NEXT);
			game.WaitForScreen("BtnLabel [UILabel \"MainEvent_Event\"]");

			Assert.Equal(new[] { "1651", "1650", "1660", "1670", "1660", "1660", "1610" }, Array.FindAll(game.Requests.ToArray(), id => id.StartsWith("16") && id != "1600" && id != "1602"));
			Assert.Null(Engine.LastException);
		}
	}
}
