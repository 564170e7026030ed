// Stands in for the Unity engine: Social and UnityEngine.SocialPlatforms. The engine's own local user
// never authenticates; a plugin that makes itself the active platform (Play Games) answers instead.
using System;

namespace UnityEngine
{
	public static class Social
	{
		static readonly SocialPlatforms.ILocalUser s_LocalUser = new SocialPlatforms.LocalUser();

		/// <summary>The active social platform's; the engine's own local user while none is set.</summary>
		public static SocialPlatforms.ISocialPlatform Active { get; set; }

		public static SocialPlatforms.ILocalUser localUser { get { return Active != null ? Active.localUser : s_LocalUser; } }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		bool underage { get; }
		IUserProfile[] friends { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
	}

	internal sealed class LocalUser : ILocalUser
	{
		public string userName { get { return ""; } }
		public string id { get { return ""; } }
		public bool isFriend { get { return false; } }
		public Texture2D image { get { return null; } }
		public bool authenticated { get { return false; } }
		public bool underage { get { return false; } }
		public IUserProfile[] friends { get { return new IUserProfile[0]; } }

		public void Authenticate(Action<bool> callback)
		{
			if (callback != null)
				callback(false);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	internal static class NamespaceAnchor
	{
	}
}
