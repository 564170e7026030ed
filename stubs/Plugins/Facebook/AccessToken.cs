// Stand-in for the Facebook SDK for Unity's AccessToken (Facebook.Unity): as nobody signs in, there
// is no current token (CurrentAccessToken is null).

using System.Collections.Generic;

namespace Facebook.Unity
{
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; private set; }

		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }
	}
}
