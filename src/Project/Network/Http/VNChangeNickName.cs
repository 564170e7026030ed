/*
 * Requests a nickname change tied to a scene id and, when the server accepts it, stores the new
 * name in the local user info.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/VNChangeNickName")]
    public class VNChangeNickName : ProtocolBase
    {
        public int m_SceneID;
        public string m_NickName;

        public VNChangeNickName() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1670; //HttpHeaderDefine.VN_CHANGE_NICK_NAME;

            Dictionary<string, object> dataDict = new Dictionary<string, object>()
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "SceneID", m_SceneID },
                { "NickName", m_NickName },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            VNChangeNickNameCBData proxyData = new VNChangeNickNameCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            proxyData.ChangeResCode = JsonUtil.GetIntValue(dataDict, "ChangeResCode");
            // Only a ChangeResCode of 0 updates local state. The name applied is m_NickName from
            // the request, not a value from the reply, so the field must still hold the name that
            // was sent.
            if (proxyData.ChangeResCode == 0)
            {
                DM.Inst.UserInfoData.ChangeUserNickName(m_NickName);
            }

            m_CallBack((CommonCBData)proxyData);
        }
    }
}
