/*
 * Converts JSON between UTF-8 bytes or text and loose object trees, and reads typed values out of
 * those trees. Parsing runs JsonDocument and copies it recursively through ToObject. Serializing
 * walks any object recursively through WriteValue into a Utf8JsonWriter. Every Get*Value reader
 * goes through GetValue first, then converts whatever it finds, so a number stored as a string
 * still reads as a number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

/// <summary>
/// JSON text and bytes to plain objects and back: an object is a Dictionary&lt;string, object&gt;,
/// an array a List&lt;object&gt;, an integer a long, a fraction a double. The Get*Value readers give
/// their default when the key is missing or null.
/// </summary>
public static class JsonUtil
{
	#region Parse

	/// <summary>
	/// Parses a JSON object; null when the text is not a JSON object.
	/// </summary>
	public static Dictionary<string, object> JsonDeserialize(string jsonStr)
	{
		if (string.IsNullOrEmpty(jsonStr))
			return null;

		// Text is encoded to UTF-8 bytes, so text and byte input share one parser and one error
		// path.
		return ByteArrayToJsonObject(Encoding.UTF8.GetBytes(jsonStr));
	}

	/// <summary>
	/// Parses UTF-8 JSON bytes into a Dictionary; null on bad input.
	/// </summary>
	public static Dictionary<string, object> ByteArrayToJsonObject(byte[] jsonData)
	{
		if (jsonData == null || jsonData.Length == 0)
			return null;

		// Any parse error is swallowed and becomes null, so callers have to check for null rather
		// than catch.
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(jsonData))
			{
				// The whole tree is copied out before the using block disposes the document. A
				// root that is an array or a scalar fails the as-cast and returns null.
				return ToObject(doc.RootElement) as Dictionary<string, object>;
			}
		}
		catch (Exception)
		{
			return null;
		}
	}

	private static object ToObject(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				// For a repeated property name, the last value wins, since the indexer overwrites
				// the earlier one.
				foreach (JsonProperty property in element.EnumerateObject())
					dict[property.Name] = ToObject(property.Value);
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(ToObject(item));
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long longValue;
				// Integers that fit in 64 bits become long. Anything else, such as 1.5 or a value
				// beyond the long range, falls through to double.
				if (element.TryGetInt64(out longValue))
					return longValue;
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}

	#endregion Parse

	#region Serialize

	// Non-ASCII text (names, messages) is written as it is, not as \u escapes.
	private static readonly JsonWriterOptions m_WriterOptions = new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public static string JsonSerialize(object jsonObject)
	{
		return Encoding.UTF8.GetString(JsonObjectToByteArray(jsonObject));
	}

	public static byte[] JsonObjectToByteArray(object jsonObject)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			// The writer is disposed, which flushes it, before the stream is read; calling ToArray
			// inside the inner using could return only part of the output.
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, m_WriterOptions))
			{
				WriteValue(writer, jsonObject);
			}
			return stream.ToArray();
		}
	}

	private static void WriteValue(Utf8JsonWriter writer, object value)
	{
		// Case order matters. A string and a dictionary are both enumerable, so they must be
		// matched before the IEnumerable case.
		switch (value)
		{
			case null:
				writer.WriteNullValue();
				break;
			case string str:
				writer.WriteStringValue(str);
				break;
			case bool b:
				writer.WriteBooleanValue(b);
				break;
			// Enums are written as their numeric value, not their name.
			case Enum e:
				writer.WriteNumberValue(Convert.ToInt64(e));
				break;
			case float f:
				writer.WriteNumberValue(f);
				break;
			case double d:
				writer.WriteNumberValue(d);
				break;
			case decimal m:
				writer.WriteNumberValue(m);
				break;
			case ulong ul:
				writer.WriteNumberValue(ul);
				break;
			// These types widen to long without loss. ulong has its own case above, because values
			// over long.MaxValue would overflow Convert.ToInt64.
			case sbyte: case byte: case short: case ushort: case int: case uint: case long:
				writer.WriteNumberValue(Convert.ToInt64(value));
				break;
			case char c:
				writer.WriteStringValue(c.ToString());
				break;
			case IDictionary dict:
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in dict)
				{
					// Keys are written with ToString, so an integer key 5 becomes the property
					// name "5".
					writer.WritePropertyName(entry.Key.ToString());
					WriteValue(writer, entry.Value);
				}
				writer.WriteEndObject();
				break;
			case IEnumerable list:
				writer.WriteStartArray();
				foreach (object item in list)
					WriteValue(writer, item);
				writer.WriteEndArray();
				break;
			default:
				// Any other object is written as its ToString text, not as its properties.
				writer.WriteStringValue(value.ToString());
				break;
		}
	}

	#endregion Serialize

	#region Get Value

	private static object GetValue(Dictionary<string, object> dataDict, string key)
	{
		object value;
		// A null dictionary, a null key and an absent key all give null, the same as a stored JSON
		// null, so every reader returns its default for them.
		if (dataDict == null || key == null || !dataDict.TryGetValue(key, out value))
			return null;
		return value;
	}

	public static int GetIntValue(this Dictionary<string, object> dataDict, string key, int defaultValue = 0)
	{
		// The long is narrowed with a cast. In the default unchecked context, 2147483648 reads as
		// -2147483648.
		return (int)GetLongValue(dataDict, key, defaultValue);
	}

	public static long GetLongValue(this Dictionary<string, object> dataDict, string key, long defaultValue = 0)
	{
		object value = GetValue(dataDict, key);
		switch (value)
		{
			case long l:
				return l;
			case double d:
				// A double is truncated toward zero, so 2.9 reads as 2 and -2.9 reads as -2.
				return (long)d;
			case bool b:
				return b ? 1 : 0;
			case string s:
				long parsed;
				// The string is parsed as a whole number with the current culture; "1.5" or other
				// text returns the default.
				return long.TryParse(s, out parsed) ? parsed : defaultValue;
			default:
				return defaultValue;
		}
	}

	public static double GetDoubleValue(this Dictionary<string, object> dataDict, string key, double defaultValue = 0)
	{
		object value = GetValue(dataDict, key);
		switch (value)
		{
			case long l:
				return l;
			case double d:
				return d;
			case string s:
				double parsed;
				// The invariant culture is used, so "1.5" reads as 1.5 whatever the device's
				// decimal separator. Unlike GetLongValue, a bool falls to the default here.
				return double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parsed) ? parsed : defaultValue;
			default:
				return defaultValue;
		}
	}

	public static float GetFloatValue(this Dictionary<string, object> dataDict, string key, float defaultValue = 0f)
	{
		return (float)GetDoubleValue(dataDict, key, defaultValue);
	}

	/// <summary>
	/// A missing key reads as an empty string.
	/// </summary>
	public static string GetStringValue(this Dictionary<string, object> dataDict, string key, string defaultValue = "")
	{
		object value = GetValue(dataDict, key);
		if (value == null)
			return defaultValue;
		if (value is string)
			return (string)value;
		// The invariant culture keeps a dot as the decimal separator: 0.5 becomes "0.5".
		if (value is double)
			return ((double)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
		if (value is bool)
			return (bool)value ? "true" : "false";
		if (value is long)
			return value.ToString();
		// Lists and dictionaries come back as their JSON text.
		return JsonSerialize(value);
	}

	/// <summary>
	/// A missing list reads as an empty list, never null.
	/// </summary>
	public static List<object> GetListValue(this Dictionary<string, object> dataDict, string key)
	{
		List<object> list = GetValue(dataDict, key) as List<object>;
		// A missing key gets a new list on each call, and adding to it does not change the
		// dictionary.
		return list ?? new List<object>();
	}

	#endregion Get Value
}
