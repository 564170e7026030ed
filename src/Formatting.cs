using System.Collections.Generic;

/// <summary>
/// Texts of the Format code table, looked up by format ID (the *FmID fields of the code tables and
/// the server's replies).
/// </summary>
public class Formatting
{
	/// <summary>The Format table (LocalStringManager.FormatCode), filled by CodeDataExtractor.ExtractFormatData.</summary>
	public class CodeFomatting
	{
		private Dictionary<long, string> m_FormatDict = new Dictionary<long, string>();

		public void Clear()
		{
			m_FormatDict.Clear();
		}

		public void AddFormatData(long formatID, string contents)
		{
			m_FormatDict[formatID] = contents;
		}

		/// <summary>Empty for an ID the table does not have.</summary>
		public string GetFormatContents(long formatID)
		{
			string contents;
			return m_FormatDict.TryGetValue(formatID, out contents) ? contents : string.Empty;
		}

		/// <summary>
		/// The text of the ID with its placeholders {0}, {1}, ... filled from values ('|'-separated);
		/// for an ID the table does not have, the values themselves (a text sent as it is).
		/// </summary>
		public string GetFormatContents(long formatID, string values)
		{
			string contents;
			if (!m_FormatDict.TryGetValue(formatID, out contents))
			{
				return values;
			}
			if (string.IsNullOrEmpty(values))
			{
				return contents;
			}
			return string.Format(contents, (object[])values.Split('|'));
		}

		/// <summary>
		/// A name value from the server: a quoted text stands for itself (the client writes a new name
		/// as "\"{0}\""), a number is a format ID, anything else is shown as it is.
		/// </summary>
		public string GetFormatContents(string nameValue)
		{
			long formatID;
			if (string.IsNullOrEmpty(nameValue))
			{
				return string.Empty;
			}
			if (nameValue.Length >= 2 && nameValue[0] == '"' && nameValue[nameValue.Length - 1] == '"')
			{
				return nameValue.Substring(1, nameValue.Length - 2);
			}
			return long.TryParse(nameValue, out formatID) ? GetFormatContents(formatID) : nameValue;
		}

		/// <summary>The texts of the (format ID, values) pairs, one after another.</summary>
		public string GetFormatContents(List<KeyValuePair<long, string>> fmDataList)
		{
			System.Text.StringBuilder contents = new System.Text.StringBuilder();
			foreach (KeyValuePair<long, string> fmData in fmDataList)
			{
				contents.Append(GetFormatContents(fmData.Key, fmData.Value));
			}
			return contents.ToString();
		}
	}
}
