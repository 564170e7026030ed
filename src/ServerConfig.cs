/*
 * Keeps the server list received as a JSON-style dictionary, keyed by server ID, and answers
 * lookups on it. SetServerData replaces the whole table, building one ServerData per "ServerList"
 * entry. ServerDataList and GetServerData expose only servers marked active, while GetServerName
 * also answers for inactive ones. Each ServerData parses its own fields, reading connection,
 * timeout and maintenance details only when the server is active, and builds its localized name
 * and notice text on each read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ServerConfig
{
	/// <summary>
	/// Inactive servers are stored too; the accessors filter on ActiveServer when read.
	/// </summary>
	private Dictionary<int, ServerData> m_ServerDataDict;

	public ServerConfig()
	{
		m_ServerDataDict = new Dictionary<int, ServerData>();
	}

	/// <summary>
	/// Builds a new list on every read, so callers may sort it without touching the table; it is
	/// not sorted here, and ServerData.CompareTo orders by ServerOrder.
	/// </summary>
	public List<ServerData> ServerDataList
	{
		get
		{
			List<ServerData> serverDataList = new List<ServerData>();

			foreach (ServerData serverData in m_ServerDataDict.Values) {
				if (serverData.ActiveServer) {
					serverDataList.Add(serverData);
				}
			}

			return serverDataList;
		}
	}

	/// <summary>
	/// Returns null both for an unknown ID and for a known but inactive server.
	/// </summary>
	public ServerData GetServerData(int serverID)
	{
		ServerData serverData = null;
		m_ServerDataDict.TryGetValue(serverID, out serverData);

		if (serverData != null && !serverData.ActiveServer) {
			serverData = null;
		}

		return serverData;
	}

	/// <summary>
	/// Does not check ActiveServer, so an inactive server still yields its name; an unknown ID
	/// gives an empty string.
	/// </summary>
	public string GetServerName(int serverID)
	{
		if (m_ServerDataDict.ContainsKey(serverID)) {
			return m_ServerDataDict[serverID].ServerName;
		} else {
			return string.Empty;
		}
	}

	public void SetServerData(Dictionary<string, object> dataDict)
	{
		// The table is cleared before parsing, so if parsing throws part way through
		// (Dictionary.Add on a duplicate ServerID, or a list element that is not a
		// Dictionary<string, object> failing the foreach cast), only the entries added so far
		// remain.
		m_ServerDataDict.Clear();

		List<object> list = JsonUtil.GetListValue(dataDict, "ServerList");

		foreach (Dictionary<string, object> element in list) {
			ServerData serverData = new ServerData(element);
			m_ServerDataDict.Add(serverData.ServerID, serverData);
		}
	}

	/// <summary>
	/// 서버정보
	/// </summary>
	public class ServerData : IComparable<ServerData>
	{
		private string m_ServerDefName;	// 서버명
		private Dictionary<SystemLanguage, string> m_ServerNamesDict;	// 서버명 리스트 (언어별)
		/// <summary>
		/// For inactive servers these stay null, and BundleUrl and VideoUrl then concatenate to an
		/// empty string.
		/// </summary>
		private string FileServerUrl;
		private string BundlePath;
		private string VideoPath;
		
		public ServerData(Dictionary<string, object> dataDict)
		{
			m_ServerNamesDict = new Dictionary<SystemLanguage, string>();
			// Any positive Active value opens the server; zero or negative closes it.
			ActiveServer = JsonUtil.GetIntValue(dataDict, "Active") > 0;
			ServerID = JsonUtil.GetIntValue(dataDict, "ServerID");
			m_ServerDefName = JsonUtil.GetStringValue(dataDict, "ServerName");
			// 언어별 서버 이름
			List<object> serverNamesList = JsonUtil.GetListValue(dataDict, "ServerNames");
			// An entry may hold several language-to-name pairs; each key must be a SystemLanguage
			// member name for Enum.Parse, and a language repeated across entries makes
			// Dictionary.Add throw.
			foreach (Dictionary<string, object> element in serverNamesList) {
				foreach (string tempKey in element.Keys) {
					AddServerName(tempKey, JsonUtil.GetStringValue(element, tempKey));
				}
			}

			ServerOrder = JsonUtil.GetIntValue(dataDict, "ServerOrder");

			// Inactive servers skip everything below, keeping null strings, zero numbers and the
			// ServerState enum's zero value.
			if (ActiveServer) {
				ServerUrl = JsonUtil.GetStringValue(dataDict, "ServerUrl");
				ChatServerUrl = JsonUtil.GetStringValue(dataDict, "ChatServerUrl");
				FileServerUrl = JsonUtil.GetStringValue(dataDict, "FileServerUrl");
				BundlePath = JsonUtil.GetStringValue(dataDict, "BundlePath");
				VideoPath = JsonUtil.GetStringValue(dataDict, "VideoPath");
				Ping = JsonUtil.GetStringValue(dataDict, "Ping");
				BundleMaxSize = JsonUtil.GetLongValue(dataDict, "BundleMaxAvailableSize");
				CodeDataRequestTimeout = JsonUtil.GetIntValue(dataDict, "CodeDataReqTimeout");
				RequestTimeout = JsonUtil.GetIntValue(dataDict, "RequestTimeout");
				SupportLoginType = JsonUtil.GetIntValue(dataDict, "SupportLoginType");
				IsNewServer = JsonUtil.GetIntValue(dataDict, "NewServer", 0) == 0 ? false : true;
				ServerState = (GLEnum.ServerState)JsonUtil.GetIntValue(dataDict, "ServerState");
				// Start time and duration are parsed only for a non-Normal state; otherwise
				// StateStartTime stays default(DateTime) and StateDurationTime is 0.
				if (ServerState != GLEnum.ServerState.Normal) {
					StateStartTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "StateStartTime"));
					StateDurationTime = JsonUtil.GetLongValue(dataDict, "StateDurationTime");
				}
			}
		}
		

		public bool ActiveServer { get; private set; }	// 서버 오픈 여부
		public int ServerID { get; private set; }
		// 서버명
		public string ServerName {
			// Resolved on every read from the configured language, so a language change needs no
			// reparse; a language with no entry falls back to the default ServerName value.
			get {
				var lang = DM.Inst.ConfigData.LanguageCode;
				if (m_ServerNamesDict.ContainsKey(lang)) {
					return m_ServerNamesDict[lang];
				}

				return m_ServerDefName;
			}
		}
		public int ServerOrder { get; private set; }	// 서버 서열
		public string ServerUrl { get; private set; }
		public string ChatServerUrl { get; private set; }
		public string BundleUrl { get { return FileServerUrl + BundlePath; } }
		public string VideoUrl { get { return FileServerUrl + VideoPath; } }
		public string Ping { get; private set; }
		public long BundleMaxSize { get; private set; }
		public int CodeDataRequestTimeout { get; private set; }
		public int RequestTimeout { get; private set; }
		public int SupportLoginType { get; private set; }

		public GLEnum.ServerState ServerState { get; private set; }
		public DateTime StateStartTime { get; private set; }
		public long StateDurationTime { get; private set; }
		public bool IsNewServer { get; private set; }
		/// <summary>
		/// Duration is in seconds: a 10:00 start with StateDurationTime 5400 ends at 11:30.
		/// </summary>
		public DateTime StateEndTime { get { return StateStartTime.AddSeconds(StateDurationTime); } }
		public string NoticeMessage {
			get {
				return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Server_Status_Message, ServerName, GetServerStatusText()) + GetStateTimeText();
			}
		}

		public bool IsSupportLoginType(GLEnum.LoginType loginType)
		{
			int loginTypeNum = (int)loginType;
			// SupportLoginType is a bit mask indexed by the enum value: with mask 5 (binary 101),
			// values 0 and 2 pass, while 1 fails since 5 >> 1 is 2 and 2 & 1 is 0.
			return (SupportLoginType >> loginTypeNum & 0x1) == 0x1;
		}

		private void AddServerName(string serverLang, string serverName)
		{
			SystemLanguage lang = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), serverLang);
			m_ServerNamesDict.Add(lang, serverName);
		}

		private string GetStateTimeText()
		{
			// A zero duration is shown open-ended, as "[start]~" with no end time.
			if (StateDurationTime == 0L) {
				return string.Format("[{0}]~",
					GL.Inst.TimeMgr.DateTimeShortString(StateStartTime)
				);
			} else {
				return string.Format("[{0}]~[{1}]",
					GL.Inst.TimeMgr.DateTimeShortString(StateStartTime),
					GL.Inst.TimeMgr.DateTimeShortString(StateEndTime)
				);
			}
		}

		private string GetServerStatusText()
		{
			switch (ServerState) {
				case GLEnum.ServerState.Maintenance:
					return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Maintenance);
				case GLEnum.ServerState.Routine:
					return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Maintenance_Routine);
				case GLEnum.ServerState.Temporary:
					return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Maintenance_Temporary);
				case GLEnum.ServerState.Emergency:
					return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Maintenance_Emergency);
				case GLEnum.ServerState.Extension:
					return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Maintenance_Extension);
				case GLEnum.ServerState.Earthquake:
					return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Maintenance_Earthquake);
				case GLEnum.ServerState.Backup:
					return GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Maintenance_Backup);
				default:
					return string.Empty;
			}
		}

		public int CompareTo(ServerData other)
		{
			// Ascending by ServerOrder only; servers with equal order compare as equal.
			return ServerOrder.CompareTo(other.ServerOrder);
		}
	}

	public class ServerDescData
	{
		public ServerDescData(string icon, string name, string desc)
		{
			IconName = icon;
			ServerName = name;
			ServerDesc = desc;
		}

		public string IconName { get; private set; }
		public string ServerName { get; private set; }
		public string ServerDesc { get; private set; }
	}
}
