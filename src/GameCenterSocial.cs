/// <summary>
/// Social manager for a Game Center login. Achievements and leaderboards go through the
/// platform's Social API, which reports nothing while no user is signed in.
/// </summary>
public class GameCenterSocial : SocialBase
{
	public GameCenterSocial() : base()
	{
	}
}
