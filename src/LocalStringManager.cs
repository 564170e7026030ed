using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts, keyed by the enums in GLEnum. Two sources: the built-in table that InitLang
/// loads (Resources "Text/LocalString_" + language, else "Text/LocalString"), and the language file
/// the server names in its config (LoadServerString), whose texts replace the built-in ones.
/// Both are lines of "Kind.Key=Text" (Kind: Message, Button, PopupTitle, PopupTab, PopupTip,
/// KingdomAction, Tip; PopupTab and PopupTip keys are "PopupType.index"; "\n" in a text is a
/// line break; '#' starts a comment line). A key with no text shows its enum name.
/// </summary>
public class LocalStringManager
{
	/// <summary>
	/// Result codes of the hero attribute transfer requests.
	/// </summary>
	public static class ReqResCodeType
	{
		public const int Success		= 0;
		public const int FailLord		= 1;
		public const int FailTerritory	= 2;
		public const int FailHero		= 3;
		public const int FailLock		= 4;
		public const int FailUnique		= 5;
		public const int FailSlot		= 6;
		public const int FailTransType	= 7;
		public const int FailOwnProp	= 8;
		public const int FailDia		= 9;
	}

	private const string					BUILTIN_TABLE_PATH	= "Text/LocalString";

	private Dictionary<string, string>		m_StringDict	= new Dictionary<string, string>();
	private List<string>					m_TipList		= new List<string>();
	private Formatting.CodeFomatting		m_FormatCode	= new Formatting.CodeFomatting();
	private System.Random					m_Random		= new System.Random();

	public Formatting.CodeFomatting FormatCode
	{
		get { return m_FormatCode; }
	}

	#region load
	/// <summary>
	/// Loads the built-in table of the language (the table without a language if it has none).
	/// </summary>
	public void LoadBuiltInString(SystemLanguage lang)
	{
		m_StringDict.Clear();
		m_TipList.Clear();

		TextAsset textAsset = Resources.Load(BUILTIN_TABLE_PATH + "_" + lang.ToString()) as TextAsset;
		if (textAsset == null)
			textAsset = Resources.Load(BUILTIN_TABLE_PATH) as TextAsset;
		if (textAsset != null)
			ParseStringTable(textAsset.text);
	}

	/// <summary>
	/// Picks the language (the saved one if the server offers it, else the server's default),
	/// downloads its language file and puts its texts over the built-in ones. callBack(false) when
	/// the download fails.
	/// </summary>
	public void LoadServerString(SupportLangData supportLangData, Action<bool> callBack)
	{
		if (supportLangData == null || string.IsNullOrEmpty(supportLangData.LangUrl))
		{
			callBack(true);
			return;
		}

		ConfigData configData = DM.Inst.ConfigData;
		SystemLanguage lang = configData.LanguageCode;
		if (supportLangData.IsSupportLang(lang) == false)
		{
			lang = supportLangData.DefaultLang;
			configData.LanguageCode = lang;
			LoadBuiltInString(lang);
		}

		GL.Inst.HttpNetMgr.LoadLocalLanguage(supportLangData.GetLangFileUrl(lang), delegate(CommonCBData cbData)
		{
			LoadLocalLanguageCBData langCBData = cbData as LoadLocalLanguageCBData;
			if (cbData == null || cbData.ResCode != 0 || langCBData == null)
			{
				callBack(false);
				return;
			}

			ParseStringTable(langCBData.LangText);
			configData.LanguageVer = supportLangData.LangVersion;
			callBack(true);
		});
	}

	public void ParseStringTable(string tableText)
	{
		if (string.IsNullOrEmpty(tableText))
			return;

		foreach (string rawLine in tableText.Split('\n'))
		{
			string line = rawLine.TrimEnd('\r');
			if (line.Length == 0 || line[0] == '#')
				continue;

			int sep = line.IndexOf('=');
			if (sep <= 0)
				continue;

			string key = line.Substring(0, sep).Trim();
			string text = line.Substring(sep + 1).Replace("\\n", "\n");
			if (key == "Tip")
				m_TipList.Add(text);
			else
				m_StringDict[key] = text;
		}
	}
	#endregion

	#region lookup
	private string GetString(string kind, string key, string defaultText)
	{
		string text;
		return m_StringDict.TryGetValue(kind + "." + key, out text) ? text : defaultText;
	}

	private static string Format(string text, object[] args)
	{
		if (args == null || args.Length == 0)
			return text;
		return string.Format(text, args);
	}

	public string GetMessageString(GLEnum.MessageStringType type, params object[] args)
	{
		return Format(GetString("Message", type.ToString(), type.ToString()), args);
	}

	public string GetButtonString(GLEnum.ButtonStringType type, params object[] args)
	{
		return Format(GetString("Button", type.ToString(), type.ToString()), args);
	}

	public string GetPopupTitle(GLEnum.PopupType type)
	{
		return GetString("PopupTitle", type.ToString(), type.ToString());
	}

	public string GetPopupTabTitle(GLEnum.PopupType type, int index)
	{
		string key = type.ToString() + "." + index;
		return GetString("PopupTab", key, key);
	}

	public string GetPopupTipString(GLEnum.PopupType type, int index = 0)
	{
		string key = type.ToString() + "." + index;
		return GetString("PopupTip", key, key);
	}

	/// <summary>
	/// "Title value", e.g. a stat name and its number.
	/// </summary>
	public string GetTitleValueString(GLEnum.ButtonStringType titleType, string value)
	{
		return GetButtonString(titleType) + " " + value;
	}

	public string GetKingdomActionName(GLEnum.KingdomActionType actionType)
	{
		return GetString("KingdomAction", actionType.ToString(), actionType.ToString());
	}

	/// <summary>
	/// One of the tips, or an empty text when the tables have none.
	/// </summary>
	public string GetRandomTipString()
	{
		if (m_TipList.Count == 0)
			return string.Empty;
		return m_TipList[m_Random.Next(m_TipList.Count)];
	}
	#endregion
}
