/*
 * Requests a change of the user's symbol, made of a mark, a flag and a color for each, tied to a
 * scene id. When the server accepts, the same four ids are written to the local user info.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/VNChangeUserSymbol")]
    public class VNChangeUserSymbol : ProtocolBase
    {
        public int m_SceneID;
        public int m_MarkID; // null이 아님
        public int m_MarkColorID; // null이 아님
        public int m_FlagID; // null이 아님
        public int m_FlagColorID; // null이 아님

        public VNChangeUserSymbol() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1672; //HttpHeaderDefine.VN_CHANGE_USER_SYMBOL;

            Dictionary<string, object> dataDict = new Dictionary<string, object>()
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "SceneID", m_SceneID },
                { "MarkID", m_MarkID },
                { "MarkColorID", m_MarkColorID },
                { "FlagID", m_FlagID },
                { "FlagColorID", m_FlagColorID },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            VNChangeUserSymbolCBData proxyData = new VNChangeUserSymbolCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            proxyData.ChangeResCode = JsonUtil.GetIntValue(dataDict, "ChangeResCode");
            // On a ChangeResCode of 0 the four request fields are applied as sent, in the order
            // mark, mark color, flag, flag color; any other code changes nothing locally and only
            // reaches the callback.
            if (proxyData.ChangeResCode == 0)
            {
                DM.Inst.UserInfoData.ChangeUserSymbolData(m_MarkID, m_MarkColorID, m_FlagID, m_FlagColorID);
            }

            m_CallBack((CommonCBData)proxyData);
        }
    }
}
