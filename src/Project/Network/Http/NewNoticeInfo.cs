/*
 * Fetches the current notice with protocol 1060 and copies its title, contents and URL straight
 * into the callback data, without storing them in DM. Unlike the other protocols here, this class
 * has no AddComponentMenu attribute.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
    public class NewNoticeInfo : ProtocolBase
    {
        public NewNoticeInfo()
        {
        }

        // 서버 전송
        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1060;
            return new Dictionary<string, object>() { { PROTOCOLID_KEYSTRING, m_HeaderID }};
        }

        // 서버 응답
        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            NewNoticeInfoCBData resCallBack = new NewNoticeInfoCBData();
            resCallBack.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            resCallBack.NoticeResCode = JsonUtil.GetIntValue(dataDict, "NoticeResCode");
            // Title, Contents and NoticeURL keep their default values unless NoticeResCode is 0,
            // so callers check that code before using them.
            if (0 == resCallBack.NoticeResCode)
            {
                resCallBack.Title = JsonUtil.GetStringValue(dataDict, "NoticeTitle");
                resCallBack.Contents = JsonUtil.GetStringValue(dataDict, "NoticeContents");
                resCallBack.NoticeURL = JsonUtil.GetStringValue(dataDict, "NoticeURL");
            }
            

            m_CallBack(resCallBack);
        }
    }
}
