using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    /// <summary>
    /// Every territory of the user. Territories already known are refreshed in place and new ones added;
    /// the list is not cleared first, because ClearTerritoryData would also reset the current territory.
    /// </summary>
    [AddComponentMenu("Project/Network/Http/Protocol/TerritoryList")]
    public class TerritoryList : ProtocolBase {
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = 1200;

            return new Dictionary<string, object>() {
                { PROTOCOLID_KEYSTRING, m_HeaderID }
            };
        }

        protected override void ProcessResponse(Dictionary<string, object> dataDict) {
            TerritoryListCBData cbData = new TerritoryListCBData();
            cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            UserInfoData userInfoData = DM.Inst.UserInfoData;
            List<TerritoryData> territoryList = userInfoData.GetTerritoryList();

            foreach (Dictionary<string, object> territoryDict in JsonUtil.GetListValue(dataDict, "TerritoryList")) {
                long territoryID = JsonUtil.GetLongValue(territoryDict, "TerritoryID");
                TerritoryData territoryData = territoryList.Find(data => data.TerritoryID == territoryID);

                if (territoryData != null)
                    TerritoryDataSerializer.DoJsonDeserialize(territoryData, territoryDict);
                else
                    userInfoData.AddTerritoryData(TerritoryDataSerializer.DoJsonDeserialize(territoryDict));
            }

            // The same list also gives the user's own lands in the kingdoms.
            userInfoData.ExtractUserTerrKLandDataInTerritoryList(dataDict);

            m_CallBack(cbData);
        }
    }
}
