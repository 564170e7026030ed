// Stand-in for the Facebook SDK for Unity's AccessToken (Facebook.Unity): the local player's token
// while signed in (CurrentAccessToken is null otherwise).

using System.Collections.Generic;

namespace Facebook.Unity
{
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; private set; }

		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }

		internal static void LogIn(IEnumerable<string> permissions)
		{
			CurrentAccessToken = new AccessToken { TokenString = "local-facebook-token", UserId = "fb0000000000001", Permissions = new List<string>(permissions) };
		}

		internal static void LogOut()
		{
			CurrentAccessToken = null;
		}
	}
}
