/*
 * Asks the server to release the soldiers assigned to one hired hero. On a SUCCESS release code,
 * that hero's arm unit list in the current territory is emptied, and then arm unit data is
 * extracted from the response. The result codes go back through m_CallBack only after local state
 * is updated.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ReleaseHeroArmUnit")]
    public class ReleaseHeroArmUnit : ProtocolBase {

        /// <summary>
        /// Hired ID of the hero whose units are released. It is sent as HiredID and used again when
        /// the response arrives, to find the same hero.
        /// </summary>
        public long m_HeroHiredID = 0;

        ///////////////////////////////////////////////////////
        protected override Dictionary<string, object> MakeSendingPacket() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_RELEASE_HERO_ARM_UNIT;          
            return new Dictionary<string, object>{
                {PROTOCOLID_KEYSTRING, m_HeaderID},
                {"HiredID", m_HeroHiredID}               
            };
        }

        ///////////////////////////////////////////////////////
        protected override void ProcessResponse(Dictionary<string, object> dataDict) {

            ReleaseHeroArmUnitCBData out_CBData = new ReleaseHeroArmUnitCBData();
            //IN_GAME_RESULT_CODE
            out_CBData.ResCode = Project.JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

            //RELEASE_HERO_ARM_UNIT_RESULT_CODE
            out_CBData.ReleaseResCode = Project.JsonUtil.GetIntValue(dataDict, "ReleaseResCode");
            if(out_CBData.ReleaseResCode == (int)RELEASE_HERO_ARM_UNIT_RESULT_CODE.SUCCESS) {
                //병사들 해제된 데이터 적용
                TerritoryHeroData t_HeroData = DM.Inst.UserInfoData.CurrTerritoryData.GetHeroData(m_HeroHiredID);
                if(t_HeroData != null) {
                    t_HeroData.ClearArmUnitList();
                } 
            }

            DM.TerritoryDataExtractor.ExtractArmUnitData(dataDict);

            m_CallBack(out_CBData);
        }

    }
}
