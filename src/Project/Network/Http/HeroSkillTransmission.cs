using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	/// <summary>
	/// Moves a learned skill from one hero (the giver) onto a slot of another (the target) and
	/// applies the swap locally.
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/HeroSkillTransmission")]
	public class HeroSkillTransmission : ProtocolBase
	{
		/// <summary>
		/// 스킬 전승 대상의 Hired ID
		/// </summary>
		public long						m_TargetHiredID		= -1;

		/// <summary>
		/// 스킬 전승 대상의 배운 스킬 Slot ID
		/// </summary>
		public int						m_TargetSlotID		= -1;

		/// <summary>
		/// 스킬 전승 주체의 Hired ID
		/// </summary>
		public long						m_TransHiredID		= -1;

		/// <summary>
		/// 스킬 전승 주체의 배운 스킬 Slot ID
		/// </summary>
		public int						m_TransSlotID		= -1;

		/// <summary>
		/// 결제 타입
		/// </summary>
		public GLEnum.SkillTransPayType	m_PayType			= GLEnum.SkillTransPayType.None;

#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			m_HeaderID								= (int)EKProtocolID.HeroSkillTransmission;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
			dataDic.Add("TargetHiredID", m_TargetHiredID);
			dataDic.Add("TargetSlotID", m_TargetSlotID);
			dataDic.Add("TransHiredID", m_TransHiredID);
			dataDic.Add("TransSlotID", m_TransSlotID);		
			dataDic.Add("PaymentType", (int)m_PayType);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			HeroSkillTransmissionCBData tmpCBData	= new HeroSkillTransmissionCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.TransResCode					= JsonUtil.GetIntValue(dataDict, "TransResCode");
			tmpCBData.PayType						= m_PayType;

			TerritoryData tmpCurrTerritoryData		= DM.Inst.UserInfoData.CurrTerritoryData;
			TerritoryHeroData tmpTargetHeroData		= tmpCurrTerritoryData.GetHeroData(m_TargetHiredID);
			TerritoryHeroData tmpTransHeroData		= tmpCurrTerritoryData.GetHeroData(m_TransHiredID);
			// Lookups are null-guarded because either hero may be missing locally; the swap below
			// is then skipped.
			TerritoryHeroData.LearnedSkillData tmpTargetSkillData = (tmpTargetHeroData == null) ? null : tmpTargetHeroData.GetLearnedSkillDataBySlot(m_TargetSlotID, true);
			TerritoryHeroData.LearnedSkillData tmpTransSkillData = (tmpTransHeroData == null) ? null : tmpTransHeroData.GetLearnedSkillDataBySlot(m_TransSlotID, true);
			// The giver's slot is refilled with the empty skill for that slot, so the giver never
			// keeps the passed-on skill.
			HeroSkillData tmpEmptySkillData			= DM.Inst.GetEmptySkillData(m_TransSlotID);

			TerritoryHeroData.LearnedSkillData tmpEmptyLearnedSkillData = new TerritoryHeroData.LearnedSkillData();
			tmpEmptyLearnedSkillData.SkillID		= tmpEmptySkillData.ID;

			// Code 0 is a plain transfer and code 1 a transfer that also sacrifices the giver; any
			// other code leaves heroes as they are.
			if (tmpCBData.TransResCode == 0 || tmpCBData.TransResCode == 1)
			{
				if (tmpTargetSkillData != null && tmpTransSkillData != null)
				{
					// 1) 전승 스킬 습득 시간 설정
					tmpTransSkillData.LearnedTime = GL.Inst.TimeMgr.ServerTime;
					// 2) 전승 대상에 전승 스킬 설정
					tmpTargetHeroData.SwapLearnedSkillData(tmpTargetSkillData, tmpTransSkillData);
					// 3) 전승 주체에 전승 대상 스킬 설정
					tmpEmptyLearnedSkillData.LearnedTime = GL.Inst.TimeMgr.ServerTime;
					// This runs after the first swap, so tmpTransSkillData is the object now on
					// the target and is swapped out of the giver.
					tmpTransHeroData.SwapLearnedSkillData(tmpTransSkillData, tmpEmptyLearnedSkillData);
					
					// 4) 실제 Hit Point는 Max를 넘을 수 없음
					if (tmpTargetHeroData.HitPoint > tmpTargetHeroData.HitPointMax)
						tmpTargetHeroData.HitPoint = tmpTargetHeroData.HitPointMax;

					// Changing skills can lower HitPointMax, so both heroes are clamped, for
					// example HitPoint 120 with a new max of 100 becomes 100.
					if (tmpTransHeroData.HitPoint > tmpTransHeroData.HitPointMax)
						tmpTransHeroData.HitPoint = tmpTransHeroData.HitPointMax;

					// 희생 처리라면
					if (tmpCBData.TransResCode == 1)
					{
						// 5) 도감 추가
						DM.Inst.AddCollectedHero(tmpTransHeroData.ID, tmpTransHeroData.Level);

						// 6) 영지에서 고용한 영웅 리스트에서 제외
						tmpCurrTerritoryData.UnhireHero(m_TransHiredID);
					}
					else
					{
						// 7) Update callback
						if (tmpCurrTerritoryData.HeroDataUpdatedCallBack != null)
						{
							// On sacrifice this callback is not called here; only the plain
							// transfer refreshes hero views from this handler.
							tmpCurrTerritoryData.HeroDataUpdatedCallBack();
						}
					}
				}
			}

			// Diamonds are read whatever the result, since PaymentType may have charged them.
			DM.Inst.UserInfoData.ExtractDiaCount(dataDict);

			m_CallBack(tmpCBData);
		}
#endregion
	}
}
