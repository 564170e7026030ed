/*
 * Appoints a guild member to an authority by sending the member ID, authority ID and a name. On an
 * AppointResCode of 0 it copies those values into the cached member entry and signals a guild data
 * update.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/GuildAuthorityAppoint")]
	public class GuildAuthorityAppoint : ProtocolBase
	{
		public long m_MemberUserID;
		public int m_AuthorityID;
		public string m_AuthorityName;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2227;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "MemberUserID", m_MemberUserID },
				{ "AuthorityID", m_AuthorityID },
				{ "AuthorityName", m_AuthorityName },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new GuildAuthorityAppointCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.AppointResCode = JsonUtil.GetIntValue(dataDict, "AppointResCode");
			if(cbData.AppointResCode == 0) {
				GuildData.MemberData memberData = DM.Inst.GuildData.GetGuildMemberData(m_MemberUserID);
				memberData.AuthorityID = m_AuthorityID;
				// The name is stored wrapped in double quotes: an input of Captain is stored as
				// "Captain", with the quote characters part of the string.
				memberData.AuthorityNameValue = string.Format("\"{0}\"",m_AuthorityName);
				DM.Inst.GuildData.MyGuildDataUpdate();
			}
			m_CallBack(cbData);
		}
	}
}
