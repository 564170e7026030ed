/*
 * Transfers a learned skill from one hired hero's slot (trans) to another's (target) and applies
 * the result locally. On a successful TransResCode it looks up both heroes in the current
 * territory and adds the source hero to the collection. It then copies the source slot's SkillID
 * into the target slot, stamps LearnedTime with the server time, and unhires the source hero.
 * Nothing local changes on failure, and the callback always runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
    [AddComponentMenu("Project/Network/Http/Protocol/HeroAttributeTransmission")]
    public class HeroAttributeTransmission : ProtocolBase
    {
        /// <summary>
        /// Hero and slot that receive the skill.
        /// </summary>
        public long m_TargetHeroHiredID     = 0L;
        public int m_TargetSlotID           = 0;

        /// <summary>
        /// Hero and slot that give the skill. This hero is unhired on success.
        /// </summary>
        public long m_TransHeroHiredID      = 0L;
        public int m_TransSlotID            = 0;

        public HeroAttributeTransmission() : base()
		{
			
		}

        /// <summary>
		/// 프로토콜 헤더와 바디를 채워서 반환하는 함수
		/// </summary>
		/// <returns></returns>
		protected override Dictionary<string, object> MakeSendingPacket()
        {
            m_HeaderID = (int)PROTOCOL.CS_HERO_TRANS_REQ;

            Dictionary<string, object> pocketDict = new Dictionary<string, object>
            {
                { PROTOCOLID_KEYSTRING, m_HeaderID },
                { "TargetHiredID", m_TargetHeroHiredID },
                { "TargetSlotID", m_TargetSlotID },

                { "TransHiredID", m_TransHeroHiredID },
                { "TransSlotID", m_TransSlotID },
            };

            return pocketDict;
        }

        /// <summary>
		/// 수신된 응답을 처리하기 위해서 호출이 되는 함수
		/// </summary>
		/// <param name="dataDict"></param>
		protected override void ProcessResponse(Dictionary<string, object> dataDict)
        {
            HeroAttributeTransmissionCBData cbData      = new HeroAttributeTransmissionCBData();

            cbData.ResCode                              = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
            cbData.TransResCode						    = JsonUtil.GetIntValue(dataDict, "TransResCode");

            if(cbData.TransResCode == (int)GL.ErrorCode.SUCCESS)
            {
                TerritoryData territoryData                 = DM.Inst.UserInfoData.CurrTerritoryData;
                // Either lookup may return null. Each later step checks its own hero, so a missing
                // hero skips only the steps that need it.
                TerritoryHeroData targetHeroData            = territoryData.GetHeroData(m_TargetHeroHiredID);
                TerritoryHeroData transHeroData             = territoryData.GetHeroData(m_TransHeroHiredID);
                TerritoryHeroData.LearnedSkillData targetSkillData = null;

                if (targetHeroData != null)
                {
                    targetSkillData = targetHeroData.GetLearnedPropertyDataBySlot(m_TargetSlotID, true);
                }

                TerritoryHeroData.LearnedSkillData transSkillData = null;

                if(transHeroData != null)
                {
                    transSkillData = transHeroData.GetLearnedPropertyDataBySlot(m_TransSlotID, true);
                }

                // 팔던 영웅을 도감에 등록
                if(transHeroData != null)
                {
                    // Done before UnhireHero at the end, so the hero is recorded with its current
                    // ID and level.
                    DM.Inst.AddCollectedHero(transHeroData.ID, transHeroData.Level);
                }

                // The skill is copied only when both slots were found. For example, if the target
                // slot is found but the source hero is missing, the target keeps its old skill.
                if(targetSkillData != null && transSkillData != null)
                {
                    targetSkillData.SkillID = transSkillData.SkillID;                    
                    // LearnedTime comes from the local server-time clock, not from the reply.
                    targetSkillData.LearnedTime = GL.Inst.TimeMgr.ServerTime;
                }

                // Called with the requested ID even when the lookup above found no hero.
                territoryData.UnhireHero(m_TransHeroHiredID);
            }

            m_CallBack.Invoke(cbData);
        }
    }
}
