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
	}
}
