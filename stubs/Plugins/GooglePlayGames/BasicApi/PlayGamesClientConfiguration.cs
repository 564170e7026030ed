// Stand-in for the Google Play Games plugin's PlayGamesClientConfiguration
// (GooglePlayGames.BasicApi): the sign-in options.

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		private PlayGamesClientConfiguration()
		{
		}

		public class Builder
		{
			public Builder RequestServerAuthCode(bool forceRefresh)
			{
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}
