/*
 * Runs the quest list's jobs, the event list and the special quests on the shared territory game,
 * and two games whose reply files are edited as text before they start. Each test that sends
 * orders counts Requests just before its action and compares what follows, keeping only the quest
 * ids that start with 16. RollBookGame does not log in by itself, because the roll book shows
 * during login and the test must see it. PremiumQuestGame points the quest order reply at another
 * quest, so the premium quest's cancel path sends known ids.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The quest list's jobs on a game of their own: a daily quest accepted, another one claimed.
	/// </summary>
	public class QuestTests : PopupTests, IClassFixture<TerritoryGame>
	{
		private const string ROW = "GameMain/GameUIRoot/QuestListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemPanel/QuestItemUI(Clone)/Anchor_R/Offset/ButtonUI/";

		public QuestTests(TerritoryGame territory) : base(territory.Game)
		{
		}

		/// <summary>
		/// The lookaheads require both an Accept and a Reward button anywhere in the popup, in
		/// either order.
		/// </summary>
		private void OpenDailyQuests()
		{
			Open(EVENTS + "Btn00_Quest", "QuestListPopup", @"NameLabel \[UILabel ""A New Territory""]");
			Open(Tab("QuestListPopup", "Btn01"), "QuestListPopup", @"(?=.*BtnLabel \[UILabel ""Accept""])(?=.*BtnLabel \[UILabel ""Reward""])");
		}

		/// <summary>The quest protocols (16xx) sent after the given count of requests.</summary>
		private string[] QuestRequests(int before)
		{
			return m_Game.Requests.Skip(before).Where(id => id.StartsWith("16")).ToArray();
		}

		[Fact]
		public void AcceptingAQuestSendsTheQuestOrder()
		{
			OpenDailyQuests();
			// Counted after the list opens, so the requests of opening it are not compared.
			int before = m_Game.Requests.Count;
			m_Game.Click(ROW + "Accept");
			string popup = WaitFor("QuestListPopup", @"(?=.*BtnLabel \[UILabel ""Progress""])(?=.*BtnLabel \[UILabel ""Reward""])");

			// Exactly one quest order is expected; an extra quest request would fail the equality.
			Assert.Equal(new[] { "1610" }, QuestRequests(before));
			Assert.DoesNotContain("Accept", popup);
			Close("QuestListPopup");
		}

		[Fact]
		public void ClaimingAQuestRewardSendsTheQuestEndAndReloadsTheList()
		{
			OpenDailyQuests();
			int before = m_Game.Requests.Count;
			m_Game.Click(ROW + "Reward");
			WaitFor("QuestListPopup", @"BtnLabel \[UILabel ""Rewarded""]");
			// The reload comes after the button changes, so the test waits for 1600 before
			// comparing.
			m_Game.WaitForRequest("1600", after: before);

			// Claiming must send the quest end 1611 first, then the list reload 1600.
			Assert.Equal(new[] { "1611", "1600" }, QuestRequests(before));
			Assert.Null(Engine.LastException);
			Close("QuestListPopup");
		}

		[Fact]
		public void EventsListThePurchaseEventAfterTheTimeLimitedOne()
		{
			// The purchase event must be listed second, after the time-limited one.
			Open(EVENTS + "Btn02_Event", "EventMainPopup", @"EventItem00\s+IconSprite \[UISprite ""EventIcon_1""].*EventItem01\s+IconSprite \[UISprite ""EventIcon_2""]\s+TitleLabel \[UILabel ""Harvest Blessing""]");
			m_Game.Click("GameMain/GameUIRoot/EventMainPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/EventGrid/EventItem01");
			Assert.Null(Engine.LastException);
			Close("EventMainPopup", true);
		}

		[Fact]
		public void SpecialQuestsListThePremiumQuestAndOpenIt()
		{
			const string ITEMS = "GameMain/GameUIRoot/SpecialQuestPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemGrid/";

			// The trade quick button opens the special quests, whose first item opens the premium
			// quest.
			Open(MAIN + "Anchor_TR/QuickButtonUI/Bottom/Btn06_Trade", "SpecialQuestPopup", @"TitleLabel \[UILabel ""Gather wood""]");
			m_Game.Click(ITEMS + "QuestItem00");
			m_Game.WaitForScreen("PremiumQuestPopup(Clone)");
			Assert.Null(Engine.LastException);
			m_Game.Player.Execute("key Escape");
			m_Game.Player.Wait(0.3f);
			Close("SpecialQuestPopup");
		}
	}

	/// <summary>
	/// A game whose user logs in on a day of the roll book.
	/// </summary>
	public sealed class RollBookGame : IDisposable
	{
		public GameHost Game { get; } = new GameHost(data =>
		{
			string protocols = Path.Combine(data, "protocols");
			// Replace matches exact text, so these patterns depend on the spacing of the shipped
			// reply files.
			GameHost.Replace(Path.Combine(protocols, "1030.json"), "\"InfoResCode\": 0,", "\"InfoResCode\": 1,");
			GameHost.Replace(Path.Combine(protocols, "1109.json"), "\"TotalLoginRewardListCount\": 0", "\"TotalLoginRewardListCount\": 7");
			// Two rewards, for login counts 0 and 1; the test expects day 2 with 300, the reward
			// of the entry whose TotalLoginCount is 1.
			GameHost.Replace(Path.Combine(protocols, "1113.json"), "\"LoginTotalRewardDataList\": []",
				"\"LoginTotalRewardDataList\": [{\"TotalLoginCount\": 0, \"RewardType\": 1, \"RewardCount\": 100, \"RewardTarget\": 0, \"ReplaceTarget\": 0}, " +
				"{\"TotalLoginCount\": 1, \"RewardType\": 1, \"RewardCount\": 300, \"RewardTarget\": 0, \"ReplaceTarget\": 0}]");
		});


		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>
	/// Holds the game directly rather than through PopupTests, since it only logs in and reads the
	/// screen.
	/// </summary>
	public class RollBookTests : IClassFixture<RollBookGame>
	{
		private readonly GameHost m_Game;

		public RollBookTests(RollBookGame rollBook)
		{
			m_Game = rollBook.Game;
		}

		[Fact]
		public void RollBookShowsTheDaysRewardsAndClosesOnOK()
		{
			m_Game.LogInAsGuest();
			// The day label can appear after the popup itself, so the test waits for both.
			string screen = m_Game.WaitForScreen("RollBookPopup(Clone)");
			screen = m_Game.WaitForScreen("DayLabel [UILabel \"2\"]");

			Assert.Contains("CountLabel [UILabel \"300\"]", screen);
			Assert.Contains("Profile", screen);
			// OK must close the popup within half a second without an exception.
			m_Game.Click("GameMain/GameUIRoot/RollBookPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/OKBtn");
			m_Game.Player.Wait(0.5f);
			Assert.DoesNotContain("RollBookPopup(Clone)", m_Game.Screen());
			Assert.Null(Engine.LastException);
		}
	}

	/// <summary>
	/// A game whose quest order reply answers for the premium quest.
	/// </summary>
	public sealed class PremiumQuestGame : IDisposable
	{
		public GameHost Game { get; } = new GameHost(data =>
		{
			// string.Replace changes nothing when the text is missing, so a change in the file's
			// spacing would leave the reply unedited.
			string order = Path.Combine(data, "protocols", "1610.json");
			File.WriteAllText(order, File.ReadAllText(order).Replace("\"QuestID\": 2,", "\"QuestID\": 3,").Replace("\"MissionID\": 11,", "\"MissionID\": 21,")
				.Replace("\"ProgressType\": 1,", "\"ProgressType\": 2,"));
		});

		public PremiumQuestGame()
		{
			// Logs in once for the class; the quests are opened from the territory.
			Game.LogInAsGuest();
		}

		public void Dispose()
		{
			Game.Dispose();
		}
	}

	public class PremiumQuestTests : PopupTests, IClassFixture<PremiumQuestGame>
	{
		public PremiumQuestTests(PremiumQuestGame premium) : base(premium.Game)
		{
		}

		[Fact]
		public void PremiumQuestIsAbandonedAfterTheConfirm()
		{
			const string QUEST = "GameMain/GameUIRoot/PremiumQuestPopup(Clone)/PopupPanel/ContentsUI/Anchor_MM/Offset/Anchor_M/PopupUI/QuestUI/";

			Open(MAIN + "Anchor_TR/QuickButtonUI/Bottom/Btn06_Trade", "SpecialQuestPopup", @"TitleLabel \[UILabel ""Gather wood""]");
			m_Game.Click("GameMain/GameUIRoot/SpecialQuestPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/ItemGrid/QuestItem00");
			m_Game.WaitForScreen("PremiumQuestPopup(Clone)");
			m_Game.Click(QUEST + "ButtonUI/CancelBtn");
			m_Game.WaitForScreen("PremiumQuestAbandonConfirmMessage");
			// Counted after the cancel alert shows, so only the requests of the confirm are
			// compared.
			int before = m_Game.Requests.Count;
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			m_Game.WaitForRequest("1602", after: before);

			// Confirming must send 1610 and then 1602, in that order and with no other quest
			// request.
			Assert.Equal(new[] { "1610", "1602" }, m_Game.Requests.Skip(before).Where(id => id.StartsWith("16")));
			Assert.Null(Engine.LastException);
		}
	}
}
