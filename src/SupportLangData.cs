using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The languages the server offers, from the config file: the folder of the language files, their
/// version and the language names (Unity SystemLanguage names). LocalStringManager downloads
/// LangUrl + "Lang_" + language + ".txt".
/// </summary>
public class SupportLangData
{
	private string					m_LangUrl		= string.Empty;
	private int						m_LangVersion;
	private List<SystemLanguage>	m_LangList		= new List<SystemLanguage>();
	private SystemLanguage			m_DefaultLang	= SystemLanguage.English;

	/// <summary>
	/// Reads the config's keys LangUrl, LangVersion, LangList (names) and DefaultLang; a name that
	/// is not a SystemLanguage is skipped.
	/// </summary>
	public SupportLangData(Dictionary<string, object> dataDict)
	{
		if (dataDict == null)
			return;

		m_LangUrl = JsonUtil.GetStringValue(dataDict, "LangUrl");
		m_LangVersion = JsonUtil.GetIntValue(dataDict, "LangVersion");
		foreach (object langName in JsonUtil.GetListValue(dataDict, "LangList"))
		{
			SystemLanguage lang;
			if (System.Enum.TryParse(langName as string, out lang))
				m_LangList.Add(lang);
		}
		SystemLanguage defaultLang;
		if (System.Enum.TryParse(JsonUtil.GetStringValue(dataDict, "DefaultLang"), out defaultLang))
			m_DefaultLang = defaultLang;
	}

	public string LangUrl { get { return m_LangUrl; } }
	public int LangVersion { get { return m_LangVersion; } }
	public List<SystemLanguage> LangList { get { return m_LangList; } }
	public SystemLanguage DefaultLang { get { return m_DefaultLang; } }

	public bool IsMultiLang
	{
		get { return m_LangList.Count > 1; }
	}

	public bool IsSupportLang(SystemLanguage lang)
	{
		return m_LangList.Contains(lang);
	}

	public string GetLangFileUrl(SystemLanguage lang)
	{
		return m_LangUrl + "Lang_" + lang.ToString() + ".txt";
	}
}
