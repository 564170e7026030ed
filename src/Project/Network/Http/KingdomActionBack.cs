using UnityEngine;
using System;
using System.Collections.Generic;

namespace Project.Network.Http
{
	//============================================================================//
	// Title : KingdomActionBack
	// Desc. : 왕국 액션 자원 회수
	//----------------------------------------------------------------------------//
	[AddComponentMenu("Project/Network/Http/Protocol/KingdomActionBack")]
	public class KingdomActionBack : ActionProtocolBase
	{
		/// <summary>
		/// 왕국 액션 ID
		/// </summary>
		public long											m_ActionID						= 0;
	
#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			// Recalls an action's resources; local state comes only from the action data in the
			// reply.
			m_HeaderID										= (int)EKProtocolID.KingdomActionBack;

			Dictionary<string, System.Object> dataDic		= new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,				m_HeaderID);
			dataDic.Add("ActionID", m_ActionID);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			KingdomActionBackCBData tmpCBData				= new KingdomActionBackCBData();

			tmpCBData.ResCode								= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

			// No result check: the action list is replaced whatever the code.
			DM.Inst.UserInfoData.ExtractKingdomActionData(dataDict);

			m_CallBack(tmpCBData);
		}
#endregion
	}
}
