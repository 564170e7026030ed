/*
 * Loads the full user profile: the request holds only the protocol id, and the reply is
 * deserialized into the shared user info data after that data is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/UserInfo")]
    public class UserInfo : ProtocolBase
    {
        public UserInfo() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1011; //HttpHeaderDefine.USER_INFO;

            Dictionary<string, object> dataDict = new Dictionary<string, object>()
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            UserInfoCBData proxyData = new UserInfoCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            DM.Inst.ClearUserInfoData();

            // UserInfoData is fetched after ClearUserInfoData, so the deserializer writes into
            // whatever instance exists once clearing is done.
            UserInfoData userInfo = DM.Inst.UserInfoData;
            UserInfoDataSerializer.DoJsonDeserialize(userInfo, dataDict, false);

            m_CallBack((CommonCBData)proxyData);
        }
    }
}
