using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The guild quests of the master of North: the list of the quests the guild has ordered, and a quest changed.
	/// </summary>
	public class GuildQuestTests : GuildPopupTests, IClassFixture<GuildMasterGame>
	{
		private const string QUESTS = "GameMain/GameUIRoot/GuildQuestListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/QuestUI/ItemPanel/Table/";

		public GuildQuestTests(GuildMasterGame master) : base(master.Game)
		{
		}

		[Fact]
		public void GuildQuestsListTheOrderedQuestsAndChangeOne()
		{
			OpenRow("Btn02", "GuildStatusUI/ItemPanel/StatusItemUI(Clone)[1]", "GuildQuestListPopup", @"TitleLabel \[UILabel ""Guild Treasury"".*TitleLabel \[UILabel ""Gather gold for the guild""]\s+OrdererLabel \[UILabel ""Guest"".*TitleLabel \[UILabel ""Timber for the Hall"".*TitleLabel \[UILabel ""Gather wood""]\s+OrdererLabel \[UILabel ""Guest""");
			Assert.Contains("2280", m_Game.Requests);

			// The guild pays 10 of its 40 diamonds for a new mission of the treasury quest, which is offered again.
			m_Game.Click(QUESTS + "QuestMainItemUI(Clone)[1]/Anchor_R/Offset/ButtonUI/ChangeBtn");
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildQuestResetMessage 10\"]");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			WaitFor("GuildQuestListPopup", @"TitleLabel \[UILabel ""Timber for the Hall"".*TitleLabel \[UILabel ""Guild Treasury"".*TitleLabel \[UILabel ""Gather gold for the guild""]\s+OrdererLabel\s+.*BtnLabel \[UILabel ""Accept""]");

			Assert.Contains("2283", m_Game.Requests);
			m_Game.Player.Execute("key Escape");
			m_Game.Player.Execute("key Escape");
		}
	}

	/// <summary>The master of a guild that holds fewer diamonds than a quest change costs.</summary>
	public sealed class PoorGuildMasterGame : GuildGame
	{
		public PoorGuildMasterGame() : base(data => File.WriteAllText(Path.Combine(data, "protocols", "2201.json"),
			GuildMasterGame.MY_GUILD.Replace(@"""ResourceType"": 0, ""ResourceCount"": 40", @"""ResourceType"": 0, ""ResourceCount"": 5")))
		{
		}
	}

	public class PoorGuildQuestTests : GuildPopupTests, IClassFixture<PoorGuildMasterGame>
	{
		public PoorGuildQuestTests(PoorGuildMasterGame master) : base(master.Game)
		{
		}

		[Fact]
		public void QuestChangeIsRefusedWhenTheGuildLacksDiamonds()
		{
			OpenRow("Btn02", "GuildStatusUI/ItemPanel/StatusItemUI(Clone)[1]", "GuildQuestListPopup", "Guild Treasury");
			m_Game.Click("GameMain/GameUIRoot/GuildQuestListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/QuestUI/ItemPanel/Table/QuestMainItemUI(Clone)[1]/Anchor_R/Offset/ButtonUI/ChangeBtn");
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildBuildingErrorLackGuildDiamond\"]");

			Assert.DoesNotContain("2283", m_Game.Requests);
			Assert.Null(Engine.LastException);
		}
	}
}
