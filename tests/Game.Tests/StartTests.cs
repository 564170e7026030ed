using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsTheLogoThenTheLoginScreen()
		{
			using GameHost game = new GameHost();

			game.WaitForScreen("Logo_Brirevan");
			game.WaitForScreen("LoginPanel");
		}
	}
}
