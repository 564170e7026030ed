/*
 * Holds one player's login record for a server: the server number (read from the "ServerType"
 * key), the nickname and the parsed last-login time. ServerName is looked up in the server config
 * on every read.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 게임서버 패키지에서 들어온 서버 데이터
/// </summary>
public class LoginServerData
{
	public LoginServerData(Dictionary<string, object> dataDict)
	{
		ServerID = JsonUtil.GetIntValue(dataDict, "ServerType");
		NickName = JsonUtil.GetStringValue(dataDict, "NickName");
		LastLoginTime = GL.Inst.TimeMgr.ParseExact(JsonUtil.GetStringValue(dataDict, "LastLoginTime"));
	}

	public int ServerID { get; private set; }
	public string NickName { get; private set; }
	public string ServerName { get { return GL.Inst.ServerCfg.GetServerName(ServerID); } }
	public DateTime LastLoginTime { get; private set; }
}
