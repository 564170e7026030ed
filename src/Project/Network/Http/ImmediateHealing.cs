using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	/// <summary>
	/// Finishes one hero healing at once, keyed by the healing ID and not the hero.
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/ImmediateHealing")]
	public class ImmediateHealing : ProtocolBase
	{
		/// <summary>
		/// 치료를 즉시 완료할 영웅 치료 ID
		/// </summary>
		public long									m_HeroHealingID			= 0;
	
#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			m_HeaderID								= (int)EKProtocolID.ImmediateHealing;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
			dataDic.Add("HeroHealingID", m_HeroHealingID);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			ImmediateHealingCBData tmpCBData		= new ImmediateHealingCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.HealingResCode				= JsonUtil.GetIntValue(dataDict, "HealingResCode");

			// No result check: diamonds and the whole healing list are taken from every reply, so
			// a failed request just reloads them.
			DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
			DM.TerritoryDataExtractor.ExtractHeroHealingDataList(dataDict);
	
			m_CallBack(tmpCBData);
		}
#endregion
	}
}
