// Stands in for the Unity engine: PlayerPrefs, kept in the file PlayerPrefs.json under Engine.PersistentDataPath
// (read on first use, written on every change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Each value is stored with its kind: "i:" int, "f:" float, "s:" string.
		static Dictionary<string, string> s_Values;
		static readonly object s_Lock = new object();

		static string FilePath { get { return Path.Combine(Engine.PersistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
						: new Dictionary<string, string>();
				}
				return s_Values;
			}
		}

		static string Get(string key, string kind)
		{
			lock (s_Lock)
				return key != null && Values.TryGetValue(key, out string v) && v.StartsWith(kind) ? v.Substring(2) : null;
		}

		static void Set(string key, string kind, string value)
		{
			lock (s_Lock)
			{
				Values[key] = kind + value;
				// Writes the file on every change; Unity keeps changes in memory until Save is
				// called or the application quits.
				Save();
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key, "i:");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v = Get(key, "f:");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, "s:") ?? defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, "i:", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f:", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:", value ?? ""); }

		public static bool HasKey(string key)
		{
			lock (s_Lock)
				return key != null && Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			lock (s_Lock)
			{
				if (key != null && Values.Remove(key))
					Save();
			}
		}

		public static void DeleteAll()
		{
			lock (s_Lock)
			{
				Values.Clear();
				Save();
			}
		}

		public static void Save()
		{
			lock (s_Lock)
			{
				if (s_Values == null)
					return;
				Directory.CreateDirectory(Engine.PersistentDataPath);
				File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Values, new JsonSerializerOptions { WriteIndented = true }));
			}
		}

		/// <summary>Forgets the values read, so that the next use reads the file again (Engine.Reset).</summary>
		internal static void Clear()
		{
			lock (s_Lock)
				s_Values = null;
		}
	}
}
