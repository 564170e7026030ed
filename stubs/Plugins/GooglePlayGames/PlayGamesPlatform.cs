// Stand-in for the Google Play Games plugin's PlayGamesPlatform (GooglePlayGames): there is no
// Google Play here, so nobody ever signs in; Authenticate answers failure on the main thread in the
// next frame, and there is no server auth code.

using System;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static readonly PlayGamesPlatform s_Instance = new PlayGamesPlatform();

		private PlayGamesPlatform()
		{
		}

		public static PlayGamesPlatform Instance
		{
			get { return s_Instance; }
		}

		public static bool DebugLogEnabled { get; set; }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
		}

		public static PlayGamesPlatform Activate()
		{
			return s_Instance;
		}

		public void Authenticate(Action<bool, string> callback)
		{
			Engine.Post(() =>
			{
				if (callback != null)
				{
					callback(false, "Google Play Games is not available.");
				}
			});
		}

		public string GetServerAuthCode()
		{
			return null;
		}

		public void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback)
		{
			Engine.Post(() =>
			{
				if (callback != null)
				{
					callback(null);
				}
			});
		}

		public void SignOut()
		{
		}
	}
}
