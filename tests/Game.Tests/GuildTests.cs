using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// One game whose user has left the beginners' kingdom, on the territory screen.
	/// </summary>
	public abstract class GuildGame : IDisposable
	{
		public GameHost Game { get; }

		/// <param name="editData">Further changes to the game's data, after the user has left the beginners' kingdom.</param>
		protected GuildGame(Action<string> editData)
		{
			Game = new GameHost(data =>
			{
				string userInfo = Path.Combine(data, "protocols", "1011.json");
				File.WriteAllText(userInfo, File.ReadAllText(userInfo).Replace("\"KingdomType\": 0,", "\"KingdomType\": 1,"));
				editData?.Invoke(data);
			});
			Game.LogInAsGuest();
		}

		public void Dispose()
		{
			Game.Dispose();
		}
	}

	/// <summary>A user with no guild (the default data).</summary>
	public sealed class GuildlessGame : GuildGame
	{
		public GuildlessGame() : base(null)
		{
		}
	}

	/// <summary>
	/// The guild jobs of a user with no guild: browse, search, create, look at a guild and ask to join, answer invitations.
	/// </summary>
	public class GuildlessTests : PopupTests, IClassFixture<GuildlessGame>
	{
		private const string LIST = "GameMain/GameUIRoot/GuildListPopup(Clone)/PopupPanel/ContentsUI/";
		private const string INFO = "GameMain/GameUIRoot/GuildInfoPopup(Clone)/PopupPanel/ContentsUI/Anchor_TL/Offset/GuildInfoUI/CommonGuildInfoUI/ButtonUI/";
		private const string OK = "GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn";

		public GuildlessTests(GuildlessGame guildless) : base(guildless.Game)
		{
		}

		[Fact]
		public void GuildListShowsTheGuildsInTheirRankingOrder()
		{
			string popup = Open(BUTTONS + "Guild", "GuildListPopup", @"TitleLabel \[UILabel ""North""].*TitleLabel \[UILabel ""South""]\s+NickNameLabel \[UILabel ""Corin""]\s+MemberLabel \[UILabel ""5/20""]");

			Assert.Equal(2, Regex.Matches(popup, "GuildItemUI\\(Clone\\)").Count);
			Close("GuildListPopup");
		}

		[Fact]
		public void AskingToJoinAnOpenGuildSendsTheRequest()
		{
			Open(BUTTONS + "Guild", "GuildListPopup", @"TitleLabel \[UILabel ""North""]");
			Open(LIST + "Anchor_TL/Offset/GuildListUI/ItemPanel/GuildItemUI(Clone)/BGSprite", "GuildInfoPopup", @"GuildNameLabel \[UILabel ""North""].*TextLabel \[UILabel ""GuildInfoMember 12 / 30""].*ContentsLabel \[UILabel ""Wardens of the northern pass""]");
			Open(Tab("GuildInfoPopup", "Btn01"), "GuildInfoPopup", @"TitleLabel \[UILabel ""GuildStatusAlliance""]\s+ListLabel \[UILabel ""South""]");
			Open(Tab("GuildInfoPopup", "Btn00"), "GuildInfoPopup", "JoinBtn");
			m_Game.Click(INFO + "JoinBtn");
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildJoinConfirmMessage North\"]");
			m_Game.Click(OK);
			m_Game.WaitForScreen("GuildJoinSuccessMessage");

			Assert.Contains("2211", m_Game.Requests);
			Assert.DoesNotContain("GuildInfoPopup(Clone)", m_Game.Screen());
			Close("GuildListPopup");
		}

		[Fact]
		public void AGuildOnHoldTakesNoRequest()
		{
			Open(BUTTONS + "Guild", "GuildListPopup", @"TitleLabel \[UILabel ""South""]");
			Open(LIST + "Anchor_TL/Offset/GuildListUI/ItemPanel/GuildItemUI(Clone)[2]/BGSprite", "GuildInfoPopup", @"GuildNameLabel \[UILabel ""North""]");
			m_Game.Click(INFO + "JoinBtn");
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildCantJoinHold\"]");
			m_Game.Click("GameMain/GameUIRoot/AlertPopup(Clone)/PopupPanel/ContentsUI/OKBtn");
			Close("GuildInfoPopup");
			Close("GuildListPopup");
		}

		[Fact]
		public void RefusingAnInvitationTakesItsGuildOffTheList()
		{
			Open(BUTTONS + "Guild", "GuildListPopup", @"TitleLabel \[UILabel ""North""]");
			Open(Tab("GuildListPopup", "Btn01"), "GuildListPopup", @"TitleLabel \[UILabel ""East""].*TitleLabel \[UILabel ""West""]\s+NickNameLabel \[UILabel ""Edric""]");
			m_Game.Click(LIST + "Anchor_TL/Offset/GuildInviteListUI/ItemPanel/GuildItemUI(Clone)[2]/Anchor_R/Offset/RefuseBtn");
			m_Game.WaitForScreen("MsgLabel [UILabel \"GuildInviteRefuseMessage\"]");
			m_Game.Click(OK);
			WaitFor("GuildListPopup", @"^(?!.*""West"").*TitleLabel \[UILabel ""East""]");

			Assert.Contains("2232", m_Game.Requests);
			Close("GuildListPopup");
		}
	}
}
