/*
 * Each member passes its arguments unchanged to the member of the same name in the global JsonUtil
 * and returns that result. Results, the handling of missing keys and any failures therefore all
 * come from the global class.
 */
using System.Collections.Generic;

namespace Project
{
	/// <summary>
	/// The same readers and converters as the global JsonUtil, named from the Project namespace;
	/// the Get*Value readers are also extension methods of Dictionary&lt;string, object&gt;.
	/// </summary>
	public static class JsonUtil
	{
		public static Dictionary<string, object> JsonDeserialize(string jsonStr)
		{
			// Inside the Project namespace the plain name JsonUtil means this class, so without
			// global:: each call would call itself.
			return global::JsonUtil.JsonDeserialize(jsonStr);
		}

		public static Dictionary<string, object> ByteArrayToJsonObject(byte[] jsonData)
		{
			return global::JsonUtil.ByteArrayToJsonObject(jsonData);
		}

		public static string JsonSerialize(object jsonObject)
		{
			return global::JsonUtil.JsonSerialize(jsonObject);
		}

		public static byte[] JsonObjectToByteArray(object jsonObject)
		{
			return global::JsonUtil.JsonObjectToByteArray(jsonObject);
		}

		/// <summary>
		/// Because these are extension methods, code that uses the Project namespace can write
		/// dataDict.GetIntValue(key). The default of 0 is passed on as given.
		/// </summary>
		public static int GetIntValue(this Dictionary<string, object> dataDict, string key, int defaultValue = 0)
		{
			return global::JsonUtil.GetIntValue(dataDict, key, defaultValue);
		}

		public static long GetLongValue(this Dictionary<string, object> dataDict, string key, long defaultValue = 0)
		{
			return global::JsonUtil.GetLongValue(dataDict, key, defaultValue);
		}

		public static double GetDoubleValue(this Dictionary<string, object> dataDict, string key, double defaultValue = 0)
		{
			return global::JsonUtil.GetDoubleValue(dataDict, key, defaultValue);
		}

		public static float GetFloatValue(this Dictionary<string, object> dataDict, string key, float defaultValue = 0f)
		{
			return global::JsonUtil.GetFloatValue(dataDict, key, defaultValue);
		}

		/// <summary>
		/// The default here is an empty string, not null.
		/// </summary>
		public static string GetStringValue(this Dictionary<string, object> dataDict, string key, string defaultValue = "")
		{
			return global::JsonUtil.GetStringValue(dataDict, key, defaultValue);
		}

		public static List<object> GetListValue(this Dictionary<string, object> dataDict, string key)
		{
			return global::JsonUtil.GetListValue(dataDict, key);
		}
	}
}
