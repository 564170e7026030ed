/*
 * Asks for a temple hero list update of the kind in m_UpdateType and applies the reply: the dia
 * count, the update count, the update timing and the new hero list are extracted into shared data,
 * and the two result codes go back in the callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/TempleHeroList")]
    public class UpdateTempleHeroList : ProtocolBase
    {
        public GLEnum.TempleUpdateType m_UpdateType;

        public UpdateTempleHeroList() : base() { }

        protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = 1251; //HttpHeaderDefine.UPDATE_TEMPLE_HERO_LIST;

            Dictionary<string, object> dataDict = new Dictionary<string, object>()
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "UpdateType", (int)m_UpdateType },
            };

            return dataDict;
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            UpdateTempleHeroListCBData proxyData = new UpdateTempleHeroListCBData();
            proxyData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            proxyData.UpdateListResCode = JsonUtil.GetIntValue(dataDict, "TempleHeroResCode");
            // The update type is copied from the request field and is not read from the reply, so
            // the receiver learns which update this answer belongs to.
            proxyData.UpdateType = m_UpdateType;

            // All four extractions run whatever TempleHeroResCode holds.
            DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
            DM.TerritoryDataExtractor.ExtractTempleHeroUpdateCount(dataDict);
            DM.Inst.UserInfoData.ExtractTempleHeroUpdateTimeData(dataDict);

            DM.TerritoryDataExtractor.ExtractTempleHeroList(dataDict);

            m_CallBack((CommonCBData)proxyData);
        }
    }
}
