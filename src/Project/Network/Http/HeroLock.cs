/*
 * Builds and handles the hero lock request: MakeSendingPacket packs the hired ID and lock type,
 * and ProcessResponse applies the server's answer to the matching hero in the current territory.
 * On a zero LockResCode the hero's exp-lock and delete-lock flags are overwritten from the
 * response and territory listeners are notified. The caller's callback then receives both result
 * codes whatever their values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/HeroLock")]
	public class HeroLock : ProtocolBase
	{
		/// <summary>
		/// 잠금 지정할 Hired ID
		/// </summary>
		public long						m_HiredID						= 0;

		/// <summary>
		/// 잠금 지정 Type
		/// </summary>
		public GLEnum.HeroLockType		m_HeroLockType					= GLEnum.HeroLockType.None;

#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			// The header ID is assigned here, at packet build time, so the protocol ID written
			// into the packet matches this request.
			m_HeaderID								= (int)EKProtocolID.HeroLock;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
			dataDic.Add("HiredID", m_HiredID);
			// The lock type goes out as its integer enum value, not its name.
			dataDic.Add("LockType", (int)m_HeroLockType);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			HeroLockCBData tmpCBData				= new HeroLockCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.LockResCode					= JsonUtil.GetIntValue(dataDict, "LockResCode");

			// Local hero state changes only on a zero LockResCode; any other code leaves the hero
			// untouched.
			if (tmpCBData.LockResCode == 0)
			{
				TerritoryData tmpCurrTerritoryData	= DM.Inst.UserInfoData.CurrTerritoryData;
				TerritoryHeroData tmpHeroData		= tmpCurrTerritoryData.GetHeroData(m_HiredID);

				// A hired ID not found in the current territory skips the update, but the callback
				// below still fires.
				if((tmpHeroData) != null)
				{
					// Any flag value above zero counts as locked.
					tmpHeroData.IsExpLock			= JsonUtil.GetIntValue(dataDict, "ExpLockFlag") > 0;
					tmpHeroData.IsDeleteLock		= JsonUtil.GetIntValue(dataDict, "DeleteLockFlag") > 0;

					if(tmpCurrTerritoryData.HeroStatResetCallBack != null)
					{
						tmpCurrTerritoryData.HeroStatResetCallBack(m_HiredID);
					}
				}				
			}

			// Runs on every path, so callers must check ResCode and LockResCode themselves.
			m_CallBack(tmpCBData);
		}
#endregion
	}
}
