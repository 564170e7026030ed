using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The guild quests (G16) of the master of North: the list of the quests the guild has ordered.
	/// </summary>
	public class GuildQuestTests : PopupTests, IClassFixture<GuildMasterGame>
	{
		private const string LIST = "GameMain/GameUIRoot/GuildListPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/";

		public GuildQuestTests(GuildMasterGame master) : base(master.Game)
		{
		}

		[Fact]
		public void GuildQuestsListTheOrderedQuests()
		{
			Open(BUTTONS + "Guild", "GuildListPopup", "GuildInfoTitle");
			Open(Tab("GuildListPopup", "Btn02"), "GuildListPopup", "GuildMenuOpen");
			Open(LIST + "GuildStatusUI/ItemPanel/StatusItemUI(Clone)[1]/Anchor_R/Offset/ButtonUI/Move", "GuildQuestListPopup", @"TitleLabel \[UILabel ""Guild Treasury"".*TitleLabel \[UILabel ""Gather gold for the guild""]\s+OrdererLabel \[UILabel ""Guest"".*TitleLabel \[UILabel ""Timber for the Hall"".*TitleLabel \[UILabel ""Gather wood""]\s+OrdererLabel \[UILabel ""Guest""");

			Assert.Contains("2280", m_Game.Requests);
			m_Game.Player.Execute("key Escape");
			m_Game.Player.Execute("key Escape");
		}
	}
}
