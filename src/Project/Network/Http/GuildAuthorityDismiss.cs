/*
 * Removes a member's authority. On a DismissResCode of 0 it clears the cached member's authority
 * ID and name, then signals a guild data update and calls back.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/GuildAuthorityDismiss")]
	public class GuildAuthorityDismiss : ProtocolBase
	{
		public long m_MemberUserID;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 2233;

			var req = new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
				{ "MemberUserID", m_MemberUserID },
			};

			return req;
		}

		protected override void ProcessResponse(Dictionary<string, object> dataDict)
		{
			var cbData = new GuildAuthorityDismissCBData();
			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.DismissResCode = JsonUtil.GetIntValue(dataDict, "DismissResCode");
			if(cbData.DismissResCode == 0) {
				GuildData.MemberData memberData = DM.Inst.GuildData.GetGuildMemberData(m_MemberUserID);
				// The cleared state is authority ID 0 with an empty name, not a quoted empty
				// string as the appointment path would produce.
				memberData.AuthorityID = 0;
				memberData.AuthorityNameValue = string.Empty;
				DM.Inst.GuildData.MyGuildDataUpdate();
			}
			m_CallBack(cbData);
		}
	}
}
