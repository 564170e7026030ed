// Stand-in for the Google Play Games plugin's PlayGamesPlatform (GooglePlayGames): there is no
// Google Play here, so it signs in one local player (a fixed local id and name) at once, on the
// main thread in the next frame, with a fixed server auth code. Activate makes it Social.Active, as
// the plugin does. The store screens (achievements, leaderboards, the video capture overlay) are
// not shown: each call logs what it would show.

using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private const string AUTH_CODE = "local-play-games-auth-code";

		private static readonly PlayGamesPlatform s_Instance = new PlayGamesPlatform();

		private static readonly VideoClient s_Video = new VideoClient();

		private readonly PlayGamesLocalUser m_LocalUser = new PlayGamesLocalUser();

		private PlayGamesPlatform()
		{
		}

		public static PlayGamesPlatform Instance
		{
			get { return s_Instance; }
		}

		public static bool DebugLogEnabled { get; set; }

		public ILocalUser localUser
		{
			get { return m_LocalUser; }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = s_Instance;
			return s_Instance;
		}

		public void Authenticate(Action<bool, string> callback)
		{
			Engine.Post(() =>
			{
				m_LocalUser.authenticated = true;
				if (callback != null)
				{
					callback(true, null);
				}
			});
		}

		public string GetServerAuthCode()
		{
			return m_LocalUser.authenticated ? AUTH_CODE : null;
		}

		public void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback)
		{
			Engine.Post(() =>
			{
				if (callback != null)
				{
					callback(AUTH_CODE);
				}
			});
		}

		public void SignOut()
		{
			m_LocalUser.authenticated = false;
		}

		public VideoClient Video
		{
			get { return s_Video; }
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("PlayGamesPlatform::ShowAchievementsUI() : would show the achievements of " + m_LocalUser.userName);
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("PlayGamesPlatform::ShowLeaderboardUI() : would show the leaderboards of " + m_LocalUser.userName);
		}

		public sealed class VideoClient
		{
			public void ShowCaptureOverlay()
			{
				Debug.Log("PlayGamesPlatform::Video.ShowCaptureOverlay() : would show the video capture overlay");
			}
		}

		private sealed class PlayGamesLocalUser : ILocalUser
		{
			public string userName { get { return "Local Player"; } }
			public string id { get { return "g0000000000000000001"; } }
			public bool isFriend { get { return false; } }
			public Texture2D image { get { return null; } }
			public bool authenticated { get; set; }
			public bool underage { get { return false; } }
			public IUserProfile[] friends { get { return new IUserProfile[0]; } }

			public void Authenticate(Action<bool> callback)
			{
				s_Instance.Authenticate((success, error) => callback(success));
			}
		}
	}
}
