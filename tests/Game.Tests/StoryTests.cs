using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The main story: a user whose main quest's mission needs the rider story (not played yet) logs in
	/// and plays it: the choice at the gate, the name prompt and the end, after which the quest goes on
	/// and the territory shows.
	/// </summary>
	public class StoryTests
	{
		private const string UI = "VisualNovelRoot(Clone)/VisualNovelPanel/VisualNovelUI/";
		private const string NEXT = UI + "Anchor_MM/Contents/ContentsBG";
		private const string INPUT = UI + "Anchor_MM/InputUI/InputField/";

		[Fact]
		public void StoryChoiceIsSavedAndLogged()
		{
			using GameHost game = StartStory(1, "A rider waits at the gate.");
			game.Click(NEXT);
			game.WaitForScreen("ContentLabel [UILabel \"Send him away\"]");
			game.Click(UI + "Anchor_MM/Branches/BranchNode/NodeSrc(Clone)[2]/BGSprite");
			game.WaitForScreen("Content01 [UILabel \"Tell us your name, lord.\"]");
			game.Click(UI + "Anchor_TR/LogBtn");
			string log = game.WaitForScreen("LogItemUI(Clone)");

			Assert.Matches("\"A rider waits at the gate.\"][^\\[]*\\[UILabel \"Send him away\"][^\\[]*\\[UILabel \"Tell us your name, lord.\"]", log);
			Assert.Contains("1660", game.Requests);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void NameGivenInTheStoryIsSentAndTheStoryEndsInTheTerritory()
		{
			using GameHost game = StartStory(2, "Tell us your name, lord.");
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

			Assert.Equal(new[] { "1651", "1650", "1670", "1660", "1660", "1610" }, Array.FindAll(game.Requests.ToArray(), id => id.StartsWith("16") && id != "1600" && id != "1602"));
			Assert.Null(Engine.LastException);
		}

		/// <summary>
		/// Logs in as a guest whose story starts at the scene, and waits for the scene's text.
		/// </summary>
		private static GameHost StartStory(int startSceneID, string text)
		{
			GameHost game = new GameHost(data =>
			{
				string protocols = Path.Combine(data, "protocols");
				ShopGame.Edit(protocols, "1600.json", quests => quests["QuestList"][0]["ProgressType"] = 0);
				ShopGame.Edit(protocols, "1105.json", stories => stories["VisualNovelDataList"][0]["StartSceneID"] = startSceneID);
				File.WriteAllText(Path.Combine(protocols, "1650.json"), "{\"SceneLogList\": []}");
				File.WriteAllText(Path.Combine(protocols, "1610.json"), "{\"QuestResCode\": 0, \"QuestID\": 1, \"MissionID\": 1, \"ProgressType\": 1, \"QuestCreatedTime\": \"2025-01-01 09:00:00\", \"MissionStartTime\": \"2025-01-01 09:00:00\", \"MissionEndTime\": \"\"}");
			});
			game.LogInAsGuest("Content01 [UILabel \"" + text + "\"]");
			// The scene's text is typed out before the next click is taken.
			game.Player.Wait(1f);
			return game;
		}
	}

	/// <summary>
	/// The rider story, cleared by the default user, replayed from the quest list's replay cards.
	/// </summary>
	public sealed class ReplayGame : IDisposable
	{
		public GameHost Game { get; } = new GameHost();

		public ReplayGame()
		{
			Game.LogInAsGuest();
			Game.Click("GameMain/GameUIRoot/MainUIPanel(Clone)/Anchor_TL/EventButtonUI/Btn00_Quest");
			Game.WaitForScreen("ReplayBtn");
			Game.Click("GameMain/GameUIRoot/QuestListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TR/Offset/ButtonUI/ReplayBtn");
			Game.WaitForScreen("NameLabel [UILabel \"Arrive at the territory\"]");
			Game.Click("GameMain/GameUIRoot/VNReplayListPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/ItemPanel/ItemGrid/Card000/ProfileSprite");
			Game.WaitForScreen("Content01 [UILabel \"A rider waits at the gate.\"]");
		}

		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>
	/// A replayed story: the choice made before, and a comment sent from it.
	/// </summary>
	public class ReplayTests : IClassFixture<ReplayGame>
	{
		private const string UI = "VisualNovelRoot(Clone)/VisualNovelPanel/VisualNovelUI/";
		private const string COMMENT = "GameMain/GameUIRoot/CustomerMessageSimplePopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/";

		private readonly GameHost m_Game;

		public ReplayTests(ReplayGame replay)
		{
			m_Game = replay.Game;
			Engine.LastException = null;
		}

		[Fact]
		public void ReplayMarksTheChoiceMadeBefore()
		{
			m_Game.Player.Wait(1f);
			m_Game.Click(UI + "Anchor_MM/Contents/ContentsBG");
			string screen = m_Game.WaitForScreen("ContentLabel [UILabel \"Send him away\"]");

			Assert.Matches(@"SelectSprite\s+LabelOffset\s+ContentLabel \[UILabel ""Open the gate""]\s+NodeSrc\(Clone\)\s+BGSprite\s+LabelOffset", screen);
			Assert.Null(Engine.LastException);
		}

		[Fact]
		public void CommentFromTheStoryIsSentOnceWritten()
		{
			m_Game.Click(UI + "Anchor_TR/CommentBtn");
			m_Game.WaitForScreen("BGSprite [UIInput \"A rider waits at the gate.\\n\"]");
			// The scene's text as it stands is no comment: nothing is sent.
			m_Game.Click(COMMENT + "ButtonUI/Send");
			m_Game.Player.Wait(0.5f);
			Assert.DoesNotContain("11050", m_Game.Requests);

			m_Game.Player.Execute("type " + COMMENT + "ContentsUI/Contents/BGSprite Lovely");
			m_Game.Click(COMMENT + "ButtonUI/Send");
			for (int i = 0; i < 50 && m_Game.Screen().Contains("CustomerMessageSimplePopup(Clone)"); i++)
			{
				m_Game.Player.Wait(0.1f);
			}

			Assert.Contains("11050", m_Game.Requests);
			Assert.DoesNotContain("CustomerMessageSimplePopup(Clone)", m_Game.Screen());
			Assert.Null(Engine.LastException);
		}
	}
}
