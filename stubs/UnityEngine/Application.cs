// Stands in for the Unity engine: Application (a desktop player), Screen (1280x720), Debug (to Engine.LogWriter),
// SystemInfo, GUIUtility and JsonUtility.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
		public static string temporaryCachePath { get { return Path.Combine(Engine.PersistentDataPath, "Cache"); } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		/// <summary>
		/// Settable here, while in Unity Application.version is read-only and comes from the player
		/// settings.
		/// </summary>
		public static string version { get; set; } = "1.0.0";
		public static string identifier { get { return "com.example.game"; } }
		public static string productName { get { return "Game"; } }
		public static string unityVersion { get { return "5.6.0f3"; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		/// <summary>
		/// Unity closes the player here; this stub only logs and sets Engine.QuitRequested, so the
		/// calling code keeps running and whoever drives Engine.Frame decides when to stop.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// Unity opens the URL in the system browser or handler; this stub only logs it.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android,
		LinuxPlayer,
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork,
	}

	public enum SystemLanguage
	{
		Arabic, Chinese, Dutch, English, French, German, Indonesian, Italian, Japanese, Korean, Polish, Portuguese, Russian,
		Spanish, Thai, Turkish, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 96f; } }
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		static void Write(string prefix, object message)
		{
			TextWriter w = Engine.LogWriter;
			if (w == null)
				return;
			lock (w)
				w.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }

		public static void LogException(Exception exception)
		{
			Engine.LastException = exception;
			Write("Exception: ", exception);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				Write("Assertion failed", "");
		}
	}

	public static class SystemInfo
	{
		/// <summary>A stable id made once and kept in PlayerPrefs.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				// Unity reads the id from the device; this stub makes a random GUID once and keeps
				// it under this PlayerPrefs key, so it changes whenever that key is removed.
				const string key = "UnityEngine.SystemInfo.deviceUniqueIdentifier";
				if (!PlayerPrefs.HasKey(key))
					PlayerPrefs.SetString(key, Guid.NewGuid().ToString("N"));
				return PlayerPrefs.GetString(key);
			}
		}

		public static string deviceModel { get { return "Desktop"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return 8192; } }
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = "";
	}

	public static class JsonUtility
	{
		/// <summary>
		/// Unlike Unity's JsonUtility, System.Text.Json also writes and reads public properties,
		/// and private [SerializeField] fields are left out.
		/// </summary>
		static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
		public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, s_Options); }
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), s_Options); }
	}
}
