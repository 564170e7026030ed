// Stand-in for the Facebook SDK for Unity's FB (Facebook.Unity): there is no Facebook here. Init
// completes; a login signs in one local player (a fixed local user id and token) until LogOut; a
// shared link is not posted anywhere: the share logs what it would show and answers posted. Graph
// API calls end with an error, a Canvas payment is cancelled. Callbacks run on the main thread in
// the next frame.

using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		private const string NO_FACEBOOK = "Facebook is not available.";

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			Engine.Post(() =>
			{
				if (onInitComplete != null)
				{
					onInitComplete();
				}
			});
		}

		public static void ActivateApp()
		{
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			AccessToken.LogIn(permissions);
			Answer(callback, new FacebookResult(null, "{}"));
		}

		public static void LogOut()
		{
			AccessToken.LogOut();
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Debug.Log("FB::ShareLink() : would share \"" + contentTitle + "\" (" + contentDescription + ") " + contentURL);
			Answer(callback, new FacebookResult(null, "{\"postId\":\"local-post\"}"));
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			Answer(callback, new FacebookResult(NO_FACEBOOK, "{\"data\":[]}"));
		}

		internal static void Answer<T>(FacebookDelegate<T> callback, T result) where T : IResult
		{
			Engine.Post(() =>
			{
				if (callback != null)
				{
					callback(result);
				}
			});
		}

		public static class Canvas
		{
			public static void PayWithProductId(string productId, string action, string developerPayload, string testCurrency, FacebookDelegate<IPayResult> callback)
			{
				Answer(callback, new FacebookResult(NO_FACEBOOK, "{\"error_code\":\"1\",\"error_message\":\"" + NO_FACEBOOK + "\"}"));
			}
		}
	}
}
