// Stand-in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics): sends nothing; keeps the
// names of the logged events, the user id and the current screen.

using System.Collections.Generic;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string EventLevelUp = "level_up";
		public const string EventLogin = "login";
		public const string EventPostScore = "post_score";
		public const string EventSpendVirtualCurrency = "spend_virtual_currency";
		public const string ParameterCharacter = "character";
		public const string ParameterItemName = "item_name";
		public const string ParameterLevel = "level";
		public const string UserPropertySignUpMethod = "sign_up_method";

		/// <summary>
		/// Names of the events logged so far, in order.
		/// </summary>
		public static readonly List<string> LoggedEvents = new List<string>();

		public static string UserId { get; private set; }

		public static string CurrentScreen { get; private set; }

		/// <summary>
		/// The parameters are dropped here, so every overload below keeps only the name; Firebase
		/// Analytics sends them with the event.
		/// </summary>
		public static void LogEvent(string name, params Parameter[] parameters)
		{
			lock (LoggedEvents)
			{
				LoggedEvents.Add(name);
			}
		}

		public static void LogEvent(string name, string parameterName, string parameterValue)
		{
			LogEvent(name, new Parameter(parameterName, parameterValue));
		}

		public static void LogEvent(string name, string parameterName, long parameterValue)
		{
			LogEvent(name, new Parameter(parameterName, parameterValue));
		}

		public static void LogEvent(string name, string parameterName, double parameterValue)
		{
			LogEvent(name, new Parameter(parameterName, parameterValue));
		}

		public static void SetUserId(string userId)
		{
			UserId = userId;
		}

		/// <summary>
		/// screenClass is ignored here, while Firebase records it with the screen name.
		/// </summary>
		public static void SetCurrentScreen(string screenName, string screenClass)
		{
			CurrentScreen = screenName;
		}
	}
}
